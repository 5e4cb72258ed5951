/*
 * Keeps before-and-after copies of a conversation's data so an edit to it can be undone and
 * redone. The constructor stores the data as it is before the edit. The caller makes the edit,
 * then calls RecordModifiedState to store the data after it. Undo and Redo each write the matching
 * stored copy back onto the conversation through CommonUtils.SerializationClone. Both follow the
 * same order: raise a cancelable starting event, assign the data, then raise the finished event.
 */
using System;
using System.Windows.Forms;
using OEIShared.Actions;
using NWN2Toolset.NWN2.Data;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.ConversationData;

namespace NWN2Toolset.Actions
{
    /// <summary>
    /// This class handles undo and redo of records on a conversation
    /// </summary>
    public class NWN2ConversationRecordStateAction : IEditAction, IDisposable
    {
        /// <summary>
        /// Call this before changing the conversation, because the stored before-state is read from
        /// cConv.ConversationData at this point.
        /// </summary>
        public NWN2ConversationRecordStateAction( NWN2GameConversation cConv )
        {
            m_cConversation = cConv;
            m_cOldConversationData = CommonUtils.SerializationClone( cConv.ConversationData ) as NWN2GameConversationData;
        }

        /// <summary>
        /// Call this once the edit is complete, and before Redo is used, since Redo assigns
        /// whatever this method stored.
        /// </summary>
        public void RecordModifiedState()
        {
            m_cNewConversationData = CommonUtils.SerializationClone( m_cConversation.ConversationData ) as NWN2GameConversationData;
        }


        /// <summary>
        /// After this, m_cConversation is null, so CanUndo and CanRedo catch the resulting
        /// NullReferenceException and return false.
        /// </summary>
        public void Dispose()
        {
            m_cConversation = null;
            m_cOldConversationData = null;
            m_cNewConversationData = null;
        }

        #region IEditAction Members

        public event EventHandler OnUndo;

        public event EventHandler OnRedo;

        public event System.ComponentModel.CancelEventHandler OnUndoStarting;

        public event System.ComponentModel.CancelEventHandler OnRedoStarting;

        public bool Undo()
        {
            // A starting event with no subscribers is null and is skipped. Otherwise all handlers
            // share one args object that starts with Cancel false, and Cancel set to true at the
            // end stops Undo before any data changes.
            if ( OnUndoStarting != null )
            {
                System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs( false );
                OnUndoStarting( this, args );
                if ( args.Cancel )
                {
                    return false;
                }
            }
            // Exceptions from the clone, the assignment or OnUndo handlers are discarded, and Undo
            // still returns true.
            try
            {
                // The as cast turns any clone result that is not NWN2GameConversationData into
                // null before it is assigned.
                m_cConversation.ConversationData = CommonUtils.SerializationClone( m_cOldConversationData ) as NWN2GameConversationData; ;

                if ( OnUndo != null )
                {
                    OnUndo( this, EventArgs.Empty );
                }
            }
            catch { }
            return true;
        }

        public bool Redo()
        {
            if ( OnRedoStarting != null )
            {
                System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs( false );
                OnRedoStarting( this, args );
                if ( args.Cancel )
                {
                    return false;
                }
            }
            try
            {
                m_cConversation.ConversationData = CommonUtils.SerializationClone( m_cNewConversationData ) as NWN2GameConversationData;

                if ( OnRedo != null )
                {
                    OnRedo( this, EventArgs.Empty );
                }
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Both CanUndo and CanRedo depend only on the conversation's Loaded flag.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                try
                {
                    return m_cConversation.Loaded;
                }
                catch { }
                return false;
            }
        }

        public bool CanRedo
        {
            get
            {
                try
                {
                    return m_cConversation.Loaded;
                }
                catch { }
                return false;
            }
        }
        #endregion

        #region Member Variables

        /// <summary>
        /// The conversation this action applies to.
        /// </summary>
        private NWN2GameConversation m_cConversation = null;

        /// <summary>
        /// The conversation data before the change.
        /// </summary>
        private NWN2GameConversationData m_cOldConversationData = null;

        /// <summary>
        /// The conversation data after the change, which stays null until RecordModifiedState runs.
        /// </summary>
        private NWN2GameConversationData m_cNewConversationData = null;

        #endregion
    }
}
