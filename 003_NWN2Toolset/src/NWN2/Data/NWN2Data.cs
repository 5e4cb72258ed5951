/*
 * Declares what the data layer shares: event delegates for conversations and resource containers,
 * contracts for exportable objects and for containers of areas, conversations and scripts, and the
 * enums used in area, lighting, weather and script settings. Most enums carry a localized editor
 * and type converter so the property grid shows translated names. Members without explicit values
 * number from 0 in order, so inserting or reordering them changes any integer already stored.
 */
namespace NWN2Toolset.NWN2.Data
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using NWN2Toolset.Data;
    using NWN2Toolset.NWN2.Data.Templates;
    using NWN2Toolset.NWN2.Data.TypedCollections;
    using OEIShared.IO;
    using OEIShared.Utils;
    using OEILocalization;

    #endregion

    #region Delegates

    public delegate void ConversationConnectorEventHandler(NWN2GameConversation cConv, NWN2ConversationConnectorEventArgs eArgs);

    public delegate void ConversationLineEventHandler(NWN2GameConversation cConv, NWN2ConversationLineEventArgs eArgs);

    public delegate void GameResourceContainerChangedEventHandler(object oSender, GameResourceContainerChangedEventArgs eArgs);

    #endregion

    #region Interfaces

    /// <summary>
    /// Implemented by the blueprints, which return their own resource plus their template's
    /// resources for export, the same set for version control, and dependencies separately.
    /// </summary>
    public interface INWN2Exportable
    {
        ResourceEntryCollection GetResourcesToExport();
        ResourceEntryCollection GetResourcesToVersionControl();
        ResourceEntryCollection GetResourceDependencies();
        string VersionControlName { get; }
    }

    /// <summary>
    /// Holds areas, conversations and scripts along with the repositories they load from;
    /// RescanContents reloads from a given repository collection.
    /// </summary>
    public interface INWN2GameResourceContainer
    {
        NWN2GameAreaDictionary Areas { get; }
        NWN2GameConversationDictionary Conversations { get; }
        NWN2GameScriptDictionary Scripts { get; }
        DirectoryResourceRepository Repository { get; }
        ResourceRepositoryCollection Repositories { get; }

        object AddResource(object oObject);
        void RemoveResource(object oObject);
        /// <summary>
        /// The overload with sBaseName builds a free name from that base; both are scoped to one
        /// ModuleResourceType.
        /// </summary>
        string GetTemporaryName(ModuleResourceType eType);
        string GetTemporaryName(ModuleResourceType eType, string sBaseName);
        /// <summary>
        /// Checks a name only among resources of the given type.
        /// </summary>
        bool IsNameOccupied(ModuleResourceType eType, string sName);
        void RescanContents(ResourceRepositoryCollection cRepositories);
    }

    #endregion

    #region Enums

    /// <summary>
    /// Flags allows combinations: Interior | Natural is 5, and None (0) means no flag set.
    /// </summary>
    [Flags]
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum AreaTerrainTypes
    {
        None = 0,
        Interior = 1,
        Underground = 2,
        Natural = 4,
    }

    /// <summary>
    /// Item is 0 and PlacedEffect is 19; the values follow declaration order.
    /// </summary>
    public enum GITItemTypeField
    {
        Item,
        Trigger,
        Geometry,
        Point,
        Creature,
        Waypoint,
        Sound,
        Encounter,
        Door,
        Placeable,
        Label,
        Store,
        ItemGenerator,
        AreaOfEffect,
        StaticCamera,
        EnvironmentObject,
        Tree,
        Tile,
        Light,
        PlacedEffect,
    }

    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum NWN2ConditionalType
    {
        Or,
        And,
    }

    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum NWN2ScriptVariableType
    {
        None,
        Int,
        Float,
        String,
        Unsigned,
        Location,
    }

    /// <summary>
    /// CAST_ANY is 14, the bitwise OR of CAST_DIR (2), CAST_POINT (4) and CAST_DIRECTIONAL_ON_SELF
    /// (8); it does not include CAST_ALL (1).
    /// </summary>
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum NWN2_SHADOW_CAST
    {
        CAST_NONE = 0,
        CAST_ALL = 1,
        CAST_DIR = 2,
        CAST_POINT = 4,
        CAST_DIRECTIONAL_ON_SELF = 8,
        CAST_ANY = 14,
    }

    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public enum NWN2_SHADOW_RECEIVE
    {
        /// <summary>
        /// RECEIVE_ANY is 6, the bitwise OR of RECEIVE_DIR (2) and RECEIVE_POINT (4), and it
        /// excludes RECEIVE_ALL (1).
        /// </summary>
        RECEIVE_NONE = 0,
        RECEIVE_ALL = 1,
        RECEIVE_DIR = 2,
        RECEIVE_POINT = 4,
        RECEIVE_ANY = 6,
    }

    /// <summary>
    /// Ordinals 0 to 3 give quarter turns: Rotated180 is 2, and 2 times 90 is 180.
    /// </summary>
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum TileOrientation
    {
        Normal,
        Rotated90,
        Rotated180,
        Rotated270,
    }

    /// <summary>
    /// Values run from 0 for Never to 100 for Always, so comparisons between members follow their
    /// names.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public enum WeatherChance
    {
        Never = 0,
        Rarely = 10,
        Sometimes = 25,
        Periodically = 50,
        Frequently = 75,
        Always = 100,
    }

    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum WeatherPower
    {
        Off,
        Weak,
        Light,
        Medium,
        Heavy,
        Stormy,
    }

    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum WeatherVariation
    {
        None,
        Small,
        Medium,
        Large,
    }

    /// <summary>
    /// Browsable(false) keeps this type out of property-grid browsing.
    /// </summary>
    [Browsable(false)]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public enum WindType
    {
        None,
        Weak,
        Strong,
    }

    #endregion
}
