/*
 * Turns mouse and key input over an area's 3D panel into terrain brush work. A mouse move with no
 * button held sends a pick and passes the result to OnPickMove, which moves the brush cursor and
 * selects the tile beneath it. A held left button without Ctrl sends a pick to OnPick, which also
 * applies TerrainModify. A pick that misses the terrain is repeated against the zero-height plane
 * and handled by OnPlanePickMove or OnPlanePick. Painting sets bRecordState, and OnMouseUp then
 * adds a NWN2TerrainAction to the action manager. Attach must run before any mouse event, since
 * every pick goes through cElectronPanel.
 */
using System;

using System.Windows.Forms;

using System.IO;

using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.NetDisplay;

using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.Actions;

using Microsoft.DirectX;

namespace NWN2Toolset.NWN2.Views.Input
{
    /// <summary>
    /// Input receiver for painting terrain in the world
    /// </summary>
    public class PaintTerrainInputReceiver : IElectronPanelInputReceiver
    {
        private bool bFirstPick = true;
        /// <summary>
        /// True when a held-button terrain pick comes at the same mouse position as the one before.
        /// OnPick then reuses fLastPick and fLastPick2 as X and Y.
        /// </summary>
        private bool bRestoreLastPick = false;
        /// <summary>
        /// Last mouse position seen by OnMouseButtonHeld in terrain-pick modes. A first held pick
        /// at any position other than (-666, -666) counts as moved.
        /// </summary>
        private int icMouseX = -666;
        private int icMouseY = -666;
        /// <summary>
        /// X and Y of the last pick that OnPick accepted without restoring.
        /// </summary>
        private float fLastPick = -666.0f;
        private float fLastPick2 = -666.0f;
        /// <summary>
        /// Set by OnPick and OnPlanePick after painting in any mode but water height and planar
        /// heights, cleared only by OnMouseDown, read by OnMouseUp.
        /// </summary>
        private bool bRecordState = false;

        private object oTag = null;
        /// <summary>
        /// Set by Attach and cleared by Detach. Every pick, brush and selection call dereferences
        /// it.
        /// </summary>
        private ElectronPanel cElectronPanel;

        #region Tag Property

        /// <summary>
        /// The tag associated with the object
        /// </summary>
        public object Tag
        {
            get { return oTag; }
            set { oTag = value; }
        }

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public PaintTerrainInputReceiver()
        {
        }

        #region IElectronPanelInputReceiver Members

        /// <summary>
        /// Called when the mouse is pressed.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
        {
            // A left press without Ctrl is marked handled. With Ctrl held, or with any other
            // button, the event is left unhandled here.
            if (eArgs.Button == MouseButtons.Left
                && ((Control.ModifierKeys & Keys.Control) == 0))
            {
                eArgs.Handled = true;
            }
            // Each press starts a new stroke, so OnMouseUp records an action only if painting
            // happened after this press.
            bRecordState = false;
        }

        /// <summary>
        /// Attaches this input receiver to a panel
        /// </summary>
        /// <param name="cPanel">The panel to attach to.</param>
        public void Attach(ElectronPanel cPanel)
        {
            cElectronPanel = cPanel;
        }

        /// <summary>
        /// Detaches this input receiver
        /// </summary>
        public void Detach()
        {
            if (cElectronPanel != null && cElectronPanel.NDWindow != null && cElectronPanel.NDWindow.Scene != null)
            {
                // Before the panel is dropped, a brush call goes out at the origin with the
                // current editor settings. Its two leading arguments are 0, where the pick
                // handlers pass 1.
                NWN2NetDisplayManager.Instance.TerrainBrush(cElectronPanel.NDWindow.Scene, 0, 0, new Vector3(0, 0, 0), NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius,
                    NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushColor, NWN2ToolsetMainForm.App.TerrainEditor.CursorColor,
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushTexture, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode);
            }
            // After Detach the mouse handlers must not run until Attach is called again, since
            // they dereference this field.
            cElectronPanel = null;
        }

