using System;
using System.Collections.Generic;

using OEIShared.IO;
using OEILocalization;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    /// <summary>
    /// Where a blueprint was found, which decides how widely it is shared; see Note 1.
    /// </summary>
    [Serializable()]
    public enum NWN2BlueprintLocationType { Global, Module, Campaign, DataBIF }; // Note 1

    public interface INWN2Blueprint : OEIShared.IO.IOEISerializable, INWN2Template
    {
		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ), "Misc")]
        NWN2BlueprintLocationType BlueprintLocation { get; set; }

		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ), "Misc")]
		OEIResRef TemplateResRef { get; set; }

		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ), "Misc")]
		string Comment { get; set; }

		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ), "Misc")]
		IResourceEntry Resource { get; set; }

		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ), "Misc")]
		OEIResRef ResourceName { get; set; }

        /// <summary>
        /// Saves into the blueprint's bound resource rather than to a caller-chosen target.
        /// </summary>
        void OEISerialize();
    }

    /// <summary>
    /// Represents any collection of blueprint types
    /// </summary>
    public interface INWN2BlueprintSet
    {
        NWN2BlueprintCollection Creatures { get; }
        NWN2BlueprintCollection Doors { get; }
        NWN2BlueprintCollection Encounters { get; }
        NWN2BlueprintCollection Items { get; }
        NWN2BlueprintCollection Placeables { get; }
        NWN2BlueprintCollection Sounds { get; }
        NWN2BlueprintCollection StaticCameras { get; }
        NWN2BlueprintCollection Stores { get; }
        NWN2BlueprintCollection Triggers { get; }
        NWN2BlueprintCollection Waypoints { get; }
		NWN2BlueprintCollection Trees { get; }
		NWN2BlueprintCollection EnvironmentObjects { get; }
		NWN2BlueprintCollection Lights { get; }
		NWN2BlueprintCollection PlacedEffects { get; }

        bool Contains(INWN2Blueprint cBlueprint);

        /// <summary>
        /// Each blueprint kind has its own collection; lookups go by object type or by resource
        /// type given as a number or a string.
        /// </summary>
        NWN2BlueprintCollection GetBlueprintCollectionForType(NWN2ObjectType cType);
        NWN2BlueprintCollection GetBlueprintCollectionForResourceType(ushort usResourceType);
        NWN2BlueprintCollection GetBlueprintCollectionForResourceType(string sResourceType);

        void SaveBlueprints();
        void LoadBlueprints(ResourceRepositoryCollection cRepositories);
        void LoadBlueprint(IResourceEntry cEntry);

        System.Collections.IList BlueprintCollections { get; }
        object BlueprintOwner { get; set; }
        NWN2BlueprintLocationType BlueprintLocation { get; }
    }

}

// Note 1: Blueprints are found in three different locations:
// Global - This is the default user home directory - all blueprints found here will
// be available to all modules on the users machine.
// Campaign - This is the Campaign directory, and all blueprints found here will be
// available to any module in the same campaign as the current module.
// Module - This is a Module directory - any blueprints here will only be available
// to the one module
