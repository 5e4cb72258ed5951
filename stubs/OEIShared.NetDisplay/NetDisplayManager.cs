// plain stand-in for OEIShared.NetDisplay's manager and messages: no renderer process, requests get fresh ids, waits return at once with no reply
using System;
using System.Threading;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using OEIShared.Utils;
using ManagedElectron;

namespace OEIShared.NetDisplay
{
	public delegate void NetDisplayMessageHandler(byte[] cMessage, ref bool bCancel);
	public delegate void NDOChangedHandler(NetDisplayObjectCollection cObjects);

	public enum NetDisplayMessageType { PickResults, TerrainPickResults, TerrainPickToPoint, TerrainDressPickResult, TerrainIO, TerrainResultInMemory, PolygonCreate, TileSelect, PlaceTileResults, SelectedTerrain, SelectedWater, AreaResize, IsDefaultTexture, UpdateTerrainParameters, TestPoint,
		Pick = PickResults, NDMT_PICK_RESULTS = PickResults, NETDISPLAY_PICK_RESULTS = PickResults, _NDResultPickResults = PickResults,
		TerrainPick = TerrainPickResults, TERRAIN_PICK = TerrainPickResults, _NDResultTerrainPickResults = TerrainPickResults, LOCAL_AREA_RESIZE_EVENT = AreaResize }
	public enum ChangeType { None, Absolute, Relative, Local, Set, Throttle, Temporary, Finalize, Ignore, Move, ChangeTo, ChangeTypePosition, PositionXYZ, ObjectAdded }
	public enum TerrainModificationType { Raise, Lower, Flatten, Smooth, Noise, ElevationChange, RaisePlanarHeights, Texture, GrassOn, GrassOff, Water, WaterChange, WaterLevel, WaterRemove, ModifyWaterHeight, Liquid, FloraDelete, FloraRotatable, FloraScalable, TileFlatten }

	public abstract class NetDisplayManager
	{
		private static NetDisplayManager s_cInstance;
		private int m_nNextRequestID;
		private int m_nNextObjectID;
		private NetDisplayObjectCollection m_cObjects = new NetDisplayObjectCollection();
		private NetDisplaySceneCollection m_cScenes = new NetDisplaySceneCollection();
		private NetDisplayWindowCollection m_cWindows = new NetDisplayWindowCollection();

		protected NetDisplayManager() { s_cInstance = this; }

		public static NetDisplayManager Instance { get { return s_cInstance; } }
		public static DayNightStageType DefaultDayNightStage = DayNightStageType.Default;

		public virtual int MagicNumber { get { return 0; } }
		public virtual IntPtr FocusWindow { get { return IntPtr.Zero; } }
		public bool Initialized { get { return true; } }
		public bool LogicallyConnected { get { return true; } }
		public bool Connected { get { return true; } }
		public ushort PortHostToRenderer { get { return 0; } }
		public ushort PortRendererToHost { get { return 0; } }
		public NetDisplayObjectCollection Objects { get { return m_cObjects; } }
		public NetDisplaySceneCollection Scenes { get { return m_cScenes; } }
		public NetDisplayWindowCollection Windows { get { return m_cWindows; } }
		public int DefaultTimeout { get; set; }
		public int NextObjectID { get { return ++m_nNextObjectID; } }

		public event NetDisplayMessageHandler HelloAckMessageReceived;
		public event NetDisplayMessageHandler PrintDebugMessageReceived;
		public event NetDisplayMessageHandler MoveObjectsAckMessageReceived;
		public event NetDisplayMessageHandler MoveSelectionAckMessageReceived;
		public event NetDisplayMessageHandler TerrainModifyAckMessageReceived;
		public event NetDisplayMessageHandler TerrainUndoMessageReceived;

		public virtual void Initialize() { }
		public virtual void StartRenderingApplication() { }
		public virtual void ShutdownRenderingApplication() { }
		public virtual int GameSpecific(params object[] oObjects) { return 0; }
		public virtual void Update() { }
		public virtual void Shutdown() { ShutdownRenderingApplication(); }
		public void ResetIDs() { m_nNextRequestID = 0; }
		public void WaitAndSendConnectionResponse() { }

		protected int NewRequest() { return Interlocked.Increment(ref m_nNextRequestID); }

		public int AddScene(out NetDisplayScene cScene)
		{
			cScene = new NetDisplayScene();
			cScene.ID = NextObjectID;
			lock (m_cScenes.SyncRoot) { m_cScenes.Add(cScene); }
			return NewRequest();
		}