        /// <summary>
        /// Called when the mouse is released.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnMouseUp(object oSender, EPMouseEventArgs eArgs)
        {
            if (eArgs.Button == MouseButtons.Left && ((Control.ModifierKeys & Keys.Control) == 0))
            {
                eArgs.Handled = true;
            }
            else if (eArgs.Button == MouseButtons.Right)
            {
                // A right release switches the area viewer's mouse mode to SelectTerrain, but only
                // if the active viewer is an NWN2AreaViewer. The event is marked handled either
                // way.
                NWN2AreaViewer viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
                if (viewer != null)
                {
                    NWN2AreaViewer.MouseMode = MouseMode.SelectTerrain;
                }
                eArgs.Handled = true;
            }

            // We need to determine if we should record state after this
            if (bRecordState)
            {
                // Runs after a release of any button while the flag is set. The action records the
                // modified state of the attached panel's scene.
                NWN2TerrainAction cAction = new NWN2TerrainAction(cElectronPanel.NDWindow.Scene);
                cAction.RecordModifiedState();
                OEIShared.Actions.ActionManager.Manager.AddAction(cAction);
            }

        }

        /// <summary>
        /// Called when the mouse is wheeled.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
        {
        }

        /// <summary>
        /// Called whenever the mouse is dragged.
        /// </summary>
        /// <param name="cPanel"></param>
        /// <param name="bCancel"></param>
        public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
        {
            // A left drag without Ctrl is cancelled here. Painting while the button is down
            // happens in OnMouseButtonHeld.
            if (cPanel.LeftButton && ((Control.ModifierKeys & Keys.Control) == 0))
            {
                bCancel = true;
            }
        }

        /// <summary>
        /// Called whenever the mouse moves over the panel.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
        {
            // The sender must be a MousePanel, since ButtonHeld and the mouse coordinates are read
            // from it.
            MousePanel cPanel = oSender as MousePanel;
            bFirstPick = true;

            // Only hover moves are handled here. While a button is held, OnMouseButtonHeld does
            // the picking.
            if (!cPanel.ButtonHeld)
            {

                byte[] Buffer = null;
                bool Cancel = false;

                // In water-height and planar modes the ray is picked against a plane at the
                // editor's TerrainValue height instead of the terrain.
                if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.ModifyWaterHeight ||
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.RaisePlanarHeights  )
                {
                    // Each pick is bracketed by Begin/EndSynchronizedOperation. The request
                    // returns a ticket, and WaitForMessageSynchronous waits for the Pick reply
                    // carrying that ticket and hands back its bytes.
                    NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                    int Ticket = NWN2NetDisplayManager.Instance.PlanePick(cElectronPanel.NDWindow, cPanel.MouseX, cPanel.MouseY, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue);

                    NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.Pick, out Buffer, Ticket);
                    NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

                }
                else
                {
                    NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                    int Ticket = NWN2NetDisplayManager.Instance.TerrainPick(cElectronPanel.NDWindow, cPanel.MouseX, cPanel.MouseY);

                    NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.Pick, out Buffer, Ticket);
                    NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
                }

