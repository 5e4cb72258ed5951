/*
 * Models item properties and store stock entries for the toolset's property editing and for GFF
 * load and save. NWN2ItemPropertyInfo holds TwoDAReference row pointers. Most of its getters work
 * out related tables on every read by looking up the PropertyName row in the itemprops 2DA through
 * TwoDAManager.Instance, then in a subtype table or iprp_paramtable. PropertyName must therefore
 * be set before Subtype, CostTable, CostValue or the Param1 values can resolve. The store item
 * classes add an Infinite flag, saved as a byte, to their inventory base classes, and the three
 * collections are typed wrappers over OEICollectionWithEvents.
 */
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.Data.Templates
{
    /// <summary>
    /// One item property, stored as row indices into 2DA tables. The Browsable(false) members stay
    /// out of a PropertyGrid, and RefreshProperties.All makes the grid re-query every property
    /// after one of those members changes, because the derived references depend on them.
    /// </summary>
    [Serializable]
    [GroupEnablerAttribute("HasParam1", true, true, new string[] { "Param1Value" })]
    [TypeConverterAttribute(typeof(GroupEnablerTypeConverter))]
    public class NWN2ItemPropertyInfo
    {
        public NWN2ItemPropertyInfo()
        {
        }

        // Builds a display string of the form "Name·Subtype (Cost) (ParamTable·ParamValue)". The
        // subtype, cost and parameter parts are each added only when their conditions hold, so a
        // property with no subtype or cost table shows just its name.
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.PropertyName.ToString());
            if (this.HasSubType)
            {
                sb.Append("·");
                // The Subtype getter sets the table name from the property's SubTypeTable.Row
                // cell, so the lookup here uses the table that matches the current property.
                TwoDAColumn Column = TwoDAManager.Instance.Get(this.Subtype.TwoDAName).Columns["Name"];
                sb.Append(Column[this.Subtype.Row]);
            }

            // Reading CostValue can lazily bind it to the cost table, so the table name is checked
            // only after that getter has run.
            if (this.CostValue.TwoDAName != null && this.CostValue.TwoDAName.Length > 0)
            {
                string strCost = this.CostValue.ToString();
                // An empty cost string adds no empty parentheses.
                if (strCost != string.Empty)
                {
                    sb.Append(" (");
                    sb.Append(this.CostValue.ToString());
                    sb.Append(")");
                }
            }
                      
            if (this.HasParam1)
            {
                // Reading Param1Value first sets its TwoDAName from iprp_paramtable at the current
                // m_cParam1Table row.
                if (this.Param1Value.TwoDAName != null && this.Param1Value.TwoDAName.Length > 0)
                {
                    // Param1Table is read before Param1Value so that its getter refreshes
                    // m_cParam1Table.Row, which the Param1Value getter indexes with.
                    string strParamTable = this.Param1Table.ToString();
                    string strParamValue = this.Param1Value.ToString();
                    if (strParamTable != string.Empty || strParamValue != string.Empty)
                    {
                        sb.Append(" (");
                        if (strParamTable != string.Empty)
                        {
                            sb.Append(this.Param1Table.ToString());
                            sb.Append("·");
                        }
                        if (strParamValue != string.Empty)
                        {
                            sb.Append(this.Param1Value.ToString());
                        }
                        sb.Append(")");
                    }
                }
            }
            return sb.ToString();
        }

        // Each field is read with a Safe getter that falls back to the given default when the
        // field is absent, so a sparse struct still produces an object with row 0 in those slots.
        public static NWN2ItemPropertyInfo CreateFromStruct(GFFStruct cStruct)
        {
            NWN2ItemPropertyInfo cItemPropertyItem = new NWN2ItemPropertyInfo();
            cItemPropertyItem.m_cParam1Table.RowByte = cStruct.GetByteSafe("PropertyName", 0);
            cItemPropertyItem.m_cParam1Value.RowByte = cStruct.GetByteSafe("PropertyName_Subtable", 0);
            cItemPropertyItem.m_cParam2Table.RowByte = cStruct.GetByteSafe("CostTable", 0); 
            cItemPropertyItem.m_cParam2Value.RowByte = cStruct.GetByteSafe("CostTable_Subtable", 0);
            // The property index is loaded before CostValue because the CostValue getter, when not
            // yet initialized and at row 0, resolves its table through CostTable, which reads
            // PropertyName.
            cItemPropertyItem.m_cPropertyName.RowWORD = cStruct.GetWordSafe("IP_Property_Index", 0);
            cItemPropertyItem.m_cSubtype.RowWORD = cStruct.GetWordSafe("UsesPerDay", 0);
            // When the CostValue field is missing, the default is the word row of a fresh
            // reference built with row argument 1, not 0.
            cItemPropertyItem.CostValue.RowWORD = cStruct.GetWordSafe("CostValue", new TwoDAReference("itemprops_DefIPV", "Name", true, 1).RowWORD);
            return cItemPropertyItem;
        }

        // Writes a new struct from the current row values. Chance is always written as 100, and
        // each reference contributes a byte or a word row to match the width used on load.
        public GFFStruct SaveToStruct()
        {
            GFFStruct cIPStruct = new GFFStruct();
            cIPStruct.Fields.Add(GFFField.CreateGFFField("Chance", (byte)100));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("Param1Value", this.m_cCostTable.RowByte));
            // Going through the CostValue getter here can bind the cost table on a
            // never-initialized object before its row is taken.
            cIPStruct.Fields.Add(GFFField.CreateGFFField("CostValue", this.CostValue.RowWORD));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("PropertyName", this.m_cParam1Table.RowByte));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("PropertyName_Subtable", this.m_cParam1Value.RowByte));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("CostTable", this.m_cParam2Table.RowByte));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("CostTable_Subtable", this.m_cParam2Value.RowByte));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("IP_Property_Index", this.m_cPropertyName.RowWORD));
            cIPStruct.Fields.Add(GFFField.CreateGFFField("UsesPerDay", this.m_cSubtype.RowWORD));
            return cIPStruct;
        }

         
        // Computed from itemprops rather than stored: each read overwrites m_cCostTable.Row, so a
        // value given to the setter keeps its table name but loses its row on the next get.
        [Browsable(false),RefreshPropertiesAttribute(RefreshProperties.All)]
        public TwoDAReference CostTable
        {
            get
            {
                TwoDAFile cIPPropsFile = TwoDAManager.Instance.Get("itemprops");
                TwoDAColumn cCostTableColumn = cIPPropsFile["Name.Row"];
                int iCostTableRow = 0;
                // A blank or non-numeric cell fails TryParse and falls back to row 0. Invariant
                // culture keeps parsing independent of the user's locale.
                if(!int.TryParse(cCostTableColumn[this.PropertyName.Row], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out iCostTableRow))
                {
                    iCostTableRow = 0;
                }
                this.m_cCostTable.Row = iCostTableRow;
                return this.m_cCostTable;
            }

            set
            {
                this.m_cCostTable = value;
            }
        }

        // Lazily bound to the table named by CostTable. The reference is rebuilt only once, and
        // only while no value has been set or loaded and its row is still 0.
        public TwoDAReference CostValue
        {
            get
            {
                // After the first rebuild, or after any set, the table stays fixed even if
                // PropertyName later changes, because the flag is never cleared.
                if(!this.m_bCostValueInitialized && (this.m_cCostValue.Row == 0))
                { 
                    this.m_strCostValueTable = this.CostTable.ToString();
                    // The rebuilt reference starts at row 1 of the cost table.
                    this.m_cCostValue = new TwoDAReference(this.m_strCostValueTable, "Name", true, 1);
                    this.m_bCostValueInitialized = true;
                }

                return this.m_cCostValue;
            }

            set
            {
                this.m_cCostValue = value;
                this.m_bCostValueInitialized = true;
            }
        }

        // True when the property's SubTypeTable.Row cell in itemprops is non-empty.
        [Browsable(false)]
        public bool HasSubType
        {
            get
            {
                TwoDAFile cIPPropsFile = TwoDAManager.Instance.Get("itemprops");
                TwoDAColumn cParam1Column       = cIPPropsFile["SubTypeTable.Row"];
                TwoDAColumn cSubtypeTableColumn = cIPPropsFile["PropertyName.Row"];
                
                if (cParam1Column[this.PropertyName.Row] == string.Empty)
                {
                    return false;
                }
                return true;
            }
        }

        // Decides whether the property takes a first parameter.
        [Browsable(false)]
        public bool HasParam1
        {
            get
            {
                TwoDAFile cIPPropsFile = TwoDAManager.Instance.Get("itemprops");
                TwoDAColumn cSubtypeTableColumn = cIPPropsFile["SubTypeTable.Row"];
                TwoDAColumn cSubtypeColumn      = cIPPropsFile["PropertyName.Row"];
                
                // With no subtype table, the answer depends only on whether itemprops' own
                // PropertyName.Row cell holds a value.
                if (cSubtypeTableColumn[this.PropertyName.Row] == string.Empty)
                {
                    return cSubtypeColumn[this.PropertyName.Row] != string.Empty;
                }

                // With a subtype table, the answer is whether that table has a PropertyName.Row
                // column at all. The subtype row itself is not consulted.
                TwoDAFile cIPSubTypesFile = TwoDAManager.Instance.Get(cSubtypeTableColumn[this.PropertyName.Row]);
                TwoDAColumn cParam1Column = cIPSubTypesFile["PropertyName.Row"];
                return (null != cParam1Column);
            }
        }
        
        
        // Refreshes m_cParam1Table.Row from the 2DA data on each read before returning it. When no
        // source cell applies, the previous row is kept.
        [Browsable(false), RefreshPropertiesAttribute(RefreshProperties.All)]
        public TwoDAReference Param1Table
        {
            get
            {   
                TwoDAFile cIPPropsFile = TwoDAManager.Instance.Get("itemprops");
                TwoDAColumn cParam1Column = cIPPropsFile["PropertyName.Row"];
                // The itemprops cell, if present, takes priority over any per-subtype value.
                string strParamsFile = cParam1Column[this.PropertyName.Row];
                if (strParamsFile != string.Empty)
                {
                    //need to init the reference to a valid value or the defual will not work when Param1Value gets data
                    try
                    {
                        // A cell that does not parse as an integer is ignored and the row stays as
                        // it was, so a bad cell never throws out of the getter.
                        this.m_cParam1Table.Row = Int32.Parse(strParamsFile, NumberFormatInfo.InvariantInfo);
                    }
                    catch (Exception)
                    {}
                }
                else
                {
                    TwoDAColumn cSubtypeTableColumn = cIPPropsFile["SubTypeTable.Row"];
                    // With no itemprops cell, the parameter table row comes from the subtype table
                    // at the current Subtype row.
                    if (cSubtypeTableColumn[this.PropertyName.Row] != string.Empty)
                    {
                        TwoDAFile cIPSubTypesFile = TwoDAManager.Instance.Get(cSubtypeTableColumn[this.PropertyName.Row]);
                        TwoDAColumn cParam1Column2 = cIPSubTypesFile["PropertyName.Row"];
                        if(cParam1Column2 != null)
                        {
                            //need to init the reference to a valid value or the default will not work when Param1Value gets data
                            try
                            {
                                // Subtype.Row indexes the subtype table here, so the loaded
                                // subtype row decides which parameter table applies.
                                this.m_cParam1Table.Row = Int32.Parse(cParam1Column2[this.Subtype.Row], NumberFormatInfo.InvariantInfo);
                            }
                            catch (Exception)
                            {}
                        }
                    }
                }
                return this.m_cParam1Table;
            }

                set
                {
                    this.m_cParam1Table = value;
                }
        }

        // Points the value reference at the string table named in iprp_paramtable's
        // StrTableFile.Row column for the current parameter table row.
        public TwoDAReference Param1Value
        {
            get
            {
                TwoDAFile cItemPropsFile = TwoDAManager.Instance.Get("iprp_paramtable");
                // Uses the m_cParam1Table field directly, not the Param1Table getter, so the table
                // name depends on whatever row the last Param1Table read or load left there.
                this.m_cParam1Value.TwoDAName = cItemPropsFile["StrTableFile.Row"][this.m_cParam1Table.Row];
                return this.m_cParam1Value;
            }

            set
            {
                this.m_cParam1Value = value;
            }
        }

        // A plain stored reference, unlike Param1Table: its row comes only from the setter or from
        // CreateFromStruct.
        [Browsable(false), RefreshPropertiesAttribute(RefreshProperties.All)]
        public TwoDAReference Param2Table
        {
           get
            {
                return this.m_cParam2Table;
            }

            set
            {
                this.m_cParam2Table = value;
            }
        }


        // Binds the second value reference to the string table for the stored Param2Table row, in
        // the same way as Param1Value.
        [Browsable(false)]
        public TwoDAReference Param2Value
        {
            get
            {
                TwoDAFile cItemPropsFile = TwoDAManager.Instance.Get("iprp_paramtable");
                this.m_cParam2Value.TwoDAName = cItemPropsFile["StrTableFile.Row"][this.m_cParam2Table.Row];
                return this.m_cParam2Value;
            }

            set
            {
                this.m_cParam2Value = value;
            }
        }

        // The root row into itemprops that most derived getters read.
        [Browsable(false), RefreshPropertiesAttribute(RefreshProperties.All)]
        public TwoDAReference PropertyName
        {
            get
            {
                return this.m_cPropertyName;
            }

            set
            {
                this.m_cPropertyName = value;
            }
        }
		
  

        // Each read sets the table name from the current property's SubTypeTable.Row cell. The row
        // is kept, so after PropertyName changes an old row can point into a different table.
        [Browsable(false)]
        public TwoDAReference Subtype
        {
            get
            {        
                TwoDAFile cItemPropsFile = TwoDAManager.Instance.Get("itemprops");
                this.m_cSubtype.TwoDAName = cItemPropsFile["SubTypeTable.Row"][this.m_cPropertyName.Row];
                return this.m_cSubtype;
            }

            set
            {
                this.m_cSubtype = value;
            }
        }

        // Holds the table name that CostValue was bound to during lazy initialization.
        private string m_strCostValueTable = "";

        // Set by the first lazy bind or by any assignment, and never reset.
        private bool m_bCostValueInitialized = false;

        private TwoDAReference m_cCostTable = new TwoDAReference("itemprops_CostTable", "Name", false);
        // Starts with an empty table name until CostValue binds it to the cost table.
        private TwoDAReference m_cCostValue = new TwoDAReference("", "Name", true);

        private TwoDAReference m_cParam1Table = new TwoDAReference("iprp_paramtable", "Name", true);
        // Table names for the value references are filled in by their getters on each read.
        private TwoDAReference m_cParam1Value = new TwoDAReference("", "Name", true);

        private TwoDAReference m_cParam2Table = new TwoDAReference("iprp_paramtable", "Name", true);
        private TwoDAReference m_cParam2Value = new TwoDAReference("", "Name", true);

        private TwoDAReference m_cPropertyName = new TwoDAReference("itemprops", "Name", true);
        // Looks up the Strref column instead of Name, and its table name is filled in by the
        // Subtype getter.
        private TwoDAReference m_cSubtype = new TwoDAReference("", "Strref", false);
    }

    /// <summary>
    /// Typed list of item properties. The Editor attribute ties it to a custom UI type editor for
    /// property grids.
    /// </summary>
    [Serializable]
    [OEICollectionTypeAttribute(typeof(NWN2ItemPropertyInfo), null)]
    [EditorAttribute(typeof(NWN2Toolset.NWN2.UI.NWN2ItemPropertyCollectionUITypeEditor), typeof(UITypeEditor))]
    public class NWN2ItemPropertyCollection : OEICollectionWithEvents
    {
        public NWN2ItemPropertyCollection()
        {
        }

        /// <summary>
        /// Returns the index where the item was placed.
        /// </summary>
        public int Add(NWN2ItemPropertyInfo cItemPropertyItem)
        {
            return List.Add(cItemPropertyItem);
        }

        /// <summary>
        /// Returns the argument whether or not it was in the list, so the result does not show that
        /// anything was removed.
        /// </summary>
        public NWN2ItemPropertyInfo Remove(NWN2ItemPropertyInfo cItemPropertyItem)
        {
            if (List.Contains(cItemPropertyItem)) List.Remove(cItemPropertyItem);
            return cItemPropertyItem;
        }

        public NWN2ItemPropertyInfo Remove(int iIndex)
        {
            // The item is read before RemoveAt so it can be returned. An out-of-range index throws
            // from the indexer before anything is removed.
            NWN2ItemPropertyInfo cItemPropertyItem = this[iIndex];
            List.RemoveAt(iIndex);
            return cItemPropertyItem;
        }

        public bool Contains(NWN2ItemPropertyInfo cItemPropertyItem)
        {
            return List.Contains(cItemPropertyItem);
        }

        public NWN2ItemPropertyInfo this[int iIndex]
        {
            get
            {
                // The "as" cast yields null for an entry of another type, not an exception.
                return List[iIndex] as NWN2ItemPropertyInfo;
            }
        }

        /// <summary>
        /// DataFormats.GetFormat with a string registers the format on first use, so every caller
        /// gets the same format id for this type name.
        /// </summary>
        static public DataFormats.Format ClipboardFormat
        {
            get
            {
                return DataFormats.GetFormat(typeof(NWN2ItemPropertyCollection).FullName);
            }
        }
    }


    /// <summary>
    /// Store stock entry built from a blueprint inventory item, plus a flag for unlimited stock.
    /// </summary>
    [Serializable]
    public class NWN2BlueprintStoreItemInfo : NWN2BlueprintInventoryItem
    {
        public NWN2BlueprintStoreItemInfo()
            : base()
        {
        }

        public static NWN2BlueprintStoreItemInfo CreateFromStruct(GFFStruct cStruct)
        {
            NWN2BlueprintStoreItemInfo cStoreItem = new NWN2BlueprintStoreItemInfo();
            cStoreItem.LoadFromGFFStruct(cStruct);
            // Any non-zero byte counts as infinite. A missing field defaults to 0, meaning finite.
            cStoreItem.m_bInfinite = 0 != cStruct.GetByteSafe("Infinite", (byte)0);
            return cStoreItem;
        }

        public GFFStruct SaveToStruct()
        {
            GFFStruct cItemStruct = new GFFStruct();
            // The base class fills the shared inventory fields into the same struct first, and
            // Infinite is added after them.
            base.SaveToStruct(cItemStruct);
            // Stored as 1 or 0.
            cItemStruct.Fields.Add(GFFField.CreateGFFField("Infinite", (byte)(this.m_bInfinite?1:0)));
            return cItemStruct;
        }

        public bool Infinite
        {
            get
            {
                return this.m_bInfinite;
            }

            set
            {
                this.m_bInfinite = value;
            }
        }

        private bool m_bInfinite;
    }


    /// <summary>
    /// Typed list of blueprint store items.
    /// </summary>
    [Serializable]
    [OEICollectionTypeAttribute(typeof(NWN2BlueprintStoreItemInfo), null)]
    public class NWN2BlueprintStoreItemCollection : OEICollectionWithEvents
    {
        public NWN2BlueprintStoreItemCollection()
        {
        }

        public int Add(NWN2BlueprintStoreItemInfo cStoreItem)
        {
            return List.Add(cStoreItem);
        }

        /// <summary>
        /// Returns the argument even when it was not present.
        /// </summary>
        public NWN2BlueprintStoreItemInfo Remove(NWN2BlueprintStoreItemInfo cStoreItem)
        {
            if (List.Contains(cStoreItem)) List.Remove(cStoreItem);
            return cStoreItem;
        }

        public NWN2BlueprintStoreItemInfo Remove(int iIndex)
        {
            // An invalid index throws before the list is changed.
            NWN2BlueprintStoreItemInfo cSoreItem = this[iIndex];
            List.RemoveAt(iIndex);
            return cSoreItem;
        }

        public bool Contains(NWN2BlueprintStoreItemInfo cStoreItem)
        {
            return List.Contains(cStoreItem);
        }

        public NWN2BlueprintStoreItemInfo this[int iIndex]
        {
            get
            {
                // Yields null for an entry of another type.
                return List[iIndex] as NWN2BlueprintStoreItemInfo;
            }
        }

        /// <summary>
        /// Format name comes from this collection's full type name, so it differs from the other
        /// collections' formats.
        /// </summary>
        static public DataFormats.Format ClipboardFormat
        {
            get
            {
                return DataFormats.GetFormat(typeof(NWN2BlueprintStoreItemCollection).FullName);
            }
        }
    }


    /// <summary>
    /// Store stock entry built from an instance inventory item. ExpandableObjectConverter lets a
    /// property grid expand it into its members.
    /// </summary>
    [Serializable]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class NWN2InstanceStoreItemInfo : NWN2InstanceInventoryItem
    {
        public NWN2InstanceStoreItemInfo()
            : base()
        {
        }

        /// <summary>
        /// Shows the wrapped item's name in the current language, or an empty string when no item
        /// is attached.
        /// </summary>
        public override string ToString()
        {
            if (this.Item != null)
            {
                return this.Item.LocalizedName[BWLanguages.CurrentLanguage];
            }
            return string.Empty;
        }

        public static NWN2InstanceStoreItemInfo CreateFromStruct(GFFStruct cStruct)
         {
            NWN2InstanceStoreItemInfo cStoreItem = new NWN2InstanceStoreItemInfo();
            cStoreItem.LoadFromGFFStruct(cStruct);
            // Non-zero means infinite, and an absent field reads as finite.
            cStoreItem.m_bInfinite = 0 != cStruct.GetByteSafe("Infinite", (byte)0);
            return cStoreItem;
        }


        /// <summary>
        /// Base fields are written first, then the Infinite byte as 1 or 0.
        /// </summary>
        public GFFStruct SaveToStruct()
        {
            GFFStruct cItemStruct = new GFFStruct();
            base.SaveToStruct(cItemStruct);
            cItemStruct.Fields.Add(GFFField.CreateGFFField("Infinite", (byte)(this.m_bInfinite ? 1 : 0)));
            return cItemStruct;
        }

        public bool Infinite
        {
            get
            {
                return this.m_bInfinite;
            }

            set
            {
                this.m_bInfinite = value;
            }
        }

        private bool m_bInfinite;
    }


    /// <summary>
    /// Typed list of instance store items.
    /// </summary>
    [Serializable]
    [OEICollectionTypeAttribute(typeof(NWN2InstanceStoreItemInfo), null)]
    public class NWN2InstanceStoreItemCollection : OEICollectionWithEvents
    {
        public NWN2InstanceStoreItemCollection()
        {
        }

        public int Add(NWN2InstanceStoreItemInfo cInstanceStoreItem)
        {
            return List.Add(cInstanceStoreItem);
        }

        /// <summary>
        /// Returns the argument whether or not it was removed.
        /// </summary>
        public NWN2InstanceStoreItemInfo Remove(NWN2InstanceStoreItemInfo cInstanceStoreItem)
        {
            if (List.Contains(cInstanceStoreItem)) List.Remove(cInstanceStoreItem);
            return cInstanceStoreItem;
        }

        public NWN2InstanceStoreItemInfo Remove(int iIndex)
        {
            // Fetched before removal so the removed item can be returned.
            NWN2InstanceStoreItemInfo cInstanceSoreItem = this[iIndex];
            List.RemoveAt(iIndex);
            return cInstanceSoreItem;
        }

        public bool Contains(NWN2InstanceStoreItemInfo cInstanceStoreItem)
        {
            return List.Contains(cInstanceStoreItem);
        }

        public NWN2InstanceStoreItemInfo this[int iIndex]
        {
            get
            {
                // Non-matching entries come back as null.
                return List[iIndex] as NWN2InstanceStoreItemInfo;
            }
        }

        /// <summary>
        /// Registered under this collection's full type name on first request.
        /// </summary>
        static public DataFormats.Format ClipboardFormat
        {
            get
            {
                return DataFormats.GetFormat(typeof(NWN2InstanceStoreItemCollection).FullName);
            }
        }

    }
}
