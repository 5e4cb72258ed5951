// plain stand-in for the game engine's enums and tables (NWN2Game, NWN2_GameModelEnums, ManagedElectron enums): values only
using System.Linq;

namespace NWN2Game
{
	public enum InventorySlot { INVALID = 0, Head = 1 << 0, Chest = 1 << 1, Boots = 1 << 2, Arms = 1 << 3, RightHand = 1 << 4, LeftHand = 1 << 5, Cloak = 1 << 6, Belt = 1 << 7, CreatureArmor = 1 << 8,
		CHEST = Chest, RIGHT = RightHand, RHand = RightHand, Weapon = RightHand, Left = LeftHand }
	public enum NWN2_ItemModelType { SIMPLE, LAYERED, COMPOSITE, NOMODEL }
	public enum NWN2_DoorState { STATE_OPEN, STATE_CLOSED, STATE_DESTROYED, STATE_INVISIBLE, Closed = STATE_CLOSED }
	public enum NWN2_PlaceableState { STATE_OPEN, STATE_CLOSED, STATE_DESTROYED, STATE_INVISIBLE, STATE_MAX, Closed = STATE_CLOSED }
	public enum NWN2_EncounterSpawnStyle { Spawn_Dynamic }
	public enum NWN2_CreatureAccessory { Accessory_Shin_L, Accessory_Shin_R, Accessory_Lshin_L, Accessory_Lshin_R, Accessory_Foot_Armor_L, Accessory_Foot_Armor_R }

	public static class NWN2GameGlobals
	{
		public static string[] g_pcAccessoryNames = Enumerable.Repeat("", 22).ToArray();
		public static NWN2_GameModelEnums.NWN2_BodyPieceSlot[] g_cAccessoryIndexToModelSlotMapping = new NWN2_GameModelEnums.NWN2_BodyPieceSlot[22];
		public static string[] g_pcAccessoryAttachmentBones = Enumerable.Repeat("", 22).ToArray();
	}
}

namespace NWN2_GameModelEnums
{
	public enum NWN2_BodyPieceSlot { Head0, Helmet, Helm, Hair0, Hair, Chest, Chest0, Chest1, Body, Gloves, Boots, Belt, Cloak, Extra1, Extra2, Extra3, BodyPieceSlot_CHEST, BodyPieceSlot_LEGL, BodyPieceSlot_PELVIS, BODYPIECE_BEARD, BODYPIECE_TAIL, BODYPIECE_TILEFLOOR, BODYPIECE_TILEWALL, BODYPIECE_MAX_PIECES, Invalid = BODYPIECE_MAX_PIECES }
	public enum NWN2_AnimatableSlot { Base, BASE_ITEM, Body, Slot_Body, ANIMATABLESLOT_BODY, Cloak, Slot_Other, ANIMATABLESLOT_TAIL, ANIMATABLESLOT_MAX_SLOTS, KAS_NULL = -1 }
	public enum ModelPacketType { Normal = 0, Composite = 1, Skin = 2, FILE_NAME_ONLY = 4, PACKET_TYPE_RIGID = 8, PACKET_TYPE_SKINNED = 16, MODELPACKET_PARTS = 32, MODELPACKET_ANIMATABLES = 64, KotorPath = 128 }
	public enum NWN2_PlaceableModelType { Simple, Composite, Skin }
}

namespace ManagedElectron
{
	public enum NWN2_Attach { Skeleton, Class, core_Bone_Static, ANIM_ATTACH_BODY, Attach_Origin, Attach_rhand, Attach_lhand, Attach_lshield }
	public enum NWN2_AnimPlaybackFlags { ANIM_PLAYBACK_LOOP = 1, ANIM_PLAYBACK_LASTKEY = 2, ANIM_PLAYBACK_SKIP_COLLISION = 4 }
	public enum NWN2_AnimationStance { Stance_Unarmed, Stance_H1, Stance_H1S, Stance_H2, Stance_Dagger, Stance_Bow, Stance_XBow, Stance_Thrown, Stance_Special }
	public enum NWN2_AnimType { Invalid = -1 }
	public enum NWN2_ConversationAnimType { }
	public enum NWN2_LightFlickerType { }

	public static class GraphicsOptions
	{
		public enum NWN2_GraphicsOptionsSelector { GraphicsOptions_TimeOfDayScale, NWN2_RendererGraphicsOptionsSelector_Bloom, NWN2_RendererGraphicsOptionsSelector_DayNight, NWN2_RendererGraphicsOptionsSelector_DrawAABBs, NWN2_RendererGraphicsOptionsSelector_DrawAmbientSound, NWN2_RendererGraphicsOptionsSelector_DrawC2, NWN2_RendererGraphicsOptionsSelector_DrawC3, NWN2_RendererGraphicsOptionsSelector_DrawFog, NWN2_RendererGraphicsOptionsSelector_DrawFrusta, NWN2_RendererGraphicsOptionsSelector_DrawMusic, NWN2_RendererGraphicsOptionsSelector_DrawOBBs, NWN2_RendererGraphicsOptionsSelector_DrawOcclusionGrid, NWN2_RendererGraphicsOptionsSelector_DrawPlacedSound, NWN2_RendererGraphicsOptionsSelector_DrawSkeletons, NWN2_RendererGraphicsOptionsSelector_DrawSky, NWN2_RendererGraphicsOptionsSelector_DrawStats, NWN2_RendererGraphicsOptionsSelector_DrawSurfaceMesh, NWN2_RendererGraphicsOptionsSelector_DrawSurfaceMeshBaked, NWN2_RendererGraphicsOptionsSelector_DrawTreeLeaves, NWN2_RendererGraphicsOptionsSelector_DrawWalkMesh, NWN2_RendererGraphicsOptionsSelector_DrawWaypointLines, NWN2_RendererGraphicsOptionsSelector_FarPlane, NWN2_RendererGraphicsOptionsSelector_FastDayNightCycle, NWN2_RendererGraphicsOptionsSelector_MinutesPerGameHour, NWN2_RendererGraphicsOptionsSelector_NearPlane, NWN2_RendererGraphicsOptionsSelector_NormalMappedTerrain, NWN2_RendererGraphicsOptionsSelector_RenderHeight, NWN2_RendererGraphicsOptionsSelector_RenderWidth, NWN2_RendererGraphicsOptionsSelector_Shadows, NWN2_RendererGraphicsOptionsSelector_UseAreaFarPlane, NWN2_RendererGraphicsOptionsSelector_Water, NWN2_RendererGraphicsOptionsSelector_Wireframe }
		public enum NWN2_SceneOptionsSelector { NWN2_RendererSceneOptionsSelector_DirectionalLightCastsShadow, ANIMATING_DAYNIGHT }
	}
}
