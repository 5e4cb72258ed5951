// OEIShared.Utils.OEIDictionaryWithEvents: working replacement of the maker's shared library (dictionary that raises events)
using System;
using System.Collections;

namespace OEIShared.Utils
{
	[Serializable]
	public class OEIDictionaryWithEvents : DictionaryBase
	{
		public delegate void ChangeHandler(OEIDictionaryWithEvents cDictionary, object oKey, object oValue);
		public delegate void ClearHandler(OEIDictionaryWithEvents cDictionary);

		[field: NonSerialized] public event ChangeHandler Inserted;
		[field: NonSerialized] public event ChangeHandler Removed;
		[field: NonSerialized] public event ClearHandler Clearing;
		[field: NonSerialized] public event ClearHandler Cleared;

		private object m_oSyncRoot = new object();

		public object SyncRoot
		{
			get { return m_oSyncRoot; }
		}

		public ICollection Keys
		{
			get { return Dictionary.Keys; }
		}

		public ICollection Values
		{
			get { return Dictionary.Values; }
		}

		public bool ContainsKey(object oKey)
		{
			return Dictionary.Contains(oKey);
		}

		public bool Contains(object oKey)
		{
			return Dictionary.Contains(oKey);
		}

		public bool ContainsCaseInsensitive(string sKey)
		{
			foreach (object oKey in Dictionary.Keys)
			{
				if (string.Compare(oKey as string, sKey, StringComparison.OrdinalIgnoreCase) == 0)
					return true;
			}
			return false;
		}

		// Moves the value to the new key without raising Removed/Inserted: the item itself stays.
		public void Rename(string sOldKey, string sNewKey)
		{
			object oValue = InnerHashtable[sOldKey];
			if (oValue == null || sOldKey == sNewKey)
				return;
			InnerHashtable.Remove(sOldKey);
			InnerHashtable[sNewKey] = oValue;
		}

		protected override void OnInsertComplete(object oKey, object oValue)
		{
			if (Inserted != null)
				Inserted(this, oKey, oValue);
		}

		protected override void OnRemoveComplete(object oKey, object oValue)
		{
			if (Removed != null)
				Removed(this, oKey, oValue);
		}

		protected override void OnSetComplete(object oKey, object oOldValue, object oNewValue)
		{
			if (oOldValue != null && Removed != null)
				Removed(this, oKey, oOldValue);
			if (Inserted != null)
				Inserted(this, oKey, oNewValue);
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
