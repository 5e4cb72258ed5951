/*
 * Water and brush controls of the terrain editor form. Properties backed by trackbars turn integer
 * slider positions into float water settings. UpdateWaterSliders gathers these values, the color
 * button and three normal-map names into one NetDisplayWaterProperties and sends it to the active
 * area viewer's scene. Values flow back into the controls from three sources: a binary pick
 * message in HandleSelectWater, an XML file in the load menu handler, and the normal-map combo
 * boxes. The shared m_bDontUpdate flag holds off sends while many controls are being filled, and
 * plus/minus and bracket keys drive the brush radius and pressure sliders.
 */
namespace NWN2Toolset.NWN2.Views
{
    using Microsoft.Win32;
    using OEIShared.IO;
    using OEIShared.NetDisplay;
    using OEIShared.UI;
    using OEIShared.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using NWN2Toolset.NWN2;
    using NWN2Toolset.NWN2.NetDisplay;
    using NWN2Toolset.NWN2.Data;

    public partial class NWN2TerrainEditorForm : UserControl
    {

        /// <summary>
        /// Pressing Return runs the box's LostFocus handler, so a typed value is applied on the key press.
        /// The KeyDown handlers below follow the same pattern.
        /// </summary>
        private void prevTesselationX_txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys other than Return are ignored here, so typing into the box changes nothing
            // until Return or the LostFocus event.
            if (e.KeyCode == Keys.Return)
            {
                tbUScrollDir1_LostFocus(sender, e);
            }
        }

