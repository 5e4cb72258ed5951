/*
 * Mouse editing modes, from object selection to terrain eyedropping; SelectObjects is 0, the zero
 * default.
 */
namespace NWN2Toolset.NWN2.Views
{
	public enum MouseMode
	{
		SelectObjects,
		PaintObjects,
		MoveObjects,
		SetStartLocation,
		SelectTerrain,
		PaintTerrain,
		MoveTerrain,
		PaintPolygon,
		PaintSpawnPoint,
		SelectCameras,
		SelectTiles,
		CreateTransition,
		EyeDropTerrain
	}
}
