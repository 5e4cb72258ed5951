/*
 * Records where a set of situated instances stood before and after a move so the move can be
 * undone and redone. Either constructor keeps only the INWN2SituatedInstance objects and stores
 * their current position and orientation as start values. FinishAction must then be called once
 * the move is over: it stores the end values and reports whether anything changed. Undo and Redo
 * write the start or end arrays back to the kept instances by index, raising a cancelable starting
 * event first and a completion event after. Dispose only drops the held references.
 */
using System;
using OEIShared.Actions;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using OEIShared.NetDisplay;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using System.ComponentModel;

namespace NWN2Toolset.Actions
{
    public class NWN2MoveInstanceAction : IEditAction, IDisposable
    {
        /// <summary>
        /// Stores start transforms for the situated instances in cCollection; any other instance
        /// types are left out.
        /// </summary>
        public NWN2MoveInstanceAction(NWN2InstanceCollection cCollection)
        {
            this.MoveInit(cCollection);
        }

        /// <summary>
        /// Builds the instance list from display objects whose Tag is a situated instance; objects
        /// with any other Tag are skipped.
        /// </summary>
        public NWN2MoveInstanceAction(NetDisplayObjectCollection cNDOCollection)
        {
            NWN2InstanceCollection instanceCollectionFromNetDisplayObjects = new NWN2InstanceCollection();
            foreach (NetDisplayObject netDisplayObject in cNDOCollection)
            {
                if (netDisplayObject.Tag is INWN2SituatedInstance)
                {
                    instanceCollectionFromNetDisplayObjects.Add(netDisplayObject.Tag as INWN2Instance);
                }
            }
            this.MoveInit(instanceCollectionFromNetDisplayObjects);
        }

        #region IDisposable Members

        /// <summary>
        /// Only clears references; it does not restore or change any instance.
        /// </summary>
        public void Dispose()
        {
            this.m_cCollection = null;
            this.m_av3StartPositions = null;
            this.m_acrqStartOrientations = null;
            this.m_av3EndPositions = null;
            this.m_acrqEndOrientations = null;
        }

        #endregion

        /// <summary>
        /// Entry i of this collection matches index i in all four transform arrays, so the arrays
        /// and this collection must stay in the same order.
        /// </summary>
        private NWN2InstanceCollection m_cCollection = new NWN2InstanceCollection();

        /// <summary>
        /// Appends to m_cCollection, then sizes every array to the filtered count. With no situated
        /// instances the arrays are empty and the later loops do nothing.
        /// </summary>
        private void MoveInit(NWN2InstanceCollection cCollection)
        {
            foreach (INWN2Instance cInstance in cCollection)
            {
                if (cInstance is INWN2SituatedInstance)
                {
                    this.m_cCollection.Add(cInstance);
                }
            }

            this.m_av3StartPositions = new Vector3[this.m_cCollection.Count];
            this.m_acrqStartOrientations = new RHQuaternion[this.m_cCollection.Count];

            this.m_av3EndPositions = new Vector3[this.m_cCollection.Count];
            this.m_acrqEndOrientations = new RHQuaternion[this.m_cCollection.Count];

            for (int i = 0; i < this.m_cCollection.Count; i++)
            {
                INWN2SituatedInstance cSituated = this.m_cCollection[i] as INWN2SituatedInstance;
            
                // New values are built from the components, so the stored start values are
                // separate from the instance's own Position and Orientation objects.
                this.m_av3StartPositions[i] = new Vector3(cSituated.Position.X, cSituated.Position.Y, cSituated.Position.Z);
                this.m_acrqStartOrientations[i] = new RHQuaternion(cSituated.Orientation.X, cSituated.Orientation.Y, cSituated.Orientation.Z, cSituated.Orientation.W);
            }
        }


        /// <summary>
        /// Stores end transforms and returns true if any instance's position or orientation differs
        /// from its start. For example, if one of three instances was rotated, the result is true;
        /// false means nothing moved.
        /// </summary>
        public bool FinishAction()
        {
            bool bMovementMade = false;

            for (int i = 0; i < this.m_cCollection.Count; i++)
            {
                INWN2SituatedInstance cSituated = this.m_cCollection[i] as INWN2SituatedInstance;

                this.m_av3EndPositions[i] = new Vector3(cSituated.Position.X, cSituated.Position.Y, cSituated.Position.Z);
                // The loop does not stop at the first change, because every end slot must be
                // filled for Redo.
                if (this.m_av3EndPositions[i] != this.m_av3StartPositions[i]) bMovementMade = true;

                this.m_acrqEndOrientations[i] = new RHQuaternion(cSituated.Orientation.X, cSituated.Orientation.Y, cSituated.Orientation.Z, cSituated.Orientation.W);
                if (this.m_acrqEndOrientations[i] != this.m_acrqStartOrientations[i]) bMovementMade = true;
            }

            return bMovementMade;
        }

        #region IUndoRedoAction Members

        private Vector3[] m_av3StartPositions;
        private RHQuaternion[] m_acrqStartOrientations;

        private Vector3[] m_av3EndPositions;
        private RHQuaternion[] m_acrqEndOrientations;

        public bool CanUndo { get { return true; } }

        /// <summary>
        /// If an OnUndoStarting handler sets Cancel, this returns false before any instance is
        /// touched. Otherwise it writes back the start transforms and raises OnUndo.
        /// </summary>
        public bool Undo()
        {
            if (this.OnUndoStarting != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                this.OnUndoStarting(this, e);
                if (e.Cancel) return false;
            }

            for (int i = 0; i < this.m_cCollection.Count; i++)
            {
                INWN2SituatedInstance cSituated = this.m_cCollection[i] as INWN2SituatedInstance;

                // Positions are written through PositionNoSnap rather than Position.
                cSituated.PositionNoSnap = this.m_av3StartPositions[i];
                cSituated.Orientation = this.m_acrqStartOrientations[i];
            }

            if (this.OnUndo != null) this.OnUndo(this, EventArgs.Empty);
            
            return true;
        }

        public bool CanRedo { get { return true; } }

        /// <summary>
        /// Works like Undo but uses the end arrays, which hold only default values until
        /// FinishAction has run.
        /// </summary>
        public bool Redo()
        {
            if (this.OnRedoStarting != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                this.OnRedoStarting(this, e);
                if (e.Cancel) return false;
            }

            for (int i = 0; i < this.m_cCollection.Count; i++)
            {
                INWN2SituatedInstance cSituated = this.m_cCollection[i] as INWN2SituatedInstance;

                cSituated.PositionNoSnap = this.m_av3EndPositions[i];
                cSituated.Orientation = this.m_acrqEndOrientations[i];
            }

            if (this.OnRedo != null) this.OnRedo(this, EventArgs.Empty);

            return true;
        }

        public event EventHandler OnUndo;
        public event EventHandler OnRedo;
        /// <summary>
        /// Starting handlers run before any instance changes and can cancel the step by setting
        /// Cancel.
        /// </summary>
        public event CancelEventHandler OnUndoStarting;
        public event CancelEventHandler OnRedoStarting;
        #endregion
    }


}
