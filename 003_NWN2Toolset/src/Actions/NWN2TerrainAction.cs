using System;
using System.ComponentModel;

using OEIShared.Actions;
using OEIShared.NetDisplay;

using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.Actions
{
	/// <summary>
	/// The NWN2TerrainAction class implements the OEI toolsets terrain
	/// undo and redo system.
	/// </summary>
	public class NWN2TerrainAction : IEditAction, IDisposable
	{
		public NWN2TerrainAction(
			NetDisplayScene cScene )
		{
			m_cScene = cScene;
		}

		/// <summary>
		/// Records the current state of the terrain.
		/// </summary>
		public void RecordModifiedState()
		{
			// Passing true as the first flag records the current terrain state instead of undoing
			// anything.
			NWN2NetDisplayManager.Instance.TerrainUndo(m_cScene, true, false);
		}
		
		/// <summary>
		/// Noop dispose.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Indicates whether the Undo action set should respond to this action
		/// being done.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Perform the Undo operation.
		/// </summary>
		public bool Undo()
		{
			// Any handler may cancel; the terrain is then left untouched and false is returned so
			// the caller keeps this action where it is.
			if ( OnUndoStarting != null )
			{
				CancelEventArgs cArgs = new CancelEventArgs(false);
				OnUndoStarting(this, cArgs);
				if ( cArgs.Cancel )
				{
					return false;
				}
			}

			// Both flags false makes this a step back through the recorded terrain states.
			NWN2NetDisplayManager.Instance.TerrainUndo(m_cScene, false, false);
			
			if ( OnUndo != null )
			{
				OnUndo(this, EventArgs.Empty);
			}
			
			return true;
		}

		/// <summary>
		/// Indicates whether the Redo action set should respond to this action
		/// being done.
		/// </summary>
		public bool CanRedo
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Performs the redo operation.
		/// </summary>
		public bool Redo()
		{
			// Any handler may cancel; the terrain is then left untouched and false is returned.
			if ( OnRedoStarting != null )
			{
				CancelEventArgs cArgs = new CancelEventArgs(false);
				OnRedoStarting(this, cArgs);
				if ( cArgs.Cancel )
				{
					return false;
				}
			}

			// The last flag set to true makes the same call step forward instead of back.
			NWN2NetDisplayManager.Instance.TerrainUndo(m_cScene, false, true);
			
			if ( OnRedo != null )
			{
				OnRedo(this, EventArgs.Empty);
			}
			
			return true;
		}

		/// <summary>
		/// Indicates that this edit was Undone successfully, the Undo action has been
		/// completed successfully, and this action is now en the Redo stack.
		/// </summary>
		public event EventHandler OnUndo;

		/// <summary>
		/// Indicates that this edit was Redone successfully, the Redo action has been
		/// completed successfully,and this action is now back in the Undo stack.
		/// </summary>
		public event EventHandler OnRedo;

		/// <summary>
		/// Indicates that we are in the process of Undoing this action.
		/// </summary>
		public event CancelEventHandler OnUndoStarting;

		/// <summary>
		/// Indicates that we are in the process of Redoing this action.
		/// </summary>
		public event CancelEventHandler OnRedoStarting;

		private NetDisplayScene m_cScene;
	}
}
