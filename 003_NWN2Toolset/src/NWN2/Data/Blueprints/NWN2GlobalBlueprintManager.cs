/*
 * Keeps the toolset-wide set of global blueprints and offers static helpers that work across
 * global, module and campaign blueprints. One shared instance wraps an NWN2BlueprintSet marked
 * Global and forwards every INWN2BlueprintSet member to it. Initialize copies the ResourceManager
 * repositories once and loads blueprints from them, and Shutdown empties the typed collections.
 * Every static lookup starts from GetBlueprintCollectionsOfDifferentLocationsForObjectType, which
 * reads the instance's Module and the active campaign at call time, so module blueprints are only
 * seen once a module has been assigned to Module. The remaining helpers pick an unused name for a
 * new blueprint, turn a blueprint into an instance, and copy a blueprint or capture an instance as
 * a blueprint, adding the result to a set the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Campaign;
using Microsoft.DirectX;
using ManagedResourceInterface;
using OEILocalization;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    /// <summary>
    /// This singleton can load all global blueprints from every resource
    /// repository that NWN2 can find.
    /// </summary>
    public class NWN2GlobalBlueprintManager : INWN2BlueprintSet
    {
        /// <summary>
        /// Created when the type is first initialised and handed out by Instance; the constructor
        /// is public, so a separate object made with new does not share this instance's blueprints
        /// or module.
        /// </summary>
        static NWN2GlobalBlueprintManager m_Instance = new NWN2GlobalBlueprintManager();

        /// <summary>
        /// Module context used by the static lookups; it stays null until a caller assigns Module,
        /// and while it is null every module collection those lookups return is null.
        /// </summary>
        NWN2Toolset.NWN2.Data.NWN2GameModule m_Module = null;

        /// <summary>
        /// Backing set for all the typed collections; the Global location given here is the value
        /// BlueprintLocation reports, and CreateCopyOfBlueprint and CreateBlueprintOfInstance stamp
        /// it on new blueprints when this manager is the target set.
        /// </summary>
        NWN2BlueprintSet m_Blueprints = new NWN2BlueprintSet(NWN2BlueprintLocationType.Global);
        /// <summary>
        /// Guards the one-time copy of repositories in Initialize; nothing in this class resets it,
        /// so it stays true even after Shutdown.
        /// </summary>
        bool m_bInitialized = false;
        /// <summary>
        /// List of repositories filled on the first Initialize; repositories the ResourceManager
        /// gains later are not added to it by this class.
        /// </summary>
        ResourceRepositoryCollection m_objGlobalRepositories = new ResourceRepositoryCollection();

        /// <summary>
        /// The 2DA tables and columns the item properties look their rows up in.
        /// </summary>
        public static readonly OEIShared.IO.TwoDA.TwoDAReference BaseItemsManager = new OEIShared.IO.TwoDA.TwoDAReference("baseitems", "Name", true);
        /// <summary>
        /// Each of these references is static and readonly, so every user of the manager shares the
        /// same objects for the named tables and columns.
        /// </summary>
        public static readonly OEIShared.IO.TwoDA.TwoDAReference ItemIconsManager = new OEIShared.IO.TwoDA.TwoDAReference("nwn2_icons", "ICON", false);
        public static readonly OEIShared.IO.TwoDA.TwoDAReference ArmorRulesMaterialManager = new OEIShared.IO.TwoDA.TwoDAReference("armorrulestats", "Label", true);
        public static readonly OEIShared.IO.TwoDA.TwoDAReference ContainerWindowManager = new OEIShared.IO.TwoDA.TwoDAReference("container_ui_ids", "Type", false);
        public static readonly OEIShared.IO.TwoDA.TwoDAReference ContainerRuleManager = new OEIShared.IO.TwoDA.TwoDAReference("container_preference", "Label", true);
        public static readonly OEIShared.IO.TwoDA.TwoDAReference GMaterialTypeManager = new OEIShared.IO.TwoDA.TwoDAReference("gmaterial", "Label", true);
        /// <summary>
        /// Class constructor.
        /// </summary>
        public NWN2GlobalBlueprintManager()
        {
        }

        #region Properties
        /// <summary>
        /// Retrieves the singleton instance
        /// </summary>
        public static NWN2GlobalBlueprintManager Instance
        {
            // Read-only; the same object is returned on every call because m_Instance is never
            // reassigned.
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Associates a module as the module context, allowing the manager to retrieve module
        /// information as well.
        /// </summary>
        public NWN2GameModule Module
        {
            // Read by the static lookups on every call, so a new value takes effect on the next
            // lookup.
            get { return m_Module; }
            // Any value is accepted, including null, which removes module blueprints from the
            // lookups and makes GetTemporaryBlueprintName fail for the Module location.
            set { m_Module = value; }
        }
        #endregion

        #region Control Methods
        /// <summary>
        /// Initializes the global manager blueprints. This cannot be done in the constructor, due to
        /// the fact that OEIShared and ResourceManager may not yet be initialized. So this method
        /// SHOULD only be called in the routine that starts up.
        /// </summary>
        public void Initialize()
        {
            // The repository list is copied only on the first call, so calling Initialize again
            // does not add the same repositories twice.
            if (m_bInitialized == false)
            {
                // The repositories are copied into a separate collection, which keeps the list
                // used for loading fixed at what the ResourceManager held on the first call.
                foreach (ResourceRepository repository in ResourceManager.Instance.Repositories)
                {
                    m_objGlobalRepositories.Add(repository);
                }

                // Set only after the copy loop completes, so if enumerating the repositories
                // throws, the next Initialize tries the copy again.
                m_bInitialized = true;
            }

            // Runs on every call, not only the first one, so a second Initialize loads from the
            // same repositories again after the first load.
            LoadBlueprints(m_objGlobalRepositories);
        }

        /// <summary>
        /// Shuts down the singleton
        /// </summary>
        public void Shutdown()
        {
            // Empties the collections only; Module, the repository list and the initialized flag
            // are left as they are, so a later Initialize reloads from the repositories captured
            // first.
            Clear();
        }

        /// <summary>
        /// Works through BlueprintCollections, so it covers whichever typed collections the wrapped
        /// set lists there rather than a fixed list kept in this class.
        /// </summary>
        protected void Clear()
        {
            // Each item is cast to NWN2BlueprintCollection by the foreach, so every entry of
            // BlueprintCollections must be of that type.
            foreach (NWN2BlueprintCollection collection in BlueprintCollections)
            {
                collection.Clear();
            }
        }
        #endregion

        #region INWN2BlueprintSet Members

        /// <summary>
        /// Retrieves the typed collection of creature blueprints.
        /// </summary>
        public NWN2BlueprintCollection Creatures { get { return m_Blueprints.Creatures; } }
        
        /// <summary>
        /// Retrieves the typed collection of door blueprints.
        /// </summary>
        public NWN2BlueprintCollection Doors { get { return m_Blueprints.Doors; } }

        /// <summary>
        /// Retrieves the typed collection of encounter blueprints.
        /// </summary>
        public NWN2BlueprintCollection Encounters { get { return m_Blueprints.Encounters; } }
        
        /// <summary>
        /// Retrieves the typed collection of item blueprints.
        /// </summary>
        public NWN2BlueprintCollection Items { get { return m_Blueprints.Items; } }

        /// <summary>
        /// Retrieves the typed collection of placeable blueprints.
        /// </summary>
        public NWN2BlueprintCollection Placeables { get { return m_Blueprints.Placeables; } }

        /// <summary>
        /// Retrieves the typed collection of sound blueprints.
        /// </summary>
        public NWN2BlueprintCollection Sounds { get { return m_Blueprints.Sounds; } }

        /// <summary>
        /// Retrieves the typed collection of static camera blueprints.
        /// </summary>
        public NWN2BlueprintCollection StaticCameras { get { return m_Blueprints.StaticCameras; } }
        
        /// <summary>
        /// Retrieves the typed collection of store blueprints.
        /// </summary>
        public NWN2BlueprintCollection Stores { get { return m_Blueprints.Stores; } }
        
        /// <summary>
        /// Retrieves the typed collection of trigger blueprints.
        /// </summary>
        public NWN2BlueprintCollection Triggers { get { return m_Blueprints.Triggers; } }

        /// <summary>
        /// Retrieves the typed collection of waypoint blueprints.
        /// </summary>
        public NWN2BlueprintCollection Waypoints { get { return m_Blueprints.Waypoints; } }

        /// <summary>
        /// Retrieves the typed collection of tree blueprints.
        /// </summary>
        public NWN2BlueprintCollection Trees { get { return m_Blueprints.Trees; } }

        /// <summary>
        /// Retrieves the typed collection of environment blueprints.
        /// </summary>
        public NWN2BlueprintCollection EnvironmentObjects { get { return m_Blueprints.EnvironmentObjects; } }

        /// <summary>
        /// Retrieves the typed colleciton of light blueprints.
        /// </summary>
        public NWN2BlueprintCollection Lights { get { return m_Blueprints.Lights; } }

        /// <summary>
        /// Retrieves the typed collection of placed effect blueprints.
        /// </summary>
        public NWN2BlueprintCollection PlacedEffects { get { return m_Blueprints.PlacedEffects; } }

        /// <summary>
        /// Retrieves the typed collection of prefab blueprints.
        /// </summary>
        public NWN2BlueprintCollection Prefabs { get { return m_Blueprints.Prefabs; } }

        /// <summary>
        /// Gets or Sets the owner of the set.
        /// </summary>
        public object BlueprintOwner { get { return m_Blueprints.BlueprintOwner; } set { m_Blueprints.BlueprintOwner = value; } }

        /// <summary>
        /// Retrieves a bool value indicating whether or not the set contains a blueprint.
        /// </summary>
        /// <param name="cBlueprint">The blueprint to check.</param>
        /// <returns>True if the blueprint is in the set.</returns>
        public bool Contains(INWN2Blueprint cBlueprint) { return m_Blueprints.Contains(cBlueprint); }

        /// <summary>
        /// Retrieves the appropriate collection for a given NWN2ObjectType.
        /// </summary>
        /// <param name="cType">The NWN2ObjectType to use.</param>
        /// <returns>The collection for the given type, or null.</returns>
        public NWN2BlueprintCollection GetBlueprintCollectionForType(NWN2ObjectType cType) { return m_Blueprints.GetBlueprintCollectionForType(cType); }

        /// <summary>
        /// Retrieves the appropriate collection for a given ushort resource type.
        /// </summary>
        /// <param name="usResourceType">The ushort resource type to use.</param>
        /// <returns>The collection for the given type, or null.</returns>
        public NWN2BlueprintCollection GetBlueprintCollectionForResourceType(ushort usResourceType) { return m_Blueprints.GetBlueprintCollectionForResourceType(usResourceType); }

        /// <summary>
        /// Retrieves the appropriate collection for a given string extension type.
        /// </summary>
        /// <param name="sResourceType">The string extension to use.</param>
        /// <returns>The collection for the given type, or null.</returns>
        public NWN2BlueprintCollection GetBlueprintCollectionForResourceType(string sResourceType) { return m_Blueprints.GetBlueprintCollectionForResourceType(sResourceType); }
        #endregion

        #region IO Methods
        /// <summary>
        /// Saves all blueprints... which means pretty much everything we're managing here... across
        /// all repositories.
        /// </summary>
        public void SaveBlueprints()
        {
            // Forwards to the wrapped set; writing blueprints to their repositories is done by
            // NWN2BlueprintSet, not by this class.
            m_Blueprints.SaveBlueprints();
        }

        /// <summary>
        /// This routines loads every blueprint of every type in the resource repository. This is NOT
        /// desired behavior. To load only, specific types, please use LoadBlueprint(IResourceEntry cEntry)
        /// </summary>
        /// <param name="cRepositories"></param>
        public void LoadBlueprints(ResourceRepositoryCollection cRepositories)
        {
            // The repositories come from the caller, so it can load from a list other than the one
            // Initialize captured.
            m_Blueprints.LoadBlueprints(cRepositories);
        }

        /// <summary>
        /// Loads a single blueprint into the set.
        /// </summary>
        /// <param name="cEntry"></param>
        public void LoadBlueprint(IResourceEntry cEntry)
        {
            // Adds one entry through the wrapped set, which places it in the typed collection that
            // matches the entry.
            m_Blueprints.LoadBlueprint(cEntry);
        }
        #endregion

        #region IList Member Methods
        /// <summary>
        /// Retrieves a collection of the blueprint collections.
        /// </summary>
        public System.Collections.IList BlueprintCollections { get { return m_Blueprints.BlueprintCollections; } }
        #endregion

        #region IVersionable Members
        /// <summary>
        /// Indicates where the set is located.
        /// </summary>
        public NWN2BlueprintLocationType BlueprintLocation { get { return m_Blueprints.BlueprintLocation; } }
        #endregion


        #region static methods in the class

        /// <summary>
        /// Finds a blueprint in the these resource repositories
        /// for the specific resref and resource type and returns it.
        /// returns null if nothing can be found
        /// </summary>
        /// <param name="bSearchGlobal">search the globals</param>
        /// <param name="bSearchModule">search the module</param>
        /// <param name="bSearchCampaign">search the campaign</param>
        public static INWN2Blueprint FindBlueprint(NWN2ObjectType cType, OEIShared.Utils.OEIResRef cResRef, bool bSearchGlobal, bool bSearchModule, bool bSearchCampaign)
        {
            // The three collections are filled by the helper; a location that is not available
            // comes back as null and is skipped below.
            NWN2BlueprintCollection globalCollection = null;
            NWN2BlueprintCollection moduleCollection = null;
            NWN2BlueprintCollection campaignCollection = null;
            // Module and campaign are read at this moment, so the result follows whatever module
            // and campaign are current when the search runs.
            GetBlueprintCollectionsOfDifferentLocationsForObjectType(cType, out globalCollection, out moduleCollection, out campaignCollection);

            // Search order is module, then global, then campaign, and the first ResRef match is
            // returned; for example, if both module and global hold a blueprint with the same
            // ResRef, the module one wins.
            if (moduleCollection != null && bSearchModule)
            {
                foreach (INWN2Blueprint blueprint in moduleCollection)
                {
                    // Matching is by ResRef alone, within the collection already picked for the
                    // object type.
                    if (blueprint.Resource.ResRef.Equals(cResRef))
                        return blueprint;
                }
            }	
            
            // Only reached when the module has no match, is skipped by its flag, or has no
            // collection.
            if (globalCollection != null && bSearchGlobal)
            {
                foreach (INWN2Blueprint blueprint in globalCollection)
                {
                    if (blueprint.Resource.ResRef.Equals(cResRef))
                        return blueprint;
                }
            }

            // Campaign blueprints are checked last, so they are only returned when neither the
            // module nor the global set holds that ResRef.
            if (campaignCollection != null && bSearchCampaign )
            {
                foreach (INWN2Blueprint blueprint in campaignCollection)
                {
                    if (blueprint.Resource.ResRef.Equals(cResRef))
                        return blueprint;
                }
            }
            // Returned when nothing matches and also when all three flags are false.
            return null;
        }

        /// <summary>
        /// Shorthand that searches all three locations in the same module, global, campaign order.
        /// </summary>
        public static INWN2Blueprint FindBlueprint(NWN2ObjectType cType, OEIShared.Utils.OEIResRef cResRef)
        {
            return FindBlueprint(cType, cResRef, true, true, true);
        }


        /// <summary>
        /// Looks up the blueprint that matches an existing resource entry in any location.
        /// </summary>
        public static INWN2Blueprint FindBlueprint(IResourceEntry cEntry)
        {
            // A null entry or a MissingResourceEntry gives null straight away, before any type
            // lookup or search is done.
            if (cEntry == null || cEntry is MissingResourceEntry) return null;

            // The entry's resource type picks the object type and so the collections searched; the
            // entry's ResRef then selects the blueprint.
            NWN2ObjectType nType = NWN2BlueprintSet.GetObjectTypeForBlueprintResourceType(cEntry.ResourceType);
            return FindBlueprint(nType, cEntry.ResRef);
        }

        /// <summary>
        /// Shorthand that gathers blueprints from all three locations.
        /// </summary>
        public static NWN2BlueprintCollection GetBlueprintsOfType(NWN2ObjectType cType)
        {
            return GetBlueprintsOfType(cType, true, true, true);
        }

        /// <summary>
        /// Builds a new combined collection on each call instead of returning one of the stored
        /// collections.
        /// </summary>
        public static NWN2BlueprintCollection GetBlueprintsOfType(NWN2ObjectType cType, bool bGlobal , bool bModule, bool bCampaign)
        {
            // Fresh collection, so adding to it or removing from it does not change which
            // blueprints the global, module or campaign collections hold.
            NWN2BlueprintCollection all = new NWN2BlueprintCollection();
            NWN2BlueprintCollection globalCollection = null;
            NWN2BlueprintCollection moduleCollection = null;
            NWN2BlueprintCollection campaignCollection = null;
            GetBlueprintCollectionsOfDifferentLocationsForObjectType(cType, out globalCollection, out moduleCollection, out campaignCollection); ;

            // Blueprints are added in module, global, campaign order, the same order FindBlueprint
            // uses, and no check is made for a ResRef shared between locations, so the same ResRef
            // can appear more than once.
            if (moduleCollection != null && bModule)
            {
                foreach (INWN2Blueprint blueprint in moduleCollection)
                {
                    all.Add(blueprint);
                }
            }
            
            // Skipped when bGlobal is false or the global set has no collection for this type.
            if (globalCollection != null && bGlobal)
            {
                foreach (INWN2Blueprint blueprint in globalCollection)
                {
                    all.Add(blueprint);
                }
            }

            // Skipped when bCampaign is false or there is no active campaign.
            if (campaignCollection != null && bCampaign)
            {
                foreach (INWN2Blueprint blueprint in campaignCollection)
                {
                    all.Add(blueprint);
                }
            }

            // Empty when every flag is false or every chosen location is missing.
            return all;
        }

        /// <summary>
        /// Shared lookup used by FindBlueprint, GetBlueprintsOfType and GetTemporaryBlueprintName;
        /// it assigns all three out parameters on every call.
        /// </summary>
        private static void GetBlueprintCollectionsOfDifferentLocationsForObjectType(NWN2ObjectType cType,
            out NWN2BlueprintCollection globalCollection, out NWN2BlueprintCollection moduleCollection, out NWN2BlueprintCollection campaignCollection)
        {
             // Reads the Module property of the shared instance, not of any other object, so only
             // the context set on Instance counts.
             NWN2GameModule module = NWN2GlobalBlueprintManager.Instance.Module;
            NWN2Campaign campaign = NWN2CampaignManager.Instance.ActiveCampaign;

            // The global collection is taken from the wrapped set; the forwarded method may return
            // null for a type that has no collection.
            globalCollection = NWN2GlobalBlueprintManager.Instance.GetBlueprintCollectionForType(cType);
            // Null when no module is assigned, which callers treat as "no module blueprints".
            moduleCollection = ((module != null) ? module.GetBlueprintCollectionForType(cType) : null);
            // Null when the campaign manager has no active campaign.
            campaignCollection = (campaign != null) ? campaign.GetBlueprintCollectionForType(cType) : null;
        }

        /// <summary>
        /// Retrieves the temporary name for a new blueprint.
        /// </summary>
        public static string GetTemporaryBlueprintName(NWN2ObjectType cType, NWN2BlueprintLocationType eLocation)
        {
            NWN2BlueprintCollection globalCollection = null;
            NWN2BlueprintCollection moduleCollection = null;
            NWN2BlueprintCollection campaignCollection = null;
            // All three collections are fetched, but only the one matching eLocation is used for
            // the name check below.
            GetBlueprintCollectionsOfDifferentLocationsForObjectType(cType, out globalCollection, out moduleCollection, out campaignCollection);

            // The prefix comes from localized resources, so the names produced depend on the
            // current resource strings.
            string sName = null;
            switch (cType)
            {
                // Each supported object type has its own prefix string; any other type throws
                // before any collection is looked at.
                case NWN2ObjectType.Creature:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_creature_prefix");
                    break;
                case NWN2ObjectType.Door:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_door_prefix");
                    break;
                case NWN2ObjectType.Encounter:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_encounter_prefix");
                    break;
                case NWN2ObjectType.Item:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_item_prefix");
                    break;
                case NWN2ObjectType.Placeable:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_placeable_prefix");
                    break;
                case NWN2ObjectType.Sound:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_sound_prefix");
                    break;
                case NWN2ObjectType.StaticCamera:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_staticcamera_prefix");
                    break;
                case NWN2ObjectType.Store:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_store_prefix");
                    break;
                case NWN2ObjectType.Tree:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_tree_prefix");
                    break;
                case NWN2ObjectType.Trigger:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_trigger_prefix");
                    break;
                case NWN2ObjectType.Waypoint:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_waypoint_prefix");
                    break;
                case NWN2ObjectType.Light:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_light_prefix");
                    break;
                case NWN2ObjectType.Environment:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_environment_prefix");
                    break;
                case NWN2ObjectType.PlacedEffect:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_placedeffect_prefix");
                    break;
                case NWN2ObjectType.Prefab:
                    sName = RMManager.GetString(typeof(NWN2GlobalBlueprintManager), "blueprint_prefab_prefix");
                    break;
                default:
                    // Reached for object types that have no prefix entry above.
                    throw new Exception("Unknown type in method GetTemporaryBlueprintName");
            }

            // Numbering starts at 1, so the first name tried is the prefix followed by 1.
            int index = 1;
            NWN2BlueprintCollection collection = null;
            // Only blueprints in the chosen location are checked, so a name may already be used in
            // another location and still be returned.
            switch (eLocation)
            {
                case NWN2BlueprintLocationType.Global:
                    collection = globalCollection;
                    break;
                case NWN2BlueprintLocationType.Module:
                    collection = moduleCollection;
                    break;
                case NWN2BlueprintLocationType.Campaign:
                    collection = campaignCollection;
                    break;
                default :
                    // Reached for location values other than Global, Module and Campaign.
                    throw new Exception("Unknown location type in method GetTemporaryBlueprintName " + eLocation.ToString());
            }

            // Tries prefix plus 1, 2, 3 and so on until a name is free; for example, with prefix P
            // and a collection holding p1 and P2, P1 and P2 are both taken and P3 is returned.
            while (true)
            {
                // The number is added with no padding, so the tenth try is prefix plus 10.
                string tempName = sName + index.ToString();
                bool bFound = false;
                foreach (INWN2Blueprint blueprint in collection)
                {
                    // The comparison ignores case, so an existing name that differs only in letter
                    // case still counts as taken.
                    if (String.Compare(blueprint.ResourceName.Value, tempName, true) == 0)
                    {
                        bFound = true;
                        break;
                    }
                }

                // The inner loop ran through the whole collection with no match, so this name is
                // not in use in the chosen location.
                if (bFound == false)
                {
                    return tempName;
                }

                // Only increases after a clash, so the number returned is the smallest free one
                // starting at 1.
                ++index;
            }
        }

        /// <summary>
        /// Creates an instance of the given type, populated with
        /// data from the given blueprint.
        /// </summary>
        /// <param name="cBlueprint">The blueprint.</param>
        public static INWN2Instance CreateInstanceFromBlueprint(INWN2Blueprint cBlueprint)
        {
            // Picks the instance type from the blueprint's runtime class using an if-else chain of
            // is checks; the first class that matches decides which CreateFromBlueprint runs.
            if (cBlueprint is NWN2CreatureBlueprint)
            {
                return NWN2CreatureInstance.CreateFromBlueprint(cBlueprint as NWN2CreatureBlueprint);
            }
            else if (cBlueprint is NWN2DoorBlueprint)
            {
                return NWN2DoorInstance.CreateFromBlueprint(cBlueprint as NWN2DoorBlueprint);
            }
            else if (cBlueprint is NWN2EncounterBlueprint)
            {
                return NWN2EncounterInstance.CreateFromBlueprint(cBlueprint as NWN2EncounterBlueprint);
            }
            else if (cBlueprint is NWN2ItemBlueprint)
            {
                return NWN2ItemInstance.CreateFromBlueprint(cBlueprint as NWN2ItemBlueprint);
            }
            else if (cBlueprint is NWN2LightBlueprint)
            {
                return NWN2LightInstance.CreateFromBlueprint(cBlueprint as NWN2LightBlueprint);
            }
            else if (cBlueprint is NWN2PlaceableBlueprint)
            {
                return NWN2PlaceableInstance.CreateFromBlueprint(cBlueprint as NWN2PlaceableBlueprint);
            }
            else if (cBlueprint is NWN2SoundBlueprint)
            {
                return NWN2SoundInstance.CreateFromBlueprint(cBlueprint as NWN2SoundBlueprint);
            }
            else if (cBlueprint is NWN2StaticCameraBlueprint)
            {
                return NWN2StaticCameraInstance.CreateFromBlueprint(cBlueprint as NWN2StaticCameraBlueprint);
            }
            else if (cBlueprint is NWN2StoreBlueprint)
            {
                return NWN2StoreInstance.CreateFromBlueprint(cBlueprint as NWN2StoreBlueprint);
            }
            else if (cBlueprint is NWN2TreeBlueprint)
            {
                return NWN2TreeInstance.CreateFromBlueprint(cBlueprint as NWN2TreeBlueprint);
            }
            else if (cBlueprint is NWN2TriggerBlueprint)
            {
                return NWN2TriggerInstance.CreateFromBlueprint(cBlueprint as NWN2TriggerBlueprint);
            }
            else if (cBlueprint is NWN2WaypointBlueprint)
            {
                return NWN2WaypointInstance.CreateFromBlueprint(cBlueprint as NWN2WaypointBlueprint);
            }
            else if (cBlueprint is NWN2EnvironmentBlueprint)
            {
                return NWN2EnvironmentInstance.CreateFromBlueprint(cBlueprint as NWN2EnvironmentBlueprint);
            }
            else if (cBlueprint is NWN2PlacedEffectBlueprint)
            {
                return NWN2PlacedEffectInstance.CreateFromBlueprint(cBlueprint as NWN2PlacedEffectBlueprint);
            }
            else
            {
                // Reached for any blueprint that matches none of the classes above, including
                // null.
                throw new Exception("Unknown type processed in CreateInstanceFromBlueprint!");
            }
        }


        /// <summary>
        /// Copies a blueprint into a target set: the typed CreateFromBlueprint builds the copy
        /// against cRepository with bNewName, then the copy is stamped with the set's location and
        /// added to that set.
        /// </summary>
        public static INWN2Blueprint CreateCopyOfBlueprint(INWN2Blueprint cBlueprint, INWN2BlueprintSet cSet, IResourceRepository cRepository, bool bNewName)
        {
            INWN2Blueprint vBlueprint = null;
            // The switch uses the ObjectType the blueprint reports, and the as cast then hands the
            // matching class to its CreateFromBlueprint.
            switch (cBlueprint.ObjectType)
            {
                case NWN2ObjectType.Creature:
                    vBlueprint = NWN2CreatureBlueprint.CreateFromBlueprint(cBlueprint as NWN2CreatureBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Door:
                    vBlueprint = NWN2DoorBlueprint.CreateFromBlueprint(cBlueprint as NWN2DoorBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Encounter:
                    vBlueprint = NWN2EncounterBlueprint.CreateFromBlueprint(cBlueprint as NWN2EncounterBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Environment:
                    vBlueprint = NWN2EnvironmentBlueprint.CreateFromBlueprint(cBlueprint as NWN2EnvironmentBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Item:
                    vBlueprint = NWN2ItemBlueprint.CreateFromBlueprint(cBlueprint as NWN2ItemBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Light:
                    vBlueprint = NWN2LightBlueprint.CreateFromBlueprint(cBlueprint as NWN2LightBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Placeable:
                    vBlueprint = NWN2PlaceableBlueprint.CreateFromBlueprint(cBlueprint as NWN2PlaceableBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Sound:
                    vBlueprint = NWN2SoundBlueprint.CreateFromBlueprint(cBlueprint as NWN2SoundBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.StaticCamera:
                    vBlueprint = NWN2StaticCameraBlueprint.CreateFromBlueprint(cBlueprint as NWN2StaticCameraBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Store:
                    vBlueprint = NWN2StoreBlueprint.CreateFromBlueprint(cBlueprint as NWN2StoreBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Tree:
                    vBlueprint = NWN2TreeBlueprint.CreateFromBlueprint(cBlueprint as NWN2TreeBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Trigger:
                    vBlueprint = NWN2TriggerBlueprint.CreateFromBlueprint(cBlueprint as NWN2TriggerBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Waypoint:
                    vBlueprint = NWN2WaypointBlueprint.CreateFromBlueprint(cBlueprint as NWN2WaypointBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.PlacedEffect:
                    vBlueprint = NWN2PlacedEffectBlueprint.CreateFromBlueprint(cBlueprint as NWN2PlacedEffectBlueprint, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Prefab:
                    // Prefab copies are made through NWN2Group, so a prefab blueprint must be an
                    // NWN2Group for the cast to produce a value.
                    vBlueprint = NWN2Toolset.NWN2.Groups.NWN2Group.CreateFromBlueprint(cBlueprint as NWN2Toolset.NWN2.Groups.NWN2Group, cRepository, bNewName);
                    break;
                default:
                    throw new Exception("Unknown type processed in CreateBlueprintFromInstance!");
            }

            // The target collection is chosen by the source blueprint's object type, so the copy
            // goes into the same kind of collection in the target set.
            NWN2BlueprintCollection collection = cSet.GetBlueprintCollectionForType(cBlueprint.ObjectType);
            // The location is set before the copy is added, so the copy carries the target set's
            // location rather than that of the source blueprint.
            vBlueprint.BlueprintLocation = cSet.BlueprintLocation;
            // The copy is added to the target set's collection; the source blueprint and its own
            // set are not changed.
            collection.Add(vBlueprint);

            return vBlueprint;
        }

        /// <summary>
        /// Captures a placed instance as a blueprint in a target set, using the same build, stamp
        /// and add steps as CreateCopyOfBlueprint.
        /// </summary>
        public static INWN2Blueprint CreateBlueprintOfInstance(INWN2Instance cInstance, INWN2BlueprintSet cSet, IResourceRepository cRepository, bool bNewName)
        {
            INWN2Blueprint vBlueprint = null;
            // Dispatch is by the instance's ObjectType; each case passes the instance, cast to its
            // class, to that class's CreateBlueprintFromInstance.
            switch (cInstance.ObjectType)
            {
                case NWN2ObjectType.Creature:
                    vBlueprint = NWN2CreatureInstance.CreateBlueprintFromInstance(cInstance as NWN2CreatureInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Door:
                    vBlueprint = NWN2DoorInstance.CreateBlueprintFromInstance(cInstance as NWN2DoorInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Encounter:
                    vBlueprint = NWN2EncounterInstance.CreateBlueprintFromInstance(cInstance as NWN2EncounterInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Environment:
                    vBlueprint = NWN2EnvironmentInstance.CreateBlueprintFromInstance(cInstance as NWN2EnvironmentInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Item:
                    vBlueprint = NWN2ItemInstance.CreateBlueprintFromInstance(cInstance as NWN2ItemInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Light:
                    vBlueprint = NWN2LightInstance.CreateBlueprintFromInstance(cInstance as NWN2LightInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Placeable:
                    vBlueprint = NWN2PlaceableInstance.CreateBlueprintFromInstance(cInstance as NWN2PlaceableInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Sound:
                    vBlueprint = NWN2SoundInstance.CreateBlueprintFromInstance(cInstance as NWN2SoundInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.StaticCamera:
                    vBlueprint = NWN2StaticCameraInstance.CreateBlueprintFromInstance(cInstance as NWN2StaticCameraInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Store:
                    vBlueprint = NWN2StoreInstance.CreateBlueprintFromInstance(cInstance as NWN2StoreInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Tree:
                    vBlueprint = NWN2TreeInstance.CreateBlueprintFromInstance(cInstance as NWN2TreeInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Trigger:
                    vBlueprint = NWN2TriggerInstance.CreateBlueprintFromInstance(cInstance as NWN2TriggerInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Waypoint:
                    vBlueprint = NWN2WaypointInstance.CreateBlueprintFromInstance(cInstance as NWN2WaypointInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.PlacedEffect:
                    vBlueprint = NWN2PlacedEffectInstance.CreateBlueprintFromInstance(cInstance as NWN2PlacedEffectInstance, cRepository, bNewName);
                    break;
                case NWN2ObjectType.Prefab:
                    // Prefab instances are handled by NWN2Group, so the instance must be an
                    // NWN2Group for the cast to produce a value.
                    vBlueprint = NWN2Toolset.NWN2.Groups.NWN2Group.CreateBlueprintFromInstance(cInstance as NWN2Toolset.NWN2.Groups.NWN2Group, cRepository, bNewName);
                    break;
                default:
                    throw new Exception("Unknown type processed in CreateBlueprintFromInstance!");
            }

            // When the factory returns null, null is passed back and nothing is added to the
            // target set.
            if (vBlueprint == null)
                return vBlueprint;

            // The collection is chosen by the instance's object type, which is the same type the
            // new blueprint was built for.
            NWN2BlueprintCollection collection = cSet.GetBlueprintCollectionForType(cInstance.ObjectType);
            // The new blueprint takes the target set's location before it is added, so it reports
            // where it is stored.
            vBlueprint.BlueprintLocation = cSet.BlueprintLocation;
            collection.Add(vBlueprint);

            // Returns the blueprint that now sits in the target set's collection, so the caller
            // can work on the stored object directly.
            return vBlueprint;
        }

        #endregion
    }
}
