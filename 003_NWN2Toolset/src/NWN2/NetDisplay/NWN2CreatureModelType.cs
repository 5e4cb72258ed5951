/*
 * How a creature's model is built: as one mesh, as several chunked meshes, or as several meshes.
 */
namespace NWN2Toolset.NWN2.NetDisplay
{
	public enum NWN2CreatureModelType
	{
		SingleMesh,
		MultiMeshChunked,
		MultiMesh
	}
}
