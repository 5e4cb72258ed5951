// OEIShared.Utils.OEICollectionWithEvents: working replacement of the maker's shared library (list that raises events)
using System;
using System.Collections;

namespace OEIShared.Utils
{
	[Serializable]
	public class OEICollectionWithEvents : CollectionBase
	{
		public delegate void ChangeHandler(OEICollectionWithEvents cList, int iIndex, object oValue);
		public delegate void ClearHandler(OEICollectionWithEvents cList);

		[field: NonSerialized] public event ChangeHandler Inserted;
		[field: NonSerialized] public event ChangeHandler Removed;
		[field: NonSerialized] public event ClearHandler Clearing;
		[field: NonSerialized] public event ClearHandler Cleared;

		[NonSerialized] private object m_oTag;
		private object m_oSyncRoot = new object();

		public object Tag
		{
			get { return m_oTag; }
			set { m_oTag = value; }
		}

		public object SyncRoot
		{
			get { return m_oSyncRoot; }
		}

		public object this[int iIndex]
		{
			get { return List[iIndex]; }
			set { List[iIndex] = value; }
		}

		public int Add(object oValue)
		{
			return List.Add(oValue);
		}

		public void Insert(int iIndex, object oValue)
		{
			List.Insert(iIndex, oValue);
		}

		public void Remove(object oValue)
		{
			List.Remove(oValue);
		}

		public bool Contains(object oValue)
		{
			return List.Contains(oValue);
		}

		public int IndexOf(object oValue)
		{
			return List.IndexOf(oValue);
		}

		public void AddRange(ICollection cValues)
		{
			foreach (object oValue in cValues)
			{
				List.Add(oValue);
			}
		}

		public void CopyTo(Array aTarget, int iIndex)
		{
			InnerList.CopyTo(aTarget, iIndex);
		}

		public object[] ToArray()
		{
			return InnerList.ToArray();
		}

		// Moves the item one place towards the start of the list.
		public void MoveTowardsFront(object oValue)
		{
			int iIndex = List.IndexOf(oValue);
			if (iIndex > 0)
			{
				List.RemoveAt(iIndex);
				List.Insert(iIndex - 1, oValue);
			}
		}

		// Moves the item one place towards the end of the list.
		public void MoveTowardsBack(object oValue)
		{
			int iIndex = List.IndexOf(oValue);
			if (iIndex >= 0 && iIndex < List.Count - 1)
			{
				List.RemoveAt(iIndex);
				List.Insert(iIndex + 1, oValue);
			}
		}

		protected override void OnInsertComplete(int iIndex, object oValue)
		{
			if (Inserted != null)
				Inserted(this, iIndex, oValue);
		}

		protected override void OnRemoveComplete(int iIndex, object oValue)
		{
			if (Removed != null)
				Removed(this, iIndex, oValue);
		}

		protected override void OnSetComplete(int iIndex, object oOldValue, object oNewValue)
		{
			if (Removed != null)
				Removed(this, iIndex, oOldValue);
			if (Inserted != null)
				Inserted(this, iIndex, oNewValue);
		}

		protected override void OnClear()
		{
			if (Clearing != null)
				Clearing(this);
		}

		protected override void OnClearComplete()
		{
			if (Cleared != null)
				Cleared(this);
		}
	}
}
