/*
 * Selects one of two texture packing algorithms, one being Unity's PackTextures.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB2_PackingAlgorithmEnum
	{
		UnitysPackTextures,
		MeshBakerTexturePacker
	}
}
