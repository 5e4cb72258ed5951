/*
 * Keyboard handler that moves, rotates and changes the selected objects of the active
 * NWN2AreaViewer. OnKeyUp runs single actions when a key is released: 45-degree yaw steps,
 * deleting tiles, spawn points or instances, and the S, L, Z and Space toggles. HandlePressedKeys
 * reads the held keys from the base class's KeyMapping. It adds up a translation and yaw, pitch
 * and roll, each scaled by the elapsed UpdateDelta, and applies them together at the end. Both
 * methods look up the active viewer on each call and do nothing when it is not an area viewer.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using OEIShared.UI.Input;
using OEIShared.OEIMath;
using OEIShared.UI;
using OEILocalization;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Instances;

using Microsoft.DirectX;

namespace NWN2Toolset.NWN2.Views.Input
{
    public class AreaViewerKeysInputReceiver : KeyInputReceiver
    {
        /// <summary>
        /// A distance per millisecond: HandlePressedKeys multiplies it by UpdateDelta.Milliseconds.
        /// For example, a speed of 10 and a 20 ms frame give 10 * 0.0005 * 20 = 0.1 of movement.
        /// </summary>
        public float KeyboardMovementRate
        {
            get
            {
                return NWN2ToolsetPreferences.Instance.General.KeyboardMovementSpeed * 0.0005f;
            }
        }
        /// <summary>
        /// An angle per millisecond, scaled the same way: a speed of 10 over a 20 ms frame turns by
        /// 0.1.
        /// </summary>
        public float KeyboardRotationRate
        {
            get
            {
                return NWN2ToolsetPreferences.Instance.General.KeyboardRotationSpeed * 0.0005f;
            }
        }

        #region AreaViewerKeysInputPanel Stuff
        public AreaViewerKeysInputReceiver()
        {
        }

        public override void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
        {
        }

        public override void Attach(OEIShared.UI.ElectronPanel cPanel)
        {
            base.Attach(cPanel);
        }

        public override void Detach()
        {
            base.Detach();
        }

        public override void OnMouseUp(object oSender, EPMouseEventArgs eArgs)
        {
        }

        /// <summary>
        /// Always returns false and never focuses on the given position.
        /// </summary>
        public override bool FocusOn(Vector3 cPosition)
        {
            return false;
        }

        public override void OnKeyDown(object oSender, EPKeyEventArgs eArgs)
        {
            base.OnKeyDown(oSender, eArgs);
        }

        public override void OnKeyUp(object oSender, EPKeyEventArgs eArgs)
        {
            // Returning here also skips base.OnKeyUp, so the base class sees no key release unless
            // an area viewer is active.
            NWN2AreaViewer av = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
            if (av == null) return;
            RHQuaternion orientation = RHQuaternion.Identity;

            // The base handler runs first, and if it marks the key handled, none of the viewer
            // actions below run.
            base.OnKeyUp(oSender, eArgs);

            if (eArgs.Handled) return;

            if (eArgs.Control && eArgs.Shift)
            {
                if (eArgs.KeyCode == Keys.Left)
                {
                    // 0.7853982 radians is a quarter of pi, so each release of Ctrl+Shift+Left or
                    // Ctrl+Shift+Right turns the selection by 45 degrees.
                    av.rotateSelectedObjectsYaw(-0.7853982f, false);
                }
                else if (eArgs.KeyCode == Keys.Right)
                {
                    av.rotateSelectedObjectsYaw(0.7853982f, false);
                }
            }

            if (eArgs.KeyCode == Keys.Delete)
            {
                NetDisplayObjectCollection cSelectedNDOs = av.SelectedNDOs;
                // A single selected object is deleted here as a spawn point only if it is one. A
                // lone selected tile is instead reset on the spot to the default appearance, and
                // the selection is cleared.
                bool allowDelete = cSelectedNDOs.Count == 1;

                if (allowDelete)
                {
                    if (!(cSelectedNDOs[0].Tag is NWN2EncounterSpawnPoint))
                    {
                        allowDelete = false;
                    }

                    if (cSelectedNDOs[0].Tag is NWN2GameAreaTileData)
                    {
                        av.Area.Tiles.DeleteTile(cSelectedNDOs[0].Tag as NWN2GameAreaTileData, NWN2GameAreaTileData.ms_cDefaultAppearance);
                        cSelectedNDOs.Clear();
                    }
                }
                else
                {
                    // With several objects selected, spawn-point deletion is allowed only when
                    // every one of them is a spawn point. Any tiles among them are reset at once
                    // either way, and with nothing selected check stays false.
                    bool check = cSelectedNDOs.Count > 0;
                    if (check)
                    {
                        ArrayList cSelectedTileNDO = new ArrayList();
                        foreach (NetDisplayObject ndo in cSelectedNDOs)
                        {
                            if (!(ndo.Tag is NWN2EncounterSpawnPoint))
                            {
                                check = false;
                            }
                            if (ndo.Tag is NWN2GameAreaTileData)
                            {
                                cSelectedTileNDO.Add(ndo.Tag);
                            }
                        }
                        foreach (NWN2GameAreaTileData tile in cSelectedTileNDO)
                        {
                            av.Area.Tiles.DeleteTile(tile, NWN2GameAreaTileData.ms_cDefaultAppearance);
                        }
                    }
                    if (check)
                    {
                        allowDelete = true;
                    }
                }

                if (allowDelete)
                {
                    // The spawn points are gathered first but removed from the viewer's selected
                    // encounter only after the user answers Yes. No is the default button.
                    NWN2EncounterSpawnPointCollection cSpawnPointsToDelete = new NWN2EncounterSpawnPointCollection();
                    foreach (NetDisplayObject ndo in cSelectedNDOs)
                    {
                        cSpawnPointsToDelete.Add(ndo.Tag as NWN2EncounterSpawnPoint);
                    }

                    if (MessageBox.Show(RMManager.GetString(this.GetType(), "Encounter_Spawn_Point_Delete_Warning_Message_Box_Text"),
                        RMManager.GetString(this.GetType(), "Encounter_Spawn_Point_Delete_Warning_Message_Box_Caption"), 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        foreach (NWN2EncounterSpawnPoint spawn in cSpawnPointsToDelete)
                        {
                            av.SelectedEncounter.SpawnPoints.Remove(spawn);
                        }
                    }
                }
                else
                {
                    // When spawn-point deletion is not allowed, the selected instances are deleted
                    // through the area contents instead.
                    NWN2InstanceCollection cSelectedInstances = av.SelectedInstances;
                    // Worked out before DeleteSelectedInstances runs, so it reflects the selection
                    // as it was. An empty selection gives false.
                    bool encounterDelete = cSelectedInstances.Count > 0;
                    foreach (INWN2Instance instance in cSelectedInstances)
                    {
                        if (!(instance is NWN2EncounterInstance))
                        {
                            encounterDelete = false;
                            break;
                        }
                    }
                    NWN2ToolsetMainForm.App.AreaContents.DeleteSelectedInstances(true);
                    
                    if (encounterDelete)
                    {
                        // When every deleted instance was an encounter, the viewer's spawn point
                        // display objects are also removed from the display manager, and its list
                        // is emptied.
                        if (av.EncounterSpawnPointNDOs.Count > 0)
                        {
                            NetDisplayManager.Instance.RemoveObjects(av.EncounterSpawnPointNDOs);
                            av.EncounterSpawnPointNDOs.Clear();
                        }

                    }
                }
                // Delete is marked handled in every branch, including when the user answers No.
                eArgs.Handled = true;
            }

            // Each release flips a flag on every selected instance: S flips Stackable, L or numpad
            // * flips PositionLock, and Z or numpad / flips HeightLock.
            if (eArgs.KeyCode == Keys.S)
            {
                NWN2InstanceCollection cc = av.SelectedInstances;
                foreach (INWN2SituatedInstance i in cc)
                {
                    i.Stackable = !i.Stackable;
                }
            }
            else if (eArgs.KeyCode == Keys.L || eArgs.KeyCode == Keys.Multiply)
            {
                NWN2InstanceCollection cc = av.SelectedInstances;
                foreach (INWN2SituatedInstance i in cc)
                {
                    i.PositionLock = !i.PositionLock;
                }
            }
            else if (eArgs.KeyCode == Keys.Z && !eArgs.Control || eArgs.KeyCode == Keys.Divide)
            {
                // Reached for Z without Ctrl (&& binds tighter than ||) or for numpad / with or
                // without Ctrl, so Ctrl+Z leaves HeightLock alone.
                NWN2InstanceCollection cc = av.SelectedInstances;
                foreach (INWN2SituatedInstance i in cc)
                {
                    i.HeightLock = !i.HeightLock;
                }
            }
            else if (eArgs.KeyCode == Keys.Space)
            {
                // Space acts only when exactly one instance is selected. Its display object goes
                // to SetFloatyHeight with true and then to MoveObjects with a zero offset.
                if (av.SelectedInstances.Count == 1)
                {
                    NetDisplayObjectCollection cndo = new NetDisplayObjectCollection();
                    NWN2InstanceCollection sc = av.SelectedInstances;
                    foreach (INWN2SituatedInstance i in sc)
                    {
                        cndo.Add(NetDisplayManager.Instance.Objects.GetObjectByTag(i));
                    }
                    NetDisplayManager.Instance.SetFloatyHeight(cndo, true);
                    NetDisplayManager.Instance.MoveObjects(cndo, ChangeType.Move, true, new Vector3(0, 0, 0));
                }
            }
        }

        public override void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
        {
        }

        public override void OnMouseButtonHeld(object oSender, ref bool bCancel)
        {
        }

        public override void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
        {
        }

        public override void OnMouseWheel(object oSender, OEIShared.UI.Input.EPMouseEventArgs eArgs)
        {
        }

        public override void OnMouseDrag(OEIShared.UI.MousePanel cPanel, ref bool bCancel)
        {
        }

        /// <summary>
        /// Returns false for the arrow and Page Up/Page Down keys that HandlePressedKeys reads, and
        /// true for all other keys.
        /// </summary>
        public override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Left:
                case Keys.Prior:
                case Keys.Next:
                    return false;
                default:
                    return true;
            }
        }

        protected override void HandlePressedKeys()
        {
            NWN2AreaViewer av = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
            if (av == null) return;

            NWN2InstanceCollection cSelectedInstances = av.SelectedInstances;

            // translation and the three angles collect the effect of every held key in this call.
            // changed records whether any move or rotate key was held.
            Vector3 translation = Vector3.Empty;
            float fRotationYaw = 0;
            float fRotationRoll = 0;
            float fRotationPitch = 0;

            RHQuaternion orientation = RHQuaternion.Identity;

            bool bSnapToGround = false;
            bool suppress_updates = false;
            bool changed = false;

            float xy_scale = KeyboardMovementRate;
            float rotation_scale = KeyboardRotationRate;
            float xy_current_scale = xy_scale;
            float rotation_current_scale = rotation_scale;
            float z_multiplier = 1.0f;

            // Shift triples only the rates held in the current-scale variables, used by the numpad
            // and + and - keys. Arrow and page keys use the plain xy_scale and rotation_scale.
            if (KeyMapping[Keys.ShiftKey])
            {
                xy_current_scale *= 3;
                rotation_current_scale *= 3;
            }

            // Without Ctrl, z_multiplier is 0.1 and scales the X and Y of the numpad 8, 4, 6 and 2
            // directions. For example, a rate of 0.005 over 20 ms moves 0.01 without Ctrl and 0.1
            // with it.
            if ((Control.ModifierKeys & Keys.Control) == 0)
            {
                z_multiplier = 0.1f;
            }

            // Home and NumPad5 act at once on every call while held, and on their own they do not
            // set changed.
            if (KeyMapping[Keys.Home])
            {
                av.setObjectsToViewMatrix();
            }

            if (KeyMapping[Keys.NumPad8])
            {
                changed = true;
                Vector3 direction = new Vector3(0.0f, z_multiplier, 0.0f);
                // translation.Z is still zero at this point, because + and - are read later, so
                // keypad moves stay in the X-Y plane.
                direction.Z = translation.Z;
                // Holding Alt turns off snap to ground for numpad moves. The arrow and page keys
                // leave bSnapToGround as it is.
                bSnapToGround = !KeyMapping[Keys.Alt];
                translation += xy_current_scale * UpdateDelta.Milliseconds * direction;
            }
            if (KeyMapping[Keys.NumPad4])
            {
                bSnapToGround = !KeyMapping[Keys.Alt];
                changed = true;
                Vector3 direction = new Vector3(-z_multiplier, 0.0f, 0.0f);
                direction.Z = translation.Z;
                translation += xy_current_scale * UpdateDelta.Milliseconds * direction;
            }
            if (KeyMapping[Keys.NumPad6])
            {
                bSnapToGround = !KeyMapping[Keys.Alt];
                changed = true;
                Vector3 direction1 = new Vector3(z_multiplier, 0.0f, 0.0f);
                direction1.Z = translation.Z;
                translation += xy_current_scale * UpdateDelta.Milliseconds * direction1;
            }
            if (KeyMapping[Keys.NumPad2])
            {
                bSnapToGround = !KeyMapping[Keys.Alt];
                changed = true;
                Vector3 direction = new Vector3(0.0f, -z_multiplier, 0.0f);
                direction.Z = translation.Z;
                translation += xy_current_scale * UpdateDelta.Milliseconds * direction;
            }

            // Numpad rotations set suppress_updates for all three rotate calls. Ctrl+arrow or page
            // rotations alone leave it false.
            if (KeyMapping[Keys.NumPad7])
            {
                changed = true;
                suppress_updates = true;
                fRotationYaw += -rotation_current_scale * UpdateDelta.Milliseconds;
            }
            if (KeyMapping[Keys.NumPad9])
            {
                changed = true;
                suppress_updates = true;
                fRotationYaw += rotation_current_scale * UpdateDelta.Milliseconds;
            }

            if (KeyMapping[Keys.NumPad1])
            {
                changed = true;
                suppress_updates = true;
                fRotationPitch -= rotation_current_scale * UpdateDelta.Milliseconds;
            }
            if (KeyMapping[Keys.NumPad3])
            {
                changed = true;
                suppress_updates = true;
                fRotationPitch += rotation_current_scale * UpdateDelta.Milliseconds;
            }

            if (KeyMapping[Keys.NumPad0])
            {
                changed = true;
                suppress_updates = true;
                fRotationRoll += rotation_current_scale * UpdateDelta.Milliseconds;
            }
            if (KeyMapping[Keys.Decimal])
            {
                changed = true;
                suppress_updates = true;
                fRotationRoll -= rotation_current_scale * UpdateDelta.Milliseconds;
            }

            // + and - change height by the current scale, so Shift triples them and Ctrl does not
            // matter.
            if (KeyMapping[Keys.Add])
            {
                changed = true;
                translation.Z += xy_current_scale * UpdateDelta.Milliseconds;
            }
            if (KeyMapping[Keys.Subtract])
            {
                changed = true;
                translation.Z -= xy_current_scale * UpdateDelta.Milliseconds;
            }

            if (KeyMapping[Keys.NumPad5])
            {
                av.resetRotationSelectedObjects();
            }

            // Arrows move relative to the camera by turning the unit axis with
            // HostPanel.CameraOrientation; with Ctrl they rotate instead. Left and Right are
            // skipped while Shift is held, so Ctrl+Shift+Left/Right give only the 45-degree step
            // in OnKeyUp.
            if (KeyMapping[Keys.Left] && !KeyMapping[Keys.ShiftKey])
            {
                changed = true;
                Vector3 direction = new Vector3(-1, 0, 0);
                RHQuaternion cameraOrientation = HostPanel.CameraOrientation;
                direction = cameraOrientation.TransformCoordinate(direction);
                direction.Z = translation.Z;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    translation += xy_scale * UpdateDelta.Milliseconds * direction;
                }
                else
                {
                    fRotationYaw += -rotation_scale * UpdateDelta.Milliseconds;
                }
            }
            if (!KeyMapping[Keys.ShiftKey] && KeyMapping[Keys.Right])
            {
                changed = true;
                Vector3 direction = new Vector3(1, 0, 0);
                RHQuaternion cameraOrientation = HostPanel.CameraOrientation;
                direction = cameraOrientation.TransformCoordinate(direction);
                direction.Z = translation.Z;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    translation += xy_scale * UpdateDelta.Milliseconds * direction;
                }
                else
                {
                    fRotationYaw += rotation_scale * UpdateDelta.Milliseconds;
                }
            }

            // Up and Down do not check Shift. With Ctrl held they change pitch instead of moving.
            if (KeyMapping[Keys.Up])
            {
                changed = true;
                Vector3 direction = new Vector3(0, 1, 0);
                RHQuaternion cameraOrientation = HostPanel.CameraOrientation;
                direction = cameraOrientation.TransformCoordinate(direction);
                direction.Z = translation.Z;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    translation += xy_scale * UpdateDelta.Milliseconds * direction;
                }
                else
                {
                    fRotationPitch += -rotation_scale * UpdateDelta.Milliseconds;
                }
            }
            if (KeyMapping[Keys.Down])
            {
                changed = true;
                Vector3 direction = new Vector3(0, -1, 0);
                direction = HostPanel.CameraOrientation.TransformCoordinate(direction);
                direction.Z = translation.Z;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    translation += xy_scale * UpdateDelta.Milliseconds * direction;
                }
                else
                {
                    fRotationPitch += rotation_scale * UpdateDelta.Milliseconds;
                }
            }

            // Page Up and Page Down raise or lower the selection by xy_scale per millisecond, or
            // roll it when Ctrl is held.
            if (KeyMapping[Keys.Prior])
            {
                changed = true;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    translation.Z += xy_scale * UpdateDelta.Milliseconds;
                }
                else
                {
                    fRotationRoll += rotation_scale * UpdateDelta.Milliseconds;
                }
            }
            if (KeyMapping[Keys.Next])
            {
                changed = true;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    translation.Z -= xy_scale * UpdateDelta.Milliseconds;
                }
                else
                {
                    fRotationRoll += -rotation_scale * UpdateDelta.Milliseconds;
                }
            }

            // Nothing is applied unless a move or rotate key was held this call.
            if (!changed) return;

            // Translation is applied first, then yaw, roll and pitch, and each call is skipped
            // when its amount is zero. Opposite keys held together, such as NumPad7 and NumPad9,
            // cancel exactly, so no rotate call is made.
            if (translation != Vector3.Empty)
            {
                av.translateSelectedObjects(translation, bSnapToGround);
            }
            if (fRotationYaw != 0)
            {
                av.rotateSelectedObjectsYaw(fRotationYaw, suppress_updates);
            }
            if (fRotationRoll != 0)
            {
                av.rotateSelectedObjectsRoll(fRotationRoll, suppress_updates);
            }
            if (fRotationPitch != 0)
            {
                av.rotateSelectedObjectsPitch(fRotationPitch, suppress_updates);
            }
        }

        #endregion

    }
}
