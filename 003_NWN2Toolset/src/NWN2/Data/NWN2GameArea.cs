using System.Collections;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Drawing.Design;
using Microsoft.DirectX;
using System.Diagnostics;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using VisualHint.SmartPropertyGrid;
using NWN2Toolset;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.EditStubs;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Groups;
using NWN2Toolset.NWN2.UI;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data
{
	public class NWN2GameArea : IGameArea, IOEISerializable, IStubEditable, INWN2Exportable, IDisposable
	{

		#region Event Declarations

		/// <summary>
		/// Static, so one subscriber hears every area and tells them apart by the sender. Raised by
		/// the lighting, sound, music and sky ring setters and by any day-night stage ValueChanged,
		/// on every set, without comparing against the old value.
		/// </summary>
		static public event EventHandler AreaAppearanceChanged;
		/// <summary>
		/// Raised only through TriggerSizeChangeEvent; the Size setter itself does not raise it.
		/// </summary>
		public event EventHandler AreaSizeChanged;
		/// <summary>
		/// Raised by the NorthDirection setter for any non-empty vector, after the value has been
		/// normalized.
		/// </summary>
		public event EventHandler NorthDirectionChanged;

		#endregion

		#region Member Variables

		private string m_sName = string.Empty;
		/// <summary>
		/// Lookup of things by their Name, filled by AddThing and RenameThing. Being a Hashtable,
		/// keys are unique and Add throws when a name is already present.
		/// </summary>
		private Hashtable m_ThingsByName = new Hashtable();
		/// <summary>
		/// Typed view of the container when it is a module; kept in step with
		/// m_GameResourceContainer by the Module and GameResourceContainer setters.
		/// </summary>
		[NonSerialized]
		private NWN2GameModule m_Module = null;
		/// <summary>
		/// Owning module or other container. The Name setter asks it whether a name is already
		/// taken, and RefreshTerrainResource uses its repository.
		/// </summary>
		[NonSerialized]
		private INWN2GameResourceContainer m_GameResourceContainer = null;
		/// <summary>
		/// A single delegate stored through the NameChanged property; the Name setter calls it on
		/// both accepted and rejected renames.
		/// </summary>
		NameChangedEventHandler m_handlerOnNameChange = null;
		/// <summary>
		/// Entries for the area's files, all looked up under the area name with types are, git,
		/// gic, wmp and wlk. Demand and OEISerialize() dereference the first three, so they must be
		/// set before those calls; the terrain pair may be null for an area without terrain files.
		/// </summary>
		IResourceEntry m_AreaResource = null;
		IResourceEntry m_InstanceDataResource = null;
		IResourceEntry m_CommentResource = null;
		IResourceEntry m_TerrainResource = null;
		IResourceEntry m_TerrainWalkmeshResource = null;
		/// <summary>
		/// Creature blueprint entries listed in the .are CreatureCache field; on save only entries
		/// that resolve to a creature blueprint are written.
		/// </summary>
		private ResourceEntryCollection m_cCreatureCache = new ResourceEntryCollection();

		/// <summary>
		/// Chains built from waypoint tags by BuildWaypointChains and kept current by
		/// OnWaypointNameChanged and OnObjectRemoved; Release empties it.
		/// </summary>
		private List< NWN2WaypointChain > m_WaypointChains = new List< NWN2WaypointChain >();

		/// <summary>
		/// Count of outstanding Demand calls. Loaded is true while it is above zero, and only the
		/// call that takes it to one reads the files.
		/// </summary>
		int m_cLoadCount = 0;

		/// <summary>
		/// Tile grid used by areas without terrain. Every constructor points its Area at this
		/// object; unlike the three data objects below, Release does not replace it.
		/// </summary>
		NWN2GameAreaTileDataCollection m_Tiles = new NWN2GameAreaTileDataCollection(null);
		/// <summary>
		/// Area settings written to the .are entry. Release swaps it for a fresh default object, so
		/// property values read while the area is not loaded are defaults.
		/// </summary>
		NWN2GameAreaData m_Data = new NWN2GameAreaData();
		/// <summary>
		/// Placed instances plus sound, music and variable settings, read from and written to the
		/// .git entry.
		/// </summary>
		NWN2GameAreaInstanceData m_InstanceData = new NWN2GameAreaInstanceData();
		/// <summary>
		/// Instance comments kept in the .gic entry; exchanged with m_InstanceData after every load
		/// and before every save.
		/// </summary>
		NWN2GameAreaCommentData m_CommentData = new NWN2GameAreaCommentData();
		/// <summary>
		/// Groups are read from and written into the .are top-level struct, not a separate file.
		/// </summary>
		NWN2GroupCollection m_Groups = new NWN2GroupCollection();

		#endregion

		#region Constructors

		/// <summary>
		/// Builds a detached area with default data and no resource entries. It hooks the
		/// collection handlers but does not set the collections' Tag to this area as
		/// InitializeTagHashtable does.
		/// </summary>
		public NWN2GameArea()
		{
			m_Tiles.Area = this;
			PVPSetting.Row = 3; // By default, it should be pvp customized

			SetupCollectionEventHandlers();
			
		}

		/// <summary>
		/// Creates or opens the area named sName in directory sPath of cRepo through
		/// InitializeArea; cRepo must not be null.
		/// </summary>
		public NWN2GameArea( string sName, string sPath, IResourceRepository cRepo )
		{
			Trace.Assert( cRepo != null, "Repository for area not defined" );
			m_Tiles.Area = this;
			InitializeArea( sName, sPath, cRepo );
		}

		/// <summary>
		/// Wraps an existing .are entry. Name is taken from its ResRef before LoadArea runs,
		/// because InitializeCaches looks up the sibling entries by that name.
		/// </summary>
		public NWN2GameArea(IResourceEntry cEntry)
		{
			m_Tiles.Area = this;
			Name = cEntry.ResRef.Value;
			LoadArea( cEntry );
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Builds the three file paths from the raw sName; e.g. sName "town" in directory D gives
		/// D/town.are, D/town.git and D/town.gic. For an existing .are it re-finds or regenerates
		/// the sibling entries; for a missing one it writes defaults and creates all three entries.
		/// </summary>
		public void InitializeArea( string sName, string sPath, IResourceRepository cRepo )
		{
			// Tags the collections and hooks their insert and remove handlers before anything is
			// loaded or created.
			InitializeTagHashtable();

			string sFullPath = Path.Combine(sPath, sName + ".are");
			string sInstanceFile = Path.Combine (sPath, sName + ".git");
			string sCommentFile = Path.Combine (sPath, sName + ".gic");

			// Goes through the Name setter, so path-illegal characters are stripped and a name
			// already used in the container is rejected; in that case m_sName keeps its old value
			// while the paths above still use sName.
			Name = sName;

			// A missing .are file means a new area: the default data is written to disk first, and
			// only then are repository entries created for the three files.
			if (!File.Exists(sFullPath))
			{
				// new area create the default
				OEISerialize(sFullPath);
				m_InstanceData.OEISerialize(sInstanceFile);
				m_CommentData.OEISerialize(sCommentFile);

				// create the resources
				m_AreaResource = cRepo.CreateResource(sName, BWResourceTypes.GetResourceType("are"));
				m_InstanceDataResource = cRepo.CreateResource(sName, BWResourceTypes.GetResourceType("git"));
				m_CommentResource = cRepo.CreateResource(sName, BWResourceTypes.GetResourceType("gic"));
			}
			else
			{
				// Existing area: find the .are entry, then re-find git, gic, wmp and wlk by name
				// through InitializeCaches, which searches m_AreaResource's own repository.
				m_AreaResource = cRepo.FindResource(new OEIResRef(Name), BWResourceTypes.GetResourceType("are"));
		
				// rebuild all the subresources
				InitializeCaches();

				// When the lookup returned null for the .git, a default one is written from the
				// current, still empty, instance data and a new entry is created; the .gic below
				// is handled the same way.
				if (m_InstanceDataResource == null)
				{
					m_InstanceData.OEISerialize(sInstanceFile);
					m_InstanceDataResource = cRepo.CreateResource(Name, BWResourceTypes.GetResourceType("git"));
				}

				if (m_CommentResource == null)
				{
					m_CommentData.OEISerialize(sCommentFile);
					m_CommentResource = cRepo.CreateResource(Name, BWResourceTypes.GetResourceType("gic"));
				}

				// Check for terrain files that have disappeared
				if (m_TerrainResource is MissingResourceEntry)
				{
					m_TerrainResource = null;
				}
				if (m_TerrainWalkmeshResource is MissingResourceEntry)
				{
					m_TerrainWalkmeshResource = null;
				}
				
			}
		}

		/// <summary>
		/// Adopts an entry found elsewhere and locates its siblings; no file contents are read
		/// until Demand.
		/// </summary>
		private void LoadArea( IResourceEntry cEntry )
		{
			InitializeTagHashtable();

			m_AreaResource = cEntry;
			InitializeCaches();
		}

		/// <summary>
		/// Re-finds all four sibling entries by the area's current Name in the .are entry's
		/// repository, and does nothing when there is no .are entry or it has no repository. A
		/// result can be null or a MissingResourceEntry, which some callers test for.
		/// </summary>
		private void InitializeCaches()
		{
			if (m_AreaResource != null)
			{

				IResourceRepository cRepo = m_AreaResource.Repository;

				if (cRepo != null)
				{
					// rebuild all the subresources
					m_InstanceDataResource = cRepo.FindResource(new OEIResRef(Name), BWResourceTypes.GetResourceType("git"));
					m_CommentResource = cRepo.FindResource(new OEIResRef(Name), BWResourceTypes.GetResourceType("gic"));
					m_TerrainResource = cRepo.FindResource(new OEIResRef(Name), BWResourceTypes.GetResourceType("wmp"));
					m_TerrainWalkmeshResource = cRepo.FindResource(new OEIResRef(Name), BWResourceTypes.GetResourceType("wlk"));
				}
			}
		}

		/// <summary>
		/// Only unsubscribes the collection and day-night handlers; files, entries and loaded data
		/// are left as they are.
		/// </summary>
		public void Dispose()
		{
			TearDownCollectionEventHandlers();
		}
		#endregion

		#region Properties

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
		public string Name
		{
			get
			{
				return m_sName;
			}
			// The stripped name is accepted only if it is non-empty and either no container is set
			// or the container reports it free. On acceptance each non-null entry whose ResRef
			// differs from the name, ignoring case, is renamed to match and NameChanged gets (old,
			// new); on rejection NameChanged gets (old, old), so a listener sees that nothing
			// changed.
			set
			{
				// remember the old
				string sOldName = m_sName;
				// E.g. a value containing path-illegal characters is kept without them, while a
				// value made only of such characters strips to empty and is rejected.
				string sNewName = CommonUtils.StripIllegalPathChars(value);
				if (sNewName != string.Empty)
				{
					if (GameResourceContainer == null || !GameResourceContainer.IsNameOccupied(ModuleResourceType.Area, sNewName))
					{
						// otherwise we can change the name
						m_sName = sNewName;

						
						if (m_AreaResource != null)
						{
							// need to update the resources
							if( string.Compare( value, m_AreaResource.ResRef.Value, true ) != 0 )
							{
								m_AreaResource.ResRef.Value = m_sName;
							}
						}

						if (m_InstanceDataResource != null)
						{
							if( string.Compare( Name, m_InstanceDataResource.ResRef.Value, true ) != 0 )
							{
								m_InstanceDataResource.ResRef.Value = m_sName;
							}
						}

						if (m_CommentResource != null)
						{
							if( string.Compare( Name, m_CommentResource.ResRef.Value, true ) != 0 )
							{
								m_CommentResource.ResRef.Value = m_sName;
							}
						}

						if (m_TerrainResource != null)
						{
							if( string.Compare( Name, m_TerrainResource.ResRef.Value, true ) != 0 )
							{
								m_TerrainResource.ResRef.Value = m_sName;
							}
						}

						// A walkmesh entry that is a MissingResourceEntry is left untouched, so
						// only entries backed by a found resource are renamed.
						if (m_TerrainWalkmeshResource != null && !(m_TerrainWalkmeshResource is MissingResourceEntry))
						{
							if( string.Compare( Name, m_TerrainWalkmeshResource.ResRef.Value, true ) != 0 )
							{
								m_TerrainWalkmeshResource.ResRef.Value = m_sName;
							}
						}

						// notify the folder
						if (m_handlerOnNameChange != null)
							m_handlerOnNameChange(this, new NameChangedEventArgs(this, sOldName, m_sName));
						return;
					}
				}

				// the change wasn't accepted
				if (m_handlerOnNameChange != null)
					m_handlerOnNameChange(this, new NameChangedEventArgs(this, sOldName, sOldName));
			}
		}

		/// <summary>
		/// Returns the live Hashtable, not a copy, so changes made through the IDictionary affect
		/// this area.
		/// </summary>
		[Browsable(false)]
		public IDictionary Things
		{
			get
			{
				return m_ThingsByName;
			}
		}

		/// <summary>
		/// The setter casts with as: a value that is not an NWN2GameModule leaves both m_Module and
		/// the container null.
		/// </summary>
		[Browsable(false)]
		public IGameModule Module
		{
			get
			{
				return m_Module;
			}
			set
			{
				m_Module = value as NWN2GameModule;
				GameResourceContainer = m_Module;
			}
		}

		/// <summary>
		/// Keyed by the thing's current Name; a second thing with the same name makes Hashtable.Add
		/// throw.
		/// </summary>
		public void AddThing(IGameThing oThing)
		{
			m_ThingsByName.Add(oThing.Name, oThing);
		}

		/// <summary>
		/// Looks the thing up by its current Name, so it must run before the thing is renamed; an
		/// absent key is ignored.
		/// </summary>
		public void RemoveThing(IGameThing oThing)
		{
			m_ThingsByName.Remove(oThing.Name);
		}

		/// <summary>
		/// Moves the value from sOldName to sNewName. If sOldName is absent, a null value is stored
		/// under sNewName; if sNewName is already present, Add throws after the old key has already
		/// been removed.
		/// </summary>
		public void RenameThing(string sOldName, string sNewName)
		{
			// store them
			object oThing = m_ThingsByName[sOldName];
			m_ThingsByName.Remove(sOldName);
			m_ThingsByName.Add(sNewName, oThing);
		}

		/// <summary>
		/// Plain get/set of one delegate, so assigning replaces any earlier handler instead of
		/// adding to it.
		/// </summary>
		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return m_handlerOnNameChange;
			}
			set
			{
				m_handlerOnNameChange = value;
			}
		}

		// deletes any saved files
		public void DeleteSavedFiles()
		{
			// Deletes the .are, .git and .gic files plus a .tga and .gif named after the area from
			// the repository directory, then removes the three entries and the freshly found wmp
			// and wlk entries from the repository's Resources. The terrain files are not in the
			// delete list; only their entries go. Nothing happens without an area entry, and any
			// exception, including the null cRepo from a repository that is not a
			// DirectoryResourceRepository, is shown in a message box rather than thrown.
			try
			{
				if (m_AreaResource != null)
				{
					DirectoryResourceRepository cRepo = m_AreaResource.Repository as DirectoryResourceRepository;

					string[] sFiles = 
					{
						Path.Combine(cRepo.DirectoryName, m_AreaResource.FullName),
						Path.Combine(cRepo.DirectoryName, m_InstanceDataResource.FullName),
						Path.Combine(cRepo.DirectoryName, m_CommentResource.FullName),
						Path.Combine(cRepo.DirectoryName, this.Name + ".tga"),
						Path.Combine(cRepo.DirectoryName, this.Name + ".gif")
					};

					// File.Exists guards each delete, so files that are already gone are skipped.
					foreach (string sFile in sFiles)
					{
						if (File.Exists(sFile))
						{
							File.Delete(sFile);
						}
					}
					cRepo.Resources.Remove(m_AreaResource);
					cRepo.Resources.Remove(m_InstanceDataResource);
					cRepo.Resources.Remove(m_CommentResource);
					cRepo.Resources.Remove(cRepo.FindResource(new OEIResRef(this.Name), BWResourceTypes.GetResourceType("wmp")));
					cRepo.Resources.Remove(cRepo.FindResource(new OEIResRef(this.Name), BWResourceTypes.GetResourceType("wlk")));
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show( e.ToString() );
			}
		}

		/// <summary>
		/// m_Module follows the container only when the new value is a module; assigning another
		/// kind of container, or null, leaves m_Module as it was.
		/// </summary>
		[Browsable(false)]
		public INWN2GameResourceContainer GameResourceContainer
		{
			get
			{
				return m_GameResourceContainer;
			}
			set
			{
				m_GameResourceContainer = value;
				if (m_GameResourceContainer is NWN2GameModule)
				{
					m_Module = m_GameResourceContainer as NWN2GameModule;
				}
			}
		}

		#endregion

		#region OEI Serialization

		/// <summary>
		/// Writes the area settings to a file, replacing it even when it is read-only;
		/// InitializeArea uses this for brand-new areas.
		/// </summary>
		public void OEISerialize(string sFilename)
		{
			using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cStream);
				cStream.Close();
			}
		}
		/// <summary>
		/// Builds a GFF file of type "ARE " from m_Data, the creature cache, tiles, day-night
		/// stages and groups, then saves it to the stream. Several field names do not match the
		/// value they hold, and OEIUnserialize reads them back with the same pairing, so both
		/// methods must change together.
		/// </summary>
		public void OEISerialize(Stream cStream)
		{
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = "ARE ";

			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ChanceLightning", (int) m_Data.ChanceLightning));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ChanceRain", (int) m_Data.ChanceRain));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ChanceSnow", (int) m_Data.ChanceSnow));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("PowerLightning", (int) m_Data.PowerLightning));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("PowerRain", (int) m_Data.PowerRain));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("PowerSnow", (int) m_Data.PowerSnow));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("VarLightning", (int) m_Data.VariationLightning));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("VarRain", (int) m_Data.VariationRain));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("VarSnow", (int) m_Data.VariationSnow));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DayNightCycle", (m_Data.DayNightCycle ? (byte)1 : (byte)0)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Comments", m_Data.Comments));
			// DynamicAreaMap and ID are written as -1 whatever the area holds.
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DynamicAreaMap", -1));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DirectionalLightCastsShadows", (m_Data.DirectionalLightCastsShadows ? (byte)1 : (byte)0)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DayNightStages", new GFFList()));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Flags", (uint)m_Data.TerrainFlags));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Height", m_Data.Size.Height));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ID", -1));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("IsAlwaysNight", (m_Data.IsAlwaysNight ? (byte)1 : (byte)0)));

			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OverlandMap", (m_Data.OverlandMap ? (byte)1 : (byte)0)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OvlCameraDist", m_Data.OverlandCameraDistance));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OvlCameraPitch", m_Data.OverlandCameraPitch));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OvlCameraYaw", m_Data.OverlandCameraYaw));

			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("LoadScreenID", m_Data.LoadScreen.RowWORD));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ModListenCheck", m_Data.ModListenCheck));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ModSpotCheck", m_Data.ModSpotCheck));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Name", m_Data.Name));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("NoRest", (m_Data.NoRest ? (byte)1 : (byte)0)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OnEnter", ResourceEntry.SafeResRef(m_Data.OnEnterScript)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OnClientEnter", ResourceEntry.SafeResRef(m_Data.OnClientEnterScript)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OnExit", ResourceEntry.SafeResRef(m_Data.OnExitScript)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OnHeartbeat", ResourceEntry.SafeResRef(m_Data.HeartbeatScript)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("OnUserDefined", ResourceEntry.SafeResRef(m_Data.UserDefinedScript)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("PlayerVsPlayer", (byte)m_Data.PVPSetting.RowByte));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ResRef", new OEIResRef(this.Name)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("SkyBox", m_Data.Skybox.RowByte));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Tag", this.Tag));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Version", (uint)m_Data.Version));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Width", (int)m_Data.Size.Width));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("WindPower", (int)m_Data.WindPower));
			// DefaultEnvMap stores HasTerrain, ShadowOpacity stores UseDayNightFogColor and
			// DefaultFogColor stores HasDirectionalLight, each as 1 or 0.
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DefaultEnvMap", (byte)(m_Data.HasTerrain ? 1 : 0)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("ShadowOpacity", (byte)(m_Data.UseDayNightFogColor ? 1 : 0)));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DefaultFogColor", (byte)(m_Data.HasDirectionalLight ? 1 : 0)));
			// The four sky ring directions go into the sun and moon colour fields as 16-bit rows:
			// East in SunFogColor, North in SunShadowColor, West in MoonFogColor, South in
			// MoonShadowColor.
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("SunFogColor", m_Data.SkyRing.East.RowWORD));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("SunShadowColor", m_Data.SkyRing.North.RowWORD));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("MoonFogColor", m_Data.SkyRing.West.RowWORD));
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("MoonShadowColor", m_Data.SkyRing.South.RowWORD));
			// Only X and Y of the 2D north direction are kept; Z is written as 0.
			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("NorthAxis", GFFStruct.SaveVector3(new Vector3(m_Data.NorthDirection.X, m_Data.NorthDirection.Y, 0.0f), "X", "Y", "Z")));//Bearing Value
			// creature cache
			GFFList cCache = new GFFList();
			{
				// An entry whose blueprint is not found, or is not a creature blueprint, is
				// skipped, so it disappears from the cache after a save and reload.
				foreach( IResourceEntry cEntry in CreatureCache )
				{
					GFFStruct cStruct = new GFFStruct();
					NWN2CreatureBlueprint cBlueprint = NWN2GlobalBlueprintManager.FindBlueprint( cEntry ) as NWN2CreatureBlueprint;
					if( cBlueprint != null )
					{
						cStruct.Fields.Add( GFFField.CreateGFFField( "AppearanceType", cBlueprint.AppearanceType.Row ) );
						cStruct.Fields.Add( GFFField.CreateGFFField( "ResRef", ResourceEntry.SafeResRef( cEntry ) ) );
						cCache.StructList.Add( cStruct );
					}
				}
			}

			cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("CreatureCache", cCache));

			// add the tiles
			{
				GFFList cTiles = new GFFList();
				{
					// Each tile writes its own fields into a fresh struct, kept in collection
					// order so the reader can rebuild the grid in the same sequence.
					foreach (NWN2GameAreaTileData cTile in m_Tiles)
					{
						GFFStruct cTileStruct = new GFFStruct();
						cTile.SaveToGFFStruct( cTileStruct );
						// The tiles are of struct type 17
						cTileStruct.StructType = 17;
						cTiles.StructList.Add(cTileStruct);
					}
				}
				cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Tile_List", cTiles));

				// add the daynightstages
				{
					GFFList cList = new GFFList();
					{
						// Stages are written in index order 0 to 5, then 7, then 6; OEIUnserialize
						// uses the same sequence to map list positions back to stage indices.
						foreach (int i in new int[] { 0, 1, 2, 3, 4, 5, 7, 6 })
						{
							cList.StructList.Add(m_Data.DayNightStages[i].SaveToGFFStruct());
						}
					}
					cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("DayNightStages", cList));
				}

				// Groups add their fields straight into the top-level struct rather than into a
				// sub-list of their own.
				m_Groups.SaveIntoGFFStruct( cFile.TopLevelStruct );

				cFile.Save(cStream);
			}
		}

		/// <summary>
		/// Opens with FileShare.Read, so other readers may have the file open at the same time.
		/// </summary>
		public void OEIUnserialize(string sFilename)
		{
			using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cStream);
				cStream.Close();
			}
		}

		/// <summary>
		/// Fills this area's properties from a GFF stream. Absent fields fall back to the defaults
		/// passed to the Get...Safe calls, mostly zero; DirectionalLightCastsShadows,
		/// DefaultEnvMap, DefaultFogColor and Version default to 1.
		/// </summary>
		public void OEIUnserialize(Stream cStream)
		{
			GFFFile cFile = new GFFFile(cStream);

			// Weather Settings
			ChanceLightning = (WeatherChance)cFile.TopLevelStruct.GetIntSafe("ChanceLightning", 0);
			ChanceRain = (WeatherChance)cFile.TopLevelStruct.GetIntSafe("ChanceRain", 0);
			ChanceSnow = (WeatherChance)cFile.TopLevelStruct.GetIntSafe("ChanceSnow", 0);

			// Weather Power
			PowerLightning = (WeatherPower)cFile.TopLevelStruct.GetIntSafe("PowerLightning", 0);
			PowerRain = (WeatherPower)cFile.TopLevelStruct.GetIntSafe("PowerRain", 0);
			PowerSnow = (WeatherPower)cFile.TopLevelStruct.GetIntSafe("PowerSnow", 0);

			// Weather Variation
			VariationLightning = (WeatherVariation)cFile.TopLevelStruct.GetIntSafe("VarLightning", 0);
			VariationRain = (WeatherVariation)cFile.TopLevelStruct.GetIntSafe("VarRain", 0);
			VariationSnow = (WeatherVariation)cFile.TopLevelStruct.GetIntSafe("VarSnow", 0);

			// General
			Comments = cFile.TopLevelStruct.GetStringSafe("Comments");
			DayNightCycle = cFile.TopLevelStruct.GetByteSafe("DayNightCycle", 0) != 0;
			DirectionalLightCastsShadows = cFile.TopLevelStruct.GetByteSafe("DirectionalLightCastsShadows", 1) != 0;

			TerrainFlags = (AreaTerrainTypes)cFile.TopLevelStruct.GetDwordSafe("Flags", 0);

			IsAlwaysNight = cFile.TopLevelStruct.GetByteSafe("IsAlwaysNight", 0) != 0;
			OverlandMap = cFile.TopLevelStruct.GetByteSafe("OverlandMap", 0) != 0;
			OverlandCameraDistance = cFile.TopLevelStruct.GetFloatSafe("OvlCameraDist", 0);
			OverlandCameraPitch = cFile.TopLevelStruct.GetFloatSafe("OvlCameraPitch", 0);
			OverlandCameraYaw = cFile.TopLevelStruct.GetFloatSafe("OvlCameraYaw", 0);

			LoadScreen.RowWORD = cFile.TopLevelStruct.GetWordSafe("LoadScreenID", 0);
			ModListenCheck = cFile.TopLevelStruct.GetIntSafe("ModListenCheck", 0);
			ModSpotCheck = cFile.TopLevelStruct.GetIntSafe("ModSpotCheck", 0);
			// The GFF "Name" field is the localized display name; the area's Name, which drives
			// resource names, is not touched here.
			DisplayName = cFile.TopLevelStruct.GetExoLocStringSafe( "Name" );
			NoRest = cFile.TopLevelStruct.GetByteSafe("NoRest", 0) != 0;

			// Script resrefs are resolved through ResourceManager as nss entries.
			OnEnterScript = ResourceManager.Instance.GetEntry(cFile.TopLevelStruct.GetResRefSafe("OnEnter"), BWResourceTypes.GetResourceType("nss"));
			OnClientEnterScript = ResourceManager.Instance.GetEntry(cFile.TopLevelStruct.GetResRefSafe("OnClientEnter"), BWResourceTypes.GetResourceType("nss"));
			OnExitScript = ResourceManager.Instance.GetEntry(cFile.TopLevelStruct.GetResRefSafe("OnExit"), BWResourceTypes.GetResourceType("nss"));
			OnHeartbeat = ResourceManager.Instance.GetEntry(cFile.TopLevelStruct.GetResRefSafe("OnHeartbeat"), BWResourceTypes.GetResourceType("nss"));
			OnUserDefined = ResourceManager.Instance.GetEntry(cFile.TopLevelStruct.GetResRefSafe("OnUserDefined"), BWResourceTypes.GetResourceType("nss"));
			// Both are stored as byte rows, so PVPSetting and Skybox only round-trip rows 0 to
			// 255.
			PVPSetting.RowByte = cFile.TopLevelStruct.GetByteSafe("PlayerVsPlayer", 0);
			Skybox.RowByte = cFile.TopLevelStruct.GetByteSafe("SkyBox", 0);
			this.Tag = cFile.TopLevelStruct.GetStringSafe("Tag");
			// Same field-to-direction pairing as OEISerialize uses.
			SkyRingEast.RowWORD = cFile.TopLevelStruct.GetWordSafe("SunFogColor", 0);
			SkyRingWest.RowWORD = cFile.TopLevelStruct.GetWordSafe("MoonFogColor", 0);
			SkyRingSouth.RowWORD = cFile.TopLevelStruct.GetWordSafe("MoonShadowColor", 0);
			SkyRingNorth.RowWORD = cFile.TopLevelStruct.GetWordSafe("SunShadowColor", 0);
			int iWidth = cFile.TopLevelStruct.GetIntSafe("Width", 0);
			int iHeight = cFile.TopLevelStruct.GetIntSafe("Height", 0);
			// Goes through the Size setter, which clamps and, for terrain areas, rounds to
			// multiples of 4. HasTerrain is only read further down, so the rounding follows the
			// HasTerrain value this object held before the call; e.g. with HasTerrain false a
			// stored 40 by 10 becomes 32 by 10.
			this.Size = new System.Drawing.Size(iWidth, iHeight);

			// Tiles are replaced only when the file has a Tile_List, and the grid is sized from
			// the raw Width and Height, not from the clamped Size.
			if (cFile.TopLevelStruct.Contains(("Tile_List")))
			{
				this.Tiles.Clear();
				this.Tiles.Size = new System.Drawing.Size(iWidth, iHeight);

				GFFList cList = cFile.TopLevelStruct["Tile_List"].Value as GFFList;
				foreach (GFFStruct cStruct in cList.StructList)
				{
					NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(this);
					cTile.LoadFromGFFStruct(cStruct);
					this.Tiles.Add(cTile);

					// Each tile's appearance is refreshed as soon as it is added.
					NWN2GameAreaTileData.AppearanceChanged(cTile, true, true);
				}
			}

			Version = (uint)cFile.TopLevelStruct.GetDwordSafe("Version", 1);
			WindPower = (WindType)cFile.TopLevelStruct.GetIntSafe("WindPower", 0);
			HasTerrain = (cFile.TopLevelStruct.GetByteSafe("DefaultEnvMap", 1) != 0);
			UseDayNightFogColor = (cFile.TopLevelStruct.GetByteSafe("ShadowOpacity", 0) != 0);
			HasDirectionalLight = (cFile.TopLevelStruct.GetByteSafe("DefaultFogColor", 1) != 0);
			// A missing north axis falls back to the Y axis
			Vector3 vDir = Vector3.Empty;
			vDir = GFFStruct.GetVector3( cFile.TopLevelStruct.GetStructSafe("NorthAxis"), "X", "Y", "Z" );
			if(vDir == Vector3.Empty)
			{
				vDir = new Vector3(0.0f,1.0f,0.0f);
			}
			// Goes through the NorthDirection setter, which normalizes and raises
			// NorthDirectionChanged; e.g. a stored (3,4,0) becomes (0.6,0.8).
			NorthDirection = new Vector2(vDir.X, vDir.Y);

			// The cache is replaced only when the field exists; without it the current cache is
			// kept. Each stored resref becomes a utc entry from ResourceManager.
			if (cFile.TopLevelStruct.Contains("CreatureCache"))
			{
				CreatureCache.Clear();
				GFFList cList = cFile.TopLevelStruct["CreatureCache"].Value as GFFList;
				foreach (GFFStruct cStruct in cList.StructList)
				{
					IResourceEntry cEntry = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("ResRef"), BWResourceTypes.GetResourceType("utc"));
					CreatureCache.Add(cEntry);
				}
			}


			// daynightstages list
			{
				// List position i fills stage iOrder[i], and a shorter list stops early; e.g.
				// seven structs fill stages 0 to 5 and 7 and leave stage 6 as it was.
				int[] iOrder = new int[] { 0, 1, 2, 3, 4, 5, 7, 6 };

				GFFList cDayNightList = cFile.TopLevelStruct.GetListSafe("DayNightStages");

				for (int i = 0; i < iOrder.Length; i++)
				{
					if (cDayNightList.StructList.Count <= i) break;
					GFFStruct cStruct = cDayNightList[i];
					// Loads into the existing stage objects, so handlers already hooked on them
					// stay attached.
					DayNightStage cDayNightStage = this.DayNightStages[iOrder[i]];
					cDayNightStage.LoadFromGFFStruct(cStruct);
				}
			}

			// GROUPS
			Groups.Clear();
			// Groups are rebuilt with this area passed in; under Demand the instance data has
			// already been read by this point.
			Groups.LoadFromGFFStruct( cFile.TopLevelStruct, this );
		}

		/// <summary>
		/// Saves all three entries in the order .are, .git, .gic. Instance comments are copied into
		/// the comment data first so the .gic holds the latest edits. All three entries must be
		/// non-null; each stream is closed and its entry released before the next is opened.
		/// </summary>
		public void OEISerialize()
		{
			m_InstanceData.SaveCommentsToCommentData(m_CommentData);

			Stream cStream = m_AreaResource.GetStream(true);
			OEISerialize(cStream);
			cStream.Close();
			m_AreaResource.Release();

			cStream = m_InstanceDataResource.GetStream(true);
			m_InstanceData.OEISerialize(cStream);
			cStream.Close();
			m_InstanceDataResource.Release();
			
			cStream = m_CommentResource.GetStream(true);
			m_CommentData.OEISerialize(cStream);
			cStream.Close();
			m_CommentResource.Release();
		}
		#endregion

		#region Demand/Release in Folder

		// release/demand file refs in folder
		[Browsable(false)]
		public bool Loaded
		{
			get
			{
				return (m_cLoadCount > 0);
			}
		}

		/// <summary>
		/// While loaded the area itself is edited; otherwise each call returns a new
		/// NWN2GameAreaEditStub wrapping this area.
		/// </summary>
		[Browsable(false)]
		public object PropertyGridObject
		{
			get
			{
				if (Loaded)
				{
					return this;
				}
				return new NWN2GameAreaEditStub(this);
			}
		}

		/// <summary>
		/// Reference-counted load: every call increments the count, but only the first one with an
		/// area entry reads anything, in the order .git, .are, .gic, then merges comments into the
		/// instance data and builds waypoint chains. Each Demand needs a matching Release. Without
		/// an area entry the count still rises and Loaded becomes true although nothing is read.
		/// </summary>
		public void Demand()
		{
			m_cLoadCount++;

			// do the actual load only once
			if (m_AreaResource == null || m_cLoadCount > 1)
			{
				return;
			}

			// Missing .git or .gic entries are looked up again; if either is still null, the
			// GetStream calls below throw.
			if (m_InstanceDataResource == null || m_CommentResource == null)
			{
				// try to look them up again in the repository
				InitializeCaches();
			}

			// InstanceData
			Stream cStream = m_InstanceDataResource.GetStream(false);
			m_InstanceData.OEIUnserialize(cStream);
			m_InstanceDataResource.Release();

			// Get the AreaData
			cStream = m_AreaResource.GetStream(false);
			// Read after the .git so instance collections are filled before the groups load; this
			// read also sets the area properties and can replace tiles, creature cache and
			// day-night stages.
			this.OEIUnserialize(cStream);
			m_AreaResource.Release();

			// CommentData
			cStream = m_CommentResource.GetStream(false);
			m_CommentData.OEIUnserialize(cStream);
			m_CommentResource.Release();

			// Get the Comments from the Area Comments Data
			m_InstanceData.LoadCommentsFromCommentData(m_CommentData);

			// BuildWaypointChains appends to m_WaypointChains, which Release emptied when the
			// count last reached zero.
			BuildWaypointChains();
		}

		/// <summary>
		/// Decrements the load count; when it reaches exactly zero, the area, instance and comment
		/// data are swapped for fresh defaults and waypoint chains are cleared. Tiles, groups, the
		/// creature cache and resource entries are kept. Calls must pair with Demand calls.
		/// </summary>
		public void Release()
		{
			m_cLoadCount--;
			if (m_cLoadCount == 0)
			{
				// The new data objects bring new instance collections, which is why
				// InitializeTagHashtable runs below to tag them and hook their handlers.
				this.m_Data = new NWN2GameAreaData();
				this.m_InstanceData = new NWN2GameAreaInstanceData();
				this.m_CommentData = new NWN2GameAreaCommentData();

				m_WaypointChains.Clear();

				// hook up the fresh collections
				InitializeTagHashtable();
			}
		}
		#endregion

		#region INWN2Exportable Members

		/// <summary>
		/// Lists only the non-null entries, in the order are, gic, git, wmp, wlk.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection rcExports = new ResourceEntryCollection();

			if( m_AreaResource != null )
				rcExports.Add( m_AreaResource );
			if( m_CommentResource != null )
				rcExports.Add( m_CommentResource );
			if( m_InstanceDataResource != null )
				rcExports.Add( m_InstanceDataResource );
			if( m_TerrainResource != null )
				rcExports.Add( m_TerrainResource );
			if( m_TerrainWalkmeshResource != null )
				rcExports.Add( m_TerrainWalkmeshResource );

			return rcExports;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// I don't know that you'd ever want to version control the terrain file but you never know
			return GetResourcesToExport();
		}

		/// <summary>
		/// Merges the area's basic dependencies with, for every instance in AllInstances, that
		/// instance's own dependencies and the resources it exports. AllInstances leaves out
		/// Treasures, so treasure instances add nothing here.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection rcDependencies = new ResourceEntryCollection();

			rcDependencies.Merge( NWN2TemplateUtils.GetBasicDependencies( this ) );

			// Gather all of the dependencies for everything else that is in the area.  This won't include the referenced templates but it will include
			// any embedded variables that have external dependencies

			foreach( NWN2InstanceCollection cAreaContentsCollection in this.AllInstances )
			{
				foreach( INWN2Exportable cExportable in cAreaContentsCollection )
				{
					rcDependencies.Merge( cExportable.GetResourceDependencies() );

					rcDependencies.Merge( cExportable.GetResourcesToExport() );
				}
			}

			return rcDependencies;
		}

		/// <summary>
		/// Builds "R=" plus the .are FullName, then "~ " plus the FullName of each non-null
		/// terrain, walkmesh, instance and comment entry in that order, and a closing "]". E.g. an
		/// area with only .are and .git entries gives R=A~ G], where R is the .are ResRef and A and
		/// G are the .are and .git FullName values. Empty when there is no area entry.
		/// </summary>
		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				if( m_AreaResource != null )
				{
					StringBuilder sbName = new StringBuilder( m_AreaResource.ResRef.Value + "=" );

					sbName.Append( m_AreaResource.FullName );
					if( m_TerrainResource != null )
					{
						sbName.Append( "~ " + m_TerrainResource.FullName );
					}
					if( m_TerrainWalkmeshResource != null )
					{
						sbName.Append( "~ " + m_TerrainWalkmeshResource.FullName );
					}
					if( m_InstanceDataResource != null )
					{
						sbName.Append( "~ " + m_InstanceDataResource.FullName );
					}
					if( m_CommentResource != null )
					{
						sbName.Append( "~ " + m_CommentResource.FullName );
					}
					sbName.Append( "]" );
					return sbName.ToString();
				}
				else
				{
					return string.Empty;
				}
			}
		}

		#endregion

		#region Data Accessors

		/// <summary>
		/// Lightning and snow weather settings are hidden from the property grid while the rain
		/// ones are shown; all nine still round-trip through the .are file.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "ChanceLightning" )]
		[Browsable(false)]
		public WeatherChance ChanceLightning
		{
			get
			{
				return m_Data.ChanceLightning;
			}
			set
			{
				m_Data.ChanceLightning = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "ChanceRain" )]
		[Browsable(true)]
		public WeatherChance ChanceRain
		{
			get
			{
				return m_Data.ChanceRain;
			}
			set
			{
				m_Data.ChanceRain = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "ChanceSnow" )]
		[Browsable(false)]
		public WeatherChance ChanceSnow
		{
			get
			{
				return m_Data.ChanceSnow;
			}
			set
			{
				m_Data.ChanceSnow = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "PowerLightning" )]
		[Browsable(false)]
		public WeatherPower PowerLightning
		{
			get
			{
				return m_Data.PowerLightning;
			}
			set
			{
				m_Data.PowerLightning = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "PowerRain" )]
		[Browsable(true)]
		public WeatherPower PowerRain
		{
			get
			{
				return m_Data.PowerRain;
			}
			set
			{
				m_Data.PowerRain = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "PowerSnow" )]
		[Browsable(false)]
		public WeatherPower PowerSnow
		{
			get
			{
				return m_Data.PowerSnow;
			}
			set
			{
				m_Data.PowerSnow = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "VariationLightning" )]
		[Browsable(false)]
		public WeatherVariation VariationLightning
		{
			get
			{
				return m_Data.VariationLightning;
			}
			set
			{
				m_Data.VariationLightning = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "VariationRain" )]
		[Browsable(true)]
		public WeatherVariation VariationRain
		{
			get
			{
				return m_Data.VariationRain;
			}
			set
			{
				m_Data.VariationRain = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Weather" )]
		[OEIDescription( typeof( NWN2GameArea ), "VariationSnow" )]
		[Browsable(false)]
		public WeatherVariation VariationSnow
		{
			get
			{
				return m_Data.VariationSnow;
			}
			set
			{
				m_Data.VariationSnow = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "Comments" )]
		public string Comments
		{
			get
			{
				return m_Data.Comments;
			}
			set
			{
				m_Data.Comments = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "DayNightCycle" )]
		public bool DayNightCycle
		{
			get
			{
				return m_Data.DayNightCycle;
			}
			set
			{
				m_Data.DayNightCycle = value;
			}
		}

		/// <summary>
		/// Raises AreaAppearanceChanged after every set, even when the value did not change.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "DirectionalLightCastsShadows" )]
		public bool DirectionalLightCastsShadows
		{
			get
			{
				return m_Data.DirectionalLightCastsShadows;
			}
			set
			{
				m_Data.DirectionalLightCastsShadows = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "OverlandMap" )]
		[OEIDescription( typeof( NWN2GameArea ), "OverlandMap" )]
		public bool OverlandMap
		{
			get
			{
				return m_Data.OverlandMap;
			}
			set
			{
				m_Data.OverlandMap = value;
			}
		}

		/// <summary>
		/// Overland flag and camera values are stored in the OverlandMap and Ovl* fields of the
		/// .are file.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "OverlandMap" )]
        [OEIDescription(typeof(NWN2GameArea),"CameraDistance")]
		public float OverlandCameraDistance
		{
			get
			{
				return m_Data.OverlandCameraDistance;
			}
			set
			{
				m_Data.OverlandCameraDistance = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "OverlandMap" )]
        [OEIDescription(typeof(NWN2GameArea),"CameraPitch")]
		public float OverlandCameraPitch
		{
			get
			{
				return m_Data.OverlandCameraPitch;
			}
			set
			{
				m_Data.OverlandCameraPitch = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "OverlandMap" )]
        [OEIDescription(typeof(NWN2GameArea),"CameraYaw")]
		public float OverlandCameraYaw
		{
			get
			{
				return m_Data.OverlandCameraYaw;
			}
			set
			{
				m_Data.OverlandCameraYaw = value;
			}
		}


		/// <summary>
		/// Bit set that also backs Interior, Underground and Natural, so assigning it replaces all
		/// three at once.
		/// </summary>
		[Browsable(false)]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		public AreaTerrainTypes TerrainFlags
		{
			get
			{
				return m_Data.TerrainFlags;
			}
			set
			{
				m_Data.TerrainFlags = value;
			}
		}


		/// <summary>
		/// Flips one bit of TerrainFlags; it does not reload the day-night stages, which
		/// SetAreaTypePropertiesToDefault does.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "Interior" )]
		public bool Interior
		{
			get
			{
				return m_Data.Interior;
			}
			set
			{
				m_Data.Interior = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "Underground" )]
		public bool Underground
		{
			get
			{
				return m_Data.Underground;
			}
			set
			{
				m_Data.Underground = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "Natural" )]
		public bool Natural
		{
			get
			{
				return m_Data.Natural;
			}
			set
			{
				m_Data.Natural = value;
			}
		}

		/// <summary>
		/// Without terrain each side is clamped to 1..32. With terrain each side is rounded up to a
		/// multiple of 4 and clamped to 4..32; e.g. 5 gives 8/4 = 2, times 4 = 8; 0 gives 0 and
		/// then 4; 33 gives 36 and then 32. Setting Size does not raise AreaSizeChanged.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "Size" )]
		[TypeConverter(typeof(ToStringTypeConverter))]
		[Editor(typeof(NWN2AreaSizeUITypeEditor),typeof(UITypeEditor))]
		public System.Drawing.Size Size
		{
			get
			{
				return m_Data.Size;
			}
			set
			{
				if( HasTerrain )
				{
					// Adding 3 before the truncating division rounds up to the next multiple of 4.
					int iWidth = (int)(((float)value.Width + 3.0f) / 4.0f) * 4;
					int iHeight = (int)(((float)value.Height + 3.0f) / 4.0f) * 4;
					iWidth = Math.Max( Math.Min( 32, iWidth ), 4 );
					iHeight = Math.Max( Math.Min( 32, iHeight ), 4 );

					m_Data.Size.Width = iWidth;
					m_Data.Size.Height = iHeight;
				}
				else
				{
					m_Data.Size.Width = Math.Max(1, Math.Min(value.Width, 32));
					m_Data.Size.Height = Math.Max(1, Math.Min(value.Height, 32));
				}
			}
		}

		/// <summary>
		/// Callers raise AreaSizeChanged through this once they have finished resizing.
		/// </summary>
		public void TriggerSizeChangeEvent()
		{
			if( AreaSizeChanged != null )
				AreaSizeChanged( this, new EventArgs() );
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "IsAlwaysNight" )]
		public bool IsAlwaysNight
		{
			get
			{
				return m_Data.IsAlwaysNight;
			}
			set
			{
				m_Data.IsAlwaysNight = value;
			}
		}

		/// <summary>
		/// Saved as its 16-bit row in LoadScreenID.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "LoadScreen" )]
		public TwoDAReference LoadScreen
		{
			get
			{
				return m_Data.LoadScreen;
			}
			set
			{
				m_Data.LoadScreen = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "ModListenCheck" )]
		public int ModListenCheck
		{
			get
			{
				return m_Data.ModListenCheck;
			}
			set
			{
				m_Data.ModListenCheck = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "ModSpotCheck" )]
		public int ModSpotCheck
		{
			get
			{
				return m_Data.ModSpotCheck;
			}
			set
			{
				m_Data.ModSpotCheck = value;
			}
		}

		/// <summary>
		/// Localized name saved as the GFF "Name" field; separate from the Name property that
		/// drives resource and file names.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "DisplayName" )]
		public OEIExoLocString DisplayName
		{
			get
			{
				return m_Data.Name;
			}
			set
			{
				m_Data.Name = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "NoRest" )]
		public bool NoRest
		{
			get
			{
				return m_Data.NoRest;
			}
			set
			{
				m_Data.NoRest = value;
			}
		}

		[ResourceEntryAttribute( "NSS" )]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
		[OEIDescription( typeof( NWN2GameArea ), "OnEnterScript" )]
		[Editor(typeof(ScriptResourceEntryUITypeEditor),typeof(UITypeEditor))]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		public IResourceEntry OnEnterScript
		{
			get
			{
				return m_Data.OnEnterScript;
			}
			set
			{
				m_Data.OnEnterScript = value;
			}
		}

		[ResourceEntryAttribute( "NSS" )]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
		[OEIDescription( typeof( NWN2GameArea ), "OnClientEnterScript")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor),typeof(UITypeEditor))]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		public IResourceEntry OnClientEnterScript
		{
			get
			{
				return m_Data.OnClientEnterScript;
			}
			set
			{
				m_Data.OnClientEnterScript = value;
			}
		}

		[ResourceEntryAttribute( "NSS" )]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
		[OEIDescription( typeof( NWN2GameArea ), "OnExitScript" )]
		[Editor(typeof(ScriptResourceEntryUITypeEditor),typeof(UITypeEditor))]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		public IResourceEntry OnExitScript
		{
			get
			{
				return m_Data.OnExitScript;
			}
			set
			{
				m_Data.OnExitScript = value;
			}
		}

		[ResourceEntryAttribute( "NSS" )]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
		[OEIDescription( typeof( NWN2GameArea ), "OnHeartbeat" )]
		[Editor(typeof(ScriptResourceEntryUITypeEditor),typeof(UITypeEditor))]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		public IResourceEntry OnHeartbeat
		{
			get
			{
				return m_Data.HeartbeatScript;
			}
			set
			{
				m_Data.HeartbeatScript = value;
			}
		}

		[ResourceEntryAttribute( "NSS" )]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
		[OEIDescription( typeof( NWN2GameArea ), "OnUserDefined" )]
		[Editor(typeof(ScriptResourceEntryUITypeEditor),typeof(UITypeEditor))]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		public IResourceEntry OnUserDefined
		{
			get
			{
				return m_Data.UserDefinedScript;
			}
			set
			{
				m_Data.UserDefinedScript = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "PVPSetting" )]
		public TwoDAReference PVPSetting
		{
			get
			{
				return m_Data.PVPSetting;
			}
			set
			{
				m_Data.PVPSetting = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "Skybox" )]
		[Browsable(false)]
		public TwoDAReference Skybox
		{
			get
			{
				return m_Data.Skybox;
			}
			set
			{
				m_Data.Skybox = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[OEIDescription( typeof( NWN2GameArea ), "Tag" )]
		public string Tag
		{
			get
			{
				return m_Data.Tag;
			}
			set
			{
				m_Data.Tag = value;
			}
		}

		/// <summary>
		/// Read-only in the property grid but set by OEIUnserialize; a file without Version reads
		/// as 1.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[ReadOnly(true)]
		public uint Version
		{
			get
			{
				return m_Data.Version;
			}
			set
			{
				m_Data.Version = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "WindPower" )]
		[Browsable(false)]
		public WindType WindPower
		{
			get
			{
				return m_Data.WindPower;
			}
			set
			{
				m_Data.WindPower = value;
			}
		}

		/// <summary>
		/// Changes how the Size setter rounds, how GetBoundsOfArea scales and whether
		/// InitializeTiles fills tiles; setting it does not re-apply the current Size.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "HasTerrain" )]
		[Browsable(false)]
		[ReadOnly(true)]
		public bool HasTerrain
		{
			get
			{
				return m_Data.HasTerrain;
			}
			set
			{
				m_Data.HasTerrain = value;
			}
		}

		/// <summary>
		/// Raises AreaAppearanceChanged on each set, like DirectionalLightCastsShadows.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Environment" )]
		[OEIDescription( typeof( NWN2GameArea ), "HasDirectionalLight" )]
		public bool HasDirectionalLight
		{
			get
			{
				return m_Data.HasDirectionalLight;
			}
			set
			{
				m_Data.HasDirectionalLight = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Saved in the ShadowOpacity field; its setter raises no event.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Fog" )]
		[OEIDescription( typeof( NWN2GameArea ), "UseDayNightFogColor" )]
		public bool UseDayNightFogColor
		{
			get
			{
				return m_Data.UseDayNightFogColor;
			}
			set
			{
				m_Data.UseDayNightFogColor = value;
			}
		}

		// instance data

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "AmbientSoundDaytime" )]
		public TwoDAReference AmbientSoundDaytime
		{
			// The sound, music and variable properties from here on live in m_InstanceData and are
			// saved to the .git, not the .are; every sound and music setter raises
			// AreaAppearanceChanged.
			get
			{
				return m_InstanceData.AmbientSoundDaytime;
			}
			set
			{
				m_InstanceData.AmbientSoundDaytime = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The grid limits the volume to 0..100 through the validator attribute; the setter itself
		/// stores any int.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "AmbientSoundDaytimeVolume" )]
		[PropertyValidator(typeof(PropertyValidatorMinMax),new object[]{0,100})]
		[PropertyFeel("trackbaredit")]
		public int AmbientSoundDaytimeVolume
		{
			get
			{
				return m_InstanceData.AmbientSoundDaytimeVolume;
			}
			set
			{
				m_InstanceData.AmbientSoundDaytimeVolume = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "AmbientSoundNighttime" )]
		public TwoDAReference AmbientSoundNighttime
		{
			get
			{
				return m_InstanceData.AmbientSoundNighttime;
			}
			set
			{
				m_InstanceData.AmbientSoundNighttime = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "AmbientSoundNighttimeVolume" )]
		[PropertyValidator(typeof(PropertyValidatorMinMax),new object[]{0,100})]
		[PropertyFeel("trackbaredit")]
		public int AmbientSoundNighttimeVolume
		{
			get
			{
				return m_InstanceData.AmbientSoundNighttimeVolume;
			}
			set
			{
				m_InstanceData.AmbientSoundNighttimeVolume = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "EnvironmentalAudioEffects" )]
		public TwoDAReference EnvironmentalAudioEffects
		{
			get
			{
				return m_InstanceData.EnvironmentalAudioEffects;
			}
			set
			{
				m_InstanceData.EnvironmentalAudioEffects = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "MusicBattle" )]
		public TwoDAReference MusicBattle
		{
			get
			{
				return m_InstanceData.MusicBattle;
			}
			set
			{
				m_InstanceData.MusicBattle = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "MusicDay" )]
		public TwoDAReference MusicDay
		{
			get
			{
				return m_InstanceData.MusicDay;
			}
			set
			{
				m_InstanceData.MusicDay = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "MusicDelay" )]
		public int MusicDelay
		{
			get
			{
				return m_InstanceData.MusicDelay;
			}
			set
			{
				m_InstanceData.MusicDelay = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Sound" )]
		[OEIDescription( typeof( NWN2GameArea ), "MusicNight" )]
		public TwoDAReference MusicNight
		{
			get
			{
				return m_InstanceData.MusicNight;
			}
			set
			{
				m_InstanceData.MusicNight = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescription( typeof( NWN2GameArea ), "DayNightStages" )]
		[Editor(typeof(DayNightSetUITypeEditor),typeof(UITypeEditor))]
		public DayNightStage[] DayNightStages
		{
			// Returns the live array, so stages edited in place keep their ValueChanged
			// subscriptions and raise AreaAppearanceChanged.
			get
			{
				return m_Data.DayNightStages;
			}
			set
			{
				int iValue = value.Length;
				int iDayNight = m_Data.DayNightStages.Length;
				m_Data.DayNightStages = value;
			}
		}

		/// <summary>
		/// Instance-data table saved in the .git; its setter raises no event.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
		[OEIDescription( typeof( NWN2GameArea ), "Variables" )]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Variables )]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return m_InstanceData.Variables;
			}
			set
			{
				m_InstanceData.Variables = value;
			}
		}

		/// <summary>
		/// Each sky ring direction is a 2DA row saved as a 16-bit word in one of the sun and moon
		/// colour fields, and each setter raises AreaAppearanceChanged.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescription( typeof( NWN2GameArea ), "SkyRingNorth" )]
		public TwoDAReference SkyRingNorth
		{
			get
			{
				return m_Data.SkyRing.North;
			}
			set
			{
				m_Data.SkyRing.North = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescription( typeof( NWN2GameArea ), "SkyRingEast" )]
		public TwoDAReference SkyRingEast
		{
			get
			{
				return m_Data.SkyRing.East;
			}
			set
			{
				m_Data.SkyRing.East = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescription( typeof( NWN2GameArea ), "SkyRingSouth" )]
		public TwoDAReference SkyRingSouth
		{
			get
			{
				return m_Data.SkyRing.South;
			}
			set
			{
				m_Data.SkyRing.South = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescription( typeof( NWN2GameArea ), "SkyRingWest" )]
		public TwoDAReference SkyRingWest
		{
			get
			{
				return m_Data.SkyRing.West;
			}
			set
			{
				m_Data.SkyRing.West = value;

				if( AreaAppearanceChanged != null )
					AreaAppearanceChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescription( typeof( NWN2GameArea ), "NorthDirection" )]
		[TypeConverter(typeof(Vector2TypeConverter))]
		public Vector2 NorthDirection
		{
			get
			{
				return m_Data.NorthDirection;
			}
			// A zero vector (Vector2.Empty) is ignored, so the stored direction never becomes
			// zero; any other value is normalized before NorthDirectionChanged fires, e.g. (0,2)
			// becomes (0,1).
			set
			{
				if (value != Vector2.Empty)
				{
					m_Data.NorthDirection = value;
					// Normalize works in place here because NorthDirection is a field of m_Data,
					// not a property returning a copy of the struct.
					m_Data.NorthDirection.Normalize();

					if( NorthDirectionChanged != null )
						NorthDirectionChanged( this, EventArgs.Empty );
				}
			}
		}

		#endregion

		#region Resource Accessors

		/// <summary>
		/// Read-only views of the entries; the entries change only through the constructors,
		/// InitializeArea, InitializeCaches and RefreshTerrainResource.
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		public IResourceEntry AreaResource
		{
			get
			{
				return m_AreaResource;
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public IResourceEntry InstanceDataResource
		{
			get
			{
				return m_InstanceDataResource;
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public IResourceEntry CommentResource
		{
			get
			{
				return m_CommentResource;
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public IResourceEntry TerrainResource
		{
			get
			{
				return m_TerrainResource;
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public IResourceEntry TerrainWalkmeshResource
		{
			get
			{
				return m_TerrainWalkmeshResource;
			}
		}

		/// <summary>
		/// Settable; OEIUnserialize clears and refills whichever collection is current instead of
		/// replacing it.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" )]
		[Editor(typeof(NWN2CreatureCacheUITypeEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(NWN2CreatureCacheTypeConverter))]
		public ResourceEntryCollection CreatureCache
		{
			get
			{
				return m_cCreatureCache;
			}
			set
			{
				m_cCreatureCache = value;
			}
		}

		[Browsable(false)]
		public NWN2GameAreaTileDataCollection Tiles
		{
			get
			{
				return m_Tiles;
			}
		}

		[Browsable(false)]
		public NWN2GroupCollection Groups
		{
			get
			{
				return m_Groups;
			}
		}

		/// <summary>
		/// Live list, so callers see chains added and removed by the waypoint handlers.
		/// </summary>
		[Browsable(false)]
		public List< NWN2WaypointChain > WaypointChains
		{
			get
			{
				return m_WaypointChains;
			}
		}

		#endregion

		#region Area Instance Interface

		/// <summary>
		/// Each collection getter reads m_InstanceData at call time, so a collection fetched before
		/// Release is not the one the area uses afterwards.
		/// </summary>
		[Browsable(false)]
		public NWN2InstanceCollection Items{ get {return m_InstanceData.Items;} }

		[Browsable(false)]
		public NWN2InstanceCollection Creatures{ get { return m_InstanceData.Creatures;} }

		[Browsable(false)]
		public NWN2InstanceCollection Doors{ get { return m_InstanceData.Doors;} }

		[Browsable(false)]
		public NWN2InstanceCollection Stores{ get { return m_InstanceData.Stores;} }

		[Browsable(false)]
		public NWN2InstanceCollection Placeables{ get { return m_InstanceData.Placeables;} }

		[Browsable(false)]
		public NWN2InstanceCollection Treasures{ get { return m_InstanceData.Treasures;} }

		[Browsable(false)]
		public NWN2InstanceCollection Triggers{ get { return m_InstanceData.Triggers;} }

		[Browsable(false)]
		public NWN2InstanceCollection Encounters{ get { return m_InstanceData.Encounters;} }

		[Browsable(false)]
		public NWN2InstanceCollection Sounds{ get { return m_InstanceData.Sounds;} }

		[Browsable(false)]
		public NWN2InstanceCollection Waypoints{ get { return m_InstanceData.Waypoints;} }

		[Browsable(false)]
		public NWN2InstanceCollection StaticCameras{ get { return m_InstanceData.StaticCameras;} }

		[Browsable(false)]
		public NWN2InstanceCollection EnvironmentObjects{ get { return m_InstanceData.EnvironmentObjects;} }

		[Browsable(false)]
		public NWN2InstanceCollection Trees{ get { return m_InstanceData.Trees;} }

		[Browsable(false)]
		public NWN2InstanceCollection Lights{ get { return m_InstanceData.Lights;} }

		[Browsable(false)]
		public NWN2InstanceCollection PlacedEffects{ get { return m_InstanceData.PlacedEffects;} }

		/// <summary>
		/// A new array on each call holding 14 collections; Treasures is not among them, though
		/// InitializeTagHashtable tags it.
		/// </summary>
		[Browsable(false)]
		public NWN2InstanceCollection[] AllInstances
		{
			get
			{
				return new NWN2InstanceCollection[]{ Creatures, Doors, Encounters, Items, Placeables, Sounds, StaticCameras, Stores, Triggers, Waypoints, EnvironmentObjects, Trees, Lights, PlacedEffects };
			}
		}

		/// <summary>
		/// Works in three passes: first every hook point container loads its hook points, then
		/// every tile does, and only then does each hookable instance resolve its target against a
		/// combined list of all instances plus the tiles. This way every hook point is loaded
		/// before any FixupHookedTo call.
		/// </summary>
		public void LoadAllHookPoints()
		{
			NWN2InstanceCollection[] cAreaContentsCollections = AllInstances;

			// Gather a collection of all the instances so we can look up regions
			NWN2InstanceCollection cAllInstances = new NWN2InstanceCollection();
			foreach( NWN2InstanceCollection cAreaContentsCollection in cAreaContentsCollections )
			{
				foreach( INWN2Instance cInstance in cAreaContentsCollection )
				{
					cAllInstances.Add( cInstance );
				}
			}

			// First load all of the template hook points
			foreach( NWN2InstanceCollection cAreaContentsCollection in cAreaContentsCollections )
			{
				foreach( INWN2Instance cInstance in cAreaContentsCollection )
				{
					INWN2HookPointContainer cHookContainer = cInstance as INWN2HookPointContainer;
					if( cHookContainer != null )
					{
						cHookContainer.LoadHookPoints();
					}
				}
			}

			// Then the tiles
			foreach( NWN2GameAreaTileData cTile in this.Tiles )
			{
				cTile.LoadHookPoints();
			}

			// Then try to connect them all up.
			foreach( NWN2InstanceCollection cAreaContentsCollection in cAreaContentsCollections )
			{
				foreach( INWN2Instance cInstance in cAreaContentsCollection )
				{
					INWN2HookableInstance cHookableInstance = cInstance as INWN2HookableInstance;
					if( cHookableInstance != null )
					{
						cHookableInstance.FixupHookedTo( cAllInstances, this.Tiles );
					}
				}
			}
		}

		/// <summary>
		/// Sets Tag to this area on all 15 instance collections, Treasures included, and on the
		/// tile collection, then subscribes the insert, remove and day-night handlers. It runs
		/// again after Release because the collections are new objects by then.
		/// </summary>
		private void InitializeTagHashtable()
		{
			NWN2InstanceCollection[] cAreaContentsCollections =
				new NWN2InstanceCollection[]{ Items, Creatures, Doors, Stores, Placeables, Treasures, Triggers, Encounters, Sounds, Waypoints, StaticCameras, EnvironmentObjects, Trees, Lights, PlacedEffects };

			foreach (NWN2InstanceCollection cAreaContentsCollection in cAreaContentsCollections)
			{
				cAreaContentsCollection.Tag = this;
			}

			m_Tiles.Tag = this;

			// setup the event handlers
			SetupCollectionEventHandlers();
		}

#endregion

		#region CollectionFinding

		/// <summary>
		/// Maps an object type to its collection; any other value returns null, which callers must
		/// handle.
		/// </summary>
		public NWN2InstanceCollection GetInstancesForObjectType( NWN2ObjectType eType )
		{
			if( eType == NWN2ObjectType.Item )
			{
				return this.Items;
			}
			else if( eType == NWN2ObjectType.Creature )
			{
				return this.Creatures;
			}
			else if( eType == NWN2ObjectType.Door )
			{
				return this.Doors;
			}
			else if( eType == NWN2ObjectType.Placeable )
			{
				return this.Placeables;
			}
			else if( eType == NWN2ObjectType.Trigger )
			{
				return this.Triggers;
			}
			else if( eType == NWN2ObjectType.Encounter )
			{
				return this.Encounters;
			}
			else if( eType == NWN2ObjectType.Sound )
			{
				return this.Sounds;
			}
			else if( eType == NWN2ObjectType.Store )
			{
				return this.Stores;
			}
			else if( eType == NWN2ObjectType.Waypoint )
			{
				return this.Waypoints;
			}
			else if( eType == NWN2ObjectType.StaticCamera )
			{
				return this.StaticCameras;
			}
			else if( eType == NWN2ObjectType.Environment )
			{
				return this.EnvironmentObjects;
			}
			else if( eType == NWN2ObjectType.Tree )
			{
				return this.Trees;
			}
			else if( eType == NWN2ObjectType.Light )
			{
				return this.Lights;
			}
			else if( eType == NWN2ObjectType.PlacedEffect )
			{
				return this.PlacedEffects;
			}

			return null;
		}

		/// <summary>
		/// Tests the blueprint's runtime type in turn; the first match wins and an unmatched
		/// blueprint gives null.
		/// </summary>
		public NWN2InstanceCollection GetInstancesForBlueprintType( INWN2Blueprint cBlueprint )
		{
			if( cBlueprint is NWN2ItemBlueprint )
			{
				return this.Items;
			}
			else if( cBlueprint is NWN2CreatureBlueprint )
			{
				return this.Creatures;
			}
			else if( cBlueprint is NWN2DoorBlueprint )
			{
				return this.Doors;
			}
			else if( cBlueprint is NWN2PlaceableBlueprint )
			{
				return this.Placeables;
			}
			else if( cBlueprint is NWN2TriggerBlueprint )
			{
				return this.Triggers;
			}
			else if( cBlueprint is NWN2EncounterBlueprint )
			{
				return this.Encounters;
			}
			else if( cBlueprint is NWN2SoundBlueprint )
			{
				return this.Sounds;
			}
			else if( cBlueprint is NWN2StoreBlueprint )
			{
				return this.Stores;
			}
			else if( cBlueprint is NWN2WaypointBlueprint )
			{
				return this.Waypoints;
			}
			else if( cBlueprint is NWN2StaticCameraBlueprint )
			{
				return this.StaticCameras;
			}
			else if( cBlueprint is NWN2EnvironmentBlueprint )
			{
				return this.EnvironmentObjects;
			}
			else if( cBlueprint is NWN2TreeBlueprint )
			{
				return this.Trees;
			}
			else if( cBlueprint is NWN2LightBlueprint )
			{
				return this.Lights;
			}
			else if( cBlueprint is NWN2PlacedEffectBlueprint )
			{
				return this.PlacedEffects;
			}

			return null;
		}

		/// <summary>
		/// Tests the instance's runtime type in turn; the first match wins and an unmatched
		/// instance gives null.
		/// </summary>
		public NWN2InstanceCollection GetInstancesForInstanceType( INWN2Instance cInstance )
		{
			if( cInstance is NWN2ItemInstance )
			{
				return this.Items;
			}
			else if( cInstance is NWN2CreatureInstance )
			{
				return this.Creatures;
			}
			else if( cInstance is NWN2DoorInstance )
			{
				return this.Doors;
			}
			else if( cInstance is NWN2PlaceableInstance )
			{
				return this.Placeables;
			}
			else if( cInstance is NWN2TriggerInstance )
			{
				return this.Triggers;
			}
			else if( cInstance is NWN2EncounterInstance )
			{
				return this.Encounters;
			}
			else if( cInstance is NWN2SoundInstance )
			{
				return this.Sounds;
			}
			else if( cInstance is NWN2StoreInstance )
			{
				return this.Stores;
			}
			else if( cInstance is NWN2WaypointInstance )
			{
				return this.Waypoints;
			}
			else if( cInstance is NWN2StaticCameraInstance )
			{
				return this.StaticCameras;
			}
			else if( cInstance is NWN2EnvironmentInstance )
			{
				return this.EnvironmentObjects;
			}
			else if( cInstance is NWN2TreeInstance )
			{
				return this.Trees;
			}
			else if( cInstance is NWN2LightInstance )
			{
				return this.Lights;
			}
			else if( cInstance is NWN2PlacedEffectInstance )
			{
				return this.PlacedEffects;
			}

			return null;
		}
        /// <summary>
        /// Adds to the collection for the instance's runtime type unless it is already there; an
        /// unmatched type is ignored.
        /// </summary>
        public  void AddInstance(NWN2.Data.Instances.INWN2Instance cInstance)
		{
			NWN2InstanceCollection cCollection = this.GetInstancesForInstanceType( cInstance );
			if( cCollection != null && !cCollection.Contains( cInstance ) )
			{
				cCollection.Add( cInstance );
			}
		}
	
        /// <summary>
        /// Removes from the matching collection only when present; an unmatched type is ignored.
        /// </summary>
        public void RemoveInstance(NWN2.Data.Instances.INWN2Instance cInstance)
		{
			NWN2InstanceCollection cCollection = this.GetInstancesForInstanceType( cInstance );
			if( cCollection != null && cCollection.Contains( cInstance ) )
			{
				cCollection.Remove( cInstance );
			}
		}

		/// <summary>
		/// Gives every instance in cInstances a new Guid, then checks their hooks: a hook to an
		/// instance in the same batch is kept, and any other hook is cleared. E.g. with a batch
		/// holding a hook container and an instance hooked to it, the hook survives; with only the
		/// hooked instance, its HookedTo becomes null.
		/// </summary>
		public void ReGUIDInstances( NWN2InstanceCollection cInstances )
		{
			// Store the previous ids off with the instances so we can deal with hooks afterwards
			Hashtable cOldIBOs = new Hashtable();
			foreach( INWN2Instance cInstance in cInstances )
			{
				// Keyed by old ObjectID; when two instances share an ID only the first is stored,
				// so hooks to the second are cleared below.
				if( !cOldIBOs.Contains( cInstance.ObjectID ) )
				{
					cOldIBOs.Add( cInstance.ObjectID, cInstance );
				}
			}

			// Reguid the instances first so that the hook process will fix up to the correct guids
			foreach( INWN2Instance cInstance in cInstances )
			{
				cInstance.ObjectID = Guid.NewGuid();
			}

			// Fix hooks
			foreach( INWN2Instance cInstance in cInstances )
			{
				INWN2HookableInstance cHookable = cInstance as INWN2HookableInstance;

				if( cHookable != null && cHookable.HookedTo != null )
				{
					INWN2Instance cHookableTo = cHookable.HookedTo as INWN2Instance;

					// The hooked target is looked up by instance, since its ID may have just been
					// replaced when it was in this batch.
					if( !cOldIBOs.ContainsValue( cHookableTo ) )
					{
						// We saw a hook to something that doesn't exist, we don't want to leave this hooked to something that doesn't exist
						cHookable.HookedTo = null;
					}
					else
					{
						INWN2Instance cNewHookableTo = cHookableTo;
						// Assigns the same target back; if it is not an INWN2HookPointContainer,
						// the cast yields null.
						cHookable.HookedTo = cNewHookableTo as INWN2HookPointContainer;
					}
				}
			}
		}

		/// <summary>
		/// X and Y run from 0 to Size times 10 with terrain, or times 9 without, and Z is
		/// unbounded; e.g. an 8 by 8 terrain area gives 80 by 80.
		/// </summary>
		public BoundingBox3 GetBoundsOfArea()
		{
			if( this.HasTerrain )
			{
				return new BoundingBox3( new Vector3( 0, 0, float.MinValue ), new Vector3( this.Size.Width * 10, this.Size.Height * 10, float.MaxValue ) );
			}
			else
			{
				// On non-terrained areas, we are generous with the size so that we erase everything (such as a examination planar image).  The usual area is 9M x 9M x infinity
				return new BoundingBox3( new Vector3( 0, 0, float.MinValue ), new Vector3( this.Size.Width * 9, this.Size.Height * 9, float.MaxValue ) );
			}
		}

		/// <summary>
		/// Box around the positions of situated instances only: the first one sets Min and Max and
		/// later ones expand it. With no situated instance the default BoundingBox3 is returned.
		/// </summary>
		private BoundingBox3 GetBoundsOfInstanceCollection( NWN2InstanceCollection cCollection )
		{
			BoundingBox3 oArea = new BoundingBox3();

			bool bFirst = true;
			foreach( INWN2Instance cInstance in cCollection )
			{
				INWN2SituatedInstance cSituated = cInstance as INWN2SituatedInstance;
				if( cSituated != null )
				{
					if( bFirst )
					{
						oArea.Min = cSituated.Position;
						oArea.Max = cSituated.Position;
						bFirst = false;
					}
					else
					{
						oArea.ExpandToInclude( cSituated.Position );
					}
				}
			}

			return oArea;
		}
#endregion

		/// <summary>
		/// Only for areas without terrain: fills the tile grid at the current Size with the default
		/// tile appearance and turns off directional shadows, which raises AreaAppearanceChanged.
		/// Terrain areas are left as they are.
		/// </summary>
		public void InitializeTiles()
		{
			if( !HasTerrain )
			{
				this.Tiles.FillWithTile( NWN2GameAreaTileData.ms_cDefaultAppearance, Size.Width, Size.Height );
				this.DirectionalLightCastsShadows = false;
			}
		}

		/// <summary>
		/// Re-finds the wmp and wlk entries by Name in the container's repository, so
		/// GameResourceContainer must be set. When a result is missing and the repository is a
		/// DirectoryResourceRepository, an entry is created only if a file named after the .are
		/// ResRef with that extension exists, and otherwise the missing result stays. For other
		/// repositories a missing result becomes null.
		/// </summary>
		public void RefreshTerrainResource()
		{
			IResourceRepository cRepo = GameResourceContainer.Repository;

			m_TerrainResource = cRepo.FindResource(new OEIResRef(this.Name), BWResourceTypes.GetResourceType("wmp"));
			if (m_TerrainResource is MissingResourceEntry || m_TerrainResource == null)
			{
				DirectoryResourceRepository cDirectory = cRepo as DirectoryResourceRepository;
				if (cDirectory != null)
				{
					if (File.Exists(Path.Combine(cDirectory.DirectoryName, m_AreaResource.ResRef.Value + ".wmp")))
					{
						m_TerrainResource = cDirectory.CreateResource(new OEIResRef(m_AreaResource.ResRef.Value), BWResourceTypes.GetResourceType("wmp"));
					}
				}
				else
				{
					m_TerrainResource = null;
				}
			}

			m_TerrainWalkmeshResource = cRepo.FindResource(new OEIResRef(this.Name), BWResourceTypes.GetResourceType("wlk"));
			if (m_TerrainWalkmeshResource is MissingResourceEntry || m_TerrainWalkmeshResource == null)
			{
				DirectoryResourceRepository cDirectory = cRepo as DirectoryResourceRepository;
				if (cDirectory != null)
				{
					if (File.Exists(Path.Combine(cDirectory.DirectoryName, m_AreaResource.ResRef.Value + ".wlk")))
					{
						m_TerrainWalkmeshResource = cDirectory.CreateResource(new OEIResRef(m_AreaResource.ResRef.Value), BWResourceTypes.GetResourceType("wlk"));
					}
				}
				else
				{
					m_TerrainWalkmeshResource = null;
				}
			}
		}
		#region Change Handlers

		/// <summary>
		/// Subscribes to Inserted and Removed on the 14 collections of AllInstances and to
		/// ValueChanged on each current day-night stage. Each call adds another subscription.
		/// </summary>
		void SetupCollectionEventHandlers()
		{
			OEICollectionWithEvents[] cCollections =
				new OEICollectionWithEvents[]{ Creatures, Doors, Encounters, Items, Placeables, Sounds, StaticCameras, Stores, Triggers, Waypoints, EnvironmentObjects, Trees, Lights, PlacedEffects };

			foreach( OEICollectionWithEvents oContents in cCollections )
			{
				oContents.Inserted += new OEICollectionWithEvents.ChangeHandler(OnObjectInserted);
				oContents.Removed += new OEICollectionWithEvents.ChangeHandler(OnObjectRemoved);
			}

			foreach( DayNightStage cDayNightStage in m_Data.DayNightStages )
			{
				cDayNightStage.ValueChanged += new EventHandler( OnDayNightStageValueChanged );
			}
		}

		void TearDownCollectionEventHandlers()
		{
			OEICollectionWithEvents[] cCollections =
				new OEICollectionWithEvents[]{ Creatures, Doors, Encounters, Items, Placeables, Sounds, StaticCameras, Stores, Triggers, Waypoints, EnvironmentObjects, Trees, Lights, PlacedEffects };

			foreach( OEICollectionWithEvents oContents in cCollections )
			{
				// C# delegates compare equal by target and method, so these freshly created
				// delegates remove subscriptions added earlier.
				oContents.Inserted -= new OEICollectionWithEvents.ChangeHandler(OnObjectInserted);
				oContents.Removed -= new OEICollectionWithEvents.ChangeHandler(OnObjectRemoved);
			}

			foreach( DayNightStage cDayNightStage in m_Data.DayNightStages )
			{
				cDayNightStage.ValueChanged -= new EventHandler( OnDayNightStageValueChanged );
			}
		}

		/// <summary>
		/// Runs on every insert into the hooked collections: gives the instance its area
		/// back-reference and, for waypoints, subscribes to renames so chain membership follows the
		/// new name.
		/// </summary>
		void OnObjectInserted( OEICollectionWithEvents cSender, int iIndex, object oObject )
		{
			INWN2Instance oInstance = oObject as INWN2Instance;

			// keep a reference in the instance to the owning area
			oInstance.Area = this;

			if( oInstance is NWN2WaypointInstance )
			{
				( oInstance as NWN2WaypointInstance ).NameChanged += new NameChangedEventHandler(OnWaypointNameChanged);
			}
		}

		/// <summary>
		/// Reverses the insert: clears Area; when the removed object is a hook point container,
		/// hookables found hooked to it are removed from the area too; a removed waypoint leaves
		/// its chain.
		/// </summary>
		void OnObjectRemoved( OEICollectionWithEvents cSender, int iIndex, object oObject )
		{
			INWN2Instance oInstance = oObject as INWN2Instance;

			oInstance.Area = null;

			if( oInstance is INWN2HookPointContainer )
			{
				// We need to free up all the hook references for this instance
				List< INWN2HookableInstance > rHookableToRemove = new List<INWN2HookableInstance>();

				// Hookables are gathered first and removed afterwards, because removing inside
				// these foreach loops would change a collection while it is being enumerated.
				foreach( NWN2InstanceCollection cCollection in this.AllInstances )
				{
					foreach( INWN2Instance cCollectionInstance in cCollection )
					{
						if( !( cCollectionInstance is INWN2HookableInstance ) )
							break;

						INWN2HookableInstance cHookable = cCollectionInstance as INWN2HookableInstance;
						if( cHookable.HookedTo == oInstance as INWN2HookPointContainer )
						{
							rHookableToRemove.Add( cHookable );
						}
					}
				}

				// Remove all of the dependant hookables as well
				foreach( INWN2HookableInstance cHookableToRemove in rHookableToRemove )
				{
					// The collection is chosen by the instance's ObjectType through
					// GetInstancesForObjectType.
					GetInstancesForObjectType( ( cHookableToRemove as INWN2Instance ).ObjectType ).Remove( cHookableToRemove as INWN2Instance );
				}
			}

			// The waypoint leaves its chain: an emptied chain is dropped, otherwise the chain's
			// first waypoint gets an appearance refresh. Its rename handler is removed as well.
			if( oInstance is NWN2WaypointInstance )
			{
				NWN2WaypointInstance cWaypoint = oInstance as NWN2WaypointInstance;
				if( cWaypoint.WaypointChain != null )
				{
					NWN2WaypointChain wp = cWaypoint.WaypointChain;
					wp.RemoveWaypoint( cWaypoint );
					if( wp.Count == 0 )
					{
						m_WaypointChains.Remove( wp );
					}
					else if( NWN2WaypointTemplate.AppearanceChanged != null )
					{
						NWN2WaypointTemplate.AppearanceChanged( wp[ 0 ], AppearanceChangeType.All );
					}
				}

				cWaypoint.NameChanged -= new NameChangedEventHandler( OnWaypointNameChanged );
			}
		}

		/// <summary>
		/// Forwards any stage edit as an area appearance change, with the area as sender.
		/// </summary>
		void OnDayNightStageValueChanged( object oSender, EventArgs e )
		{
			if( AreaAppearanceChanged != null )
				AreaAppearanceChanged( this, EventArgs.Empty );
		}
		#endregion

		/**************************************************************************
		 
        Waypoint Chain management
			
         *************************************************************************/

		public void SetAreaTypePropertiesToDefault()
		{
			// Reloads the day-night stages, interior defaults or the XML values according to the
			// Interior flag, and then sets flags for that type: interiors get Natural off and no
			// day-night cycle, exteriors Natural on with a cycle, and both get directional light.
			m_Data.InitDayNightStageArray();

			if( m_Data.Interior )
			{
				m_Data.Natural = false;
				m_Data.HasDirectionalLight = true;
				m_Data.DayNightCycle = false;
			}
			else
			{
				m_Data.Natural = true;
				m_Data.HasDirectionalLight = true;
				m_Data.DayNightCycle = true;
			}
		}
		/// <summary>
		/// Groups waypoints by the sequence name derived from their tag; a waypoint whose tag
		/// yields no sequence name, or the tag itself, joins no chain. Chain names match ignoring
		/// case, waypoints are appended in collection order, and the list is not cleared first.
		/// </summary>
		public void BuildWaypointChains()
		{
			foreach( NWN2WaypointInstance wp in Waypoints )
			{
				string sSequenceName = NWN2WaypointInstance.GetWaypointSequenceName( wp.Tag );

				if( sSequenceName == wp.Tag || sSequenceName == null || sSequenceName == string.Empty )
					continue;

				NWN2WaypointChain cChain = GetWaypointChainForSequenceName( sSequenceName );

				if( cChain != null )
				{
					cChain.AddWaypoint( wp );
				}
				else
				{
					cChain = new NWN2WaypointChain( sSequenceName );
					cChain.AddWaypoint( wp );
					m_WaypointChains.Add( cChain );
				}
			}
		}

		/// <summary>
		/// Looks the chain up through the waypoint's current tag.
		/// </summary>
		public NWN2WaypointChain GetWaypointChainForWaypoint( NWN2WaypointInstance cInstance )
		{
			return GetWaypointChainForTag( cInstance.Tag );
		}

		/// <summary>
		/// Same rule as BuildWaypointChains: null when the tag has no separate sequence name or no
		/// chain of that name exists.
		/// </summary>
		public NWN2WaypointChain GetWaypointChainForTag( string sTag )
		{
			string sSequenceName = NWN2WaypointInstance.GetWaypointSequenceName( sTag );

			if( sSequenceName == null || sSequenceName == string.Empty || sSequenceName == sTag )
				return null;

			return GetWaypointChainForSequenceName( sSequenceName );
		}

		/// <summary>
		/// Linear search by chain name ignoring case; returns the first match or null.
		/// </summary>
		public NWN2WaypointChain GetWaypointChainForSequenceName( string sSequenceName )
		{
			foreach( NWN2WaypointChain cChain in m_WaypointChains )
			{
				if ( string.Compare( cChain.Name, sSequenceName, true ) == 0 )
					return cChain;
			}

			return null;
		}

		/// <summary>
		/// Moves a renamed waypoint between chains. Nothing happens if it already sits in the chain
		/// for the new name; otherwise it leaves its old chain, which is dropped if emptied or has
		/// its first waypoint refreshed, then joins or creates the chain for the new sequence name
		/// unless that name gives no chain.
		/// </summary>
		void OnWaypointNameChanged( object sender, NameChangedEventArgs e )
		{
			NWN2WaypointInstance cInstance = sender as NWN2WaypointInstance;

			string sNewSequenceName = NWN2WaypointInstance.GetWaypointSequenceName( e.NewName );

			NWN2WaypointChain cNewChain = GetWaypointChainForSequenceName( sNewSequenceName );

			if( cInstance.WaypointChain != null && cInstance.WaypointChain == cNewChain )
			{
				// Already in the correct chain, no reason to continue
				return;
			}

			// First remove it from its currect chain
			if( cInstance.WaypointChain != null )
			{
				NWN2WaypointChain cOldChain = cInstance.WaypointChain;
				cOldChain.RemoveWaypoint( cInstance );
				if( cOldChain.Count == 0 )
				{
					m_WaypointChains.Remove( cOldChain );
				}
				else if( NWN2WaypointTemplate.AppearanceChanged != null )
				{
					NWN2WaypointTemplate.AppearanceChanged( cOldChain[ 0 ], AppearanceChangeType.All );
				}
			}

			if( sNewSequenceName == cInstance.Tag || sNewSequenceName == null || sNewSequenceName == string.Empty )
			{
				// Not in a new chain
				return;
			}

			// Make sure we have a new chain
			if( cNewChain == null )
			{
				cNewChain = new NWN2WaypointChain( sNewSequenceName );
				m_WaypointChains.Add( cNewChain );
			}

			cNewChain.AddWaypoint( cInstance );
		}
	}
}
