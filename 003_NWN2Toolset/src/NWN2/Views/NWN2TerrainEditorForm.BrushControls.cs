/*
 * Handles the terrain editor's brush controls: switching among elevation, texture, grass and water
 * modes, turning slider positions into brush values, and turning typed text back into slider
 * positions. Each mode handler saves the outgoing mode's settings or loads the incoming ones,
 * suspends layout, hides every panel, shows the panels that mode needs, resumes layout and then
 * puts the area viewer into terrain-painting mouse mode. Sliders hold integer positions, and
 * read-only properties such as InnerRadius, TerrainValue and GrassSize map those positions to real
 * values. Brush, grass and water changes go to the 3D scene of the active area viewer through
 * NWN2NetDisplayManager, and nothing is sent when the active viewer is not an area viewer. Shared
 * state includes _aTerrainSettings with lastColorIndex, the avoidRecursiveCall flag, and
 * aGrassName with iTextureCount.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.DirectX;
using OEIShared.Actions;
using OEIShared.NetDisplay;
using OEILocalization;
using QWhale.Editor;
using Sano.PersonalProjects.ColorPicker.Controls;

using NWN2Toolset.Actions;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.IO;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.SSF;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Blueprints;
namespace NWN2Toolset.NWN2.Views
{
        public partial class NWN2TerrainEditorForm : UserControl
        {
			/// <summary>
			/// Flattens every tile of the active area after the user confirms. Nothing happens if
			/// no area viewer is active or the prompt is cancelled.
			/// </summary>
			private void OnButtonClickFlattenTile(object sender, EventArgs e)
            {
				NWN2AreaViewer AreaViewer = ( NWN2ToolsetMainForm.App.GetActiveViewer() ) as NWN2AreaViewer;
				if (AreaViewer == null)
                {
					return;
				}					
                if (MessageBox.Show(this, RMManager.GetString(GetType(), "WHOLE_AREA_TERRAIN_FLATTEN_PROMPT"), RMManager.GetString(GetType(), "WHOLE_AREA_TERRAIN_FLATTEN_TITLE"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
					return;
				}
				// The scene is changed first and the action is built afterwards, so
				// RecordModifiedState captures the flattened result before the action is handed to
				// ActionManager.
				NWN2NetDisplayManager.Instance.TerrainModify(AreaViewer.AreaNetDisplayWindow.Scene, TerrainModificationType.TileFlatten, 0);
				NWN2TerrainAction terrain_action = new NWN2TerrainAction(AreaViewer.AreaNetDisplayWindow.Scene);
                terrain_action.RecordModifiedState();
                ActionManager.Manager.AddAction(terrain_action);
				// A completed flatten leaves no tile selected.
				ResetSelectedTile();
			}

            /// <summary>
            /// Uses -1 on both grid axes to mean that no tile is selected, and clears the button
            /// caption that shows the selection.
            /// </summary>
            public void ResetSelectedTile()
            {
                SelectedTileGridIndexX = SelectedTileGridIndexY = -1;
				btnSelectedTile.Text = "";
            }
            /// <summary>
            /// Runs when the elevation mode button is clicked. When it becomes checked, the mode's
            /// stored slider values are loaded and its panels are shown. When it becomes unchecked,
            /// the current values are saved so they come back the next time the mode is entered.
            /// </summary>
            private void OnTerrainElevationModeClicked(object sender, EventArgs e)
            {
                if (TerrainElevationMode.Checked)
                {
                    // The brush type is made by casting 1 or 0 to BrushType, chosen by the smooth
                    // option. SetBrushType also shows or hides the value sliders that go with that
                    // type.
                    SetBrushType((BrushType)(TerrainElevationModeSmooth.Checked ? 1 : 0));

                    loadTerrainSettings();

                    // SetAllGroupBoxPositions suspends layout and SetAllVisibleSlidersOnGroupBox
                    // hides every panel. Only the panels set visible below stay shown, and
                    // ResetAllBrushPanels must follow to resume the layout that was suspended.
                    SetAllGroupBoxPositions();
                    SetAllVisibleSlidersOnGroupBox();

                    TerrainInnerControlsPanel.Visible = true;
                    TerrainInnerControlsPanel2.Visible = true;

                    // Makes sure the change button is checked in elevation-change mode, so that
                    // the test brush is displayed.
                    if(TerrainMode == TerrainModificationType.ElevationChange &&
                        false == TerrainParameterChangeButton.Checked )
                    {
                        //--------------------------------------------------------------------------------------
                        // Check the "change" button if it is not checked such that the test brush is displayed.
                        //--------------------------------------------------------------------------------------
                        TerrainParameterChangeButton.Checked = true;  
                    }

                    ResetAllBrushPanels();
                }
                else
                {
                    saveTerrainSettings(); //save the current values in this form: sliders, texts, _aTerrainSettings.
                }
                // Runs in both branches, but it only changes the mouse mode when the viewer is not
                // already painting or selecting terrain.
                ChangeToTerrainBrushMouseMode();
            }
            /// <summary>
            /// Works like the elevation handler, but it always uses the StandardTerrain brush type.
            /// That type makes TerrainValue a 0 to 1 fraction instead of a height.
            /// </summary>
            private void OnTextureModeClicked(object sender, EventArgs e)
            {
                if (TextureModeButton.Checked)
                {
                    SetBrushType(BrushType.StandardTerrain);

                    loadTextureSettings();

                    SetAllGroupBoxPositions();
                    SetAllVisibleSlidersOnGroupBox();

                    TerrainInnerControlsPanel.Visible = true;
                    TextureInnerControlsPanel.Visible = true;
                    TextureInnerControlsPanel2.Visible = true;

                    ResetAllBrushPanels();
                }
                else
                {
                    saveTextureSettings(); //save the current values in this form: sliders, texts, _aTerrainSettings.
                }
                ChangeToTerrainBrushMouseMode();
            }
            /// <summary>
            /// Works like the elevation handler but shows the grass and unified brush panels. It
            /// checks GrassParameterChangeButton only after layout has resumed.
            /// </summary>
            private void OnGrassModeClicked(object sender, EventArgs e)
            {
                if (GrassMode.Checked)
                {
                    SetBrushType(BrushType.FloraGrass);

                    loadGrassSettings();

                    SetAllGroupBoxPositions();
                    SetAllVisibleSlidersOnGroupBox();

                    TerrainInnerControlsPanel.Visible = true;
                    GrassInnerControlsPanel.Visible = true;
                    UnifiedBrushControlsPanel.Visible = true;

                    ResetAllBrushPanels();

                    GrassParameterChangeButton.Checked = true;

                }

                else
                {
                    saveGrassSettings(); //save the current values in this form: sliders, texts, _aTerrainSettings.
                }
                ChangeToTerrainBrushMouseMode();
            }

            /// <summary>
            /// Suspends layout on the form and on all eight brush panels. Every call must be paired
            /// with ResetAllBrushPanels, or the panels stay suspended and stop laying out.
            /// </summary>
            private void SetAllGroupBoxPositions()
            {
                SuspendLayout();
                TerrainInnerControlsPanel.SuspendLayout();
                GrassInnerControlsPanel.SuspendLayout();
                TextureInnerControlsPanel.SuspendLayout();
                TextureInnerControlsPanel2.SuspendLayout();
                UnifiedBrushControlsPanel.SuspendLayout();
                TerrainInnerControlsPanel2.SuspendLayout();
                UnifiedBrushControlsPanel2.SuspendLayout();
                WaterControlsPanel.SuspendLayout();
            }
            /// <summary>
            /// Resumes layout on each panel that SetAllGroupBoxPositions suspended and then on the
            /// form itself. Passing true asks each control to lay out its pending changes right
            /// away.
            /// </summary>
            private void ResetAllBrushPanels()
            {
                TextureInnerControlsPanel2.ResumeLayout(true);
                GrassInnerControlsPanel.ResumeLayout(true);
                UnifiedBrushControlsPanel.ResumeLayout(true);
                TerrainInnerControlsPanel2.ResumeLayout(true);
                UnifiedBrushControlsPanel2.ResumeLayout(true);
                TextureInnerControlsPanel.ResumeLayout(true);
                WaterControlsPanel.ResumeLayout(true);
                TerrainInnerControlsPanel.ResumeLayout(true);
                this.ResumeLayout(true);
            }
            /// <summary>
            /// Hides every mode panel and the three UV animation radio buttons, so each mode
            /// handler starts from an empty area and turns on only its own panels.
            /// </summary>
            private void SetAllVisibleSlidersOnGroupBox()
            {

                TextureInnerControlsPanel.Visible = false;
                TextureInnerControlsPanel2.Visible = false;
                GrassInnerControlsPanel.Visible = false;
                UnifiedBrushControlsPanel.Visible = false;
                TerrainInnerControlsPanel.Visible = false;
                TerrainInnerControlsPanel2.Visible = false;
                WaterControlsPanel.Visible = false;
                rbUVAnimate1.Visible = false;
                rbUVAnimate2.Visible = false;
                rbUVAnimate3.Visible = false;
            }

            /// <summary>
            /// Writes the three terrain sliders back into _aTerrainSettings. Elevation modes use
            /// the slot chosen by lastColorIndex and texture mode always uses slot 10. In any other
            /// mode nothing is saved.
            /// </summary>
            private void saveTerrainSliderSettings()
            {
                if (TerrainElevationMode.Checked) //Mode is "raise / lower"
                {
                    _aTerrainSettings[lastColorIndex].Inner = TerrainInnerBrushRadiusSlider.Value;
                    _aTerrainSettings[lastColorIndex].Outer = TerrainOuterBrushRadiusSlider.Value;
                    _aTerrainSettings[lastColorIndex].Value = TerrainValueSlider.Value;
                }
                else if (TextureModeButton.Checked) //Mode is texture
                {
                    _aTerrainSettings[10].Inner = TerrainInnerBrushRadiusSlider.Value;
                    _aTerrainSettings[10].Outer = TerrainOuterBrushRadiusSlider.Value;
                    _aTerrainSettings[10].Value = TerrainValueSlider.Value;
                }

            }
            private void loadTerrainSliderSettings()
            {
                if (TerrainElevationMode.Checked) //load from _aTerrainSettings[TerrainMode] into the sliders, texts, _aTerrainSettings.
                {
                    // Records which slot was loaded, so a later saveTerrainSliderSettings writes
                    // back to that same slot even if TerrainMode has changed since then.
                    lastColorIndex = (int)TerrainMode;
                    // Setting the slider values raises their change handlers, which refresh the
                    // textboxes and the brush preview.
                    SetTerrainBrush(_aTerrainSettings[lastColorIndex].Inner, _aTerrainSettings[lastColorIndex].Outer, _aTerrainSettings[lastColorIndex].Value);
                }
                else if (TextureModeButton.Checked)
                {
                    SetTerrainBrush(_aTerrainSettings[10].Inner, _aTerrainSettings[10].Outer, _aTerrainSettings[10].Value);
                    // A TextureMode of -1 means no texture has been picked yet. In that case the
                    // texture path and preview image are left as they are.
                    if (TextureMode != -1) //texture is already selected
                    {
                        TerrainBrushTexturePath = aTexturePath[TextureMode];
                        TerrainBrushTextureChange.BackgroundImage = GetImageByImageName(aTexturePath[TextureMode]);
                        SendTerrainBrushToNetDisplay();
                    }
                }
            }


            /// <summary>
            /// Shows the radius derived from the slider position, not the raw position, and then
            /// sends the new brush to the display.
            /// </summary>
            private void OnInnerRadiusChanged(object sender, EventArgs e)
            {
                TerrainInnerBrushRadius.Text = InnerRadius.ToString();
                updateNetDisplayTerrainBrush();

            }

            private void OnOuterRadiusChanged(object sender, EventArgs e)
            {
                TerrainOuterBrushRadius.Text = OuterRadius.ToString();
                updateNetDisplayTerrainBrush();
            }

            /// <summary>
            /// Rounds the slider down to a multiple of 100. For example, 5049 becomes 5000. When
            /// avoidRecursiveCall was set by the textbox handler, this call only clears the flag
            /// and returns, so a value the user just typed is not rounded.
            /// </summary>
            private void OnValueTrackerChange(object sender, EventArgs e)
            {
                if (avoidRecursiveCall)
                {
                    avoidRecursiveCall = false;
                    return;
                }

                // Integer division does the rounding here. If the new value is different, the
                // slider's change event fires again, but that second pass finds the value already
                // a multiple of 100.
                TerrainValueSlider.Value = TerrainValueSlider.Value / 100 * 100;

                UpdateValueTextbox();

            }
            /// <summary>
            /// Sets the flag that makes the next slider-change call skip its rounding step.
            /// </summary>
            private void OnValueTextboxChange(object sender, EventArgs e)
            {
                avoidRecursiveCall = true;
                UpdateValueTextbox();
            }

            /// <summary>
            /// Rewrites the value textbox from TerrainValue and refreshes the brush preview. The
            /// flatten brush shows a plain height, while every other brush shows a percentage. For
            /// example, slider 2500 on a texture brush gives 0.25, which is shown as "25%".
            /// </summary>
            private void UpdateValueTextbox()
            {
                if (TerrainBrushType != BrushType.FlattenTerrain)  //not mode "Terrain/Flatten & Mode "Tile/Flatten" & "Tile/Unflatten" & "Area/Flatten"
                    TerrainValueTextbox.Text = (TerrainValue * 100).ToString();
                else
                    TerrainValueTextbox.Text = (TerrainValue).ToString();
                updateNetDisplayTerrainBrush();

                // The percent sign is added only if it is not already present and the brush is not
                // the flatten brush, so repeated updates never produce "25%%".
                if (TerrainValueTextbox.Text.IndexOf('%') < 0 &&
                    TerrainBrushType != BrushType.FlattenTerrain)    //not mode "Terrain/Flatten & Mode "Tile/Flatten" & "Tile/Unflatten" & "Area/Flatten"
                    TerrainValueTextbox.Text += "%";

                // In water mode the value also feeds the water parameters, so they are sent again.
                if (TerrainMode == TerrainModificationType.WaterChange)
                    UpdateWaterSliders();
            }

            /// <summary>
            /// Same rounding and re-entry rule as OnValueTrackerChange, but for the second value
            /// slider.
            /// </summary>
            private void OnValueTracker2Change(object sender, EventArgs e)
            {
                if (avoidRecursiveCall)
                {
                    avoidRecursiveCall = false;
                    return;
                }

                TerrainValue2Slider.Value = TerrainValue2Slider.Value / 100 * 100;

                UpdateValue2Textbox();

            }
            private void OnValue2TextboxChange(object sender, EventArgs e)
            {
                avoidRecursiveCall = true;
                UpdateValue2Textbox();
            }

            /// <summary>
            /// The second value is always shown as a percentage of its 0 to 1 fraction. For
            /// example, slider 7300 gives 0.73, which is shown as "73%".
            /// </summary>
            private void UpdateValue2Textbox()
            {
                TerrainValue2Textbox.Text = (TerrainValue2 * 100).ToString();
                updateNetDisplayTerrainBrush();

                if (TerrainValue2Textbox.Text.IndexOf('%') < 0)
                    TerrainValue2Textbox.Text += "%";

                if (TerrainMode == TerrainModificationType.WaterChange)
                    UpdateWaterSliders();
            }

            private void Value2TrackerScrollEndedHandler(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Enter on this textbox commits the second value (TerrainValue2) through the same
            /// percentage path that losing focus uses.
            /// </summary>
            private void OnValueTextboxKeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                    OnValueTextboxLostFocus(TerrainValue2Slider, TerrainValue2Textbox, TerrainValue2);
            }

            private void OnValueTextboxLostFocus(object sender, EventArgs e)
            {
                OnValueTextboxLostFocus(TerrainValue2Slider, TerrainValue2Textbox, TerrainValue2);
            }

            /// <summary>
            /// Sends radii, values, colours, texture and mode to the active scene while keeping the
            /// brush at its previous position. The first flag is 1 only while painting terrain. The
            /// second value, colours and texture are read through
            /// NWN2ToolsetMainForm.App.TerrainEditor rather than through this instance.
            /// </summary>
            private void updateNetDisplayTerrainBrush()
            {
                NWN2AreaViewer AreaViewer = (NWN2ToolsetMainForm.App.GetActiveViewer()) as NWN2AreaViewer;
                if (AreaViewer == null)
                    return;
                NWN2NetDisplayManager.Instance.TerrainBrushKeepPrevPosition(AreaViewer.AreaNetDisplayWindow.Scene, MouseMode.PaintTerrain == NWN2AreaViewer.MouseMode ? 1 : 0, 1, InnerRadius, OuterRadius, // only if mouse mode is terrain brush
                    TerrainValue, NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushColor,
                    NWN2ToolsetMainForm.App.TerrainEditor.CursorColor, NWN2ToolsetMainForm.App.TerrainEditor.TerrainBrushTexture, TerrainMode);
            }
            private void SendTerrainBrushToNetDisplay()
            {
                NWN2AreaViewer AreaViewer = (NWN2ToolsetMainForm.App.GetActiveViewer()) as NWN2AreaViewer;
                if (AreaViewer == null)
                    return;
            }

            /// <summary>
            /// Textbox events for both radii lead to the parameterless parsers below. Enter and
            /// text changes both take this path.
            /// </summary>
            private void OnInnerRadiusTextboxChange(object sender, EventArgs e)
            {
                OnInnerRadiusTextboxChange();

            }
            private void OnOuterRadiusTextboxChange(object sender, EventArgs e)
            {
                OnOuterRadiusTextboxChange();
            }

            private void OnInnerBrushTextBox(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                    OnInnerRadiusTextboxChange();
            }

            private void OnOuterBrushTextBox(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                    OnOuterRadiusTextboxChange();
            }

            /// <summary>
            /// The flatten brush holds a height and needs the three-part mapping in the
            /// parameterless OnValueTextboxLostFocus. Other brushes hold a percentage, which the
            /// TrackBar overload multiplies by 100.
            /// </summary>
            private void OnTerrainValueTextBox(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (TerrainBrushType == BrushType.FlattenTerrain)
                        OnValueTextboxLostFocus();
                    else
                        OnValueTextboxLostFocus(TerrainValueSlider, TerrainValueTextbox, TerrainValue);
                }
            }
            private void OnTerrainValueTextboxLostFocus(object sender, EventArgs e)
            {
                if (TerrainBrushType == BrushType.FlattenTerrain)
                    OnValueTextboxLostFocus();
                else
                    OnValueTextboxLostFocus(TerrainValueSlider, TerrainValueTextbox, TerrainValue);
            }

            /// <summary>
            /// Parses the inner radius text after trimming it and removing the current culture's
            /// percent symbol. If the text cannot be parsed, the box is reset to "6" and the slider
            /// is left unchanged.
            /// </summary>
            private void OnInnerRadiusTextboxChange()
            {
                float fRadius = 6;
                string sValue = TerrainInnerBrushRadius.Text.Trim().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol.ToString(), string.Empty);

                //--------------------------------------------------------------------------
                // Check whether the input has the right form.
                // If the input is not matched to the form, stop the function.
                //--------------------------------------------------------------------------

                if (!float.TryParse(sValue, out fRadius))
                {//Terrain radius parsing failed
                    TerrainInnerBrushRadius.Text = "6";
                    return;
                }
                OnInnerRadiusTextboxChange(fRadius);
            }
            /// <summary>
            /// Inverse of InnerRadius. Radii below 20 map one to one onto the slider, and above 20
            /// each slider step is 4 units. For example, 40 gives (40-20)/4+20 = 25, while 41.9
            /// also gives 25 because the cast truncates, so the box is later shown as 40.
            /// </summary>
            private void OnInnerRadiusTextboxChange(float fRadius)
            {
                int index = 0; // Brush size value.    {  Radius 0.0f - 20.0f       } 
                // {  Index   0   - 20  } 
                // {  Radius 20.0f - INFINITY  } 
                // {  Index   20  - MAX } 
                if (fRadius < 20)
                    index = (int)fRadius;
                else
                    index = (int)((fRadius - 20.0f) / 4.0f) + 20;

                //If the range is over the moving scope of the slider, adjust it.
                if (index > TerrainInnerBrushRadiusSlider.Maximum)
                {
                    TerrainInnerBrushRadiusSlider.Value = TerrainInnerBrushRadiusSlider.Maximum;
                    TerrainInnerBrushRadius.Text = InnerRadius.ToString();
                    return;
                }
                else if (index < TerrainInnerBrushRadiusSlider.Minimum)
                {
                    TerrainInnerBrushRadiusSlider.Value = TerrainInnerBrushRadiusSlider.Minimum;
                    TerrainInnerBrushRadius.Text = InnerRadius.ToString();
                    return;
                }
                TerrainInnerBrushRadiusSlider.Value = index;
            }
            /// <summary>
            /// Same as the inner radius parser, but a parse failure resets the text to "0".
            /// </summary>
            private void OnOuterRadiusTextboxChange()
            {
                float fRadius = 0;
                string sValue = TerrainOuterBrushRadius.Text.Trim().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol.ToString(), string.Empty);

                if (!float.TryParse(sValue, out fRadius))
                {//Terrain radius parsing failed
                    TerrainOuterBrushRadius.Text = "0";
                    return;
                }
                OnOuterRadiusTextboxChange(fRadius);
            }
            /// <summary>
            /// Uses the same piecewise mapping as the inner radius and clamps against the outer
            /// slider's own limits.
            /// </summary>
            private void OnOuterRadiusTextboxChange(float fRadius)
            {
                int index = 0; // Brush size value.    {  Radius 0.0f - 20.0f       } 
                // {  Index   0   - 20  } 
                // {  Radius 20.0f - INFINITY  } 
                // {  Index   20  - MAX } 
                if (fRadius < 20)
                    index = (int)fRadius;
                else
                    index = (int)((fRadius - 20.0f) / 4.0f) + 20;

                //If the range is over the moving scope of the slider, adjust it.
                if (index > TerrainOuterBrushRadiusSlider.Maximum)
                {
                    TerrainOuterBrushRadiusSlider.Value = TerrainOuterBrushRadiusSlider.Maximum;
                    TerrainOuterBrushRadius.Text = OuterRadius.ToString();
                    return;
                }
                else if (index < TerrainOuterBrushRadiusSlider.Minimum)
                {
                    TerrainOuterBrushRadiusSlider.Value = TerrainOuterBrushRadiusSlider.Minimum;
                    TerrainOuterBrushRadius.Text = OuterRadius.ToString();
                    return;
                }
                TerrainOuterBrushRadiusSlider.Value = index;
            }

            /// <summary>
            /// Parses a percentage textbox for the given slider. If parsing fails, the text becomes
            /// "50%" and the slider is not moved. Otherwise the percentage is multiplied by 100 to
            /// get a slider position, so "50" gives 5000, which is the fraction 0.5.
            /// </summary>
            private void OnValueTextboxLostFocus(System.Windows.Forms.TrackBar pTracker, TextBox pTextbox, float fValue)
            {
                float fVariation = 50;
                string sValue = pTextbox.Text.Trim().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol.ToString(), string.Empty);
                if (!float.TryParse(sValue, out fVariation))
                {//Terrain Variation parsing failed
                    pTextbox.Text = "50%";
                    return;
                }
                OnValueTextboxLostFocus(pTracker, pTextbox, fValue, fVariation * 100);
            }

            /// <summary>
            /// Clamps the slider position to the slider's range and then makes sure the text ends
            /// with a percent sign. Only the clamped branches rewrite the text, and they build it
            /// from the fValue that was passed in.
            /// </summary>
            private void OnValueTextboxLostFocus(System.Windows.Forms.TrackBar pTracker, TextBox pTextbox, float fValue, float iIndexMul)
            {
                int iIndex = (int)iIndexMul;
                //If the range is over the moving scope of the Slider, adjust it.
                if (iIndex > pTracker.Maximum)
                {
                    pTracker.Value = pTracker.Maximum;
                    pTextbox.Text = ((int)fValue * 100).ToString() + "%";
                }
                else if (iIndex < pTracker.Minimum)
                {
                    pTracker.Value = pTracker.Minimum;
                    pTextbox.Text = ((int)fValue * 100).ToString() + "%";
                }
                else
                    pTracker.Value = iIndex;

                if (pTextbox.Text.IndexOf('%') < 0)
                    pTextbox.Text += "%";
            }

            /// <summary>
            /// Parses a flatten height and inverts TerrainValue's three bands. Below -50 each unit
            /// is 20 steps, from -50 to 50 each unit is 80 steps starting at 1000, and from 50 up
            /// each unit is 20 steps starting at 9000. For example, 0 gives 5000, 12.5 gives 6000
            /// and 60 gives 9200.
            /// </summary>
            private void OnValueTextboxLostFocus()
            {
                float fVariation = 0;
                string sValue = TerrainValueTextbox.Text.Trim().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol.ToString(), string.Empty);
                if (!float.TryParse(sValue, out fVariation))
                {//Terrain Variation parsing failed
                    TerrainValueTextbox.Text = "50%";
                    return;
                }

                //-------------------------------------------------------------------
                // Convert given textbox value to scaled value.
                int iIndex = 0;
                if (fVariation < -50)
                    iIndex = (int)((fVariation + 100) * 20);
                else if (fVariation < 50)
                    iIndex = (int)((fVariation + 50) * 80 + 1000);
                else
                    iIndex = (int)((fVariation - 50) * 20 + 9000);
              
                //If the range is over the moving scope of the Slider, adjust it.
                if (iIndex > TerrainValueSlider.Maximum)
                {
                    TerrainValueSlider.Value = TerrainValueSlider.Maximum;
                    TerrainValueTextbox.Text = TerrainValue.ToString();
                    return;
                }
                else if (iIndex < TerrainValueSlider.Minimum)
                {
                    TerrainValueSlider.Value = TerrainValueSlider.Minimum;
                    TerrainValueTextbox.Text = TerrainValue.ToString();
                    return;
                }
                TerrainValueSlider.Value = iIndex;
            }


            /// <summary>
            /// Each preset stores slider positions, not radii. Setting both sliders raises their
            /// change handlers, which refresh the textboxes and the preview, and then painting mode
            /// is switched on.
            /// </summary>
            private void BrushSizePreset1_Click(object sender, EventArgs e)
            {
                TerrainInnerBrushRadiusSlider.Value = _aBrushSizePreset[0].Inner;
                TerrainOuterBrushRadiusSlider.Value = _aBrushSizePreset[0].Outer;
                ChangeToTerrainBrushMouseMode();
            }

            private void BrushSizePreset2_Click(object sender, EventArgs e)
            {
                TerrainInnerBrushRadiusSlider.Value = _aBrushSizePreset[1].Inner;
                TerrainOuterBrushRadiusSlider.Value = _aBrushSizePreset[1].Outer;
                ChangeToTerrainBrushMouseMode();
            }

            private void BrushSizePreset3_Click(object sender, EventArgs e)
            {
                TerrainInnerBrushRadiusSlider.Value = _aBrushSizePreset[2].Inner;
                TerrainOuterBrushRadiusSlider.Value = _aBrushSizePreset[2].Outer;
                ChangeToTerrainBrushMouseMode();
            }

            private void BrushSizePreset4_Click(object sender, EventArgs e)
            {
                TerrainInnerBrushRadiusSlider.Value = _aBrushSizePreset[3].Inner;
                TerrainOuterBrushRadiusSlider.Value = _aBrushSizePreset[3].Outer;
                ChangeToTerrainBrushMouseMode();
            }

            #region Public members

            //Terrain brush settings

            [Browsable(false)]
            public float InnerRadius
            {
                // Slider positions below 20 are the radius itself. Above that, each step adds 4,
                // so position 25 gives (25-20)*4+20 = 40. This gives fine control for small
                // brushes and a wide range for large ones.
                get
                {
                    if (TerrainInnerBrushRadiusSlider.Value < 20)
                    {
                        return TerrainInnerBrushRadiusSlider.Value;
                    }
                    else
                    {
                        return (TerrainInnerBrushRadiusSlider.Value - 20.0f) * 4.0f + 20.0f;
                    }
                }
            }

            /// <summary>
            /// Uses the same piecewise mapping as InnerRadius, applied to the outer slider.
            /// </summary>
            [Browsable(false)]
            public float OuterRadius
            {
                get
                {
                    if (TerrainOuterBrushRadiusSlider.Value < 20)
                    {
                        return TerrainOuterBrushRadiusSlider.Value;
                    }
                    else
                    {
                        return (TerrainOuterBrushRadiusSlider.Value - 20.0f) * 4.0f + 20.0f;
                    }
                }
            }
            
            [Browsable(false)]
            public float TerrainValue
            {
                // Texture and grass brushes treat the slider as a fraction from slider/10000, so
                // 5000 gives 0.5. The other brush types use a three-band height scale whose middle
                // band, from 1000 to 8999, moves 1/80 per step: 5000 gives 0, 1000 gives -50 and
                // 9000 gives 50.
                get
                {
                    if (TerrainBrushType == BrushType.StandardTerrain || TerrainBrushType == BrushType.FloraGrass)
                        return TerrainValueSlider.Value / 10000.0f;

					// Special range range selection to allow for very fine control of
					// small changes, and ultra-gross control of huge changes.
					// THE CODE BELOW SHOULD NOT BE USED FOR VARIATION ON A TEXTURE/GRASS BRUSH
                    if (TerrainValueSlider.Value < 1000)
						return TerrainValueSlider.Value / 20.0f - 100.0f;
                    else if (TerrainValueSlider.Value < 9000)
                        return (TerrainValueSlider.Value - 1000.0f) / 80.0f - 50.0f;
                    else
                        return (TerrainValueSlider.Value - 9000.0f) / 20.0f + 50.0f;

                }
            }

			/// <summary>
			/// A fraction from the second value slider, where 10000 steps make 1.0.
			/// </summary>
			public float TerrainValue2
			{
				get
				{
					return TerrainValue2Slider.Value/10000.0f;
				}
			}

            /// <summary>
            /// Shows the value controls that fit the brush type and stores the type for
            /// GetBrushType and TerrainValue. FlattenTerrain shows the second value controls unless
            /// water mode is checked. A type that matches none of the three cases changes no
            /// visibility but is still stored.
            /// </summary>
            public void SetBrushType(BrushType eBrushType)
            {
                switch (eBrushType)
                {
                    case BrushType.StandardTerrain:
                        TerrainValueSlider.Visible = true;
                        TerrainValueSlider2.Visible = false;
                        TileFlatten.Visible = false;
                        TileUnFlatten.Visible = false;
                        TerrainValue2Slider.Visible = false;
                        TerrainValue2Textbox.Visible = false;
                        TerrainValue2Title.Visible = false;
                        break;
                        
                    case BrushType.FlattenTerrain:
                        TerrainValueSlider.Visible = false;
                        TerrainValueSlider2.Visible = false;
                        TileFlatten.Visible = true;
                        TerrainValue2Slider.Visible = !WaterMode.Checked;
                        TerrainValue2Textbox.Visible = !WaterMode.Checked;
                        TerrainValue2Title.Visible = !WaterMode.Checked;
                        TileUnFlatten.Visible = false;
                        break;

                    case BrushType.FloraGrass:
                        TerrainValueSlider.Visible = false;
                        TerrainValueSlider2.Visible = true;
                        TileFlatten.Visible = false;
                        TileUnFlatten.Visible = true;
                        TerrainValue2Slider.Visible = false;
                        TerrainValue2Textbox.Visible = false;
                        TerrainValue2Title.Visible = false;

                        break;
                }

                TerrainBrushType = eBrushType;
            }

            public BrushType GetBrushType()
            {
                return TerrainBrushType;
            }
        
            /// <summary>
            /// Places raw slider positions, not radii or values. Each one must lie within that
            /// slider's Minimum and Maximum, or TrackBar throws.
            /// </summary>
            public void SetTerrainBrush(int iInner, int iOuter, int iValue)
            {
                TerrainInnerBrushRadiusSlider.Value = iInner;
                TerrainOuterBrushRadiusSlider.Value = iOuter;
                TerrainValueSlider.Value = iValue;
            }
			
            /// <summary>
            /// Only switches to PaintTerrain when an area viewer is active and the mouse is neither
            /// painting nor selecting terrain. This keeps an active terrain selection in place.
            /// </summary>
            public void ChangeToTerrainBrushMouseMode()
            {
                NWN2AreaViewer AreaViewer = (NWN2ToolsetMainForm.App.GetActiveViewer()) as NWN2AreaViewer;
                if (AreaViewer != null &&
                    NWN2AreaViewer.MouseMode != MouseMode.PaintTerrain &&
                    NWN2AreaViewer.MouseMode != MouseMode.SelectTerrain //‘Tile Flatten’ will also be paintable
                    )
                {
                    NWN2AreaViewer.MouseMode = MouseMode.PaintTerrain;
                }
            }

            #endregion

            //-----------------------------------------------------------------------------------
            //Grass 

            //-----------------------------------------------------------------------------------
            void OnGrassSizeChanged(object sender, EventArgs e)
            {
                // Shows the computed grass size rather than the slider position, then sends the
                // grass parameters.
                GrassSizeText.Text = GrassSize.ToString();
                SendGrassParametersToNetDisplay();
            }

            void OnGrassVariationChanged(object sender, EventArgs e)
            {
                GrassVariationText.Text = GrassVariation.ToString();
                SendGrassParametersToNetDisplay();
            }

            /// <summary>
            /// Inverse of GrassSize, where 35.714287 is 1/0.028. For example, "1.5" gives
            /// (1.3*35.714) = 46.43, truncated to 46, which reads back as 46*0.028+0.2 = 1.488.
            /// Text that cannot be parsed is reset to "1.5" and leaves the slider alone.
            /// </summary>
            private void OnGrassSizeTextBoxChanged()
            {
                float fVal = 1.5f;

                try
                {
                    fVal = (float)(System.Single.Parse(GrassSizeText.Text));
                }
                catch (System.FormatException)
                {
                    GrassSizeText.Text = "1.5";
                    return;
                }

                int index = (int)((fVal - .2f) * 35.714287f);

                //If the range is over the moving scope of the Slider, adjust it.
                if (index > GrassSizeSlider.Maximum)
                {
                    GrassSizeSlider.Value = GrassSizeSlider.Maximum;
                    GrassSizeText.Text = GrassSize.ToString();
                    return;
                }
                else if (index < GrassSizeSlider.Minimum)
                {
                    GrassSizeSlider.Value = GrassSizeSlider.Minimum;
                    GrassSizeText.Text = GrassSize.ToString();
                    return;
                }
                GrassSizeSlider.Value = index;
            }

            /// <summary>
            /// Inverse of GrassVariation, so 0.35 gives slider 35. When parsing fails, the text is
            /// set to "0" and the code goes on with fVal still 0, which moves the slider to 0 or to
            /// its minimum.
            /// </summary>
            private void OnGrassVariationTextBoxChanged()
            {
                float fVal = 0.0f;

                try
                {
                    fVal = (float)(System.Single.Parse(GrassVariationText.Text));
                }
                catch (System.FormatException)
                {
                    GrassVariationText.Text = "0";
                }

                int index = (int)(fVal * 100.0f);

                //If the range is over the moving scope of the Slider, adjust it.
                if (index > GrassVariationSlider.Maximum)
                {
                    GrassVariationSlider.Value = GrassVariationSlider.Maximum;
                    GrassVariationText.Text = GrassVariation.ToString();
                    return;
                }
                else if (index < GrassVariationSlider.Minimum)
                {
                    GrassVariationSlider.Value = GrassVariationSlider.Minimum;
                    GrassVariationText.Text = GrassVariation.ToString();
                    return;
                }
                GrassVariationSlider.Value = index;
            }

            /// <summary>
            /// Enter and loss of focus both commit the typed grass values through the same parsers.
            /// </summary>
            private void OnGrassSizeTBoxKeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                    OnGrassSizeTextBoxChanged();
            }
            private void OnGrassVarTBoxKeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                    OnGrassVariationTextBoxChanged();
            }


            private void OnSizeTextBoxFocusLost(object sender, EventArgs e)
            {
                OnGrassSizeTextBoxChanged();
            }


            private void OnVariationTextBoxLostFocus(object sender, EventArgs e)
            {
                OnGrassVariationTextBoxChanged();
            }

            #region Public Member Functions    
            [Browsable(false)]
            public float GrassSize
            {
                get
                {
                    // Each slider step adds 0.028 to a base of 0.2, so position 0 gives 0.2 and
                    // position 50 gives 1.6.
                    return (float)((GrassSizeSlider.Value) * 0.02800F + 0.2F);
                }
            }

            [Browsable(false)]
            public float GrassVariation
            {
                get
                {
                    // Each slider step is 0.01, so position 35 gives 0.35.
                    return (float)((GrassVariationSlider.Value) * 0.01F);
                }
            }

            //-----------------------------------------------------------------------------------
            //Grass 
            #endregion


            private void TexturesTileView_SelectedIndexChanged(object sender, EventArgs e)
            {
                int i;
                // When a click pushes the selection past three items, any selected item whose name
                // is not among the first iTextureCount entries of aGrassName is deselected. The
                // earlier selection is not rebuilt or sent.
                if (TextureListBox.SelectedItems.Count > 3)
                {
                    for (i = 0; i < TextureListBox.SelectedIndices.Count; i++)//More than three selected: unselect the elements that were not selected before.
                    {
                        bool bFound = false;
                        for (int j = 0; j < iTextureCount; j++)
                        {
                            TextureListItem pItem = TextureListBox.Items[TextureListBox.SelectedIndices[i]] as TextureListItem;
                            if (aGrassName[j] == pItem.ToString())
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound == false)
                            TextureListBox.SetSelected(TextureListBox.SelectedIndices[i], false);
                    }
                    return;
                }

                // Collects up to three selected names. They go into aGrassName in selection order
                // and into textTerrainTile as a list separated by semicolons, such as "a;b;".
                String temp = "";
                for (i = 0; i < TextureListBox.SelectedItems.Count; i++)
                {
                    TextureListItem pItem = TextureListBox.SelectedItems[i] as TextureListItem;
                    temp = temp + pItem.ToString() + ";";
                    aGrassName[i] = pItem.ToString();
                }
                textTerrainTile.Text = temp;

                // iTextureCount records how many aGrassName entries are current.
                // SendGrassParametersToNetDisplay passes the list's selected count with the array,
                // so stale entries past that count are carried along.
                iTextureCount = TextureListBox.SelectedItems.Count;
                SendGrassParametersToNetDisplay();
            }

            /// <summary>
            /// Owner-draws each texture entry: a 64x64 thumbnail inset 2 pixels, and the name to
            /// its right, starting 68 pixels in and aligned to the bottom 16 pixels of the item. An
            /// index below 0 draws only the background.
            /// </summary>
            private void OnTextureBoxDrawItem(object sender, DrawItemEventArgs e)
            {
                e.DrawBackground();
                if (e.Index < 0)
                    return;
                TextureListItem tli = TextureListBox.Items[e.Index] as TextureListItem;
                if (tli.Image != null)
                    e.Graphics.DrawImage(tli.Image, new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 64, 64));
                e.Graphics.DrawString(tli.ToString(), this.Font, SystemBrushes.WindowText, new Rectangle(e.Bounds.Left + 68, e.Bounds.Bottom - 16, e.Bounds.Width - 68, e.Bounds.Height));
                e.DrawFocusRectangle();
            }

            private void SendGrassParametersToNetDisplay()
            {
                NWN2AreaViewer AreaViewer = (NWN2ToolsetMainForm.App.GetActiveViewer()) as NWN2AreaViewer;
                if (AreaViewer == null)
                    return;

                    // Sends the size, variation, number of selected textures and the name array to
                    // the active scene.
                    NWN2NetDisplayManager.Instance.GrassParameters(AreaViewer.AreaNetDisplayWindow.Scene, GrassSize, GrassVariation, TextureListBox.SelectedItems.Count, aGrassName);           

            }

			/// <summary>
			/// Opens the texture swap form without blocking, with its SelectedIndex preset from the
			/// combo box.
			/// </summary>
			private void TerrainModeAddRemove_Click(object sender, EventArgs e)
			{
				NWN2TerrainTextureSwap ts = new NWN2TerrainTextureSwap();
				ts.SelectedIndex = TerrainModeAddRemoveCombo.SelectedIndex;
				ts.Show();
			}
			
			#region Form Designer

			/// <summary>
			/// Unchecks all six texture parameter buttons and restores their default background
			/// colours.
			/// </summary>
			public void ResetAllTextureButtons()
			{
                TParameter1.Checked = false;
                TParameter2.Checked = false;
                TParameter3.Checked = false;
                TParameter4.Checked = false;
                TParameter5.Checked = false;
                TParameter6.Checked = false;
				TParameterButton1.BackColor = Color.FromArgb(240, 241, 245);
				TParameterButton2.BackColor = Color.FromArgb(240, 241, 245);
				TParameterButton3.BackColor = Color.FromArgb(240, 241, 245);
				TParameterButton4.BackColor = Color.FromArgb(240, 241, 245);
				TParameterButton5.BackColor = Color.FromArgb(240, 241, 245);
				TParameterButton6.BackColor = Color.FromArgb(240, 241, 245);
				TParameter1.BackColor = Color.WhiteSmoke;
				TParameter2.BackColor = Color.WhiteSmoke;
				TParameter3.BackColor = Color.WhiteSmoke;
				TParameter4.BackColor = Color.WhiteSmoke;
				TParameter5.BackColor = Color.WhiteSmoke;
				TParameter6.BackColor = Color.WhiteSmoke;
			}
			
            #endregion

			private void WaterMode_CheckedChanged(object sender, EventArgs e)
			{
			}

			/// <summary>
			/// Water mode uses the FlattenTerrain brush type, and because WaterMode is checked by
			/// then, SetBrushType keeps the second value controls hidden. The three UV animation
			/// buttons are shown only in this mode. Unchecking the mode saves the water settings
			/// instead.
			/// </summary>
			private void WaterMode_Click(object sender, EventArgs e)
			{
				if( WaterMode.Checked )
				{
					SetBrushType( BrushType.FlattenTerrain );

					loadWaterSettings();

					SetAllGroupBoxPositions();
					SetAllVisibleSlidersOnGroupBox();

					TerrainInnerControlsPanel.Visible = true;
					WaterControlsPanel.Visible = true;

					rbUVAnimate1.Visible = true;
					rbUVAnimate2.Visible = true;
					rbUVAnimate3.Visible = true;
						
					ResetAllBrushPanels();

					WaterParameterChangeButton.Checked = true;
				}
				else
				{
					saveWaterSettings(); //save the current values in this form: sliders, texts, _aTerrainSettings.
				}
				ChangeToTerrainBrushMouseMode();
			}

			/// <summary>
			/// Puts the viewer into height-eyedrop mode, but only when it is currently painting or
			/// selecting terrain.
			/// </summary>
			private void btnEyeDropHeight_Click(object sender, EventArgs e)
			{
				NWN2AreaViewer AreaViewer = (NWN2ToolsetMainForm.App.GetActiveViewer()) as NWN2AreaViewer;
				if (AreaViewer != null )
				{
					if(NWN2AreaViewer.MouseMode == MouseMode.PaintTerrain || NWN2AreaViewer.MouseMode == MouseMode.SelectTerrain)
					{
						NWN2AreaViewer.MouseMode = MouseMode.EyeDropTerrain;
					}
				}
			}

			/// <summary>
			/// Takes a height picked with the eyedropper. It is used only for the flatten brush and
			/// goes through the height parser, so for example 12.5 places the slider at 6000 before
			/// the preview is refreshed.
			/// </summary>
			public void SetEyedropedHeightValue( float fHeight )
			{
				if(GetBrushType() == BrushType.FlattenTerrain)
				{
					TerrainValueTextbox.Text = fHeight.ToString();
				    OnValueTextboxLostFocus();
                    updateNetDisplayTerrainBrush();
                }
			}

			private void TerrainWaterColor_Click(object sender, EventArgs e)
			{
				ColorEditForm dlg = new ColorEditForm();
				dlg.colorPanel.SelectedColor = WaterColorButton0.BackColor;
				dlg.colorPanel.ColorValueChanged += new EventHandler(colorPanelChanged);

				Color oldColor = WaterColorButton0.BackColor;
				// colorPanelChanged previews each change live on WaterColorButton0, so a cancel
				// has to put oldColor back. UpdateWaterSliders runs either way to send the final
				// color.
				if (dlg.ShowDialog(NWN2ToolsetMainForm.App) == DialogResult.OK)
				{
					// The chosen colour is kept only when the dialog is accepted, and painting
					// mode is switched on then.
					WaterColorButton0.BackColor = dlg.colorPanel.SelectedColor;

                    ChangeToTerrainBrushMouseMode();
                }
				else
				{
					WaterColorButton0.BackColor = oldColor;
				}

				UpdateWaterSliders();
			}

			/// <summary>
			/// Called on every colour change inside the dialog. It previews the colour on the
			/// button and sends the water parameters right away.
			/// </summary>
			private void colorPanelChanged(object sender, EventArgs e)
			{
				WaterColorButton0.BackColor = ( sender as ColorPanel).SelectedColor;
				UpdateWaterSliders();
			}

			/// <summary>
			/// Each water slider handler copies its derived value into the matching textbox and
			/// then sends the full set of water parameters again.
			/// </summary>
			private void rippleSize_Changed(object sender, EventArgs e)
			{
				TextBox_WaterRippleX0.Text = RippleX.ToString();
				UpdateWaterSliders();
			}
			private void rippleSpeed_Changed(object sender, EventArgs e)
			{
				TextBox_WaterRippleY0.Text = RippleY.ToString();
				UpdateWaterSliders();
			}
			private void kdSlider_Changed(object sender, EventArgs e)
			{
				TextBox_Smoothness0.Text = Smoothness.ToString();
				UpdateWaterSliders();
			}

			private void RefractBiasSlider_Changed(object sender, EventArgs e)
			{
				TextBox_RefractBias0.Text = RefractBias.ToString();
				UpdateWaterSliders();
			}
			private void RefractPowerSlider_Changed(object sender, EventArgs e)
			{
				TextBox_RefractPower0.Text = RefractPower.ToString();
				UpdateWaterSliders();
			}

			/// <summary>
			/// The three scroll layers each have direction, rate and angle sliders, handled the
			/// same way as the ripple sliders.
			/// </summary>
			private void UScrollDirSlider1_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll1X0.Text = ScrollDirX1.ToString();
				UpdateWaterSliders();
			}
			private void VScrollDirSlider1_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll1Y0.Text = ScrollDirY1.ToString();
				UpdateWaterSliders();
			}
			private void ScrollRateSlider1_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll1Rate0.Text = ScrollRate1.ToString();
				UpdateWaterSliders();
			}

			private void ScrollAngleSlider1_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll1Angle0.Text = ScrollAngle1.ToString();
				UpdateWaterSliders();
			}


			private void UScrollDirSlider2_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll2X0.Text = ScrollDirX2.ToString();
				UpdateWaterSliders();
			}
			private void VScrollDirSlider2_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll2Y0.Text = ScrollDirY2.ToString();
				UpdateWaterSliders();
			}
			private void ScrollRateSlider2_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll2Rate0.Text = ScrollRate2.ToString();
				UpdateWaterSliders();
			}

			private void ScrollAngleSlider2_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll2Angle0.Text = ScrollAngle2.ToString();
				UpdateWaterSliders();
			}

            
			private void UScrollDirSlider3_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll3X0.Text = ScrollDirX3.ToString();
				UpdateWaterSliders();
			}
			private void VScrollDirSlider3_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll3Y0.Text = ScrollDirY3.ToString();
				UpdateWaterSliders();
			}
			private void ScrollRateSlider3_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll3Rate0.Text = ScrollRate3.ToString();
				UpdateWaterSliders();
			}

			private void ScrollAngleSlider3_Changed(object sender, EventArgs e)
			{
				TextBox_WaterScroll3Angle0.Text = ScrollAngle3.ToString();
				UpdateWaterSliders();
			}

			
			/// <summary>
			/// Each water textbox commits through SafeSetTrackbarValueFromText with its trackbar
			/// and three numbers for that field. Ripple and scroll direction fields use -1, 1 and
			/// 0.5, smoothness and refraction bias use 0, 1 and 0.5, refraction power uses 1, 10
			/// and 1, rate fields use 0, 5 and 1, and angle fields use 0, 360 and 0.
			/// </summary>
			private void tbRippleSize_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterRippleX0, TextBox_WaterRippleX0, -1.0f, 1.0f, 0.5f);
			}

			private void tbRippleSpeed_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterRippleY0, TextBox_WaterRippleY0, -1.0f, 1.0f, 0.5f);
			}

			private void tbkD_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_Smoothness0, TextBox_Smoothness0, 0.0f, 1.0f, 0.5f);
			}

			private void tbRefractBias_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_RefractBias0, TextBox_RefractBias0, 0.0f, 1.0f, 0.5f);
			}

			private void tbRefractPower_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_RefractPower0, TextBox_RefractPower0, 1.0f, 10.0f, 1.0f);
			}

			private void tbUScrollDir1_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll1X0, TextBox_WaterScroll1X0, -1.0f, 1.0f, 0.5f);
			}

			private void tbVScrollDir1_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll1Y0, TextBox_WaterScroll1Y0, -1.0f, 1.0f, 0.5f);
			}

			private void tbScrollRate1_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll1Rate0, TextBox_WaterScroll1Rate0, 0.0f, 5.0f, 1.0f);
			}

			private void tbScrollAngle1_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll1Angle0, TextBox_WaterScroll1Angle0, 0.0f, 360.0f, 0.0f);
			}




			/// <summary>
			/// The second scroll layer uses the same numbers as the first.
			/// </summary>
			private void tbUScrollDir2_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll2X0, TextBox_WaterScroll2X0, -1.0f, 1.0f, 0.5f);
			}

			private void tbVScrollDir2_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll2Y0, TextBox_WaterScroll2Y0, -1.0f, 1.0f, 0.5f);
			}

			private void tbScrollRate2_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll2Rate0, TextBox_WaterScroll2Rate0, 0.0f, 5.0f, 1.0f);
			}

			private void tbScrollAngle2_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll2Angle0, TextBox_WaterScroll2Angle0, 0.0f, 360.0f, 0.0f);
			}



			/// <summary>
			/// The third scroll layer uses the same numbers as the first two.
			/// </summary>
			private void tbUScrollDir3_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll3X0, TextBox_WaterScroll3X0, -1.0f, 1.0f, 0.5f);
			}

			private void tbVScrollDir3_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll3Y0, TextBox_WaterScroll3Y0, -1.0f, 1.0f, 0.5f);
			}

			private void tbScrollRate3_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll3Rate0, TextBox_WaterScroll3Rate0, 0.0f, 5.0f, 1.0f);
			}

			private void tbScrollAngle3_LostFocus(object sender, EventArgs e)
			{
				SafeSetTrackbarValueFromText(TrackBar_WaterScroll3Angle0, TextBox_WaterScroll3Angle0, 0.0f, 360.0f, 0.0f);
			}
	        

			/// <summary>
			/// Enter in a water textbox runs the same commit as losing focus, so the typed value
			/// applies without leaving the box.
			/// </summary>
			private void rippleSize_KeyDown( object sender, KeyEventArgs e )
			{
				if(e.KeyCode == Keys.Return)
					tbRippleSize_LostFocus(sender, e);
			}

			private void rippleSpeed_KeyDown( object sender, KeyEventArgs e )
			{
				if(e.KeyCode == Keys.Return)
					tbRippleSpeed_LostFocus(sender, e);
			}

			private void kdSlider_KeyDown( object sender, KeyEventArgs e )
			{
				if(e.KeyCode == Keys.Return)
					tbkD_LostFocus(sender, e);
			}

			private void RefractBiasSlider_KeyDown( object sender, KeyEventArgs e )
			{
				if(e.KeyCode == Keys.Return)
					tbRefractBias_LostFocus(sender, e);
			}

			private void RefractPowerSlider_KeyDown( object sender, KeyEventArgs e )
			{
				if(e.KeyCode == Keys.Return)
					tbRefractPower_LostFocus(sender, e);
			}


        }
    }
