// OEIShared.Actions.ActionManager/IEditAction/ListChangeAction: working replacement of the maker's shared library (undo and redo per context)
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace OEIShared.Actions
{
	public interface IEditAction
	{
		bool CanUndo { get; }
		bool CanRedo { get; }
		bool Undo();
		bool Redo();
		event EventHandler OnUndo;
		event EventHandler OnRedo;
		event CancelEventHandler OnUndoStarting;
		event CancelEventHandler OnRedoStarting;
	}

	// Undo and redo stacks kept per context object (the object of the active viewer); each context type may limit its undo depth.
	public class ActionManager
	{
		private class ContextStacks
		{
			public List<IEditAction> Undo = new List<IEditAction>();
			public List<IEditAction> Redo = new List<IEditAction>();
		}

		private static readonly object s_oNullContext = new object();
		private static ActionManager s_cManager = new ActionManager();

		private Dictionary<object, ContextStacks> m_cContexts = new Dictionary<object, ContextStacks>();
		private Dictionary<Type, int> m_cUndoCounts = new Dictionary<Type, int>();
		private object m_oContext = s_oNullContext;

		public static ActionManager Manager
		{
			get { return s_cManager; }
		}

		private ContextStacks Current
		{
			get
			{
				ContextStacks cStacks;
				if (!m_cContexts.TryGetValue(m_oContext, out cStacks))
				{
					cStacks = new ContextStacks();
					m_cContexts[m_oContext] = cStacks;
				}
				return cStacks;
			}
		}

		public object Context
		{
			get { return m_oContext == s_oNullContext ? null : m_oContext; }
		}

		public bool HasUndoAction
		{
			get { return Current.Undo.Count > 0 && Current.Undo[Current.Undo.Count - 1].CanUndo; }
		}

		public bool HasRedoAction
		{
			get { return Current.Redo.Count > 0 && Current.Redo[Current.Redo.Count - 1].CanRedo; }
		}

		public void RegisterUndoCountForType(Type cType, int iCount)
		{
			m_cUndoCounts[cType] = iCount;
		}

		public void SwitchContext(object oContext)
		{
			m_oContext = oContext ?? s_oNullContext;
		}

		public void RemoveContext(object oContext)
		{
			object oKey = oContext ?? s_oNullContext;
			m_cContexts.Remove(oKey);
			if (m_oContext == oKey)
				m_oContext = s_oNullContext;
		}

		public void Clear()
		{
			m_cContexts.Clear();
		}

		// Records a change already made; it clears the redo stack and keeps at most the registered count for the context's type.
		public void AddAction(IEditAction cAction)
		{
			ContextStacks cStacks = Current;
			cStacks.Undo.Add(cAction);
			cStacks.Redo.Clear();
			int iMax = UndoCountFor(m_oContext);
			while (iMax > 0 && cStacks.Undo.Count > iMax)
				cStacks.Undo.RemoveAt(0);
		}

		private int UndoCountFor(object oContext)
		{
			for (Type cType = oContext.GetType(); cType != null; cType = cType.BaseType)
			{
				int iCount;
				if (m_cUndoCounts.TryGetValue(cType, out iCount))
					return iCount;
			}
			return 0;
		}

		public bool UndoAction()
		{
			ContextStacks cStacks = Current;
			if (cStacks.Undo.Count == 0)
				return false;
			IEditAction cAction = cStacks.Undo[cStacks.Undo.Count - 1];
			if (!cAction.CanUndo || !cAction.Undo())
				return false;
			cStacks.Undo.RemoveAt(cStacks.Undo.Count - 1);
			cStacks.Redo.Add(cAction);
			return true;
		}

		public bool RedoAction()
		{
			ContextStacks cStacks = Current;
			if (cStacks.Redo.Count == 0)
				return false;
			IEditAction cAction = cStacks.Redo[cStacks.Redo.Count - 1];
			if (!cAction.CanRedo || !cAction.Redo())
				return false;
			cStacks.Redo.RemoveAt(cStacks.Redo.Count - 1);
			cStacks.Undo.Add(cAction);
			return true;
		}
	}

	public enum ListChangeType
	{
		Add,
		Remove,
		Delete
	}

	// An item added to or removed from a list at an index; undo reverses it.
	public class ListChangeAction : IEditAction
	{
		private IList m_cList;
		private object m_oItem;
		private int m_iIndex;
		private ListChangeType m_eType;

		public ListChangeAction(IList cList, object oItem, int iIndex, ListChangeType eType)
		{
			m_cList = cList;
			m_oItem = oItem;
			m_iIndex = iIndex;
			m_eType = eType;
		}

		public event EventHandler OnUndo;
		public event EventHandler OnRedo;
		public event CancelEventHandler OnUndoStarting;
		public event CancelEventHandler OnRedoStarting;

		public bool CanUndo { get { return m_cList != null; } }
		public bool CanRedo { get { return m_cList != null; } }

		public bool Undo()
		{
			if (Cancelled(OnUndoStarting))
				return false;
			Apply(m_eType != ListChangeType.Add);
			if (OnUndo != null)
				OnUndo(this, EventArgs.Empty);
			return true;
		}

		public bool Redo()
		{
			if (Cancelled(OnRedoStarting))
				return false;
			Apply(m_eType == ListChangeType.Add);
			if (OnRedo != null)
				OnRedo(this, EventArgs.Empty);
			return true;
		}

		private bool Cancelled(CancelEventHandler dHandler)
		{
			if (dHandler == null)
				return false;
			CancelEventArgs cArgs = new CancelEventArgs(false);
			dHandler(this, cArgs);
			return cArgs.Cancel;
		}

		private void Apply(bool bInsert)
		{
			if (bInsert)
			{
				if (!m_cList.Contains(m_oItem))
					m_cList.Insert(Math.Max(0, Math.Min(m_iIndex, m_cList.Count)), m_oItem);
			}
			else
			{
				m_cList.Remove(m_oItem);
			}
		}
	}
}
