/*
 * Connects toolset area data to the NetDisplay renderer: it builds a scene for each game area,
 * fills it, and pushes later edits to the display objects that belong to each instance. LoadArea
 * creates a scene tagged with the area and subscribes to the area's instance and tile collection
 * events. StartRenderingAreaToWindow opens a window, which reapplies the graphics preferences, and
 * then fills the scene with terrain, instance objects, tiles, day/night stages, sky rings, audio
 * and waypoint links. Scenes and display objects are found again by tag, so the area or instance
 * object itself is the key shared between methods. The static
 * NWN2WaypointTemplate.SuppressAppearanceUpdates flag stops updates from spreading along waypoint
 * chains while the scene is being filled.
 */
using System;
using System.Drawing;
using System.IO;

using Demeanor;
using ManagedElectron;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Views;
using OEIShared.IO.TwoDA;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2_GraphicsOptionsSelector = ManagedElectron.GraphicsOptions.NWN2_GraphicsOptionsSelector;
using NWN2_SceneOptionsSelector = ManagedElectron.GraphicsOptions.NWN2_SceneOptionsSelector;
using NWN2_BodyPieceSlot = NWN2_GameModelEnums.NWN2_BodyPieceSlot;

namespace NWN2Toolset.NWN2.NetDisplay
{
	/// <summary>
	/// This class manages the interface to the NetDisplay engine interface functions.
	/// The main goal here is to centralize all of the networking code so that changes
	/// in the interface can be made in as few places as reasonable
	/// </summary>
	public partial class NWN2NetDisplayManager : SynchronousNetDisplayManager, IDisposable
	{
		/// <summary>
		/// Every window open first pushes the full graphics preference set and the module's
		/// minutes-per-game-hour to the renderer, and then defers to the base class.
		/// </summary>
		public override int OpenWindow(IntPtr cHandle, NetDisplayScene cScene, out NetDisplayWindow cWindow)
		{
			InitialGraphicsSetup();
			return base.OpenWindow(cHandle, cScene, out cWindow);
		}
		#region Area-specific Functions
		public NetDisplayScene LoadArea(NWN2GameArea cArea)
		{
			// A scene that already carries this area as its tag is reused, so calling this again
			// for an open area neither adds a second scene nor subscribes the handlers twice.
			NetDisplayScene cScene = Scenes.GetSceneByTag(cArea);
			if (cScene == null)
			{

				//Load all of the hook points for all instances in this area ahead of time
				cArea.LoadAllHookPoints();

				// The new scene is tagged with the area object itself, which is the key that every
				// later Scenes.GetSceneByTag(cArea) lookup in this class depends on.
				AddScene(out cScene);
				cScene.Tag = cArea;


				// Each instance collection and the tile collection report clears, inserts and
				// removals to this manager, which keeps the scene in step with edits made after
				// loading.
				foreach (NWN2InstanceCollection cCollection in cArea.AllInstances)
				{
					cCollection.Clearing += new OEICollectionWithEvents.ClearHandler(OnContainerCleared);
					cCollection.Inserted += new OEICollectionWithEvents.ChangeHandler(OnObjectChanged);
					cCollection.Removed += new OEICollectionWithEvents.ChangeHandler(OnObjectRemoved);
				}
				cArea.Tiles.Clearing += new OEICollectionWithEvents.ClearHandler(OnContainerCleared);
				cArea.Tiles.Inserted += new OEICollectionWithEvents.ChangeHandler(OnTileChanged);
				cArea.Tiles.Removed += new OEICollectionWithEvents.ChangeHandler(OnObjectRemoved);
			}
			// Looks the scene up again by tag instead of returning cScene, so the result is the
			// same whether the scene was found or newly added.
			return Scenes.GetSceneByTag(cArea);
		}
		public void CloseArea(NWN2GameArea cArea)
		{
			// Does nothing if no scene is tagged with the area. The handlers are removed before
			// the scene, using new delegates that compare equal to the ones added in LoadArea.
			NetDisplayScene cScene = Scenes.GetSceneByTag(cArea);
			if (cScene != null)
			{
				foreach (NWN2InstanceCollection cCollection in cArea.AllInstances)
				{
					cCollection.Clearing -= new OEICollectionWithEvents.ClearHandler(OnContainerCleared);
					cCollection.Inserted -= new OEICollectionWithEvents.ChangeHandler(OnObjectChanged);
					cCollection.Removed -= new OEICollectionWithEvents.ChangeHandler(OnObjectRemoved);
				}
				cArea.Tiles.Clearing -= new OEICollectionWithEvents.ClearHandler(OnContainerCleared);
				cArea.Tiles.Inserted -= new OEICollectionWithEvents.ChangeHandler(OnTileChanged);
				cArea.Tiles.Removed -= new OEICollectionWithEvents.ChangeHandler(OnObjectRemoved);

				RemoveScene(cScene);
			}
		}
		/// <summary>
		/// Expects LoadArea to have created the scene already, because the lookup only finds a
		/// scene that is tagged with the area. OpenWindow's result code is ignored, and the window
		/// from its out parameter is returned.
		/// </summary>
		public NetDisplayWindow StartRenderingAreaToWindow(NWN2GameArea cArea, IntPtr cHandle)
		{
			NetDisplayScene cScene = Scenes.GetSceneByTag(cArea);

			NetDisplayWindow cWindow;
			OpenWindow(cHandle, cScene, out cWindow);

			StartRenderingAreaToScene(cArea, cScene);

			return cWindow;
		}
		public void StartRenderingAreaToScene(NWN2GameArea cArea, NetDisplayScene cScene)
		{
			// Returns at once, leaving the scene untouched, whenever SceneIsDoubled reports true
			// for the area.
			if (SceneIsDoubled(cArea))
			{
				return;
			}

			try
			{
				// Waypoint chain propagation stays off while objects are created. The finally
				// block clears the flag again even if loading throws.
				NWN2WaypointTemplate.SuppressAppearanceUpdates = true;
				cScene.SpecialEffectsManager.EndUpdating();

				bool bNeedExteriorAction = false;

				using (OEIWaitCursor cWaitCursor = new OEIWaitCursor())
				{
					INWN2GameResourceContainer cResCont = cArea.GameResourceContainer;
					// The terrain file sits in the area's repository directory, named after the
					// area plus a suffix from StringEncryptor.ᐁ.
					string strTrnPath = Path.Combine(cResCont.Repository.DirectoryName, cArea.Name + StringEncryptor.ᐁ("ᒗᓝᓛᓗ"));
					if (File.Exists(strTrnPath) == true)
					{
						byte[] abResult = null;
						// The terrain request is sent and its result awaited inside one
						// synchronized operation, and WaitForMessageSynchronous matches the reply
						// to lRequestID. The clear flag is true only when the area has no terrain
						// of its own.
						BeginSynchronizedOperation();

						int lRequestID = TerrainIO(cScene, 0, /*Save*/ false,
                            /*fClear*/!cArea.HasTerrain, strTrnPath);

						WaitForMessageSynchronous(NetDisplayMessageType.TerrainResultInMemory, out abResult, lRequestID);

						EndSynchronizedOperation();
					}
					else
					{
						// Without a terrain file, the scene is only sized from the area. An area
						// with no tiles gets fresh tiles, and bNeedExteriorAction then skips the
						// tile-object loop below.
						UpdateTerrainSize(cArea, cScene);

						if (cArea.Tiles.Count == 0)
						{
							cArea.InitializeTiles();
							bNeedExteriorAction = true;
						}	
					}
				}
				//put all of our instances and doors, properties etc.

				NWN2InstanceCollection[] cInstances = cArea.AllInstances;
				// Total instances across all collections. With 0 the creation loop is skipped
				// entirely, as the comment below explains.
				int nAllInstances = 0;
				foreach (NWN2InstanceCollection cInstanceCollection in cInstances)
				{
					nAllInstances += cInstanceCollection.Count;
				}

				NetDisplayObjectCollection cNDOs = new NetDisplayObjectCollection();
				//no need to turn things off if there are no instances
				//(especially given that this call can be a little slow at times!)
				if (nAllInstances > 0)
				{
					foreach (NWN2InstanceCollection cInstanceCollection in cInstances)
					{
						if (cInstanceCollection.Count != 0)
						{

							foreach (INWN2Instance cInstance in cInstanceCollection)
							{
								// One display object is created per instance, with 0 as the last
								// argument, and collected so that SetFloatyHeight can handle them
								// all in one call.
								NetDisplayObject cNDO = CreateNDOForInstance(cInstance, cArea, 0);
								cNDOs.Add(cNDO);
							}
						}
					}
				}

				// Also runs when cNDOs is empty, for example in an area with no instances.
				SetFloatyHeight(cNDOs, false);

				if (cArea.Tiles.Count > 0)
				{
					// Tile objects are only created for tiles that existed before this call. Tiles
					// just made by InitializeTiles are not passed through CreateNDOForTile here.
					if (bNeedExteriorAction == false)
					{
						foreach (NWN2GameAreaTileData cTileData in cArea.Tiles)
						{
							CreateNDOForTile(cTileData, cArea, true, false, 0);
						}
					}
				}

				//Fill the arrays
				for (int i = 0; i < cArea.DayNightStages.Length; i++)
				{
					// Stages are copied by index, so the scene needs at least as many day/night
					// stages as the area has.
					cScene.DayNightCycleStages[i].CopyFrom(cArea.DayNightStages[i]);
				}

				// Indices 0 to 3 send the north, east, south and west sky ring values, each as a
				// string.
				SkyRingParameters(cScene, 0, cArea.SkyRingNorth.Value.ToString());
				SkyRingParameters(cScene, 1, cArea.SkyRingEast.Value.ToString());
				SkyRingParameters(cScene, 2, cArea.SkyRingSouth.Value.ToString());
				SkyRingParameters(cScene, 3, cArea.SkyRingWest.Value.ToString());

				//Get the audio filenames
				TwoDAFile cAmbientBGTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓊᓖᓋᓒᓎᓗᓝᓜᓘᓞᓗᓍ"));
				TwoDAFile cBackgroundMusicTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓊᓖᓋᓒᓎᓗᓝᓖᓞᓜᓒᓌ"));
				TwoDAFile cAmbientBGDayNightTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓜᓘᓞᓗᓍᓎᓊᓡ"));

				TwoDAColumn cAmbientBGColumn = cAmbientBGTable[StringEncryptor.ᐁ("ᒻᓎᓜᓘᓞᓛᓌᓎ")];
				// The area stores 2DA row numbers. The file names come from one named column of
				// each table, indexed by those rows, while EnvironmentalAudio receives the row
				// number itself.
				cScene.AmbientSoundDaytime = cAmbientBGColumn[cArea.AmbientSoundDaytime.Row];
				cScene.AmbientSoundNight = cAmbientBGColumn[cArea.AmbientSoundNighttime.Row];
				cScene.AmbientSoundDaytimeVolume = cArea.AmbientSoundDaytimeVolume;
				cScene.AmbientSoundNightVolume = cArea.AmbientSoundNighttimeVolume;
				cScene.EnvironmentalAudio = cArea.EnvironmentalAudioEffects.Row;

				//And the music filenames
				TwoDAColumn cBackgroundMusicColumn = cBackgroundMusicTable[StringEncryptor.ᐁ("ᒻᓎᓜᓘᓞᓛᓌᓎ")];
				cScene.MusicBattle = cBackgroundMusicColumn[cArea.MusicBattle.Row];
				cScene.MusicDay = cBackgroundMusicColumn[cArea.MusicDay.Row];
                cScene.MusicNight = cBackgroundMusicColumn[cArea.MusicNight.Row];
				cScene.MusicDelay = cArea.MusicDelay;
				
				//On the Area Properties Music fields, only the dropdown triggers a re-play.
				 //Manually change all of the music parameters through .NET to renderer while the
				 //area is open (new areas are fine with the current setup, since
				 //the AreaProperties mechanism loads the 2DA data after the instance is created).
				NetDisplayManager.Instance.SceneSoundParameters( cScene );
			}
			finally
			{
				// Reset before the waypoint pass below, so that updating one chained waypoint can
				// now spread to the rest of its chain.
				NWN2WaypointTemplate.SuppressAppearanceUpdates = false;
			}

			//
			// We want to do any chain data next
			//
			foreach (NWN2WaypointChain cChain in cArea.WaypointChains)
			{
				//Update them all
				if (cChain.Count > 0)
				{
					// Only the first waypoint of each non-empty chain is updated. Because
					// suppression is now off, UpdateAppearanceForInstance also updates every other
					// waypoint in that chain.
					UpdateAppearanceForInstance(cChain[0]);
				}
			}
			foreach (NWN2WaypointInstance cInstance in cArea.Waypoints)
			{
				// Waypoints that belong to no chain are not reached by the chain pass, so each one
				// is updated on its own.
				if (cInstance.WaypointChain == null)
				{
					UpdateAppearanceForInstance(cInstance);
				}
			}

			// Pairs with the EndUpdating call at the start of the try block, so effects resume
			// only after the whole scene has been filled.
			cScene.SpecialEffectsManager.BeginUpdating();
		}
		public void EndRenderingAreaToWindow(IntPtr cHandle)
		{
			// An unknown handle leaves everything unchanged.
			NetDisplayWindow cWindow = Windows.GetWindowByHandle(cHandle);
			if (cWindow != null)
				CloseWindow(cWindow);
		}
		

