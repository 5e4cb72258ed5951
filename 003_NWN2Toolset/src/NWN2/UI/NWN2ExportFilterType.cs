/*
 * Export categories with explicit values from 0 to 17, so each member keeps its number regardless
 * of declaration order; CampaignConversations is last, at 17.
 */
namespace NWN2Toolset.NWN2.UI
{
	public enum NWN2ExportFilterType
	{
		Areas = 0,
		Conversations = 1,
		Scripts = 2,
		CreatureBlueprints = 3,
		DoorBlueprints = 4,
		EncounterBlueprints = 5,
		ItemBlueprints = 6,
		PlaceableBlueprints = 7,
		SoundBlueprints = 8,
		StaticCameraBlueprints = 9,
		StoreBlueprints = 10,
		TriggerBlueprints = 11,
		WaypointBlueprints = 12,
		TreeBlueprints = 13,
		LightBlueprints = 14,
		EnvironmentObjectBlueprints = 15,
		PlacedEffectBlueprints = 16,
		CampaignConversations = 17
	}
}
