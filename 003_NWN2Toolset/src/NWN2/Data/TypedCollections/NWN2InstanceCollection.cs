using System;
using System.Windows.Forms;

using OEIShared.Utils;

using NWN2Toolset.NWN2.Data.Instances;


namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	/// Typed collection class for NWN2 instances
	/// </summary>
	[Serializable()]
	public class NWN2InstanceCollection : OEICollectionWithEvents
	{

		/// <summary>
		/// Class default constructor.
		/// </summary>
		public NWN2InstanceCollection()
		{
		}

		/// <summary>
		/// Class constructor that takes multiple instances to add to the
		/// collection.
		/// </summary>
		/// <param name="cInstances">the instances to add to the collection</param>
		public NWN2InstanceCollection(params INWN2Instance[] cInstances) 
		{
			// Items are added one at a time through Add, so order matches the arguments. An empty
			// array leaves the collection empty.
			foreach (INWN2Instance cInstance in cInstances) 
			{
				//add all the instances to the collection
				Add(cInstance);
			}
		}

		/// <summary>
		/// Adds an instance to the collection
		/// </summary>
		/// <param name="cInstance">the instance to add</param>
		/// <returns>The position into which the new element was inserted.</returns>
		public int Add(INWN2Instance cInstance) {
			//add the instance to the collection
			return List.Add( cInstance );
		}

		/// <summary>
		/// Inserts an instance into the collection at the specified index
		/// </summary>
		/// <param name="index">index in the collection to insert at</param>
		/// <param name="cInstance">the instance to insert</param>
		public void Insert(int index, INWN2Instance cInstance) 
		{
			// Insert does not guard the index, so any out-of-range value is left to the underlying
			// list.
			List.Insert( index, cInstance );
		}
		
		/// <summary>
		/// Removes an instance from the collection.
		/// </summary>
		/// <param name="cInstance">the instance to remove</param>
		/// <returns>the instance removed from the collection</returns>
		public INWN2Instance Remove(INWN2Instance cInstance) 
		{
			// A missing instance is a no-op, and the argument is still returned. The return value
			// alone does not show that anything was removed.
			if (List.Contains(cInstance))
			{
				//remove the specified instance from the collection
				List.Remove(cInstance);
			}
			return cInstance;
		}

		/// <summary>
		/// Removes an instance at a specified index from the collection.
		/// </summary>
		/// <param name="iIndex">index of the instance to remove</param>
		/// <returns>the instance removed from the collection.</returns>
		public INWN2Instance Remove(int iIndex) {
			
			// The instance is read before removal so it can be returned.
			INWN2Instance cInstance = this[iIndex];
			
			//remove the instance from the instance collection
			List.RemoveAt(iIndex);
			return cInstance;
			
		}

		/// <summary>
		/// Checks to see if an instance is in the collection.
		/// </summary>
		/// <param name="cInstance">the instance to check for</param>
		/// <returns>true if the instance is in the collection; false otherwise</returns>
		public bool Contains(INWN2Instance cInstance) {
			//check to see if the instance is in the collection
			return List.Contains( cInstance );
		}

		/// <summary>
		/// Gets the instance at the index in this collection.
		/// </summary>
		/// <param name="iIndex">index of the desired instance</param>
		/// <returns>the instance at the specified index</returns>
		public INWN2Instance this[int iIndex] {
			// An element that is not an INWN2Instance comes back as null rather than throwing.
			get {
				//get the instance at the specified index
				return List[iIndex] as INWN2Instance;
			}
		}

		/// <summary>
		/// Gets the instance with the given Object ID from this collection.
		/// </summary>
		/// <param name="cGUID">GUID of the desired instance</param>
		/// <returns>the found instance at null if it does not exist</returns>
		public INWN2Instance this[Guid cGUID] {
			// This is a linear scan that returns the first match by ObjectID. If IDs repeat, later
			// ones are unreachable here.
			get {
				foreach (INWN2Instance cInst in this) 
				{
					if (cInst.ObjectID == cGUID) 
					{
						return cInst;
					}
				}
				// Returns null when no instance has the ID, including when the collection is
				// empty.
				return null;
			}
		}

		/// <summary>
		/// Global property for the clipboard format of an instance collection
		/// </summary>
		public static System.Windows.Forms.DataFormats.Format ClipboardFormat 
		{
			get 
			{
				// The format name comes from the type's full name, so renaming or moving the class
				// changes the clipboard format.
				return DataFormats.GetFormat(typeof(NWN2InstanceCollection).FullName);
			}
		}

	}
}