		#endregion

		#region Graphics Functions
		public void InitialGraphicsSetup()
		{
			// Reuses the preference-change handler with null arguments, because the handler reads
			// neither of them.
			HandleGraphicsPreferencesChanged(null, null);

			// Needs a loaded module, since the value is read from
			// NWN2ToolsetMainForm.App.Module.ModuleInfo. It is cast to int before it is sent.
			NetDisplayManager.Instance.GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_MinutesPerGameHour, (int)NWN2ToolsetMainForm.App.Module.ModuleInfo.MinutesPerGameHour);
		}
		public void HandleGraphicsPreferencesChanged(object sender, System.EventArgs e)
		{
			NWN2ToolsetGraphicsPreferences tGraphicsPreferences = NWN2ToolsetPreferences.Instance.Graphics;
			
			// Maintain the order of these in the functions
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DayNight, (tGraphicsPreferences.UseDayNightCycle ? 1 : 0));
			// Each boolean preference is sent as 1 or 0. Numeric preferences such as render size
			// and the near and far planes are sent unchanged.
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_FastDayNightCycle, (tGraphicsPreferences.FastDayNightCycle ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_Shadows, (tGraphicsPreferences.Shadows ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_Water, (tGraphicsPreferences.Water ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawOBBs, (tGraphicsPreferences.DisplayOBBs ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawAABBs, (tGraphicsPreferences.DisplayAABBs ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawC2, (tGraphicsPreferences.DisplayC2 ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawC3, (tGraphicsPreferences.DisplayC3 ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawFrusta, (tGraphicsPreferences.DisplayFrusta ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawSkeletons, (tGraphicsPreferences.DisplaySkeletons ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawSurfaceMesh, (tGraphicsPreferences.DisplaySurfaceMesh ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawSurfaceMeshBaked, (tGraphicsPreferences.DisplaySurfaceMeshBaked ? 1 : 0));
			// The walk mesh option follows the DisplayGrid preference, not a preference named
			// after the walk mesh.
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawWalkMesh, (tGraphicsPreferences.DisplayGrid ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawOcclusionGrid, (tGraphicsPreferences.DisplayOcclusionGrid ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_Wireframe, (tGraphicsPreferences.Wireframe ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_RenderWidth, tGraphicsPreferences.RenderSize.Width);
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_RenderHeight, tGraphicsPreferences.RenderSize.Height);
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_NearPlane, tGraphicsPreferences.NearPlane);
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_FarPlane, tGraphicsPreferences.FarPlane);
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_UseAreaFarPlane, (tGraphicsPreferences.UseAreaFarPlane ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_NormalMappedTerrain, (tGraphicsPreferences.NormalMappedTerrain ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawStats, (tGraphicsPreferences.ShowStats ? 1 : 0));

			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_Bloom, (tGraphicsPreferences.Bloom ? 1 : 0));

			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawFog, (tGraphicsPreferences.Fog ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawSky, (tGraphicsPreferences.Sky ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawAmbientSound, (tGraphicsPreferences.AmbientSound ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawPlacedSound, (tGraphicsPreferences.PlacedSound ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawMusic, (tGraphicsPreferences.Music ? 1 : 0));

			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawTreeLeaves, (tGraphicsPreferences.TreeLeaves ? 1 : 0));
			GraphicsOptions(NWN2_GraphicsOptionsSelector.NWN2_RendererGraphicsOptionsSelector_DrawWaypointLines, (tGraphicsPreferences.DisplayWaypointLines ? 1 : 0));

			// The render timeout preference becomes the manager's DefaultTimeout for the calls
			// that follow.
			DefaultTimeout = tGraphicsPreferences.RenderTimeout;
		}
		#endregion

		#region Event Handling
		private void HandleAreaAppearanceChange(object cSender, System.EventArgs e)
		{
			// The sender is expected to be the area itself. If no scene is open for it, or it is
			// not an NWN2GameArea, the change is ignored.
			NetDisplayScene cScene = Scenes.GetSceneByTag(cSender);
			if (cScene == null)
			{
				return;
			}

			NWN2GameArea cArea = cSender as NWN2GameArea;
			if (cArea == null)
			{
				return;
			}

			// The stage event handlers are removed so the copies below are made without them
			// attached, and finally restores them even if a copy throws. The renderer is then
			// refreshed once.
			cScene.RemoveDayNightStageEventHandlers();
			try
			{
				for (int i = 0; i < cArea.DayNightStages.Length; i++)
				{
					cScene.DayNightCycleStages[i].CopyFrom(cArea.DayNightStages[i]);
					// Unlike the initial load, this also sets the sun and moon light on each stage
					// from the area's HasDirectionalLight flag.
					cScene.DayNightCycleStages[i].SunMoonLightEnabled = cArea.HasDirectionalLight;
				}
			}
			finally
			{
				cScene.AddDayNightStageEventHandlers();
			}
			cScene.RefreshDayNightCycleToRenderer();
			

			SkyRingParameters(cScene, 0, cArea.SkyRingNorth.Value.ToString());
			SkyRingParameters(cScene, 1, cArea.SkyRingEast.Value.ToString());
			SkyRingParameters(cScene, 2, cArea.SkyRingSouth.Value.ToString());
			SkyRingParameters(cScene, 3, cArea.SkyRingWest.Value.ToString());

			// Whether the directional light casts shadows is sent as a scene option, which the
			// initial load does not do.
			SceneOptions(cScene, NWN2_SceneOptionsSelector.NWN2_RendererSceneOptionsSelector_DirectionalLightCastsShadow, cArea.DirectionalLightCastsShadows);

			//Get the audio filenames
			TwoDAFile cAmbientBGTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓊᓖᓋᓒᓎᓗᓝᓜᓘᓞᓗᓍ"));
			TwoDAFile cBackgroundMusicTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓊᓖᓋᓒᓎᓗᓝᓖᓞᓜᓒᓌ"));
			TwoDAFile cAmbientBGDayNightTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓜᓘᓞᓗᓍᓎᓊᓡ"));

			TwoDAColumn cAmbientBGColumn = cAmbientBGTable[StringEncryptor.ᐁ("ᒻᓎᓜᓘᓞᓛᓌᓎ")];
			// Same row-to-file-name lookup as in StartRenderingAreaToScene, so edits to the area's
			// sound and music rows reach an open scene.
			cScene.AmbientSoundDaytime = cAmbientBGColumn[cArea.AmbientSoundDaytime.Row];
			cScene.AmbientSoundNight = cAmbientBGColumn[cArea.AmbientSoundNighttime.Row];
			cScene.AmbientSoundDaytimeVolume = cArea.AmbientSoundDaytimeVolume;
			cScene.AmbientSoundNightVolume = cArea.AmbientSoundNighttimeVolume;
			cScene.EnvironmentalAudio = cArea.EnvironmentalAudioEffects.Row;

			//And the music filenames
			TwoDAColumn cBackgroundMusicColumn = cBackgroundMusicTable[StringEncryptor.ᐁ("ᒻᓎᓜᓘᓞᓛᓌᓎ")];
			cScene.MusicBattle = cBackgroundMusicColumn[cArea.MusicBattle.Row];
			cScene.MusicDay = cBackgroundMusicColumn[cArea.MusicDay.Row];
			cScene.MusicNight = cBackgroundMusicColumn[cArea.MusicNight.Row];
			cScene.MusicDelay = cArea.MusicDelay;

			//On the Area Properties Music fields, only the dropdown triggers a re-play.
			//Manually change all of the music parameters through .NET to renderer while the
			//area is open (new areas are fine with the current setup, since
			//the AreaProperties mechanism loads the 2DA data after the instance is created).
			NetDisplayManager.Instance.SceneSoundParameters(cScene);	
		}
		private void HandlePositionChange(object cSender, OEIShared.OEIMath.PositionChangedEventArgs e)
		{
			// Translate Data Object into NDO type
			INWN2SituatedInstance cInstance = cSender as INWN2SituatedInstance;
			// Senders that are not situated instances are ignored.
			if (cInstance == null) return;

			NetDisplayObjectCollection cObjects = Objects.GetObjectsByTag(cInstance);

			// The renderer is asked to move all tagged objects, honouring SnapToWalkmesh. Each
			// object's own Position is then set to the same point so the managed copy matches.
			MoveObjects(cObjects, ChangeType.PositionXYZ, e.SnapToWalkmesh, e.NewPosition);
			foreach (NetDisplayObject cObject in cObjects)
			{
				cObject.Position = e.NewPosition;
			}
		}
		private void HandleOrientationChange(object cSender, OEIShared.OEIMath.OrientationChangedEventArgs e)
		{
			// Translate Data Object into NDO type
			INWN2SituatedInstance cInstance = cSender as INWN2SituatedInstance;
			if (cInstance == null)
				return;

			//Trees have special rules decribed in OC-3914.  Since their orientation is changed
			//by the game on its own, we don't want to rotate the tree at tool event time.  that
			//said, we want to make sure that the tree's orientation is set correctly.
			//Instead we want to ignore (though stamp away) further changes to the orientation - otherwise
			//you get a tree rotating all over the place 
			if (cInstance is NWN2TreeInstance)
				return;

			NetDisplayObjectCollection cObjects = Objects.GetObjectsByTag(cInstance);

			// Every remaining instance's display objects are rotated to the orientation the
			// instance holds now, not to a value taken from the event arguments.
			RotateObjects(cObjects, ChangeType.PositionXYZ, cInstance.Orientation);
		}
		private void HandleLockProperties(INWN2SituatedInstance cInstance, bool lockAll, bool lockx, bool locky)
		{
			if(cInstance == null) return;
			
			// The same three lock flags are applied to each display object tagged with the
			// instance. An instance with no objects changes nothing.
			NetDisplayObjectCollection cObjects = Objects.GetObjectsByTag(cInstance);
			foreach (NetDisplayObject cObject in cObjects)
			{
				LockProperties(cObject,
					lockAll,
					lockx,
					locky);
			}
		}
		#endregion

		#region Instance-specific functions
		/// <summary>
		/// At this point we do not want to pass parameters, we need to rebuild
		/// the NetDisplay Objects completely.
		/// </summary>
		public void HandleAppearanceChange(INWN2Template cTemplate, AppearanceChangeType eType)
		{
			// Only templates that allow appearance updates and are also instances go on to rebuild
			// their display objects.
			if (cTemplate.CanUpdateAppearance() == false) { return; }

			INWN2Instance cInstance = cTemplate as INWN2Instance;
			if (cInstance == null) { return; }

			// NDOs use CLI pointers, which cannot be passed in Multi-threaded .NET invocations, wait for
			// lock
			for (int lCount = 0; lCount < 20000; ++lCount)
			{
				// Tries up to 20000 times, with no delay, to take the synchronized-operation lock.
				// The update runs at most once, and if no attempt succeeds the appearance is not
				// updated.
				if (TryBeginSynchronizedOperation() == true)
				{
					UpdateAppearanceForInstance(cInstance);
					EndSynchronizedOperation();
					break;
				}
			}
		}
		public void UpdateAppearanceForInstance(INWN2Instance cInstance)
		{
			// Make sure we have an NDO first
			NetDisplayObjectCollection cObjects = Objects.GetObjectsByTag(cInstance);

			// Each display object tagged with the instance is handled by the first branch whose
			// type test matches. The model-based branches also need the object to be a
			// NetDisplayModel, and if it is not, none of them updates it.
			foreach (NetDisplayObject cObject in cObjects)
			{
				NetDisplayModel cModel = cObject as NetDisplayModel;
				if ((cInstance is NWN2PlaceableInstance) && (cModel != null))
				{
					UpdateAppearanceForPlaceable(cInstance as NWN2PlaceableInstance, cModel);
				}
				else if ((cInstance is NWN2DoorInstance) && (cModel != null))
				{
					UpdateObject(cInstance as NWN2DoorInstance, cModel);
				}
				else if ((cInstance is NWN2CreatureInstance) && (cModel != null))
				{
					Update(cInstance as NWN2CreatureInstance, cModel);
				}
				else if ((cInstance is NWN2TreeInstance) && (cModel != null))
				{
					UpdateAppearanceForTree(cInstance as NWN2TreeInstance, cModel);
				}
				else if ((cInstance is NWN2StaticCameraInstance) && (cModel != null))
				{
					Update(cInstance as NWN2StaticCameraInstance, cModel);
				}
				else if ((cInstance is NWN2ItemInstance) && (cModel != null))
				{
					UpdateAppearanceForItem(cInstance as NWN2ItemInstance, cModel, false);
				}
				else if ((cInstance is NWN2EnvironmentInstance) && (cModel != null))
				{
					UpdateObject(cInstance as NWN2EnvironmentInstance, cModel);
				}
				else if (cInstance is NWN2SoundInstance)
				{
					UpdateAppearanceForSound(cInstance as NWN2SoundInstance, cObject);
				}
				else if (cInstance is NWN2TriggerInstance)
				{
					(cObject as NetDisplayPolygon).IsAffectingWalkmesh = ((cInstance as NWN2TriggerInstance).TriggerType == TriggerResultType.WalkmeshCutter);
					PolygonUpdate(cObject as NetDisplayPolygon, (cInstance as NWN2TriggerInstance).Geometry);
				}
				else if (cInstance is NWN2EncounterInstance)
				{
					InternalUpdateObject(cInstance as NWN2EncounterInstance, cObject);
				}
				else if (cInstance is NWN2WaypointInstance)
				{
					NWN2WaypointInstance wp = cInstance as NWN2WaypointInstance;
					Update(cInstance as NWN2WaypointInstance, cObject);
					// While SuppressAppearanceUpdates is set, as during StartRenderingAreaToScene,
					// only this waypoint is updated. Otherwise every other waypoint in its chain
					// is updated too, so the links between them stay current.
					if (wp.WaypointChain != null && !NWN2WaypointTemplate.SuppressAppearanceUpdates)
					{
						// Also update the other waypoints connected in the chain
						for (int i = 0; i < wp.WaypointChain.Count; ++i)
						{
							NWN2WaypointInstance linkedWP = wp.WaypointChain[i];
							if (linkedWP != wp)
							{
								NetDisplayObjectCollection list = Objects.GetObjectsByTag(linkedWP);
								foreach (NetDisplayObject obj in list)
								{
									Update(linkedWP, obj);
								}
							}
						}
					}
				}
				else if (cInstance is NWN2PlacedEffectInstance)
				{
					NetDisplaySEF cSEF = cObject as NetDisplaySEF;
					UpdateEffects(cInstance as NWN2PlacedEffectInstance, cSEF);
				}
                else if (cInstance is NWN2LightInstance)
                {
                    Update(cInstance as NWN2LightInstance, cObject);
                }
				else if (cInstance is NWN2StoreInstance) {
					Update(cInstance as NWN2StoreInstance, cModel);
				}
			}

		}
		private void UpdateTintingForInstance(INWN2Instance cInstance)
		{
			// Creatures use per-slot tint sets. Any other tintable instance gets its single Tint
			// applied to every body piece slot below Invalid on each model object.
			if (cInstance is INWN2Tintable)
			{
				INWN2Tintable cTemplate = cInstance as INWN2Tintable;
				if (cInstance is NWN2CreatureInstance)
				{
					UpdateTintingForCreature(cInstance as NWN2CreatureInstance);
					return;
				}

				NetDisplayObjectCollection cObjects = Objects.GetObjectsByTag(cInstance);

				foreach (NetDisplayObject cObject in cObjects)
				{
					if (cObject is NetDisplayModel)
					{
						for (int i = 0; i < (int)NWN2_BodyPieceSlot.Invalid; ++i)
						{
							AppearanceTint(cObject as NetDisplayModel, (NWN2_BodyPieceSlot)i, cTemplate.Tint);
						}
					}
				}
			}
		}
		private void UpdateTintingForCreature(NWN2CreatureInstance cInstance)
		{
			// Make sure we have an NDO first
			NetDisplayObjectCollection cObjects = Objects.GetObjectsByTag(cInstance);

			// Gather tint sets
			OEITintSet[] cTints = new OEITintSet[(int)NWN2_BodyPieceSlot.Invalid];
			// Head and helmet share the head tint, the chest slots share the main tint, and both
			// hair slots use the hair tint. Slots left null are skipped later.
			cTints[(int)NWN2_BodyPieceSlot.Head0] = cInstance.TintHead;
			cTints[(int)NWN2_BodyPieceSlot.Helmet] = cInstance.TintHead;
			cTints[(int)NWN2_BodyPieceSlot.Chest] = cInstance.Tint;
			cTints[(int)NWN2_BodyPieceSlot.Chest0] = cInstance.Tint;
			cTints[(int)NWN2_BodyPieceSlot.Chest1] = cInstance.Tint;
			cTints[(int)NWN2_BodyPieceSlot.Hair0] = cInstance.TintHair;
			cTints[(int)NWN2_BodyPieceSlot.Hair] = cInstance.TintHair;
			foreach (NWN2ArmorAccessory cAccessory in cInstance.Chest.AllArmorAccessories)
			{
				// An accessory with value 0 leaves its slot as it is. Otherwise its tint replaces
				// whatever the mapped model slot held, and a later accessory that maps to the same
				// slot replaces it again.
				if (cAccessory.Accessory != 0)
				{
					int lAppearanceSlot = (int)NWN2Game.NWN2GameGlobals.g_cAccessoryIndexToModelSlotMapping[(int)cAccessory.AccessoryType];
					cTints[lAppearanceSlot] = cAccessory.Tint;
				}
			}

			foreach (NetDisplayObject cObject in cObjects)
			{
				if (cObject is NetDisplayModel)
				{
					for (int i = 0; i < (int)NWN2_BodyPieceSlot.Invalid; ++i)
					{
						if (cTints[i] != null)
						{
							AppearanceTint(cObject as NetDisplayModel, (NWN2_BodyPieceSlot)i, cTints[i]);
						}
					}
				}
			}
		}
		private void UpdateAppearanceForPlaceable(NWN2PlaceableInstance cInstance, NetDisplayModel cModel)
		{
			// The placeable's appearance table is loaded from the 2DA whose name StringEncryptor.ᐁ
			// returns, and is handed to InternalUpdateObject for the model rebuild.
			TwoDAFile cAppearanceTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓙᓕᓊᓌᓎᓊᓋᓕᓎᓜ"));
			InternalUpdateObject(cInstance, cModel, cAppearanceTable);
			// Only static, non-walkable placeables cut the walkmesh. Static=true with
			// IsWalkable=false gives true, and a walkable or non-static placeable gives false.
			cModel.AffectsWalkmesh = cInstance.Static && !cInstance.IsWalkable;
			// The cast and receive shadow settings are sent as ints.
			UpdateShadows(cModel, (int)cInstance.CastsShadow, (int)cInstance.ReceivesShadows);
		}

		#endregion

	}
}