        /// <summary>
        /// Return in this box is applied through tbVScrollDir1_LostFocus, the handler it is wired
        /// to here; the following handlers pair each box with its own LostFocus handler the same
        /// way.
        /// </summary>
        private void prevTesselationY_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbVScrollDir1_LostFocus(sender, e);
            }
        }

        private void height_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbScrollRate1_LostFocus(sender, e);
            }
        }

        private void innerPressure_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbScrollAngle1_LostFocus(sender, e);
            }
        }

        private void innerPressure2_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbUScrollDir2_LostFocus(sender, e);
            }
        }

        private void outerPressure_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbVScrollDir2_LostFocus(sender, e);
            }
        }

        private void outerPressure2_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbScrollRate2_LostFocus(sender, e);
            }
        }

        private void innerNoise_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbScrollAngle2_LostFocus(sender, e);
            }
        }

        private void outerNoise_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbUScrollDir3_LostFocus(sender, e);
            }
        }

        private void height2_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbVScrollDir3_LostFocus(sender, e);
            }
        }

        private void innerNoise2_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbScrollRate3_LostFocus(sender, e);
            }
        }

        private void outerNoise2_txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                tbScrollAngle3_LostFocus(sender, e);
            }
        }

        /// <summary>
        /// Each property below is hidden from the designer's property grid by Browsable(false).
        /// Each read recomputes the value from the trackbar's current position, so nothing is
        /// cached; ripple X and Y map onto -1..1.
        /// </summary>
        [Browsable(false)]
        public float RippleX
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterRippleX0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float RippleY
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterRippleY0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float Smoothness
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_Smoothness0, 0.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float RefractBias
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_RefractBias0, 0.0f, 1.0f);
            }
        }

        /// <summary>
        /// Refract power maps onto 1..10, unlike bias and smoothness, which map onto 0..1.
        /// </summary>
        [Browsable(false)]
        public float RefractPower
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_RefractPower0, 1.0f, 10.0f);
            }
        }

        /// <summary>
        /// The three scroll layers (1, 2, 3) each have an X and a Y direction in -1..1, a rate in
        /// 0..5 and an angle in 0..360; layer n feeds texture slot n-1 in UpdateWaterSliders.
        /// </summary>
        [Browsable(false)]
        public float ScrollDirX1
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll1X0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float ScrollDirY1
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll1Y0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float ScrollRate1
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll1Rate0, 0, 5.0f);
            }
        }

        [Browsable(false)]
        public float ScrollAngle1
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll1Angle0, 0, 360.0f);
            }
        }

        [Browsable(false)]
        public float ScrollDirX2
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll2X0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float ScrollDirY2
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll2Y0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float ScrollRate2
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll2Rate0, 0, 5.0f);
            }
        }

        [Browsable(false)]
        public float ScrollAngle2
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll2Angle0, 0, 360.0f);
            }
        }

        [Browsable(false)]
        public float ScrollDirX3
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll3X0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float ScrollDirY3
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll3Y0, -1.0f, 1.0f);
            }
        }

        [Browsable(false)]
        public float ScrollRate3
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll3Rate0, 0, 5.0f);
            }
        }

        [Browsable(false)]
        public float ScrollAngle3
        {
            get
            {
                return GetScaledTrackbarValue(TrackBar_WaterScroll3Angle0, 0, 360.0f);
            }
        }

        /// <summary>
        /// Returns the packed ARGB integer of the color button's background, the same color
        /// UpdateWaterSliders splits into 0..1 channels.
        /// </summary>
        [Browsable(false)]
        public int WaterColor
        {
            get
            {
                return WaterColorButton0.BackColor.ToArgb();
            }
        }


        /// <summary>
        /// Builds the full water description from the controls and sends it in one call to the
        /// display manager for the active area viewer's scene; it does nothing when the active
        /// viewer is not an area viewer.
        /// </summary>
        public void UpdateWaterSliders()
        {
            NWN2AreaViewer areaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
            if (areaViewer != null)
            {
                // m_bDontUpdate is set by HandleSelectWater and the XML load handler while they
                // fill controls one at a time; the load handler calls this method once after
                // clearing the flag.
                if (m_bDontUpdate)
                {
                    return;
                }

                NetDisplayWaterProperties properties = new NetDisplayWaterProperties();

                // Color channels go from bytes 0..255 to floats 0..1, e.g. R = 128 gives 128 / 255
                // ≈ 0.502; alpha is not sent.
                properties.m_Color.X = WaterColorButton0.BackColor.R / 255.0f;
                properties.m_Color.Y = WaterColorButton0.BackColor.G / 255.0f;
                properties.m_Color.Z = WaterColorButton0.BackColor.B / 255.0f;
                properties.m_Ripple.X = RippleX;
                properties.m_Ripple.Y = RippleY;
                properties.m_fSmoothness = Smoothness;
                properties.m_fRefractBias = RefractBias;
                properties.m_fRefractPower = RefractPower;



                // Slot i takes its normal-map name from m_WaterTextureName[i] and its scroll
                // values from the layer numbered i + 1.
                properties.m_TextureProperties[0].m_sNormalMapName = m_WaterTextureName[0];
                properties.m_TextureProperties[0].m_fScrollDirection.X = ScrollDirX1;
                properties.m_TextureProperties[0].m_fScrollDirection.Y = ScrollDirY1;
                properties.m_TextureProperties[0].m_fScrollRate = ScrollRate1;
                properties.m_TextureProperties[0].m_fAngle = ScrollAngle1;
                // The direction is normalized after both components are set, so only its heading
                // reaches the display; e.g. (0.5, 0.5) becomes about (0.707, 0.707), and speed
                // comes from the scroll rate alone.
                properties.m_TextureProperties[0].m_fScrollDirection.Normalize();

                properties.m_TextureProperties[1].m_sNormalMapName = m_WaterTextureName[1];
                properties.m_TextureProperties[1].m_fScrollDirection.X = ScrollDirX2;
                properties.m_TextureProperties[1].m_fScrollDirection.Y = ScrollDirY2;
                properties.m_TextureProperties[1].m_fScrollRate = ScrollRate2;
                properties.m_TextureProperties[1].m_fAngle = ScrollAngle2;
                properties.m_TextureProperties[1].m_fScrollDirection.Normalize();

                properties.m_TextureProperties[2].m_sNormalMapName = m_WaterTextureName[2];
                properties.m_TextureProperties[2].m_fScrollDirection.X = ScrollDirX3;
                properties.m_TextureProperties[2].m_fScrollDirection.Y = ScrollDirY3;
                properties.m_TextureProperties[2].m_fScrollRate = ScrollRate3;
                properties.m_TextureProperties[2].m_fAngle = ScrollAngle3;
                properties.m_TextureProperties[2].m_fScrollDirection.Normalize();

                // The whole property set is sent at once, so every field above must be filled
                // before this call.
                NWN2NetDisplayManager.Instance.WaterProperties(areaViewer.AreaNetDisplayWindow.Scene, properties);
            }
        }



        /// <summary>
        /// Reads a binary message that reports a pick and loads the values it carries into the
        /// water controls. bCancel set by an earlier handler makes it a no-op.
        /// </summary>
        public void HandleSelectWater(byte[] cMessage, ref bool bCancel)
        {
            if (bCancel)
            {
                return;
            }
            // Without an active area viewer there is no scene ID to check the message against, so
            // the message is dropped unread.
            NWN2AreaViewer pViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
            if (pViewer == null) return;

            //Read the message 
            BinaryReader br = new BinaryReader(new MemoryStream(cMessage));

            // Layout begins with four Int32 values in this order: type, area ID, pen width, pen
            // height. The order must match the writer byte for byte, because BinaryReader has no
            // field markers.
            int cType = br.ReadInt32();//Type
            int iAreaId = br.ReadInt32();//AreaID
            // A message for a different scene than the active viewer's raises an exception rather
            // than being applied to the wrong area.
            if (iAreaId != pViewer.AreaNetDisplayWindow.Scene.ID)
            {
                throw new Exception("NetDisplay messed up! ! AreaIDs in .h and .cs are different"); // a problem with the netdisplay code
            }
            // The pen size is stored for both message types, before the type check, so a type 1
            // message updates only these two values.
            RapidPen_Width = br.ReadInt32();
            RapidPen_Height = br.ReadInt32();
            // Type 1 carries nothing past the pen size; any other type goes on to the full water
            // block.
            if (cType == 1)
            {
                return;
            }

            // The flag stays set through all reads below. These are, in order: height; refract
            // bias, then power; smoothness; R, G, B (read left to right as C# evaluates arguments,
            // each scaled by 255 and truncated); ripple X, then Y; angles 1-3; rates 1-3;
            // direction X and Y for layers 1, 2 and 3; and three length-prefixed normal-map name
            // strings.
            m_bDontUpdate = true;

            //height
            SetEyedropedHeightValue(br.ReadSingle());
            //water refract
            SafeSetTrackbarValue(TrackBar_RefractBias0, TextBox_RefractBias0, 0.0f, 1.0f, br.ReadSingle());
            // Each SafeSetTrackbarValue call clamps to the trackbar's range and rewrites its
            // textbox, so an out-of-range value from the message shows up as the range edge.
            SafeSetTrackbarValue(TrackBar_RefractPower0, TextBox_RefractPower0, 1.0f, 10.0f, br.ReadSingle());
            //water  smoothness
            SafeSetTrackbarValue(TrackBar_Smoothness0, TextBox_Smoothness0, 0.0f, 1.0f, br.ReadSingle());
            //water color
            WaterColorButton0.BackColor = Color.FromArgb((int)(br.ReadSingle() * 255.0f), (int)(br.ReadSingle() * 255.0f), (int)(br.ReadSingle() * 255.0f));
            //water ripple X
            SafeSetTrackbarValue(TrackBar_WaterRippleX0, TextBox_WaterRippleX0, -1.0f, 1.0f, br.ReadSingle());
            //water ripple y
            SafeSetTrackbarValue(TrackBar_WaterRippleY0, TextBox_WaterRippleY0, -1.0f, 1.0f, br.ReadSingle());
            //scrollAngle1
            SafeSetTrackbarValue(TrackBar_WaterScroll1Angle0, TextBox_WaterScroll1Angle0, 0.0f, 360.0f, br.ReadSingle());
            //scrollAngle2
            SafeSetTrackbarValue(TrackBar_WaterScroll2Angle0, TextBox_WaterScroll2Angle0, 0.0f, 360.0f, br.ReadSingle());
            //scrollAngle3
            SafeSetTrackbarValue(TrackBar_WaterScroll3Angle0, TextBox_WaterScroll3Angle0, 0.0f, 360.0f, br.ReadSingle());
            //scrollrate1
            SafeSetTrackbarValue(TrackBar_WaterScroll1Rate0, TextBox_WaterScroll1Rate0, 0.0f, 5.0f, br.ReadSingle());
            //scrollrate2
            SafeSetTrackbarValue(TrackBar_WaterScroll2Rate0, TextBox_WaterScroll2Rate0, 0.0f, 5.0f, br.ReadSingle());
            //scrollrate3
            SafeSetTrackbarValue(TrackBar_WaterScroll3Rate0, TextBox_WaterScroll3Rate0, 0.0f, 5.0f, br.ReadSingle());
            //scrolldirx
            SafeSetTrackbarValue(TrackBar_WaterScroll1X0, TextBox_WaterScroll1X0, -1.0f, 1.0f, br.ReadSingle());
            //scrolldiry
            SafeSetTrackbarValue(TrackBar_WaterScroll1Y0, TextBox_WaterScroll1Y0, -1.0f, 1.0f, br.ReadSingle());
            //scrolldirx1
            SafeSetTrackbarValue(TrackBar_WaterScroll2X0, TextBox_WaterScroll2X0, -1.0f, 1.0f, br.ReadSingle());
            //scrolldiry1
            SafeSetTrackbarValue(TrackBar_WaterScroll2Y0, TextBox_WaterScroll2Y0, -1.0f, 1.0f, br.ReadSingle());
            //scrolldirx2
            SafeSetTrackbarValue(TrackBar_WaterScroll3X0, TextBox_WaterScroll3X0, -1.0f, 1.0f, br.ReadSingle());
            //scrolldiry2
            SafeSetTrackbarValue(TrackBar_WaterScroll3Y0, TextBox_WaterScroll3Y0, -1.0f, 1.0f, br.ReadSingle());

            // Normal maps
            m_WaterTextureName[0] = br.ReadString();
            // BinaryReader.ReadString reads a 7-bit-encoded length prefix and then the characters,
            // so these names must be written in that same form.
            m_WaterTextureName[1] = br.ReadString();
            m_WaterTextureName[2] = br.ReadString();

            // The flag is cleared without calling UpdateWaterSliders, so this method itself sends
            // nothing to the display.
            m_bDontUpdate = false;

            // After the pick the mouse goes back to the terrain brush mode, as the combo-box
            // handlers also do.
            ChangeToTerrainBrushMouseMode();
        }


        #region Event Callback
        /// <summary>
        /// Owner-draw handler for the first normal-map list. It draws a 64×64 thumbnail inset 2
        /// pixels and the item text in a strip starting at x + 68 (2 + 64 + 2) and 16 pixels above
        /// the item's bottom edge.
        /// </summary>
        private void comboBox2_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            // An index of -1 means there is no item to paint, such as an empty selection; only the
            // background is drawn then.
            if (e.Index < 0)
            {
                return;
            }
            // The item is looked up in waterNormalMap_cb2, not taken from sender, so this handler
            // fits only that combo box.
            TextureListItem item = waterNormalMap_cb2.Items[e.Index] as TextureListItem;
            if (item.Image != null)
            {
                e.Graphics.DrawImage(item.Image, new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 64, 64));
            }
            e.Graphics.DrawString(item.ToString(), Font, SystemBrushes.WindowText, new Rectangle(e.Bounds.Left + 68, e.Bounds.Bottom - 16, e.Bounds.Width - 68, e.Bounds.Height));

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Callback for watpernormalmap dropbox1 change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_WaterNormalMap_cb1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            //store the image selected 
            m_WaterTextureName[0] = (waterNormalMap_cb2.SelectedItem as TextureListItem).GetImageName();
            // The new name in slot 0 reaches the display through UpdateWaterSliders, which
            // rebuilds and sends the full water set rather than only this texture.
            UpdateWaterSliders();
            ChangeToTerrainBrushMouseMode();
        }

        /// <summary>
        /// Same drawing as comboBox2_DrawItem, but items come from comboBox1, the list for slot 1.
        /// </summary>
        private void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0)
            {
                return;
            }
            TextureListItem item = comboBox1.Items[e.Index] as TextureListItem;
            if (item.Image != null)
            {


                e.Graphics.DrawImage(item.Image, new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 64, 64));
            }
            e.Graphics.DrawString(item.ToString(), Font, SystemBrushes.WindowText, new Rectangle(e.Bounds.Left + 68, e.Bounds.Bottom - 16, e.Bounds.Width - 68, e.Bounds.Height));

            e.DrawFocusRectangle();

        }

        /// <summary>
        /// Callback for watpernormalmap dropbox 2 change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_WaterNormalMap_cb2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // comboBox1 feeds texture slot 1; the selected item's image name replaces the stored
            // name before the send.
            m_WaterTextureName[1] = (comboBox1.SelectedItem as TextureListItem).GetImageName();
            UpdateWaterSliders();
            ChangeToTerrainBrushMouseMode();
        }

        /// <summary>
        /// Same drawing again, with items from comboBox2, the list for slot 2.
        /// </summary>
        private void TerrainAndWater_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0)
            {
                return;
            }
            TextureListItem item = comboBox2.Items[e.Index] as TextureListItem;
            if (item.Image != null)
            {
                e.Graphics.DrawImage(item.Image, new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 64, 64));
            }
            e.Graphics.DrawString(item.ToString(), Font, SystemBrushes.WindowText, new Rectangle(e.Bounds.Left + 68, e.Bounds.Bottom - 16, e.Bounds.Width - 68, e.Bounds.Height));

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Callback for watpernormalmap dropbox3 change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_WaterNormalMap_cb3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // comboBox2 feeds texture slot 2, the last of the three normal maps.
            m_WaterTextureName[2] = (comboBox2.SelectedItem as TextureListItem).GetImageName();
            UpdateWaterSliders();
            ChangeToTerrainBrushMouseMode();
        }

        /// <summary>
        /// Set a textbox value
        /// </summary>
        /// <param name="trackBar"></param>
        /// <param name="textBox"></param>
        /// <param name="minval"></param>
        /// <param name="maxval"></param>
        /// <param name="value"></param>
        private void SafeSetTrackbarValue(TrackBar trackBar, TextBox textBox, float minval, float maxval, float value)
        {
            // scale the value accordingly.
            int newValue = ScaledTrackbarValue(trackBar, minval, maxval, value);
            // Clamping keeps the assignment within the trackbar's range, since TrackBar.Value
            // throws ArgumentOutOfRangeException outside Minimum..Maximum. For example, 1.5 in
            // -1..1 on a 0..100 bar scales to 125 and is clamped to 100.
            if (newValue > trackBar.Maximum)
            {
                newValue = trackBar.Maximum;
            }
            else if (newValue < trackBar.Minimum)
            {
                newValue = trackBar.Minimum;
            }
            // Setting Value here is the only change made to the trackbar; its range is left as it
            // is.
            trackBar.Value = newValue;

            // get the real value, because of rounding errors...
            float realNewValue = GetScaledTrackbarValue(trackBar, minval, maxval);

            // The textbox shows the value read back from the trackbar, not the input; e.g. 0.25 in
            // -1..1 on a 0..100 bar lands on step 62 and displays 0.24.
            textBox.Text = realNewValue.ToString();
        }

        /// <summary>
        /// Get the this trackbars value, scaled to be in the range.
        /// </summary>
        /// <param name="trackBar"></param>
        /// <param name="minval"></param>
        /// <param name="maxval"></param>
        /// <returns></returns>
        private float GetScaledTrackbarValue(TrackBar trackBar, float minval, float maxval)
        {
            // The position is divided by the bar's span (Maximum - Minimum) to get a fraction.
            // With Minimum 0 and Maximum 100, step 62 gives 0.62.
            float relValue = ((float)trackBar.Value) / (trackBar.Maximum - trackBar.Minimum);

            // The fraction is stretched onto minval..maxval: 0.62 in -1..1 gives 0.62 × 2 - 1 =
            // 0.24; in 0..360 it gives 223.2.
            relValue = relValue * (maxval - minval) + minval;

            return relValue;
        }
        /// <summary>
        /// What would one value be if scaled?
        /// </summary>
        /// <param name="trackBar"></param>
        /// <param name="prevMin"></param>
        /// <param name="prevMax"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        private int ScaledTrackbarValue(TrackBar trackBar, float prevMin, float prevMax, float val)
        {
            // This is the inverse of GetScaledTrackbarValue: the value's fraction within
            // prevMin..prevMax; e.g. 0.25 in -1..1 gives 1.25 / 2 = 0.625.
            float relVal = (val - prevMin) / (prevMax - prevMin);

            // The fraction becomes a step count over the bar's span: 0.625 × 100 = 62.5.
            relVal *= (trackBar.Maximum - trackBar.Minimum);

            // The int cast truncates toward zero, so 62.5 becomes 62. This loss is why callers
            // read the value back before showing it. Callers do the clamping, not this method.
            return (int)relVal;
        }
        /// <summary>
        /// Set a trackbar value from the text of its textbox
        /// </summary>
        /// <param name="trackBar"></param>
        /// <param name="textBox"></param>
        /// <param name="minval"></param>
        /// <param name="maxval"></param>
        /// <param name="value">the value to show if the text is not a number</param>
        private void SafeSetTrackbarValueFromText(TrackBar trackBar, TextBox textBox, float minval, float maxval, float value)
        {
            // value is the fallback shown when the text can't be parsed; it is not written to the
            // trackbar.
            float actualValue = value;
            try
            {
                // float.Parse uses the current culture, so the decimal separator the user types
                // must match it.
                actualValue = float.Parse(textBox.Text);
            }
            catch (System.FormatException)
            {
                // On a FormatException the textbox is reset to the fallback and the method
                // returns, leaving the trackbar where it was.
                textBox.Text = value.ToString();
                return;
            }
            // scale the value accordingly.
            int newValue = ScaledTrackbarValue(trackBar, minval, maxval, actualValue);
            // From here the steps match SafeSetTrackbarValue: clamp to the bar's range, set the
            // position, then show the value read back.
            if (newValue > trackBar.Maximum)
            {
                newValue = trackBar.Maximum;
            }
            else if (newValue < trackBar.Minimum)
            {
                newValue = trackBar.Minimum;
            }
            trackBar.Value = newValue;

            // get the real value, because of rounding errors...
            float realNewValue = GetScaledTrackbarValue(trackBar, minval, maxval);
            // The text may differ from what was typed: out-of-range input shows the range edge,
            // and other values show the truncated step.
            textBox.Text = realNewValue.ToString();
        }

        /// <summary>
        /// WaterSaveToolStripMenuItem callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaterSaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog asks before overwriting and checks that the folder exists; cancelling
            // writes nothing.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var xdoc = new XmlDocument();

                // WaterData is the document root, and the load handler enters its groups through
                // DocumentElement.
                xdoc.AppendChild(xdoc.CreateElement("WaterData"));
                XmlElement xroot = xdoc.DocumentElement;
                if (xroot == null)
                {
                    xdoc.AppendChild(xdoc.CreateElement("WaterData"));
                    xroot = xdoc.DocumentElement;
                }


                // The element names written here (Effects, Normalmap0..2, and the fields inside
                // them) are the ones the load handler looks up. Layer 1 goes into Normalmap0,
                // layer 2 into Normalmap1, and layer 3 into Normalmap2.
                XmlElement xglobals = xdoc.CreateElement("Effects");
                XmlUtils.WriteColor(xdoc, xglobals, "WaterColor", WaterColorButton0.BackColor);
                XmlUtils.WriteValue(xdoc, xglobals, "WaterRippleX", RippleX);
                XmlUtils.WriteValue(xdoc, xglobals, "WaterRippleY", RippleY);
                XmlUtils.WriteValue(xdoc, xglobals, "Smoothness", Smoothness);
                XmlUtils.WriteValue(xdoc, xglobals, "RefractBias", RefractBias);
                XmlUtils.WriteValue(xdoc, xglobals, "RefractPower", RefractPower);
                XmlElement xnmap0 = xdoc.CreateElement("Normalmap0");
                XmlUtils.WriteValue(xdoc, xnmap0, "ScrollDirX", ScrollDirX1);
                XmlUtils.WriteValue(xdoc, xnmap0, "ScrollDirY", ScrollDirY1);
                XmlUtils.WriteValue(xdoc, xnmap0, "ScrollRate", ScrollRate1);
                XmlUtils.WriteValue(xdoc, xnmap0, "ScrollAngle", ScrollAngle1);
                XmlUtils.WriteValue(xdoc, xnmap0, "Normalmap", m_WaterTextureName[0]);
                XmlElement xnmap1 = xdoc.CreateElement("Normalmap1");
                XmlUtils.WriteValue(xdoc, xnmap1, "ScrollDirX", ScrollDirX2);
                XmlUtils.WriteValue(xdoc, xnmap1, "ScrollDirY", ScrollDirY2);
                XmlUtils.WriteValue(xdoc, xnmap1, "ScrollRate", ScrollRate2);
                XmlUtils.WriteValue(xdoc, xnmap1, "ScrollAngle", ScrollAngle2);
                XmlUtils.WriteValue(xdoc, xnmap1, "Normalmap", m_WaterTextureName[1]);
                XmlElement xnmap2 = xdoc.CreateElement("Normalmap2");
                XmlUtils.WriteValue(xdoc, xnmap2, "ScrollDirX", ScrollDirX3);
                XmlUtils.WriteValue(xdoc, xnmap2, "ScrollDirY", ScrollDirY3);
                XmlUtils.WriteValue(xdoc, xnmap2, "ScrollRate", ScrollRate3);
                XmlUtils.WriteValue(xdoc, xnmap2, "ScrollAngle", ScrollAngle3);
                XmlUtils.WriteValue(xdoc, xnmap2, "Normalmap", m_WaterTextureName[2]);

                // The groups are built detached and attached to the root at the end, in the order
                // Effects, Normalmap0, Normalmap1, Normalmap2.
                xroot.AppendChild(xglobals);
                xroot.AppendChild(xnmap0);
                xroot.AppendChild(xnmap1);
                xroot.AppendChild(xnmap2);

                // The values saved come from the trackbar-backed properties, so they are the
                // rounded values the sliders hold.
                xdoc.Save(dialog.FileName);
            }

        }

        /// <summary>
        /// WaterLoadToolStripMenuItem Callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaterLoadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any file can be chosen through the "All files" filter; it must still parse as XML.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The flag is cleared in the finally block, so a parse or read exception can't
                // leave sends blocked; the exception still leaves this method.
                m_bDontUpdate = true;
                try
                {

                XmlDocument xdoc = new XmlDocument();
                // With no XmlResolver the document loads without fetching external DTDs or
                // entities.
                xdoc.XmlResolver = null;
                xdoc.Load(dialog.FileName);

                var xreader = new OEIXmlReader(xdoc, xdoc.DocumentElement);

                // Each group is optional: a missing group leaves its controls unchanged, while
                // groups that are present are applied.
                if (xreader.EnterGroup("Effects"))
                {
                    SafeSetTrackbarValue(TrackBar_RefractBias0, TextBox_RefractBias0, 0.0f, 1.0f, xreader.ReadFloat("RefractBias"));
                    SafeSetTrackbarValue(TrackBar_RefractPower0, TextBox_RefractPower0, 1.0f, 10.0f, xreader.ReadFloat("RefractPower"));
                    SafeSetTrackbarValue(TrackBar_Smoothness0, TextBox_Smoothness0, 0.0f, 1.0f, xreader.ReadFloat("Smoothness"));
                    // The color is set straight on the button; no clamping is needed here, since
                    // there is no trackbar.
                    WaterColorButton0.BackColor = xreader.ReadColor("WaterColor");
                    SafeSetTrackbarValue(TrackBar_WaterRippleX0, TextBox_WaterRippleX0, -1.0f, 1.0f, xreader.ReadFloat("WaterRippleX"));
                    SafeSetTrackbarValue(TrackBar_WaterRippleY0, TextBox_WaterRippleY0, -1.0f, 1.0f, xreader.ReadFloat("WaterRippleY"));

                    xreader.ExitGroup();
                }
                // Normalmap0 fills layer 1 and texture slot 0, matching the save layout.
                if (xreader.EnterGroup("Normalmap0"))
                {
                    SafeSetTrackbarValue(TrackBar_WaterScroll1Angle0, TextBox_WaterScroll1Angle0, 0.0f, 360.0f, xreader.ReadFloat("ScrollAngle"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll1Rate0, TextBox_WaterScroll1Rate0, 0.0f, 5.0f, xreader.ReadFloat("ScrollRate"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll1X0, TextBox_WaterScroll1X0, -1.0f, 1.0f, xreader.ReadFloat("ScrollDirX"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll1Y0, TextBox_WaterScroll1Y0, -1.0f, 1.0f, xreader.ReadFloat("ScrollDirY"));
                    m_WaterTextureName[0] = xreader.ReadString("Normalmap");

                    xreader.ExitGroup();
                }
                if (xreader.EnterGroup("Normalmap1"))
                {
                    SafeSetTrackbarValue(TrackBar_WaterScroll2Angle0, TextBox_WaterScroll2Angle0, 0.0f, 360.0f, xreader.ReadFloat("ScrollAngle"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll2Rate0, TextBox_WaterScroll2Rate0, 0.0f, 5.0f, xreader.ReadFloat("ScrollRate"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll2X0, TextBox_WaterScroll2X0, -1.0f, 1.0f, xreader.ReadFloat("ScrollDirX"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll2Y0, TextBox_WaterScroll2Y0, -1.0f, 1.0f, xreader.ReadFloat("ScrollDirY"));
                    m_WaterTextureName[1] = xreader.ReadString("Normalmap");

                    xreader.ExitGroup();
                }
                if (xreader.EnterGroup("Normalmap2"))
                {
                    SafeSetTrackbarValue(TrackBar_WaterScroll3Angle0, TextBox_WaterScroll3Angle0, 0.0f, 360.0f, xreader.ReadFloat("ScrollAngle"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll3Rate0, TextBox_WaterScroll3Rate0, 0.0f, 5.0f, xreader.ReadFloat("ScrollRate"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll3X0, TextBox_WaterScroll3X0, -1.0f, 1.0f, xreader.ReadFloat("ScrollDirX"));
                    SafeSetTrackbarValue(TrackBar_WaterScroll3Y0, TextBox_WaterScroll3Y0, -1.0f, 1.0f, xreader.ReadFloat("ScrollDirY"));
                    m_WaterTextureName[2] = xreader.ReadString("Normalmap");

                    xreader.ExitGroup();
                }

                }
                finally
                {
                    m_bDontUpdate = false;
                }

                // The single send comes after the flag is cleared, so the display gets the loaded
                // values once. An exception from the load skips this line.
                UpdateWaterSliders();
            }

        }
        #endregion


        #region Texture Buttons


        /// <summary>
        /// Selected Mouse Mode;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModeOnTextureMouseDown(object sender, MouseEventArgs e)
        {
            // Texture buttons are radio buttons toggled by hand. Checked is captured before
            // ResetAllTextureButtons runs, so the click can tell whether it hit the active button.
            RadioButton button = sender as RadioButton;
            // make sure if we hit the active texture button that we don't accidently miss it!
            bool bChecked = button.Checked;

            //reset all texture buttons
            ResetAllTextureButtons();

            // The button's Tag may hold a Label drawn next to it; any other Tag gives null, and
            // the label steps are skipped.
            Label label = button.Tag as Label;

            // An inactive button becomes checked and highlighted, together with its label.
            if (!bChecked)
            {
                button.Checked = true;
                button.BackColor = SystemColors.Highlight;

                if (label != null)
                {
                    label.BackColor = SystemColors.Highlight;
                }

            }
            else
            {
                // Clicking the active button again is not followed by setting Checked or the
                // highlight here; only its label is painted the fixed light grey 240, 241, 245.
                if (null != label)
                {
                    label.BackColor = Color.FromArgb(240, 241, 245);
                }

            }

        }
        #endregion

        public partial struct EnvironmentBrush
        {
            /// <summary>
            /// 
            /// </summary>
            /// <param name="iInner"></param>
            /// <param name="iOuter"></param>
            /// <param name="iValue"></param>
            /// <param name="iValue2"></param>
            public EnvironmentBrush(int iInner, int iOuter, int iValue, int iValue2)
            {
                // The four fields are assigned straight from the arguments. The parameter order
                // (inner, outer, value, value2) differs from the order the fields are assigned and
                // declared in, which has no effect.
                m_iOuter = iOuter;
                m_iInner = iInner; m_iValue = iValue;
                m_iValue2 = iValue2;
            }

            /// <summary>
            /// Private and only set in the constructor shown here.
            /// </summary>
            private int m_iOuter;
            private int m_iInner;
            private int m_iValue;
            private int m_iValue2;
        };

        public void IncreaseInnerBrushSize()
        {
            // The bound check keeps the increment inside the slider's range, since TrackBar.Value
            // throws outside Minimum..Maximum; at the maximum the call does nothing.
            if (TerrainInnerBrushRadiusSlider.Value < TerrainInnerBrushRadiusSlider.Maximum)
            {
                TerrainInnerBrushRadiusSlider.Value++;
            }
        }

        public void DecreaseInnerBrushSize()
        {
            // At the minimum the call does nothing, for the same reason as the increment.
            if (TerrainInnerBrushRadiusSlider.Value > TerrainInnerBrushRadiusSlider.Minimum)
            {
                TerrainInnerBrushRadiusSlider.Value--;
            }
        }

        /// <summary>
        /// Same one-step change as the inner radius, applied to the outer radius slider.
        /// </summary>
        public void IncreaseOuterBrushSize()
        {
            if (TerrainOuterBrushRadiusSlider.Value < TerrainOuterBrushRadiusSlider.Maximum)
            {
                TerrainOuterBrushRadiusSlider.Value++;
            }
        }

        /// <summary>
        /// Same one-step decrease, applied to the outer radius slider.
        /// </summary>
        public void DecreaseOuterBrushSize()
        {
            if (TerrainOuterBrushRadiusSlider.Value > TerrainOuterBrushRadiusSlider.Minimum)
            {
                TerrainOuterBrushRadiusSlider.Value--;
            }
        }

        public void IncreasePressure(float fValue)
        {
            // Pressure keys act only in StandardTerrain or FloraGrass brush mode, or in Noise
            // modification mode; in any other mode they do nothing.
            if ((TerrainBrushType == BrushType.StandardTerrain) || (TerrainBrushType == BrushType.FloraGrass))
            {
                // The brush-type test comes first, so a StandardTerrain or FloraGrass brush
                // changes the first value even in Noise mode. The new value is passed times 10000;
                // e.g. TerrainValue 0.5 plus 0.1 gives 6000.
                OnValueTextboxLostFocus(TerrainValueSlider, TerrainValueTextbox, TerrainValue, (TerrainValue + fValue) * 10000f);
            }
            else if (TerrainMode == OEIShared.NetDisplay.TerrainModificationType.Noise)
            {
                // In Noise mode with another brush type, the second value slider is stepped
                // instead, with the same 10000 factor.
                OnValueTextboxLostFocus(TerrainValue2Slider, TerrainValue2Textbox, TerrainValue2, (TerrainValue2 + fValue) * 10000f);
            }
        }

        public void DecreasePressure(float fValue)
        {
            // Same mode selection as IncreasePressure, with fValue subtracted; e.g. 0.5 - 0.25
            // gives 2500.
            if ((TerrainBrushType == BrushType.StandardTerrain) || (TerrainBrushType == BrushType.FloraGrass))
            {
                OnValueTextboxLostFocus(TerrainValueSlider, TerrainValueTextbox, TerrainValue, (TerrainValue - fValue) * 10000f);
            }
            else if (TerrainMode == OEIShared.NetDisplay.TerrainModificationType.Noise)
            {
                OnValueTextboxLostFocus(TerrainValue2Slider, TerrainValue2Textbox, TerrainValue2, (TerrainValue2 - fValue) * 10000f);
            }
        }

        /// <summary>
        /// This method process the hotkey to deal with the terrain
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key code comes from the message's WParam, while the Shift state comes from
            // keyData's modifier bits.
            Keys keyCode = (Keys)(int)msg.WParam;
            bool bShift = ((keyData & Keys.Shift) != 0);
            // The result of ProcessTerrainKeys is ignored, and the base class is always called, so
            // a handled terrain key still goes on to normal processing.
            ProcessTerrainKeys(keyCode, bShift);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This method process the hotkey from the terrain
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="bShift"></param>
        /// <returns></returns>
        public bool ProcessTerrainKeys(Keys keyCode, bool bShift)
        {
            // Minus shrinks the inner radius by one step; with Shift it shrinks the outer radius.
            if (keyCode == Keys.OemMinus)
            {
                //This is the same as pressing the box at the top of the terrain editor
                if (bShift)
                {
                    DecreaseOuterBrushSize();
                }
                else
                {
                    DecreaseInnerBrushSize();
                }
                return true;
            }

            // Plus (the = key) grows the inner radius; with Shift it grows the outer radius.
            if (keyCode == Keys.Oemplus)
            {
                //This is the same as pressing the box at the top of the terrain editor
                if (bShift)
                {
                    IncreaseOuterBrushSize();
                }
                else
                {
                    IncreaseInnerBrushSize();
                }
                return true;
            }

            // The [ key lowers pressure by 0.1, or by 0.25 with Shift.
            if (keyCode == Keys.OemOpenBrackets)
            {
                //This is the same as pressing the box at the top of the terrain editor
                if (bShift)
                {
                    DecreasePressure(0.25f);
                }
                else
                {
                    DecreasePressure(0.1f);
                }
                return true;
            }

            // The ] key raises pressure by 0.1, or by 0.25 with Shift.
            if (keyCode == Keys.OemCloseBrackets)
            {
                //This is the same as pressing the box at the top of the terrain editor
                if (bShift)
                {
                    IncreasePressure(0.25f);
                }
                else
                {
                    IncreasePressure(0.1f);
                }
                return true;
            }
            // Returns false for any key outside these four, and true for the four it maps, even
            // when the mode check leaves a pressure call with nothing to do.
            return false;
        }
    }
}
