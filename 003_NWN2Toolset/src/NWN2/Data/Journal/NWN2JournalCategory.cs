/*
 * Represents one journal category: its name, comment, tag, priority, XP value and ordered list of
 * entries. NWN2Journal uses its conversion to and from a GFF struct when loading or saving.
 * Entries added to the collection are linked back to this category through the collection's
 * Inserted event. When an owning journal is attached, the Tag setter consults it to reject tags
 * already in use. The journal and tree-node links are excluded from serialization, and the
 * clipboard format is keyed by the type's full name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;

using OEIShared;
using OEILocalization;

using GlacialComponents.Controls.GlacialTreeList;

namespace NWN2Toolset.NWN2.Data.Journal
{
	/// <summary>
	/// A Journal Category Object
	/// </summary>
	[Serializable]
	public class NWN2JournalCategory : IRunOnSerializationClone
	{
		#region Private Member Variables
		/// <summary>
		/// Set by NWN2Journal when this category is inserted into its collection; being
		/// NonSerialized, a serialized copy starts without it.
		/// </summary>
		[NonSerialized()][Browsable(false)]
		public NWN2Journal								Journal				= null;
		[NonSerialized()]
		private GTLTreeNode								treeNode			= null;

		private uint									m_uiXP					= 0;
		private string									m_cComment			= string.Empty;
		private NWN2JournalEntryCollection				m_cEntries			= new NWN2JournalEntryCollection();
		private OEIExoLocString							m_cName					= new OEIExoLocString();
		/// <summary>
		/// New categories default to Medium; loaded ones take whatever Priority the struct holds.
		/// </summary>
		private NWN2JournalPriority						m_eCategoryPriority				= NWN2JournalPriority.Medium;
		private string									m_sTag					= string.Empty;
		#endregion

		#region Public Class Constructor(s)
		public NWN2JournalCategory()
		{
			InitCtorData();
		}
		#endregion

		/// <summary>
		/// Subscribes OnEntryInserted to the entry collection, so every entry added afterwards,
		/// through AddEntry or directly, gets this category as its parent.
		/// </summary>
		public void InitCtorData()
		{
			// On insertion, set the journal entry's category back to this
			m_cEntries.Inserted				+=new OEICollectionWithEvents.ChangeHandler(OnEntryInserted);
		}

		/// <summary>
		/// Add an entry to this category
		/// </summary>
		/// <returns>The newly created entry, which has already been added to the category's Entry Collection</returns>
		public NWN2JournalEntry AddEntry()
		{
			NWN2JournalEntry cJournalEntry = new NWN2JournalEntry();
			m_cEntries.Add(cJournalEntry);

			return(cJournalEntry);
		}

		private void OnEntryInserted(OEICollectionWithEvents sender, int index, object value)
		{
			NWN2JournalEntry cEntry = value as NWN2JournalEntry;
			cEntry.ParentCategory = this;
		}

		/// <summary>
		/// Check to see whether a particular ID is already in use by this category
		/// </summary>
		public bool IsIDOccupied(uint uiID)
		{
			foreach (NWN2JournalEntry cEntry in m_cEntries)
			{
				if(cEntry.ID == uiID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the same field names SaveToStruct writes; missing numeric fields default to 0.
		/// </summary>
		public static NWN2JournalCategory CreateFromStruct(GFFStruct cStruct)
		{
			NWN2JournalCategory cJournalCategory	= new NWN2JournalCategory();
			
			cJournalCategory.m_cComment				= cStruct.GetStringSafe("Comment");

			GFFList cEntryList						= cStruct.GetListSafe("EntryList");

			foreach (GFFStruct cEntryStruct in cEntryList.StructList)
			{
				NWN2JournalEntry cEntry		= NWN2JournalEntry.CreateFromStruct(cEntryStruct);
                // The explicit assignment is repeated by OnEntryInserted when Add fires Inserted,
                // and both set the same parent.
                cEntry.ParentCategory = cJournalCategory;
				cJournalCategory.m_cEntries.Add(cEntry);
			}

			cJournalCategory.m_cName				= cStruct.GetExoLocStringSafe("Text");
			// A stored Priority of 0, or a missing field, becomes whichever NWN2JournalPriority
			// member has value 0.
			cJournalCategory.m_eCategoryPriority	= (NWN2JournalPriority)cStruct.GetDwordSafe("Priority", 0);
			// Assigned directly to the field, so loading skips the duplicate-tag check in the Tag
			// setter.
			cJournalCategory.m_sTag					= cStruct.GetStringSafe("Tag");
			
			cJournalCategory.m_uiXP					= cStruct.GetDwordSafe("XP", 0);

			return cJournalCategory;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cCategoryStruct	= new GFFStruct();

			cCategoryStruct.Fields.Add(GFFField.CreateGFFField("Comment", m_cComment));

			GFFList cEntryList			= new GFFList();
			
			for (int i=0; i < m_cEntries.Count; ++i)
			{
				NWN2JournalEntry cEntry		= m_cEntries[i];
				GFFStruct cEntryStruct		= cEntry.SaveToStruct();
				// Entry order is kept through StructType; the first entry is written with 0.
				cEntryStruct.StructType		= (uint)i;

				cEntryList.StructList.Add(cEntryStruct);
			}
			
			cCategoryStruct.Fields.Add(GFFField.CreateGFFField("EntryList", cEntryList));

			cCategoryStruct.Fields.Add(GFFField.CreateGFFField("Text", m_cName));
			// The enum is stored as a GFF dword, matching the GetDwordSafe read in
			// CreateFromStruct.
			cCategoryStruct.Fields.Add(GFFField.CreateGFFField("Priority", (uint)m_eCategoryPriority));
			cCategoryStruct.Fields.Add(GFFField.CreateGFFField("Tag", m_sTag));

			cCategoryStruct.Fields.Add(GFFField.CreateGFFField("XP", m_uiXP));

			return cCategoryStruct;
		}

		#region Public Properties
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_Comment")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "JournalCategory")]
		public string Comment
		{
			get {return m_cComment;}
			set {m_cComment = value;}
		}

		[Browsable(false)]
		public NWN2JournalEntryCollection Entries
		{
            get {return m_cEntries ;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_Name")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "JournalCategory")]
		public OEIExoLocString Name 
		{
			get {return m_cName;}
			set {m_cName = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_Priority")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "JournalCategory")]
		public NWN2JournalPriority	Priority 
		{
			get {return m_eCategoryPriority;}
			set {m_eCategoryPriority = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_Tag")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "JournalCategory")]
		public string Tag 
		{
            get
            {
                return m_sTag;
            }

            set
            {
                // A category not yet in a journal, such as a freshly created one, accepts any tag
                // without checking.
                if (Journal == null)
                {
                    m_sTag = value;
                    return;
                }

                // The search includes this category itself, so assigning its current tag again is
                // also reported as in use.
                if (Journal.IsTagOccupied(value))
                {
                    string sMessage = RMManager.GetString(GetType(), "Error_TagAlreadyInUse");

                    MessageBox.Show(String.Format(sMessage, value), RMManager.GetString(GetType(), "Error_TagAlreadyInUse_Label"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // On a duplicate the stored tag is left unchanged and the user is shown a
                    // warning dialog, not an exception.
                    return;
                }

                m_sTag = value;
            }
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_XP")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "JournalCategory")]
		public uint XP 
		{
			get {return m_uiXP;}
			set {m_uiXP = value;}
		}

        [Browsable(false)]
        public GTLTreeNode TreeNode
        {
            get
            {
                return(treeNode);
            }
            set
            {
                treeNode = value;
            }
        }

		[Browsable(false)]
		public static DataFormats.Format ClipboardFormat
		{
			get
			{
				// DataFormats.GetFormat registers the name if it is new, so every call returns the
				// same clipboard format for this type.
				return DataFormats.GetFormat(typeof(NWN2JournalCategory).FullName);
			}
		}

		#endregion

	}
}
