/*
 * Connects the toolset's editing data to a separate rendering process. The constructor subscribes
 * handlers to static change events on templates, instances, area tiles and graphics preferences,
 * plus the base class's move and terrain acknowledgement events, and Dispose removes that same
 * set. StartRenderingApplication may run only once the manager is Initialized. It resets IDs,
 * starts a helper thread holding both ports, sends the connection response, then pumps Update
 * until the link is logically connected. Module switches move the time-scale subscription to the
 * current module, and time-scale changes go to the renderer as a graphics option.
 */
using System;
using System.Collections.Generic;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using OEIShared.Utils;
using OEIShared.OEIMath;
using NWN2Toolset.NWN2.Data.Templates;
using ManagedElectron;
using Vector3 = Microsoft.DirectX.Vector3;
using System.Threading;
using IRenderer;

namespace NWN2Toolset.NWN2.NetDisplay
{
	public partial class NWN2NetDisplayManager : SynchronousNetDisplayManager, IDisposable
	{
		#region Fields

		/// <summary>
		/// Starts as NWN2InstanceFilter.All, the value in effect until something in the class
		/// assigns a different filter.
		/// </summary>
		private NWN2InstanceFilter m_InstanceFilter = NWN2InstanceFilter.All;

		/// <summary>
		/// Keyed by any object, with each key holding a list, so one key can map to several
		/// NetDisplayObject entries.
		/// </summary>
		private Dictionary<object, List<NetDisplayObject>> m_Dependencies = new Dictionary<object, List<NetDisplayObject>>();

		/// <summary>
		/// Area collections keyed by int. This map is separate from the instance and template maps
		/// below, so a key here never clashes with theirs.
		/// </summary>
		private Dictionary<int, NetDisplayObjectCollection> m_Areas = new Dictionary<int, NetDisplayObjectCollection>();

		/// <summary>
		/// Instances and templates use two separate dictionaries, so the same int key may exist in
		/// both without one entry overwriting the other.
		/// </summary>
		private Dictionary<int, NetDisplayObjectCollection> m_InstancesMap = new Dictionary<int, NetDisplayObjectCollection>();
		private Dictionary<int, NetDisplayObjectCollection> m_TemplatesMap = new Dictionary<int, NetDisplayObjectCollection>();

		/// <summary>
		/// Internal rather than private, so code elsewhere in the assembly can reach the renderer
		/// and the thread directly.
		/// </summary>
		internal IRenderer.INetDisplayRenderer renderer;
		internal Thread RenderingThread;

		#endregion

		#region Properties

		/// <summary>
		/// Overrides the base member with one fixed constant, returned unchanged on every get.
		/// </summary>
		public override int MagicNumber
		{
			get
			{
				return 1314344498;
			}
		}

