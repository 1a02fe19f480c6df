/*
 * Restricts which objects may be combined: prefabs only, scene objects only, or either.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB_ObjsToCombineTypes
	{
		prefabOnly,
		sceneObjOnly,
		dontCare
	}
}
