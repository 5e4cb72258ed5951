using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using OEIShared.Utils;

using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.Groups
{
	/// <summary>
	/// This collection holds NWN2Group objects.
	/// </summary>
	[Serializable]
	public class NWN2GroupCollection : OEICollectionWithEvents
	{
		public NWN2GroupCollection()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="cGroups">Group(s)</param>
		public NWN2GroupCollection(params NWN2Group[] cGroups)
		{
			foreach( NWN2Group group in cGroups )
			{
				Add(group);
			}
		}


		/// <summary>
		/// Adds a group to the collection.
		/// </summary>
		/// <param name="cGroup"></param>
		/// <returns></returns>
		public int Add(NWN2Group cGroup)
		{
			return List.Add(cGroup);
		}


		/// <summary>
		/// Removes a group from the collection if it is present.
		/// </summary>
		/// <param name="cGroup"></param>
		/// <returns></returns>
		public NWN2Group Remove(NWN2Group cGroup)
		{
			if( List.Contains(cGroup) )
			{
				List.Remove(cGroup);
			}

			// The group passed in is returned whether or not it was in the collection.
			return cGroup;
		}


		/// <summary>
		/// Remove by way of index.
		/// </summary>
		/// <param name="iIndex"></param>
		/// <returns></returns>
		public NWN2Group Remove(int iIndex)
		{
			// The group is read before it is removed, so it can still be returned to the caller.
			NWN2Group cGroup = this[iIndex];
			List.RemoveAt(iIndex);
			return cGroup;
		}


		/// <summary>
		/// Does this group exist in our collection?
		/// </summary>
		/// <param name="cGroup"></param>
		/// <returns></returns>
		public bool Contains(NWN2Group cGroup)
		{
			return List.Contains(cGroup);
		}


		/// <summary>
		/// Indexer
		/// </summary>
		/// <param name="iIndex"></param>
		/// <returns></returns>
		public NWN2Group this[int iIndex]
		{
			get { return List[iIndex] as NWN2Group; }
		}


		/// <summary>
		/// Save all the groups and all of the info in this collection
		/// into something we can save.
		/// </summary>
		/// <param name="cStruct"></param>
		public void SaveEverythingIntoGFFStruct(GFFStruct cStruct)
		{
			GFFList cGFFList	= new GFFList();
			GFFStruct cGroup;

			foreach( NWN2Group cGroupToWrite in List )
			{
				cGroup = new GFFStruct();

				// Passing true saves each group's full contents, unlike SaveIntoGFFStruct, which
				// writes only what LoadFromGFFStruct expects.
				cGroupToWrite.SaveEverythingIntoGFFStruct(cGroup, true);
				cGFFList.StructList.Add(cGroup);
			}

			cStruct.Fields.Add(GFFField.CreateGFFField("ICE_Groups", cGFFList));
		}


		/// <summary>
		/// Load all the groups and all of the info in this collection
		/// from something we already saved.
		/// </summary>
		/// <param name="cStruct"></param>
		public void LoadEverythingFromGFFStruct(GFFStruct cStruct, Data.NWN2GameArea cArea)
		{
			// GetListSafe is used so that a struct with no "ICE_Groups" field can still be loaded.
			GFFList cGFFList	= cStruct.GetListSafe("ICE_Groups");

			
			foreach( GFFStruct cGroup in cGFFList.StructList )
			{
				// Every loaded group is created through the group manager rather than constructed
				// here, and it is kept even if it loads empty.
				NWN2Group pNewGroup = NWN2GroupManager.Instance.CreateNewGroup();

				pNewGroup.LoadEverythingFromGFFStruct(cGroup, true);
				Add(pNewGroup);
			}
		}


		/// <summary>
		/// Save this collection into something we can save.
		/// </summary>
		/// <param name="cStruct"></param>
		public void SaveIntoGFFStruct(GFFStruct cStruct)
		{
			GFFList cGFFList	= new GFFList();
			GFFStruct cGroup;

			foreach( NWN2Group cGroupToWrite in List )
			{
				// No reason to save it if it's empty
				if( cGroupToWrite.GroupCollection.Count > 0 )
				{
					cGroup = new GFFStruct();

					cGroupToWrite.SaveIntoGFFStruct(cGroup);
					cGFFList.StructList.Add(cGroup);
				}
			}

			cStruct.Fields.Add(GFFField.CreateGFFField("ICE_Groups", cGFFList));
		}


		/// <summary>
		/// Assumes we've already allocated all the groups for this collection
		/// and are loading the relations between them.
		/// </summary>
		/// <param name="cStruct"></param>
		public void LoadFromGFFStruct(GFFStruct cStruct, Data.NWN2GameArea cArea)
		{
			GFFList cGFFList	= cStruct.GetListSafe("ICE_Groups");

			
			foreach( GFFStruct cGroup in cGFFList.StructList )
			{
				NWN2Group pNewGroup = NWN2GroupManager.Instance.CreateNewGroup();

				// Loading resolves the group's contents against this area; a group that ends up
				// empty is dropped rather than added, so an empty saved group leaves no trace.
				pNewGroup.LoadFromGFFStruct(cGroup, cArea);

				// Check to see if anything got loaded - if not, get rid of that group!
				if( pNewGroup.GroupCollection.Count > 0 )
				{
					Add(pNewGroup);
				}
			}
		}


		/// <summary>
		/// Query the collection to grab an unused groupname.
		/// </summary>
		/// <returns></returns>
		public string GetTemporaryGroupName()
		{
			// Tries "Group1", "Group2" and so on, returning the first name no group uses. With
			// "Group1" and "Group3" taken, the result is "Group2".
			for( int i=1; i<int.MaxValue; i++ )
			{
				string strPossibleName = "Group" + i;
				bool bNameAlreadyUsed = false;

				foreach( NWN2Group cGroup in List )
				{
					if( cGroup.Name == strPossibleName )
					{
						bNameAlreadyUsed = true;
					}
				}

				if( !bNameAlreadyUsed )
				{
					return strPossibleName;
				}
			}

			// Reached only if every candidate name up to int.MaxValue is taken.
			return null;
		}

		public static DataFormats.Format ClipboardFormat
		{
			// The format is registered under the full type name, so copying and pasting within the
			// same program share one clipboard format.
			get { return DataFormats.GetFormat(typeof(NWN2GroupCollection).FullName); }
		}
	}
}
