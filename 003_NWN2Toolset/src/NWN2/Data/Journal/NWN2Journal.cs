/*
 * Holds a module's quest journal as an ordered collection of categories kept inside a replaceable
 * NWN2JournalData object. It reads and writes that collection as a GFF file whose top-level struct
 * has a "Categories" list. Each category inserted into the collection gets a back-reference to
 * this journal through the collection's Inserted event. That handler is hooked in the constructor
 * and hooked again whenever JournalData is replaced. Loading and saving can use a file path, a raw
 * stream or the attached Resource, and that Resource is the one entry reported for export and
 * version control.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.ComponentModel;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Journal
{
	/// <summary>
	/// A Journal Object, containing a bunch of categories
	/// </summary>
	public class NWN2Journal : IOEISerializable, INWN2Exportable, IRunOnSerializationClone
	{
		public const string JOURNAL_GOLD_FIELD_NAME = "module";
		public const string JOURNAL_FILE_EXTENSION = "jrl";
		/// <summary>
		/// Evaluates to "module.jrl".
		/// </summary>
		public const string JOURNAL_GFF_FILENAME = JOURNAL_GOLD_FIELD_NAME + "." + JOURNAL_FILE_EXTENSION;

		private IResourceEntry			m_cResource		= null;		
		/// <summary>
		/// Created eagerly so AddEventHandlers in the constructor has a collection to hook.
		/// </summary>
		private NWN2JournalData			m_cJournalData	= new NWN2JournalData();

		#region Public Class Constructor(s)
		public NWN2Journal()
		{
			InitCtorData();
		}
		#endregion
		public void InitCtorData()
		{
			AddEventHandlers();
		}

		/// <summary>
		/// Add a category to the journal
		/// </summary>
		/// <returns>The newly created category, which has already been added to the journal's category collection</returns>
		public NWN2JournalCategory AddCategory()
		{
			NWN2JournalCategory cCategory = new NWN2JournalCategory();
			m_cJournalData.m_cCategories.Add(cCategory);
			return cCategory;
		}

		/// <summary>
		/// The null checks let this run safely when JournalData has been set to null or to data
		/// without a category collection.
		/// </summary>
		public void AddEventHandlers()
		{
			if(m_cJournalData != null && m_cJournalData.m_cCategories != null)
			{
				m_cJournalData.m_cCategories.Inserted += new OEICollectionWithEvents.ChangeHandler(OnCategoryInserted);
			}
		}

		public void RemoveEventHandlers()
		{
			if(m_cJournalData != null && m_cJournalData.m_cCategories != null)
			{
				m_cJournalData.m_cCategories.Inserted -= new OEICollectionWithEvents.ChangeHandler(OnCategoryInserted);
			}
		}

		/// <summary>
		/// Sets the category's Journal so its Tag setter can check for duplicate tags across this
		/// journal.
		/// </summary>
		private void OnCategoryInserted(OEICollectionWithEvents sender, int index, object value)
		{
			NWN2JournalCategory cCategory = value as NWN2JournalCategory;
			cCategory.Journal = this;
		}

		/// <summary>
		/// Check to see whether a particular tag is already in use by this journal
		/// </summary>
		public bool IsTagOccupied(string sTag)
		{
			// String.Compare here is case-sensitive, so "Quest" and "quest" count as different
			// tags.
			foreach (NWN2JournalCategory cCategory in m_cJournalData.m_cCategories)
			{
				if (String.Compare(cCategory.Tag, sTag) == 0)
					return true;
			}

			return false;
		}

		#region IOEISerializable interface
		public void OEIUnserialize(string sFilename)
		{
			using (FileStream cFileStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cFileStream);
				cFileStream.Close();
			}
		}

		public void OEIUnserialize()
		{
			// A stream opened for reading (false) is released back to the resource after parsing.
			Stream cFileStream = Resource.GetStream(false);
			OEIUnserialize(cFileStream);
			Resource.Release();
		}

		/// <summary>
		/// New categories are appended to the existing collection, which is not cleared first, and
		/// each Add fires Inserted so every loaded category gets its Journal link.
		/// </summary>
		public void OEIUnserialize(Stream cStream)
		{
			GFFFile cGFF					= new GFFFile(cStream);
			GFFList cList					= cGFF.TopLevelStruct.GetListSafe("Categories");

			foreach (GFFStruct cStruct in cList.StructList)
			{
				m_cJournalData.m_cCategories.Add(NWN2JournalCategory.CreateFromStruct(cStruct));
			}
		}

		public void OEISerialize(string sFilename)
		{
			using (FileStream cFileStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cFileStream);
				cFileStream.Close();
			}
		}

		public void OEISerialize(Stream cStream)
		{
			GFFFile cGFF						= new GFFFile();
            // GFF file types are four characters, hence the trailing space.
            cGFF.FileHeader.FileType			= "JRL ";

			GFFList cCategoryList				= new GFFList();
			
			for (int i = 0; i < m_cJournalData.m_cCategories.Count; ++i)
			{
				NWN2JournalCategory cCategory	= m_cJournalData.m_cCategories[i];
				GFFStruct cCategoryStruct		= cCategory.SaveToStruct();
				// StructType records the category's position; for example, the third category is
				// written with StructType 2.
				cCategoryStruct.StructType		= (uint)i;
				cCategoryList.StructList.Add(cCategoryStruct);
			}

			cGFF.TopLevelStruct.Fields.Add(GFFField.CreateGFFField("Categories", cCategoryList));
			

			cGFF.Save(cStream);
		}

		public void OEISerialize()
		{
			// Opened for writing (true); the stream is closed before the resource is released.
			Stream cFileStream = Resource.GetStream(true);
			OEISerialize(cFileStream);
			cFileStream.Close();
			Resource.Release();
		}
		#endregion

		#region NWN2Exportable Members

		public ResourceEntryCollection GetResourcesToExport()
		{
			 // Always returns exactly one entry, the attached Resource, even if none has been set.
			 return new ResourceEntryCollection(new IResourceEntry[] { m_cResource } );
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			return new ResourceEntryCollection();
		}

		#endregion

        #region Public Properties

        [Browsable(false)]
        public string VersionControlName
        {
            get
            {
                if (Resource != null) return Resource.FullName;
                else return string.Empty;
            }
        }

        [Browsable(false)]
		public NWN2JournalCategoryCollection Categories
		{
			get { return(m_cJournalData.m_cCategories); }
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IResourceEntry Resource
		{
			get {return(m_cResource);}
			set {m_cResource = value;}
		}

		[Browsable(false)]
		public NWN2JournalData JournalData
		{
			get {return(m_cJournalData);}
			set
			{
				// The handler is unhooked from the old collection before the swap so the old
				// categories stop being linked to this journal, and is then hooked on the new
				// collection.
				RemoveEventHandlers();
				m_cJournalData = value;
				AddEventHandlers();
			}
		}

		#endregion



    }
}
