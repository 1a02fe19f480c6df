/*
 * On Start, sinks and shrinks the "Billboard" child with a SeedingTween and spawns the SEEDING
 * effect beside it. When that tween finishes, this object's whole GameObject is destroyed.
 */
using Commons.Injector;
using Commons.Managers;
using Commons.Managers.Effects;
using UnityEngine;

public class SeedingEffect : MonoBehaviour
{
    EffectsManager effectsManager;

    void Start()
    {
        effectsManager = Context.Instance.GetObject<EffectsManager>("effectsManager");
        // Because Start hides at once, the sequence runs a single time for each instance, right
        // after creation.
        Hide();
    }

    public void Hide()
    {
        GameObject billboard = this.transform.FindChild("Billboard").gameObject;
        SeedingTween st = billboard.AddComponent<SeedingTween>();
        st.destPos = new Vector3(billboard.transform.position.x, 0, billboard.transform.position.z);
        st.scale = 0.2f;
        st.totalTime = 0.4f;
        st.OnFinish += new BasicEventHandler(this.OnHideFinish);
        this.AddFx(EffectId.SEEDING);
    }

    GameObject AddFx(EffectId fxName)
    {
        GameObject go = effectsManager.Spawn(fxName);
        go.transform.parent = this.transform.parent;
        // The effect goes under this object's parent at local (1, 0.2, 1), so destroying this
        // object leaves it in place.
        go.transform.localPosition = new Vector3(1, 0.2f, 1);

        return go;
    }

    void OnHideFinish(object sender, BasicEventArgs e)
    {
        SeedingTween st = sender as SeedingTween;
        st.OnFinish -= new BasicEventHandler(this.OnHideFinish);
        Destroy(this.gameObject);
    }
}