                if (Buffer != null)
                {
                    // Cancel is a fresh false local, so OnPickMove never returns early from this
                    // call.
                    OnPickMove(Buffer, ref Cancel);
                }
            }

        }

        /// <summary>
        /// Called whenever the user releases a key while hovering the mouse over this
        /// UI Element
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnKeyUp(object oSender, EPKeyEventArgs eArgs)
        {
        }

        /// <summary>
        /// Called whenever the user presses a key while hovering the mouse over this
        /// UI Element
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnKeyDown(object oSender, EPKeyEventArgs eArgs)
        {
            // Key presses go to the terrain editor along with the Shift state. Key releases and
            // character presses are ignored.
            NWN2ToolsetMainForm.App.TerrainEditor.ProcessTerrainKeys(eArgs.KeyCode, eArgs.Shift);
        }

        /// <summary>
        /// Called whenever the user presses a key while hovering the mouse over this
        /// UI Element
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
        {
        }

        /// <summary>
        /// Called when cursor has been held over the panel for a duration
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="bCancel"></param>
        public void OnMouseButtonHeld(object oSender, ref bool bCancel)
        {
            MousePanel cPanel = oSender as MousePanel;

            // Uses the same left-without-Ctrl test as OnMouseDown and OnMouseDrag.
            if (cPanel.LeftButton && ((Control.ModifierKeys & Keys.Control) == 0))
            {
                byte[] Buffer = null;
                bool Cancel = false;

                if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.ModifyWaterHeight ||
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.RaisePlanarHeights  )
                {
                    NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                    int Ticket = NWN2NetDisplayManager.Instance.PlanePick(cElectronPanel.NDWindow, cPanel.MouseX, cPanel.MouseY, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue);

                    NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.Pick, out Buffer, Ticket);
                    NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
                    // Plane modes never reuse the last pick position.
                    bRestoreLastPick = false;
                }
                else
                {
                    // Example: while held at (100, 50), the first call stores (100, 50) and clears
                    // the restore flag. The next call, still at (100, 50), sets it, so OnPick
                    // keeps the stored X and Y and takes only Z from the new pick.
                    if (icMouseX != cPanel.MouseX || icMouseY != cPanel.MouseY)
                    {
                        icMouseX = cPanel.MouseX;
                        icMouseY = cPanel.MouseY;
                        bRestoreLastPick = false;
                    }
                    else
                    {
                        bRestoreLastPick = true;
                    }

                    NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                    int Ticket = NWN2NetDisplayManager.Instance.TerrainPick(cElectronPanel.NDWindow, cPanel.MouseX, cPanel.MouseY);

                    NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.Pick, out Buffer, Ticket);
                    NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
                }

                if (Buffer != null)
                {
                    OnPick(Buffer, ref Cancel);
                }

                // Set after every left-held event without Ctrl, whether or not the pick returned
                // data.
                bCancel = true;
            }

        }

        /// <summary>
        /// Called when the electron panel has lost focus
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="eArgs"></param>
        public void OnLostFocus(object oSender, EventArgs eArgs)
        {
        }

        /// <summary>
        /// Focus on the passed in position
        /// </summary>
        /// <param name="cPosition"></param>
        /// <returns></returns>
        public bool FocusOn(Microsoft.DirectX.Vector3 cPosition)
        {
            return false;
        }

        /// <summary>
        /// Set Keyboard properties
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public bool ProcessDialogKey(Keys keyData)
        {
            // Returns true for every key without looking at keyData.
            return true;
        }

        #endregion

        /// <summary>
        /// Handles a plane pick result while the mouse moves.
        /// </summary>
        /// <param name="b"></param>
        private void OnPlanePickMove(byte[] b, ref bool bCancel)
        {
            // Reached only from OnPickMove's miss branch, as the hover counterpart of OnPlanePick.
            if (bCancel)
                return;
            
            BinaryReader PickResult = new BinaryReader(new MemoryStream(b));

            // A pick reply holds an Int32 scene ID, an Int32 hit flag, then X, Y and Z as singles.
            // A reply for another scene throws ExpectedPick.
            if (PickResult.ReadInt32() != cElectronPanel.NDWindow.Scene.ID)
            {
                throw new Exception(OEIShared.Utils.OEIExceptions.ExpectedPick);
            }
            int hit = PickResult.ReadInt32();
            float fX = PickResult.ReadSingle();
            float fY = PickResult.ReadSingle();
            float fZ = PickResult.ReadSingle();

            // When the plane is missed too, nothing is drawn and there is no further fallback.
            if (hit != 0)
            {
                NWN2NetDisplayManager.Instance.TerrainBrush(cElectronPanel.NDWindow.Scene, 1, 1, new Vector3(fX, fY, fZ), NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius,
                    NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushColor, NWN2ToolsetMainForm.App.TerrainEditor.CursorColor,
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushTexture, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode);

                byte[] Buffer = null;
                bool Cancel = false;

                // Select the current tile
                if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode != TerrainModificationType.ModifyWaterHeight )
                {
                    // Together with the outer check, this runs tile selection only outside the
                    // water-height and planar modes.
                    if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode != TerrainModificationType.RaisePlanarHeights)
                    {
                        NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                        int Ticket2 = NWN2NetDisplayManager.Instance.TerrainSelection(cElectronPanel.NDWindow.Scene, new Vector3(fX, fY, fZ));
                        
                        NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.TileSelect, out Buffer, Ticket2);
                        NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

                        if (Buffer != null)
                        {
                            NWN2ToolsetMainForm.App.TerrainEditor.HandleSelectTerrain(Buffer, ref Cancel);
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Handles a pick result while the mouse button is held down.
        /// </summary>
        /// <param name="b"></param>
        private void OnPick(byte[] b, ref bool bCancel)
        {
            // The held-button handler. It positions the brush, modifies the terrain, selects the
            // tile and marks the stroke for recording.
            if (bCancel)
                return;

            BinaryReader PickResult = new BinaryReader(new MemoryStream(b));


            // Read the tile hit
            if (PickResult.ReadInt32() != cElectronPanel.NDWindow.Scene.ID)
            {
                throw new Exception(OEIShared.Utils.OEIExceptions.ExpectedPick);
            }
            int hit = PickResult.ReadInt32();
            float fX = PickResult.ReadSingle();
            float fY = PickResult.ReadSingle();
            float fZ = PickResult.ReadSingle();

            // Restore the last pick if the mouse has not moved
            if (bRestoreLastPick)
            {
                fY = fLastPick2;
                fX = fLastPick;
            }
            else
            {
                fLastPick = fX;     
                fLastPick2 = fY;
            }

            if (hit != 0)
            {
                // TerrainModify takes no position, so it acts where this TerrainBrush call placed
                // the brush. The brush call must come first.
                NWN2NetDisplayManager.Instance.TerrainBrush(cElectronPanel.NDWindow.Scene, 1, 1, new Vector3(fX, fY, fZ), NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius,
                    NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushColor, NWN2ToolsetMainForm.App.TerrainEditor.CursorColor,
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushTexture, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode);

                // Modify the area terrain 
                if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.ModifyWaterHeight)
                {
                    // The water sliders are refreshed only in water-height mode, before the
                    // modification is applied.
                    NWN2ToolsetMainForm.App.TerrainEditor.UpdateWaterSliders();
                }
                NWN2NetDisplayManager.Instance.TerrainModify(cElectronPanel.NDWindow.Scene, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode, NWN2ToolsetMainForm.App.TerrainEditor.TextureMode);
                NWN2ToolsetMainForm.App.TerrainEditor.ResetAllTextureButtons();

                byte[] Buffer = null;
                bool Cancel = false;

                // Select the current tile
                NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                // The tile at the painted point is selected, and the editor handles the TileSelect
                // reply.
                int Ticket2 = NWN2NetDisplayManager.Instance.TerrainSelection(cElectronPanel.NDWindow.Scene, new Vector3(fX, fY, fZ));
                
                NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.TileSelect, out Buffer, Ticket2);
                NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

                if (Buffer != null)
                {
                    NWN2ToolsetMainForm.App.TerrainEditor.HandleSelectTerrain(Buffer, ref Cancel);
                }

                // We will need to do an action
                if ((NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.ModifyWaterHeight ||
                   NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.RaisePlanarHeights)==false )
                {
                    bRecordState = true;
                }
            }
            else
            {
                // Nothing was hit, so pick against the zero height plane
                byte[] PlaneBuffer = null;
                bool PlaneCancel = false;

                NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                // The miss fallback reads the mouse position from the attached panel's MousePanel,
                // not from the held-event sender. Its result goes to OnPlanePick, which paints but
                // selects no tile.
                int PlaneTicket = NWN2NetDisplayManager.Instance.PlanePick(cElectronPanel.NDWindow, cElectronPanel.MousePanel.MouseX, cElectronPanel.MousePanel.MouseY, 0.0f);

                NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.Pick, out PlaneBuffer, PlaneTicket);
                NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

                if (PlaneBuffer != null)
                {
                    OnPlanePick(PlaneBuffer, ref PlaneCancel);
                }
            }

            return;
        }

        /// <summary>
        /// Handles a plane pick result while the mouse button is held down.
        /// </summary>
        /// <param name="b"></param>
        private void OnPlanePick(byte[] b, ref bool bCancel)
        {
            // Follows OnPick's hit path at the zero-height plane position, but with no water
            // slider update, no tile selection and no last-pick restore.
            if (bCancel)
                return;

            BinaryReader PickResult = new BinaryReader(new MemoryStream(b));

            // Parsed the same way as the other pick replies, and a scene ID mismatch throws.
            if (PickResult.ReadInt32() != cElectronPanel.NDWindow.Scene.ID)
            {
                throw new Exception(OEIShared.Utils.OEIExceptions.ExpectedPick);
            }
            int hit = PickResult.ReadInt32();
            float fX = PickResult.ReadSingle();
            float fY = PickResult.ReadSingle();
            float fZ = PickResult.ReadSingle();

            if (hit != 0)
            {
                NWN2NetDisplayManager.Instance.TerrainBrush(cElectronPanel.NDWindow.Scene, 1, 1, new Vector3(fX, fY, fZ), NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius,
                    NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushColor, NWN2ToolsetMainForm.App.TerrainEditor.CursorColor,
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushTexture, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode);

                // Modify the area terrain 
                NWN2NetDisplayManager.Instance.TerrainModify(cElectronPanel.NDWindow.Scene, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode, NWN2ToolsetMainForm.App.TerrainEditor.TextureMode);
                // As in OnPick, the brush is placed before TerrainModify, and the texture buttons
                // are reset after it.
                NWN2ToolsetMainForm.App.TerrainEditor.ResetAllTextureButtons();

                // We will need to do an action
                if ((NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.ModifyWaterHeight ||
                   NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.RaisePlanarHeights)==false )
                {
                    bRecordState = true;
                }
            }

            return;
        }

        /// <summary>
        /// Handles a pick result while the mouse moves.
        /// </summary>
        /// <param name="b"></param>
        private void OnPickMove(byte[] b, ref bool bCancel)
        {
            // The hover handler. It moves the brush cursor without calling TerrainModify and never
            // sets bRecordState.
            if (bCancel)
                return;
            
            BinaryReader PickResult = new BinaryReader(new MemoryStream(b));

            // Parsed the same way as the other pick replies, and a scene ID mismatch throws.
            if (PickResult.ReadInt32() != cElectronPanel.NDWindow.Scene.ID)
            {
                throw new Exception(OEIShared.Utils.OEIExceptions.ExpectedPick);
            }
            int hit = PickResult.ReadInt32();
            float fX = PickResult.ReadSingle();
            float fY = PickResult.ReadSingle();
            float fZ = PickResult.ReadSingle();

            if (hit != 0)
            {
                NWN2NetDisplayManager.Instance.TerrainBrush(cElectronPanel.NDWindow.Scene, 1, 1, new Vector3(fX, fY, fZ), NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius,
                    NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushColor, NWN2ToolsetMainForm.App.TerrainEditor.CursorColor,
                    NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushTexture, NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode);

                byte[] Buffer = null;
                bool Cancel = false;

                // Select the current tile
                if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode != TerrainModificationType.ModifyWaterHeight )
                {
                    // Tile selection while hovering is skipped in water-height and planar modes,
                    // the same as in OnPlanePickMove.
                    if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode != TerrainModificationType.RaisePlanarHeights)
                    {
                        NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                        int Ticket2 = NWN2NetDisplayManager.Instance.TerrainSelection(cElectronPanel.NDWindow.Scene, new Vector3(fX, fY, fZ));
                        
                        NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.TileSelect, out Buffer, Ticket2);
                        NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

                        if (Buffer != null)
                        {
                            NWN2ToolsetMainForm.App.TerrainEditor.HandleSelectTerrain(Buffer, ref Cancel);

                        }
                       
                    }
                    
                }
            }
            else
            {
                // Nothing was hit, so pick against the zero height plane
                byte[] PlaneBuffer = null;
                bool PlaneCancel = false;

                NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
                // On a miss the cursor falls back to a pick against the zero-height plane at the
                // attached panel's mouse position.
                int PlaneTicket = NWN2NetDisplayManager.Instance.PlanePick(cElectronPanel.NDWindow, cElectronPanel.MousePanel.MouseX, cElectronPanel.MousePanel.MouseY, 0.0f);

                NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.Pick, out PlaneBuffer, PlaneTicket);
                NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

                if (PlaneBuffer != null)
                {
                    OnPlanePickMove(PlaneBuffer, ref PlaneCancel);
                }
            }

            return;
        }
    }
}
