/*
 * Records a journal's data before and after an edit so the edit can be undone and redone. The
 * constructor clones the journal's current data as the beginning snapshot. RecordModifiedState
 * must be called after the edit to capture the ending snapshot. Undo and Redo each install a fresh
 * clone of one of the snapshots, so the stored snapshots are never handed to the journal. Every
 * clone, whether taken or installed, has each entry's ParentCategory re-pointed at the category
 * holding it inside that clone. The journal's own event handlers are detached while a snapshot is
 * taken and reattached afterwards.
 */
using System;

using OEIShared.IO.GFF;
using NWN2Toolset.NWN2.Data.Journal;

namespace NWN2Toolset.Actions
{
	public class NWN2JournalRecordStateAction : OEIShared.Actions.IEditAction
		{
		private EventHandler m_cOnUndo;
		private EventHandler m_cOnRedo;
		private System.ComponentModel.CancelEventHandler m_cOnUndoStarting;
		private System.ComponentModel.CancelEventHandler m_cOnRedoStarting;
		
		private NWN2Journal m_cJournal = null;
		/// <summary>
		/// Set once by the constructor and read by Undo.
		/// </summary>
		private NWN2JournalData m_cBeginningState;
		/// <summary>
		/// Stays null until RecordModifiedState runs, so that call must come before Redo.
		/// </summary>
		private NWN2JournalData m_cEndingState;

		public NWN2JournalRecordStateAction(NWN2Journal cConv)
		{
			m_cJournal = cConv;
			m_cJournal.RemoveEventHandlers();
			m_cBeginningState = OEIShared.Utils.CommonUtils.SerializationClone(cConv.JournalData) as NWN2JournalData;
			foreach( NWN2JournalCategory cCategory in m_cBeginningState.m_cCategories)
			{
				foreach(NWN2JournalEntry cEntry in cCategory.Entries)
				{
					cEntry.ParentCategory = cCategory;
				}
			}
			m_cJournal.AddEventHandlers();
		}

		#region IEditAction Members

		public void RecordModifiedState()
		{
			m_cJournal.RemoveEventHandlers();
			m_cEndingState = OEIShared.Utils.CommonUtils.SerializationClone(m_cJournal.JournalData) as NWN2JournalData;
			foreach( NWN2JournalCategory cCategory in m_cEndingState.m_cCategories)
			{
				foreach(NWN2JournalEntry cEntry in cCategory.Entries)
				{
					cEntry.ParentCategory = cCategory;
				}
			}
			m_cJournal.AddEventHandlers();

		}

		/// <summary>
		/// After this, Undo and Redo have no journal or snapshots to work with.
		/// </summary>
		public void Dispose()
		{
			m_cJournal = null;
			m_cBeginningState = null;
			m_cEndingState = null;
		}

		/// <summary>
		/// A starting handler that sets Cancel makes this return false with the journal left
		/// unchanged.
		/// </summary>
		public bool Undo()
		{
			if (m_cOnUndoStarting != null)
			{
				bool bCancel = false;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs(bCancel);
				m_cOnUndoStarting(this, e);
				if (e.Cancel)
				{
					return false;
				}
			}
			try
			{
				// Cloning again on every Undo keeps m_cBeginningState intact, so Undo and Redo can
				// alternate any number of times.
				m_cJournal.JournalData = OEIShared.Utils.CommonUtils.SerializationClone(m_cBeginningState) as NWN2JournalData;
				foreach( NWN2JournalCategory cCategory in m_cJournal.JournalData.m_cCategories)
				{
					foreach(NWN2JournalEntry cEntry in cCategory.Entries)
					{
						cEntry.ParentCategory = cCategory;
					}
				}
				if (m_cOnUndo != null) m_cOnUndo(this, new EventArgs());
			}
			catch (Exception )
			{
			}
			return true;
		}

		public bool Redo()
		{
			if (m_cOnRedoStarting != null)
			{
				bool bCancel = false;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs(bCancel);
				m_cOnRedoStarting(this, e);
				if (e.Cancel)
				{
					return false;
				}
			}
			try
			{
				m_cJournal.JournalData = OEIShared.Utils.CommonUtils.SerializationClone(m_cEndingState) as NWN2JournalData;
				foreach( NWN2JournalCategory cCategory in m_cJournal.JournalData.m_cCategories)
				{
					foreach(NWN2JournalEntry cEntry in cCategory.Entries)
					{
						cEntry.ParentCategory = cCategory;
					}
				}
				if (m_cOnRedo != null) m_cOnRedo(this, new EventArgs());
			}
			catch (Exception )
			{
			}
			return true;
		}

		/// <summary>
		/// Always reports true, whether or not an ending snapshot has been recorded.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return true;
			}
		}

		public bool CanRedo
		{
			get
			{
				return true;
			}
		}

		public event EventHandler OnUndo
		{
			add
			{
				m_cOnUndo += value;
			}
			remove
			{
				m_cOnUndo -= value;
			}
		}

		public event EventHandler OnRedo
		{
			add
			{
				m_cOnRedo += value;
			}

			remove
			{
				m_cOnRedo -= value;
			}
		}

		public event System.ComponentModel.CancelEventHandler OnUndoStarting
		{
			add
			{
				m_cOnUndoStarting += value;
			}

			remove
			{
				m_cOnUndoStarting -= value;
			}
		}

		public event System.ComponentModel.CancelEventHandler OnRedoStarting
		{
			add
			{
				m_cOnRedoStarting += value;
			}

			remove
			{
				m_cOnRedoStarting -= value;
			}
		}

		#endregion
	}
}
