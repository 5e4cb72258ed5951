/*
 * Holds the item-specific part of a template and converts it to and from a GFF struct, field by
 * field. SaveIntoGFFStruct appends each value under a fixed label: booleans become bytes of 1 or
 * 0, 2DA references are stored by their row, and item properties and damage reductions are written
 * as nested lists. LoadFromGFFStruct reads the same labels back and uses a default for any field
 * that is absent. Both lists are cleared before they are refilled, so loading again replaces their
 * contents rather than adding to them.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEILocalization;

using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Blueprints;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2ItemTemplateData
	{
        public NWN2ItemTemplateData ()
        {
        }
        #region Save / Load

        /// <summary>
        /// Each field is added unconditionally. Only Drop and PickPocketable, at the end, are
        /// guarded against a label the struct already holds.
        /// </summary>
        public void SaveIntoGFFStruct ( GFFStruct cStruct, bool bIsBlueprint )
        {
            cStruct.Fields.Add( GFFField.CreateGFFField( "AddCost", (int)AdditionalCost ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "BaseItem", (int)BaseItem.Row ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "Charges", (byte)Charges ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "Cost", (uint)Cost ) );
            // Booleans are stored as bytes: true becomes 1 and false becomes 0.
            cStruct.Fields.Add( GFFField.CreateGFFField( "Cursed", (byte)( ( Cursed == true) ? 1 : 0 ) ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "DescIdentified", LocalizedDescriptionIdentified ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "Identified", (byte)( ( Identified ) ? 1 : 0) ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "Plot", (byte)( ( Plot ) ? 1 : 0)) );
            GFFList clPropList = new GFFList();
            foreach( NWN2ItemPropertyInfo cPropInfo in Properties ) {
                clPropList.StructList.Add( cPropInfo.SaveToStruct() );
            }
            cStruct.Fields.Add( GFFField.CreateGFFField( "PropertiesList", clPropList ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "StackSize", (ushort)StackSize ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "Stolen", (byte)( ( Stolen ) ? 1 : 0 ) ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ModelPart1", (byte)ModelPart1 ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ModelPart2", (byte)ModelPart2 ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ModelPart3", (byte)ModelPart3 ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "Icon", (uint)Icon.RowDWORD ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ArmorRulesType", (byte)ArmorRulesType.RowByte ) );
            // The SEF resource is saved only as its resref; LoadFromGFFStruct looks it up again
            // with the sef resource type.
            cStruct.Fields.Add( GFFField.CreateGFFField( "ModelVariation", ResourceEntry.SafeResRef( AppearanceSEF ) ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ContainerUI", (byte)ContainerUI.RowByte ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "IPRestrictPreference", (byte)ItemPropActivePreference ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ContainerPreference", (byte)ContainerPreference.RowByte ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ForceIntoPreferedContainer", (byte)( ( ForceIntoPreferedContainer ) ? 1 : 0) ) );
            // Written as a short to match the GetShortSafe read in LoadFromGFFStruct.
            cStruct.Fields.Add( GFFField.CreateGFFField( "MaterialUsed", (short)GMaterialType.Row ) );

            // Damage Resistance and Reduction
            GFFList clDmgReductionList = new GFFList();
            foreach( NWN2DmgReduction cDmgReduction in DmgReductions )
            {
                clDmgReductionList.StructList.Add( cDmgReduction.SaveToStruct() );
            }
            cStruct.Fields.Add( GFFField.CreateGFFField( "DmgReductions", clDmgReductionList ) );
            // The shadow settings are written as the byte value of their enum.
            cStruct.Fields.Add( GFFField.CreateGFFField( "CastsShadow", (byte)m_bCastsShadow ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "ReceivesShadow", (byte)m_bReceivesShadow ) );

            // These two are added only if the struct does not already contain them, so a value
            // placed there before this call is kept.
            if ( !cStruct.Contains("Drop") )
            {
                cStruct.Fields.Add( GFFField.CreateGFFField( "Drop", (byte)( ( Droppable ) ? 1 : 0) ) );
            }
            if ( !cStruct.Contains("PickPocketable") )
            {
                cStruct.Fields.Add( GFFField.CreateGFFField( "PickPocketable", (byte)( ( Pickpocketable ) ? 1 : 0) ) );
            }
        }

        public void LoadFromGFFStruct ( GFFStruct cStruct, bool bIsBlueprint, ushort usResourceType )
        {
            // Reads AddCost as both an INT and a DWORD, each with a default of 0, and adds the two
            // results; a struct without the field gives 0.
            AdditionalCost = (int)(cStruct.GetIntSafe("AddCost", 0) + cStruct.GetDwordSafe("AddCost", 0));
            BaseItem.Row = cStruct.GetIntSafe("BaseItem", 0);
            Charges = cStruct.GetByteSafe("Charges", 0);
            Cost = cStruct.GetDwordSafe("Cost", 0);
            Cursed = ( cStruct.GetByteSafe("Cursed", 0) == 0 ) ? false : true;
            Identified = ( cStruct.GetByteSafe("Identified", 0) == 0 ) ? false : true;
            LocalizedDescriptionIdentified = cStruct.GetExoLocStringSafe( "DescIdentified" );
            Plot = ( cStruct.GetByteSafe( "Plot", 0 ) == 0 ) ? false : true;
            // Properties is emptied before it is refilled, in the same way as DmgReductions below,
            // so each list entry becomes exactly one NWN2ItemPropertyInfo.
            GFFList clPropList = cStruct.GetListSafe( "PropertiesList" );
            Properties.Clear();
            foreach( GFFStruct cPropItem in clPropList.StructList ) {
                Properties.Add( NWN2ItemPropertyInfo.CreateFromStruct( cPropItem ) );
            }
            // A missing StackSize loads as 1, and the setter raises a stored 0 to 1.
            StackSize = cStruct.GetWordSafe( "StackSize", 1 );
            Stolen = ( cStruct.GetByteSafe( "Stolen", 0 ) == 0 ) ? false : true;
            ModelPart1 = cStruct.GetByteSafe( "ModelPart1", 0 );
            ModelPart2 = cStruct.GetByteSafe( "ModelPart2", 0 );
            ModelPart3 = cStruct.GetByteSafe( "ModelPart3", 0 );
            // Convert.ToUInt32 accepts whatever numeric type the raw value was stored with; a
            // missing Icon gives row 0, and a negative stored value throws OverflowException.
            Icon.RowDWORD = Convert.ToUInt32( cStruct.GetValueSafe( "Icon", 0 ) );
            {
                // The ArmorType byte serves as the default, so ArmorRulesType falls back to it
                // when only ArmorType exists. With neither field present, the row is 0.
                byte bDefault = cStruct.GetByteSafe( "ArmorType", 0 );
                ArmorRulesType.RowDWORD = cStruct.GetByteSafe( "ArmorRulesType", bDefault );
            }
            // Resolves the saved resref to a resource entry of type sef through the
            // ResourceManager singleton.
            AppearanceSEF = ResourceManager.Instance.GetEntry( cStruct.GetResRefSafe( "ModelVariation" ), BWResourceTypes.GetResourceType( "sef" ) );
            ContainerUI.RowByte = cStruct.GetByteSafe( "ContainerUI", 0 );
            ItemPropActivePreference = (NWN2ItemTemplateData.ItemPropActivePref)cStruct.GetByteSafe( "IPRestrictPreference", 0 );
            ContainerPreference.RowByte = cStruct.GetByteSafe( "ContainerPreference", 0 );
            // Unlike the other flags, only a stored 1 counts as true here; a stored 2, for
            // example, loads as false.
            ForceIntoPreferedContainer = ( cStruct.GetByteSafe( "ForceIntoPreferedContainer", 0 ) == 1 );
            GMaterialType.Row = (int)cStruct.GetShortSafe( "MaterialUsed", 0);

            // The list is cleared before it is rebuilt from the struct, so loading twice into the
            // same object does not duplicate the damage reductions.
            GFFList clDmgReductionList = cStruct.GetListSafe( "DmgReductions" );
            DmgReductions.Clear();
            foreach( GFFStruct cDmgReductionStruct in clDmgReductionList.StructList )
            {
                DmgReductions.Add( NWN2DmgReduction.CreateFromStruct( cDmgReductionStruct ) );
            }
            // A missing shadow byte defaults to 1, and the byte is cast straight to the enum with
            // no range check.
            byte bClassCastsShadow = cStruct.GetByteSafe( "CastsShadow", (byte)1 );
            m_bCastsShadow = (NWN2_SHADOW_CAST)bClassCastsShadow;
            byte bClassReceivesShadow = cStruct.GetByteSafe( "ReceivesShadow", (byte)1 );
            m_bReceivesShadow = (NWN2_SHADOW_RECEIVE)bClassReceivesShadow;

            // Drop and PickPocketable load as false when absent. Identified also loads as false
            // when its byte is missing, overriding its field initializer of true.
            Droppable = ( cStruct.GetByteSafe( "Drop", 0 ) == 0 ) ? false : true;
            Pickpocketable = ( cStruct.GetByteSafe( "PickPocketable", 0 ) == 0 ) ? false : true;
        }

        #endregion

        #region Properties
        public int AdditionalCost;

        /// <summary>
        /// Starts at 1, so a new template describes a single item.
        /// </summary>
        private ushort m_usStackSize = 1;
        public ushort StackSize
        {
            get 
            { 
                return m_usStackSize; 
            }
            set 
            { 
                m_usStackSize = value; 
                // For a ushort, only 0 is below 1, so this raises exactly that value to 1.
                if ( m_usStackSize < 1 )
                {
                    m_usStackSize = 1;
                }
            }
        }

        public TwoDAReference BaseItem = new TwoDAReference(NWN2GlobalBlueprintManager.BaseItemsManager, true);

        public byte Charges;

        public uint Cost;


        public bool ForceIntoPreferedContainer;

        public bool Droppable;

        public bool Pickpocketable;


        public bool Cursed;

        public bool Plot;

        public bool Stolen;

        public byte ModelPart1;

        public byte ModelPart2;

        public byte ModelPart3;

        /// <summary>
        /// Basically this tells how to the different parts of the
        /// item ( in the columns of PART_<ITEMTYPE>.2da ) are displayed
        /// It points us to a .sef file
        /// </summary>
        public IResourceEntry AppearanceSEF;

        public TwoDAReference Icon = new TwoDAReference(NWN2GlobalBlueprintManager.ItemIconsManager, false);

        public bool Identified = true;

        public OEIExoLocString LocalizedDescriptionIdentified = new OEIExoLocString();

        public NWN2ItemPropertyCollection Properties = new NWN2ItemPropertyCollection();


        public TwoDAReference ArmorRulesType = new TwoDAReference(
        NWN2GlobalBlueprintManager.ArmorRulesMaterialManager, true);


        public TwoDAReference ContainerUI = new TwoDAReference(
        NWN2GlobalBlueprintManager.ContainerWindowManager, false);


        public TwoDAReference ContainerPreference = new TwoDAReference(
        NWN2GlobalBlueprintManager.ContainerRuleManager, true);



        public TwoDAReference GMaterialType = new TwoDAReference( NWN2GlobalBlueprintManager.GMaterialTypeManager, true );




        /// <summary>
        /// The TypeConverter and Editor attributes give this enum a localized converter and UI type
        /// editor for display and editing in property grids.
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumTypeConverter))]
        [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public enum ItemPropActivePref : int
        {
            ITEMPROP_ACTIVE_EQUIPPED_ONLY = 0,


            ITEMPROP_ACTIVE_REPOSITORY_ONLY = 1,

            ITEMPROP_ACTIVE_EQUIPPED_OR_REPOSITORY = 2
        };
        
        /// <summary>
        /// Saved and loaded as one byte under the IPRestrictPreference label. A loaded byte outside
        /// 0 to 2 is kept as an unnamed enum value.
        /// </summary>
        public ItemPropActivePref ItemPropActivePreference;



        /// <summary>
        ///  Damage Reductions
        /// </summary>
        public NWN2DmgReductionCollection DmgReductions = new NWN2DmgReductionCollection();

        /// <summary>
        ///  Shadow Stuff
        /// </summary>
        public NWN2_SHADOW_CAST m_bCastsShadow = NWN2_SHADOW_CAST.CAST_ANY;
        /// <summary>
        /// Both shadow fields start at their ANY members. Loading replaces them with the stored
        /// byte, or with 1 when the field is missing.
        /// </summary>
        public NWN2_SHADOW_RECEIVE m_bReceivesShadow = NWN2_SHADOW_RECEIVE.RECEIVE_ANY;

        #endregion

    }
}
