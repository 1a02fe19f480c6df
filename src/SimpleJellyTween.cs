/*
 * Calls Hold when the left mouse button is released over this object's collider within 100 units
 * of the main camera. The release is ignored while an NGUI object is hovered, unless ignoreUI is
 * set.
 */
using UnityEngine;

public class SimpleJellyTween : JellyTween
{
    public bool ignoreUI;

    public override void Update()
    {
        if (Input.GetMouseButtonUp(0) && Camera.main != null)
        {
            if (ignoreUI || !this.IsPressingUI())
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (this.GetComponent<Collider>().Raycast(ray, out hit, 100))
                {
                    this.Hold();
                }
            }
        }
        base.Update();
    }

    protected bool IsPressingUI()
    {
        return UICamera.hoveredObject != null;
    }
}