		/// <summary>
		/// The handle is read from the application's main form on every get, not cached, so it
		/// follows whatever form App refers to at call time.
		/// </summary>
		public override IntPtr FocusWindow
		{
			get { return NWN2ToolsetMainForm.App.Handle; }
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// Every subscription here targets a static event, so the event holds a reference to this
		/// manager until Dispose removes it. Any line added here needs a matching removal in
		/// Dispose.
		/// </summary>
		public NWN2NetDisplayManager()
		{
			// Notification events (these are events that are rare enough that
			// there should not be any performance issues with sending these and should be given
			// an acknowledgement of some sort.

			NWN2ToolsetMainForm.ModuleChanged += HandleModuleChanged;

			// Template events

			NWN2CreatureTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2DoorTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2EncounterTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2EnvironmentTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2ItemTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2PlaceableTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2SoundTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2StaticCameraTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2StoreTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2TreeTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2TriggerTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2WaypointTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2LightTemplate.AppearanceChanged += HandleAppearanceChange;
			NWN2PlacedEffectTemplate.AppearanceChanged += HandleAppearanceChange;

			// Only door and placeable templates are wired for animation changes. The other
			// template types get appearance changes alone.
			NWN2DoorTemplate.AnimationChanged += HandleAnimationChange;
			NWN2PlaceableTemplate.AnimationChanged += HandleAnimationChange;
			
			// Instance events
			
			NWN2CreatureInstance.StaticPositionChanged += HandlePositionChange;
			// Tree instances subscribe to position and lock events here, but they do not appear in
			// the orientation list below.
			NWN2DoorInstance.StaticPositionChanged += HandlePositionChange;
			NWN2EncounterInstance.StaticPositionChanged += HandlePositionChange;
			NWN2EnvironmentInstance.StaticPositionChanged += HandlePositionChange;
			NWN2ItemInstance.StaticPositionChanged += HandlePositionChange;
			NWN2PlaceableInstance.StaticPositionChanged += HandlePositionChange;
			NWN2SoundInstance.StaticPositionChanged += HandlePositionChange;
			NWN2StaticCameraInstance.StaticPositionChanged += HandlePositionChange;
			NWN2StoreInstance.StaticPositionChanged += HandlePositionChange;
			NWN2TreeInstance.StaticPositionChanged += HandlePositionChange;
			NWN2TriggerInstance.StaticPositionChanged += HandlePositionChange;
			NWN2WaypointInstance.StaticPositionChanged += HandlePositionChange;
			NWN2EncounterSpawnPoint.StaticPositionChanged += HandlePositionChange;
			NWN2LightInstance.StaticPositionChanged += HandlePositionChange;
			NWN2PlacedEffectInstance.StaticPositionChanged += HandlePositionChange;

			NWN2CreatureInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2DoorInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2EncounterInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2EnvironmentInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2ItemInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2PlaceableInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2SoundInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2StaticCameraInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2StoreInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2TriggerInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2WaypointInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2EncounterSpawnPoint.StaticOrientationChanged += HandleOrientationChange;
			NWN2LightInstance.StaticOrientationChanged += HandleOrientationChange;
			NWN2PlacedEffectInstance.StaticOrientationChanged += HandleOrientationChange;

			NWN2CreatureInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2DoorInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2EncounterInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2EnvironmentInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2ItemInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2PlaceableInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2SoundInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2StaticCameraInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2StoreInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2TreeInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2TriggerInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2WaypointInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2EncounterSpawnPoint.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2LightInstance.StaticLockPropertiesChanged += HandleLockProperties;
			NWN2PlacedEffectInstance.StaticLockPropertiesChanged += HandleLockProperties;

			// Area events

			NWN2GameArea.AreaAppearanceChanged += HandleAreaAppearanceChange;
			// Tile data has two separate events: appearance changes go to the tile handler, and
			// position changes go to the area position handler.
			NWN2GameAreaTileData.AppearanceChanged += HandleTileAppearanceChange;
			NWN2GameAreaTileData.StaticPositionChanged += HandleAreaPositionChange;

			// Preferences Event
			NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged += HandleGraphicsPreferencesChanged;

			// These four are instance events from the base class, not static ones. Both move
			// acknowledgements, terrain modification and terrain undo all share one
			// synchronization handler.
			MoveObjectsAckMessageReceived += HandlePositionSynchronization;
			MoveSelectionAckMessageReceived += HandlePositionSynchronization;
			TerrainModifyAckMessageReceived += HandlePositionSynchronization;
			TerrainUndoMessageReceived += HandlePositionSynchronization;
		}

		#endregion

		/// <summary>
		/// Removes, one for one, the handlers the constructor added, in the same grouping. It does
		/// not stop RenderingThread or release the renderer, so those need separate handling.
		/// </summary>
		public void Dispose()
		{
			NWN2ToolsetMainForm.ModuleChanged -= HandleModuleChanged;

			// Template events

			NWN2CreatureTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2DoorTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2EncounterTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2EnvironmentTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2ItemTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2PlaceableTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2SoundTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2StaticCameraTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2StoreTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2TreeTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2TriggerTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2WaypointTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2LightTemplate.AppearanceChanged -= HandleAppearanceChange;
			NWN2PlacedEffectTemplate.AppearanceChanged -= HandleAppearanceChange;

			NWN2DoorTemplate.AnimationChanged -= HandleAnimationChange;
			NWN2PlaceableTemplate.AnimationChanged -= HandleAnimationChange;

			// Instance events

			NWN2CreatureInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2DoorInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2EncounterInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2EnvironmentInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2ItemInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2PlaceableInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2SoundInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2StaticCameraInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2StoreInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2TreeInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2TriggerInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2WaypointInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2EncounterSpawnPoint.StaticPositionChanged -= HandlePositionChange;
			NWN2LightInstance.StaticPositionChanged -= HandlePositionChange;
			NWN2PlacedEffectInstance.StaticPositionChanged -= HandlePositionChange;

			NWN2CreatureInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2DoorInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2EncounterInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2EnvironmentInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2ItemInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2PlaceableInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2SoundInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2StaticCameraInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2StoreInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2TriggerInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2WaypointInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2EncounterSpawnPoint.StaticOrientationChanged -= HandleOrientationChange;
			NWN2LightInstance.StaticOrientationChanged -= HandleOrientationChange;
			NWN2PlacedEffectInstance.StaticOrientationChanged -= HandleOrientationChange;

			NWN2CreatureInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2DoorInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2EncounterInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2EnvironmentInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2ItemInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2PlaceableInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2SoundInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2StaticCameraInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2StoreInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2TreeInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2TriggerInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2WaypointInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2EncounterSpawnPoint.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2LightInstance.StaticLockPropertiesChanged -= HandleLockProperties;
			NWN2PlacedEffectInstance.StaticLockPropertiesChanged -= HandleLockProperties;

			// Area events

			NWN2GameArea.AreaAppearanceChanged -= HandleAreaAppearanceChange;
			NWN2GameAreaTileData.AppearanceChanged -= HandleTileAppearanceChange;
			NWN2GameAreaTileData.StaticPositionChanged -= HandleAreaPositionChange;

			// Preferences Event
			NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged -= HandleGraphicsPreferencesChanged;

			MoveObjectsAckMessageReceived -= HandlePositionSynchronization;
			MoveSelectionAckMessageReceived -= HandlePositionSynchronization;
			TerrainModifyAckMessageReceived -= HandlePositionSynchronization;
			TerrainUndoMessageReceived -= HandlePositionSynchronization;
		}

	   
		/// <summary>
		/// The order is fixed: check initialization, reset IDs, launch the renderer thread, send
		/// the connection response, then block until the connection is logical.
		/// </summary>
		public override void StartRenderingApplication()
		{
			if (!Initialized)
			{
				// Thrown as a plain Exception, before any IDs are reset or any thread is started,
				// so a failed call leaves nothing running.
				throw new Exception("Trying to start the rendering application before the client windows are visible and handles have been received.");
			}
			ResetIDs();

			// The helper gets this manager and both port numbers through an object initializer, so
			// it has all three before StartThread runs.
			RendererStartupHelper startupHelper = new RendererStartupHelper { Manager = this, PortHostToRenderer = PortHostToRenderer, PortRendererToHost = PortRendererToHost };
			startupHelper.StartThread();

			// Must come after StartThread: the response can only be sent once the renderer
			// process is running and listening on the two ports set above.
			WaitAndSendConnectionResponse();

			// Each Update gives the manager a chance to process traffic that can set
			// LogicallyConnected. Thread.Sleep(0) gives up the rest of the time slice to other
			// ready threads without a fixed delay. The loop has no timeout or cancellation, so the
			// method returns only after the connection is established.
			while (!LogicallyConnected)
			{
				Update();
				Thread.Sleep(0);
			}
		}

		/// <summary>
		/// An empty override: shutting down through this manager does nothing here.
		/// </summary>
		public override void ShutdownRenderingApplication()
		{
		}

		#region Event Handlers
		/// <summary>
		/// If OldModule is null, for example when no module was loaded before, the method only
		/// attaches to the current module. Otherwise it detaches from the old module first, so only
		/// one module's time-scale event reaches this manager.
		/// </summary>
		private void HandleModuleChanged(object sender, ModuleChangedEventArgs e)
		{
			// Make sure we don't leak the event handlers


			if (e.OldModule != null)
			{
				e.OldModule.ModuleInfo.TimeScaleChanged -= HandleTimeScaleChanged;
			}
			
			// The new module is read from the application rather than from the event arguments.
			// This subscription depends on App.Module already pointing at the new module when the
			// event fires.
			NWN2ToolsetMainForm.App.Module.ModuleInfo.TimeScaleChanged += HandleTimeScaleChanged;
		}

		/// <summary>
		/// Forwards the time scale through the NetDisplayManager.Instance singleton rather than
		/// through this object. The sender is cast with as, so a sender that is not
		/// NWN2ModuleInformation yields null and fails on the Info access.
		/// </summary>
		private void HandleTimeScaleChanged(object sender, EventArgs e)
		{
			NWN2ModuleInformation Info = sender as NWN2ModuleInformation;
			// The (int) cast drops any fractional part: if MinutesPerGameHour is a floating type,
			// 2.7 is sent as 2.
			NetDisplayManager.Instance.GraphicsOptions(global::ManagedElectron.GraphicsOptions.NWN2_GraphicsOptionsSelector.GraphicsOptions_TimeOfDayScale, (int)Info.MinutesPerGameHour);
		}

		#endregion

		/// <summary>
		/// Ignores every argument, including an empty or null array, and always returns 0.
		/// </summary>
		public override int GameSpecific(params object[] oObjects)
		{
			return 0;
		}
	}
}