		public int RemoveScene(NetDisplayScene cScene)
		{
			lock (m_cScenes.SyncRoot) { m_cScenes.Remove(cScene); }
			return NewRequest();
		}

		public virtual int OpenWindow(IntPtr cHandle, NetDisplayScene cScene, out NetDisplayWindow cWindow)
		{
			cWindow = new NetDisplayWindow(cHandle, cScene);
			lock (m_cWindows.SyncRoot) { m_cWindows.Add(cWindow); }
			return NewRequest();
		}

		public int CloseWindow(NetDisplayWindow cWindow)
		{
			lock (m_cWindows.SyncRoot) { m_cWindows.Remove(cWindow); }
			return NewRequest();
		}

		public int AddObject(NetDisplayScene cScene, NetDisplayObject cObject)
		{
			cObject.Scene = cScene;
			lock (cScene.Objects.SyncRoot) { cScene.Objects.Add(cObject); }
			lock (m_cObjects.SyncRoot) { m_cObjects.Add(cObject); }
			return NewRequest();
		}

		public virtual int RemoveObject(NetDisplayObject cObject)
		{
			if (cObject == null)
				return NewRequest();
			// The caller takes the object out of the scene's and the manager's objects; the request only drops its selection.
			NetDisplayScene cScene = cObject.Scene;
			if (cScene != null)
				lock (cScene.Objects.SyncRoot) { cScene.Selection.Remove(cObject); }
			return NewRequest();
		}

		public virtual int RemoveObjects(NetDisplayObjectCollection cObjects)
		{
			foreach (NetDisplayObject cObject in new System.Collections.ArrayList(cObjects))
				if (cObject.Scene != null)
					cObject.Scene.Selection.Remove(cObject);
			return NewRequest();
		}

		public virtual Vector3 GetGroupRotationPoint(NetDisplayObject cObject) { return cObject.Position; }
		public virtual Vector3 GetGroupObjectOffset(NetDisplayObject cObject) { return Vector3.Empty; }
		public virtual bool ShouldObjectBeDraggable(NetDisplayObject cObject) { return true; }
		public virtual bool ShouldObjectBeSelectable(NetDisplayObject cObject) { return true; }
		public virtual NetDisplayObjectCollection GetObjectsInGroup(NetDisplayObject cObject) { return new NetDisplayObjectCollection(cObject); }

		public bool BeginSynchronizedOperation() { return true; }
		public bool TryBeginSynchronizedOperation() { return true; }
		public void EndSynchronizedOperation() { }

		public bool WaitForMessageSynchronous(NetDisplayMessageType eType, out byte[] aData, int nRequestID)
		{
			aData = null;
			return false;
		}

