using UnityEngine;

/// <summary>
/// The head-up display: the counters that rewards fly to.
/// </summary>
public class HudController : MonoBehaviour
{
	public UIMagicLabel xp;
	public UIMagicLabel coins;
	public UIMagicLabel credits;

	/// <summary>
	/// Without a HUD prefab the counters are made here, one child each.
	/// </summary>
	void Awake()
	{
		if (xp == null)
		{
			xp = Counter("xp");
			coins = Counter("coins");
			credits = Counter("credits");
		}
	}

	UIMagicLabel Counter(string counterName)
	{
		GameObject go = new GameObject(counterName);
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		return go.AddComponent<UIMagicLabel>();
	}
}
