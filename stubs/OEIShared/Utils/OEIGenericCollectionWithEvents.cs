// OEIShared.Utils.OEIGenericCollectionWithEvents<T>: working replacement of the maker's shared library (typed list that raises events)
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace OEIShared.Utils
{
	[Serializable]
	public class OEIGenericCollectionWithEvents<T> : Collection<T>
	{
		public delegate void ChangeHandler(OEIGenericCollectionWithEvents<T> cList, int iIndex, T oValue);
		public delegate void ClearHandler(OEIGenericCollectionWithEvents<T> cList);

		[field: NonSerialized] public event ChangeHandler Inserted;
		[field: NonSerialized] public event ChangeHandler Removed;
		[field: NonSerialized] public event ClearHandler Clearing;
		[field: NonSerialized] public event ClearHandler Cleared;

		private object m_oSyncRoot = new object();

		public OEIGenericCollectionWithEvents()
		{
		}

		public OEIGenericCollectionWithEvents(IEnumerable<T> cItems)
		{
			AddRange(cItems);
		}

		public object SyncRoot
		{
			get { return m_oSyncRoot; }
		}

		public void AddRange(IEnumerable<T> cItems)
		{
			foreach (T oItem in cItems)
			{
				Add(oItem);
			}
		}

		public T[] ToArray()
		{
			T[] aItems = new T[Count];
			CopyTo(aItems, 0);
			return aItems;
		}

		protected override void InsertItem(int iIndex, T oItem)
		{
			base.InsertItem(iIndex, oItem);
			if (Inserted != null)
				Inserted(this, iIndex, oItem);
		}

		protected override void RemoveItem(int iIndex)
		{
			T oItem = this[iIndex];
			base.RemoveItem(iIndex);
			if (Removed != null)
				Removed(this, iIndex, oItem);
		}

		protected override void SetItem(int iIndex, T oItem)
		{
			T oOld = this[iIndex];
			base.SetItem(iIndex, oItem);
			if (Removed != null)
				Removed(this, iIndex, oOld);
			if (Inserted != null)
				Inserted(this, iIndex, oItem);
		}

		protected override void ClearItems()
		{
			if (Clearing != null)
				Clearing(this);
			base.ClearItems();
			if (Cleared != null)
				Cleared(this);
		}
	}
}