		public int Pick(NetDisplayWindow cWindow, int nX, int nY, bool bAll) { return NewRequest(); }
		public int PlanePick(NetDisplayWindow cWindow, int nX, int nY, float fHeight) { return NewRequest(); }
		public int TerrainPick(NetDisplayWindow cWindow, int nX, int nY) { return NewRequest(); }
		public int PlaceTile(NetDisplayWindow cWindow, int nX, int nY) { return NewRequest(); }
		public int SetWindowProperty(NetDisplayWindow cWindow) { return NewRequest(); }
		public int TerrainBrush(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int TerrainBrushKeepPrevPosition(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int TerrainModify(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int TerrainSelection(NetDisplayScene cScene, Vector3 vPosition) { return NewRequest(); }
		public int TerrainTexture(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int TerrainTextureReplace(NetDisplayScene cScene, string sFrom, string sTo) { return NewRequest(); }
		public int TerrainFlatten(NetDisplayScene cScene) { return NewRequest(); }
		public int TerrainConvert(NetDisplayScene cScene, bool bToInterior, int nWidth, int nHeight, string sTexture) { return NewRequest(); }
		public int TerrainUndo(NetDisplayScene cScene, bool bRedo, bool bClear) { return NewRequest(); }
		public int TerrainIO(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int TerrainParameters(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int AreaResize(string sName, NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int WaterSelection(NetDisplayScene cScene, Vector3 vPosition) { return NewRequest(); }
		public int WaterProperties(NetDisplayScene cScene, NetDisplayWaterProperties cProperties) { return NewRequest(); }
		public int GrassParameters(NetDisplayScene cScene, params object[] aParameters) { return NewRequest(); }
		public int SkyRingParameters(NetDisplayScene cScene, int nIndex, string sModel) { return NewRequest(); }
		public int SceneOptions(NetDisplayScene cScene, GraphicsOptions.NWN2_SceneOptionsSelector eOption, object oValue) { return NewRequest(); }
		public int SceneSoundParameters(NetDisplayScene cScene) { return NewRequest(); }
		public int GraphicsOptions(GraphicsOptions.NWN2_GraphicsOptionsSelector eOption, float fValue) { return NewRequest(); }
		public int SoundParameters(NetDisplayScene cScene, NetDisplaySound cSound) { return NewRequest(); }
		public int LightParameters(NetDisplayScene cScene, NetDisplayLightPoint cLight) { return NewRequest(); }
		public int SphereParameters(NetDisplayScene cScene, NetDisplaySphere cSphere) { return NewRequest(); }
		public int ConnectorParameters(NetDisplayConnector cConnector) { return NewRequest(); }
		public int PolygonUpdate(NetDisplayPolygon cPolygon, Vector3Collection cVertices) { return NewRequest(); }
		public int MoveObjects(NetDisplayObjectCollection cObjects, ChangeType eType, bool bSnap, Vector3 vPosition) { return NewRequest(); }
		public int MoveSelection(NetDisplayScene cScene, ChangeType eType, bool bSnap, Vector3 vDelta) { return NewRequest(); }
		public int RotateObject(NetDisplayObject cObject, ChangeType eType, RHQuaternion qOrientation) { return NewRequest(); }
		public int RotateObjects(NetDisplayObjectCollection cObjects, ChangeType eType, RHQuaternion qOrientation) { return NewRequest(); }
		public int SetFloatyHeight(object oObjects, bool bFloaty) { return NewRequest(); }
		public int SetGhostObjects(NetDisplayObjectCollection cObjects, bool bGhost) { return NewRequest(); }
		public int ReloadTextures(NetDisplayObject cObject) { return NewRequest(); }
		public int RefreshAlikeObjects(NetDisplayObject cObject) { return NewRequest(); }
		public int AnimateObjects(NetDisplayObjectCollection cObjects, int nAnimation, bool bLoop, NWN2_AnimPlaybackFlags eFlags) { return NewRequest(); }
		public int SetAnimationStance(NetDisplayObjectCollection cObjects, NWN2_AnimationStance eStance) { return NewRequest(); }
		public int AttachObject(NetDisplayObject cObject, NetDisplayObject cTo, NWN2_Attach eAttach, RHMatrix mOffset) { return NewRequest(); }
		public int LoadWings(object oSEF, NetDisplayObject cWings, NetDisplayObject cModel) { return NewRequest(); }
		public int LockProperties(NetDisplayObject cObject, bool bHeight, bool bPosition, bool bStackable) { return NewRequest(); }
		public int UpdateObjectProperties(NetDisplayObject cObject, int nProperty) { return NewRequest(); }
		public int UpdateRenderBounds(object oInstance, NetDisplayObject cObject) { return NewRequest(); }
		public int UpdateShadows(NetDisplayObject cObject, object oCasts, object oReceives) { return NewRequest(); }
		public int AppearanceTint(NetDisplayModel cModel, NWN2_GameModelEnums.NWN2_BodyPieceSlot eSlot, OEIShared.Utils.OEITintSet cTint) { return NewRequest(); }
		public int AppearanceUV(NetDisplayModel cModel, NWN2_GameModelEnums.NWN2_BodyPieceSlot eSlot, OEIShared.Utils.OEIUVScrollSet cScroll) { return NewRequest(); }
		public int AppearanceTile(NetDisplayObject cObject, params object[] aParameters) { return NewRequest(); }
		public int AppearanceTree(NetDisplayObject cObject, string sModel, int nSeed, float fReplacement) { return NewRequest(); }
		public int TestIsValidWalkmeshLocation(NetDisplayObject cObject) { return NewRequest(); }
		public int IsValidBoneNameForSkeleton(string sTexture, string sTile, string sMesh) { return NewRequest(); }
	}

	public abstract class SynchronousNetDisplayManager : NetDisplayManager
	{
	}

	public class NDPickResultsMessage
	{
		public NDPickResultsMessage(byte[] aData) { }

		public int Count { get { return 0; } }
		public int SceneID { get { return 0; } }
		public int[] ObjectIDs { get { return new int[0]; } }
		public Vector3[] HitLocations { get { return new Vector3[0]; } }
	}
}
