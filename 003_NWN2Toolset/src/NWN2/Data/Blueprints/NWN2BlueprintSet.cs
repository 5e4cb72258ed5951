/*
 * Organises a module's blueprints into one collection per NWN2ObjectType, with all collections
 * held in a single array built at construction. Each collection's Tag holds a tuple with the
 * object type, the .NET type used to build blueprints, the resource extension and, once set, the
 * owner. LoadBlueprints and LoadBlueprint turn resource entries from repositories into blueprint
 * objects through reflection and file them by extension. SaveBlueprints writes every loaded
 * blueprint back through its own serializer. The lookup methods convert between object types,
 * extension strings and numeric resource types, and throw on anything they do not know.
 */
using System;
using System.Collections;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using OEIShared.IO;
using OEIShared.Utils;
using System.ComponentModel;
using System.Reflection;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	public class NWN2BlueprintSet : INWN2BlueprintSet
	{
		/// <summary>
		/// Builds one collection per enum value, in the order Enum.GetValues returns them, which is
		/// sorted by underlying value. Any enum member without a case below makes the constructor
		/// throw, so a new object type needs a case here before any set can be created.
		/// </summary>
		public NWN2BlueprintSet(NWN2BlueprintLocationType eLocation)
		{
			m_eLocation = eLocation;

			// The two arrays below are filled in parallel: slot i of each describes the enum value
			// at position i.
			Array values = Enum.GetValues(typeof (NWN2ObjectType));

			Type[] blueprintConstructorTypes = new Type[values.Length];
			string[] resourceExtensions = new string[values.Length];

			for (int i = 0; i < values.Length; i++)
			{
				NWN2ObjectType eType = (NWN2ObjectType) values.GetValue(i);

				switch (eType)
				{
					case NWN2ObjectType.Creature:
						blueprintConstructorTypes[i] = typeof (NWN2CreatureBlueprint);
						resourceExtensions[i] = "utc";
						break;
					case NWN2ObjectType.Door:
						blueprintConstructorTypes[i] = typeof (NWN2DoorBlueprint);
						resourceExtensions[i] = "utd";
						break;
					case NWN2ObjectType.Encounter:
						blueprintConstructorTypes[i] = typeof (NWN2EncounterBlueprint);
						resourceExtensions[i] = "ute";
						break;
					case NWN2ObjectType.Environment:
						blueprintConstructorTypes[i] = typeof (NWN2EnvironmentBlueprint);
						resourceExtensions[i] = "env";
						break;
					case NWN2ObjectType.Item:
						blueprintConstructorTypes[i] = typeof (NWN2ItemBlueprint);
						resourceExtensions[i] = "uti";
						break;
					case NWN2ObjectType.Light:
						blueprintConstructorTypes[i] = typeof (NWN2LightBlueprint);
						resourceExtensions[i] = "ulf";
						break;
					case NWN2ObjectType.Placeable:
						blueprintConstructorTypes[i] = typeof (NWN2PlaceableBlueprint);
						resourceExtensions[i] = "utp";
						break;
					case NWN2ObjectType.Sound:
						blueprintConstructorTypes[i] = typeof (NWN2SoundBlueprint);
						resourceExtensions[i] = "uts";
						break;
					case NWN2ObjectType.StaticCamera:
						blueprintConstructorTypes[i] = typeof (NWN2StaticCameraBlueprint);
						resourceExtensions[i] = "utt";
						break;
					case NWN2ObjectType.Store:
						blueprintConstructorTypes[i] = typeof (NWN2StoreBlueprint);
						resourceExtensions[i] = "utm";
						break;
					case NWN2ObjectType.Tree:
						blueprintConstructorTypes[i] = typeof (NWN2TreeBlueprint);
						// Trees use the compound extension "utt-tree", while "utt" belongs to
						// StaticCamera, so the two can never be confused in the string lookups.
						resourceExtensions[i] = "utt-tree";
						break;
					case NWN2ObjectType.Trigger:
						blueprintConstructorTypes[i] = typeof (NWN2TriggerBlueprint);
						resourceExtensions[i] = "utr";
						break;
					case NWN2ObjectType.Waypoint:
						blueprintConstructorTypes[i] = typeof (NWN2WaypointBlueprint);
						resourceExtensions[i] = "utw";
						break;
					case NWN2ObjectType.PlacedEffect:
						blueprintConstructorTypes[i] = typeof (NWN2PlacedEffectBlueprint);
						resourceExtensions[i] = "pfx";
						break;
					case NWN2ObjectType.Prefab:
						// Prefabs are built as NWN2Group rather than a blueprint class, so
						// ConstructBlueprintFromEntry needs NWN2Group to have a constructor taking
						// a GFFStruct.
						blueprintConstructorTypes[i] = typeof (NWN2Group);
						resourceExtensions[i] = "prefab";
						break;
					default:
						throw new Exception("Unrecognized Blueprint Type");
				}
			}

			m_aBlueprintCollections = new NWN2BlueprintCollection[values.Length];

			for (int i = 0; i < values.Length; i++)
			{
				m_aBlueprintCollections[i] = new NWN2BlueprintCollection();
				// The tuple in Tag is the only record of what a slot holds; LoadBlueprints,
				// LoadBlueprint and BlueprintOwner all read it back from here.
				m_aBlueprintCollections[i].Tag = new NWN2BlueprintSetInfoTuple((NWN2ObjectType) values.GetValue(i), blueprintConstructorTypes[i],
				                                                               resourceExtensions[i]);
			}
		}

		#region Properties

		/// <summary>
		/// Each getter returns a fixed array slot, so the index must match the enum value's
		/// position in the sorted GetValues order used by the constructor.
		/// </summary>
		public NWN2BlueprintCollection Creatures
		{
			get { return m_aBlueprintCollections[0]; }
		}

		public NWN2BlueprintCollection Doors
		{
			get { return m_aBlueprintCollections[1]; }
		}

		public NWN2BlueprintCollection Encounters
		{
			get { return m_aBlueprintCollections[2]; }
		}

		public NWN2BlueprintCollection Items
		{
			get { return m_aBlueprintCollections[3]; }
		}

		public NWN2BlueprintCollection Placeables
		{
			get { return m_aBlueprintCollections[4]; }
		}

		public NWN2BlueprintCollection Sounds
		{
			get { return m_aBlueprintCollections[5]; }
		}

		public NWN2BlueprintCollection StaticCameras
		{
			get { return m_aBlueprintCollections[6]; }
		}

		public NWN2BlueprintCollection Stores
		{
			get { return m_aBlueprintCollections[7]; }
		}

		public NWN2BlueprintCollection Triggers
		{
			get { return m_aBlueprintCollections[8]; }
		}

		public NWN2BlueprintCollection Waypoints
		{
			get { return m_aBlueprintCollections[9]; }
		}

		public NWN2BlueprintCollection Trees
		{
			get { return m_aBlueprintCollections[11]; }
		}

		public NWN2BlueprintCollection EnvironmentObjects
		{
			get { return m_aBlueprintCollections[10]; }
		}

		public NWN2BlueprintCollection Lights
		{
			get { return m_aBlueprintCollections[12]; }
		}
		
		public NWN2BlueprintCollection PlacedEffects
		{
			get { return m_aBlueprintCollections[13]; }
		}

		public NWN2BlueprintCollection Prefabs
		{
			get { return m_aBlueprintCollections[14]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a new list of numeric resource types, one per extension string, in the fixed
		/// order written below.
		/// </summary>
		public static ArrayList GetResourceTypesForBlueprints()
		{
			ArrayList aResourceTypes = new ArrayList();

			aResourceTypes.Add(BWResourceTypes.GetResourceType("utc"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utd"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("ute"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("uti"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utp"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("uts"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utt"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utm"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utr"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utw"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("utt-tree"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("env"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("ulf"));
			aResourceTypes.Add(BWResourceTypes.GetResourceType("pfx"));

			return aResourceTypes;
		}

		/// <summary>
		/// Looks only in the collection chosen by the blueprint's own ObjectType; an unrecognised
		/// type throws instead of returning false.
		/// </summary>
		public bool Contains(INWN2Blueprint cBlueprint)
		{
			return GetBlueprintCollectionForType(cBlueprint.ObjectType).Contains(cBlueprint);
		}

		/// <summary>
		/// Maps an object type to its collection through the named properties, so a result is only
		/// correct if those properties' indices match the constructor's order.
		/// </summary>
		public NWN2BlueprintCollection GetBlueprintCollectionForType(NWN2ObjectType cType)
		{
			switch (cType)
			{
				case NWN2ObjectType.Creature:
					return Creatures;
				case NWN2ObjectType.Door:
					return Doors;
				case NWN2ObjectType.Encounter:
					return Encounters;
				case NWN2ObjectType.Environment:
					return this.EnvironmentObjects;
				case NWN2ObjectType.Item:
					return Items;
				case NWN2ObjectType.Light:
					return Lights;
				case NWN2ObjectType.Placeable:
					return Placeables;
				case NWN2ObjectType.Sound:
					return Sounds;
				case NWN2ObjectType.StaticCamera:
					return StaticCameras;
				case NWN2ObjectType.Store:
					return Stores;
				case NWN2ObjectType.Tree:
					return Trees;
				case NWN2ObjectType.Trigger:
					return Triggers;
				case NWN2ObjectType.Waypoint:
					return Waypoints;
				case NWN2ObjectType.PlacedEffect:
					return PlacedEffects;
				case NWN2ObjectType.Prefab:
					return Prefabs;
				default:
					throw new Exception("Unrecognized Blueprint Type");
			}
		}

		/// <summary>
		/// Converts the numeric resource type to its extension string and reuses the string
		/// overload, so an unknown type surfaces as that overload's exception.
		/// </summary>
		public NWN2BlueprintCollection GetBlueprintCollectionForResourceType(ushort usResourceType)
		{
			return GetBlueprintCollectionForResourceType(BWResourceTypes.GetFileExtension(usResourceType));
		}

		/// <summary>
		/// String-to-object-type counterpart of GetBlueprintCollectionForResourceType(string); both
		/// switches must list the same extensions, including "prefab". Example: "ulf" gives Light.
		/// </summary>
		public static NWN2ObjectType GetObjectTypeForBlueprintResourceType(string sResourceType)
		{
			switch (sResourceType)
			{
				case "utc":
					return NWN2ObjectType.Creature;
				case "utd":
					return NWN2ObjectType.Door;
				case "ute":
					return NWN2ObjectType.Encounter;
				case "uti":
					return NWN2ObjectType.Item;
				case "utp":
					return NWN2ObjectType.Placeable;
				case "uts":
					return NWN2ObjectType.Sound;
				case "utt":
					return NWN2ObjectType.StaticCamera;
				case "utm":
					return NWN2ObjectType.Store;
				case "utr":
					return NWN2ObjectType.Trigger;
				case "utw":
					return NWN2ObjectType.Waypoint;
				case "ulf":
					return NWN2ObjectType.Light;
				case "utt-tree":
					return NWN2ObjectType.Tree;
				case "env":
					return NWN2ObjectType.Environment;
				case "pfx":
					return NWN2ObjectType.PlacedEffect;
				case "prefab":
					return NWN2ObjectType.Prefab;
				default:
					throw new Exception("Unrecognized Blueprint Type");
			}
		}


		/// <summary>
		/// Same conversion as the string overload, after turning the number into its extension.
		/// </summary>
		public static NWN2ObjectType GetObjectTypeForBlueprintResourceType(ushort usResourceType)
		{
			return GetObjectTypeForBlueprintResourceType(BWResourceTypes.GetFileExtension(usResourceType));
		}

		/// <summary>
		/// Matches exact extension strings; the exception text includes the string, which helps
		/// when an unexpected resource reaches LoadBlueprint.
		/// </summary>
		public NWN2BlueprintCollection GetBlueprintCollectionForResourceType(string sResourceType)
		{
			switch (sResourceType)
			{
				case "utc":
					return Creatures;
				case "utd":
					return Doors;
				case "ute":
					return Encounters;
				case "uti":
					return Items;
				case "utp":
					return Placeables;
				case "uts":
					return Sounds;
				case "utt":
					return StaticCameras;
				case "utm":
					return Stores;
				case "utr":
					return Triggers;
				case "utw":
					return Waypoints;
				case "ulf":
					return Lights;
				case "utt-tree":
					return Trees;
				case "env":
					return this.EnvironmentObjects;
				case "pfx":
					return PlacedEffects;
				case "prefab":
					return Prefabs;
				default:
					throw new Exception("Unrecognized Blueprint Type: " + sResourceType);
			}
		}

		/// <summary>
		/// Serialises every blueprint in every collection. A failure shows the exception in a
		/// message box and moves on to the next blueprint, so one bad blueprint does not stop the
		/// rest from saving.
		/// </summary>
		public void SaveBlueprints()
		{
			foreach (NWN2BlueprintCollection collection in BlueprintCollections)
			{
				foreach (INWN2Blueprint blueprint in collection)
				{
					try
					{
						blueprint.OEISerialize();
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(ex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds every collection from scratch: each is cleared before its repositories are
		/// scanned. Repositories are read in the order given, and a resource found in several
		/// repositories is added once per repository.
		/// </summary>
		public void LoadBlueprints(ResourceRepositoryCollection cRepositories)
		{
			foreach (NWN2BlueprintCollection collection in BlueprintCollections)
			{
				collection.Clear();

				NWN2BlueprintSetInfoTuple tag = collection.Tag as NWN2BlueprintSetInfoTuple;
				// Read once per collection, since every resource of this extension is built with
				// the same type.
				Type cInstanceType = tag.ConstructorType;

				foreach (IResourceRepository repository in cRepositories)
				{
					// Asks the repository for all entries of this collection's extension,
					// converted to the numeric resource type.
					OEIGenericCollectionWithEvents<IResourceEntry> resourcesForType = repository.FindResourcesByType(BWResourceTypes.GetResourceType(tag.ResourceExtension));

					foreach (IResourceEntry entry in resourcesForType)
					{
						// A failing entry is reported in a message box and skipped; the remaining
						// entries and collections still load.
						try
						{
							INWN2Blueprint blueprint = ConstructBlueprintFromEntry(entry, cInstanceType);
							collection.Add(blueprint);
						}
						catch (Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(ex.ToString());
						}
						finally
						{
							// Runs whether construction succeeded or threw, so each entry is
							// released once it has been handled.
							entry.Release();
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a single entry to the collection chosen by its resource type, without clearing
		/// anything. Unlike LoadBlueprints it has no catch, so an unknown extension or a failed
		/// construction reaches the caller.
		/// </summary>
		public void LoadBlueprint(IResourceEntry cEntry)
		{
			NWN2BlueprintCollection collection = GetBlueprintCollectionForResourceType(cEntry.ResourceType);
			NWN2BlueprintSetInfoTuple tag = collection.Tag as NWN2BlueprintSetInfoTuple;
			collection.Add(this.ConstructBlueprintFromEntry(cEntry, tag.ConstructorType));
		}

		/// <summary>
		/// Finds a public constructor taking a GFFStruct on the given type and calls it with the
		/// top-level struct of a GFF file read from the entry's stream. If the type has no such
		/// constructor, GetConstructor returns null and the call throws.
		/// </summary>
		private INWN2Blueprint ConstructBlueprintFromEntry(IResourceEntry entry, Type type)
		{
			INWN2Blueprint blueprint = type.GetConstructor(new Type[] {typeof (OEIShared.IO.GFF.GFFStruct)})
			                               .Invoke(new object[] {new OEIShared.IO.GFF.GFFFile(entry.GetStream(false)).TopLevelStruct}) as INWN2Blueprint;

			// Links the new blueprint back to its source entry and stamps it with this set's
			// location, which is fixed when the set is created.
			blueprint.Resource = entry;
			blueprint.BlueprintLocation = BlueprintLocation;

			return blueprint;
		}

		#endregion

		#region Properties

		[Browsable(false)]
		public object BlueprintOwner
		{
			get { return m_oOwner; }
			// Stores the owner and copies it into every collection's tuple, so code holding only a
			// collection can reach the owner through its Tag.
			set
			{
				m_oOwner = value;

				foreach (NWN2BlueprintCollection collection in BlueprintCollections)
				{
					NWN2BlueprintSetInfoTuple tag = collection.Tag as NWN2BlueprintSetInfoTuple;
					tag.Owner = value;
				}
			}
		}

		[Browsable(false)]
		public IList BlueprintCollections
		{
			get
			{
				if (m_aBlueprintCollections != null)
				{
					ArrayList cCollections = new ArrayList(m_aBlueprintCollections.Length);

					foreach (NWN2BlueprintCollection collection in m_aBlueprintCollections)
					{
						cCollections.Add(collection);
					}

					return cCollections;
				}

				return null;
			}
		}

		public NWN2BlueprintLocationType BlueprintLocation
		{
			get { return m_eLocation; }
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// One collection per NWN2ObjectType, indexed by the enum's sorted position; the named
		/// properties depend on this layout.
		/// </summary>
		private NWN2BlueprintCollection[] m_aBlueprintCollections;
		private object m_oOwner;
		private NWN2BlueprintLocationType m_eLocation;

		#endregion
	}
}
