/*
 * Lists four bake outputs, from prefab or scene object to texture atlases alone.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB_OutputOptions
	{
		bakeIntoPrefab,
		bakeMeshsInPlace,
		bakeTextureAtlasesOnly,
		bakeIntoSceneObject
	}
}
