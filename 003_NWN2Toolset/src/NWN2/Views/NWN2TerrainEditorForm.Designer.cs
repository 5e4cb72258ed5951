using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XPExplorerBar;

namespace NWN2Toolset.NWN2.Views
{
	public partial class NWN2TerrainEditorForm : UserControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2TerrainEditorForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.taskPane1 = new XPExplorerBar.TaskPane();
			this.expando2 = new XPExplorerBar.Expando();
			this.TerrainElevationMode = new System.Windows.Forms.RadioButton();
			this.TextureModeButton = new System.Windows.Forms.RadioButton();
			this.GrassMode = new System.Windows.Forms.RadioButton();
			this.WaterMode = new System.Windows.Forms.RadioButton();
			this.TerrainInnerControlsPanel = new XPExplorerBar.Expando();
			this.grpTexturesBasic = new System.Windows.Forms.GroupBox();
			this.label16 = new System.Windows.Forms.Label();
			this.TerrainValueTextbox = new System.Windows.Forms.TextBox();
			this.TerrainValueSlider = new System.Windows.Forms.TrackBar();
			this.label15 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnTex00 = new System.Windows.Forms.Button();
			this.btnTex01 = new System.Windows.Forms.Button();
			this.btnTex02 = new System.Windows.Forms.Button();
			this.btnTex03 = new System.Windows.Forms.Button();
			this.TerrainValue2Textbox = new System.Windows.Forms.TextBox();
			this.TerrainValue2Slider = new System.Windows.Forms.TrackBar();
			this.TerrainValue2Title = new System.Windows.Forms.Label();
			this.TerrainInnerBrushRadius = new System.Windows.Forms.TextBox();
			this.TerrainOuterBrushRadius = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.TerrainInnerBrushRadiusSlider = new System.Windows.Forms.TrackBar();
			this.TerrainOuterBrushRadiusSlider = new System.Windows.Forms.TrackBar();
			this.UnifiedBrushControlsPanel = new XPExplorerBar.Expando();
			this.grpColorAdjust = new System.Windows.Forms.GroupBox();
			this.GrassSizeText = new System.Windows.Forms.TextBox();
			this.GrassVariationText = new System.Windows.Forms.TextBox();
			this.GrassSizeSlider = new System.Windows.Forms.TrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.GrassVariationSlider = new System.Windows.Forms.TrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.TerrainInnerControlsPanel2 = new XPExplorerBar.Expando();
			this.grpGeneratePreset = new System.Windows.Forms.GroupBox();
			this.TerrainParameterChangeButton = new System.Windows.Forms.RadioButton();
			this.btnGenerateTextureSetB = new System.Windows.Forms.RadioButton();
			this.btnGenerateRoad = new System.Windows.Forms.RadioButton();
			this.TerrainElevationModeSmooth = new System.Windows.Forms.RadioButton();
			this.btnGenerateWater = new System.Windows.Forms.RadioButton();
			this.btnGeneratePath = new System.Windows.Forms.RadioButton();
			this.btnGenerateCarpet = new System.Windows.Forms.RadioButton();
			this.btnGenerateLava = new System.Windows.Forms.RadioButton();
			this.grpGenerateFX = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.btnGenerateFoliage = new System.Windows.Forms.Button();
			this.btnGenerateBlood = new System.Windows.Forms.Button();
			this.TileFlatten = new System.Windows.Forms.Button();
			this.TextureInnerControlsPanel = new XPExplorerBar.Expando();
			this.TerrainBrushTextureChange = new System.Windows.Forms.RadioButton();
			this.lstOverlays = new System.Windows.Forms.ListBox();
			this.btnAutoErode = new System.Windows.Forms.Button();
			this.btnClearOverlay = new System.Windows.Forms.Button();
			this.TextureInnerControlsPanel2 = new XPExplorerBar.Expando();
			this.grpTextureSet = new System.Windows.Forms.GroupBox();
			this.TParameterButton1 = new System.Windows.Forms.Label();
			this.TParameterButton2 = new System.Windows.Forms.Label();
			this.TParameterButton3 = new System.Windows.Forms.Label();
			this.TParameterButton4 = new System.Windows.Forms.Label();
			this.TParameterButton5 = new System.Windows.Forms.Label();
			this.TParameterButton6 = new System.Windows.Forms.Label();
			this.btnSelectedTile = new System.Windows.Forms.Label();
			this.TParameter6 = new System.Windows.Forms.RadioButton();
			this.TParameter5 = new System.Windows.Forms.RadioButton();
			this.TParameter4 = new System.Windows.Forms.RadioButton();
			this.TParameter3 = new System.Windows.Forms.RadioButton();
			this.TParameter2 = new System.Windows.Forms.RadioButton();
			this.TParameter1 = new System.Windows.Forms.RadioButton();
			this.GrassInnerControlsPanel = new XPExplorerBar.Expando();
			this.rbTextureStoreTexture = new System.Windows.Forms.RadioButton();
			this.GrassParameterChangeButton = new System.Windows.Forms.RadioButton();
			this.TextureListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textTerrainTile = new System.Windows.Forms.Label();
			this.WaterControlsPanel = new XPExplorerBar.Expando();
			this.grpNoCreep = new System.Windows.Forms.GroupBox();
			this.WaterParameterChangeButton = new System.Windows.Forms.RadioButton();
			this.rbNoCreepView = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnExpandIntegrity = new System.Windows.Forms.Button();
			this.btnSoftEdge = new System.Windows.Forms.Button();
			this.btnFixSeams = new System.Windows.Forms.Button();
			this.WaterColorButton0 = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.TrackBar_WaterRippleX0 = new System.Windows.Forms.TrackBar();
			this.TextBox_WaterRippleX0 = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.TrackBar_WaterRippleY0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_Smoothness0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_RefractBias0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_RefractPower0 = new System.Windows.Forms.TrackBar();
			this.TextBox_WaterRippleY0 = new System.Windows.Forms.TextBox();
			this.TextBox_Smoothness0 = new System.Windows.Forms.TextBox();
			this.TextBox_RefractBias0 = new System.Windows.Forms.TextBox();
			this.TextBox_RefractPower0 = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.expando6 = new XPExplorerBar.Expando();
			this.TrackBar_WaterScroll1X0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll1Y0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll1Rate0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll1Angle0 = new System.Windows.Forms.TrackBar();
			this.TextBox_WaterScroll1X0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll1Y0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll1Rate0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll1Angle0 = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.waterNormalMap_cb2 = new System.Windows.Forms.ListBox();
			this.expando5 = new XPExplorerBar.Expando();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.TextBox_WaterScroll2X0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll2Y0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll2Rate0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll2Angle0 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ListBox();
			this.TrackBar_WaterScroll2X0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll2Y0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll2Rate0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll2Angle0 = new System.Windows.Forms.TrackBar();
			this.expando11 = new XPExplorerBar.Expando();
			this.TrackBar_WaterScroll3X0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll3Y0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll3Rate0 = new System.Windows.Forms.TrackBar();
			this.TrackBar_WaterScroll3Angle0 = new System.Windows.Forms.TrackBar();
			this.label33 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.TextBox_WaterScroll3X0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll3Y0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll3Rate0 = new System.Windows.Forms.TextBox();
			this.TextBox_WaterScroll3Angle0 = new System.Windows.Forms.TextBox();
			this.comboBox2 = new System.Windows.Forms.ListBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.TerrainValueSlider2 = new System.Windows.Forms.TrackBar();
			this.TileUnFlatten = new System.Windows.Forms.Button();
			this.TerrainModeAddRemoveCombo = new System.Windows.Forms.ComboBox();
			this.TerrainModeAddRemove = new System.Windows.Forms.Button();
			this.rbUVAnimate1 = new System.Windows.Forms.RadioButton();
			this.rbUVAnimate2 = new System.Windows.Forms.RadioButton();
			this.rbUVAnimate3 = new System.Windows.Forms.RadioButton();
			this.UnifiedBrushControlsPanel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.taskPane1.BeginInit();
			this.taskPane1.SuspendLayout();
			this.expando2.BeginInit();
			this.expando2.SuspendLayout();
			this.TerrainInnerControlsPanel.BeginInit();
			this.TerrainInnerControlsPanel.SuspendLayout();
			this.grpTexturesBasic.SuspendLayout();
			this.TerrainValueSlider.BeginInit();
			this.TerrainValue2Slider.BeginInit();
			this.TerrainInnerBrushRadiusSlider.BeginInit();
			this.TerrainOuterBrushRadiusSlider.BeginInit();
			this.UnifiedBrushControlsPanel.BeginInit();
			this.UnifiedBrushControlsPanel.SuspendLayout();
			this.grpColorAdjust.SuspendLayout();
			this.GrassSizeSlider.BeginInit();
			this.GrassVariationSlider.BeginInit();
			this.TerrainInnerControlsPanel2.BeginInit();
			this.TerrainInnerControlsPanel2.SuspendLayout();
			this.grpGeneratePreset.SuspendLayout();
			this.grpGenerateFX.SuspendLayout();
			this.TextureInnerControlsPanel.BeginInit();
			this.TextureInnerControlsPanel.SuspendLayout();
			this.TextureInnerControlsPanel2.BeginInit();
			this.TextureInnerControlsPanel2.SuspendLayout();
			this.grpTextureSet.SuspendLayout();
			this.GrassInnerControlsPanel.BeginInit();
			this.GrassInnerControlsPanel.SuspendLayout();
			this.WaterControlsPanel.BeginInit();
			this.WaterControlsPanel.SuspendLayout();
			this.grpNoCreep.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.TrackBar_WaterRippleX0.BeginInit();
			this.TrackBar_WaterRippleY0.BeginInit();
			this.TrackBar_Smoothness0.BeginInit();
			this.TrackBar_RefractBias0.BeginInit();
			this.TrackBar_RefractPower0.BeginInit();
			this.expando6.BeginInit();
			this.expando6.SuspendLayout();
			this.TrackBar_WaterScroll1X0.BeginInit();
			this.TrackBar_WaterScroll1Y0.BeginInit();
			this.TrackBar_WaterScroll1Rate0.BeginInit();
			this.TrackBar_WaterScroll1Angle0.BeginInit();
			this.expando5.BeginInit();
			this.expando5.SuspendLayout();
			this.TrackBar_WaterScroll2X0.BeginInit();
			this.TrackBar_WaterScroll2Y0.BeginInit();
			this.TrackBar_WaterScroll2Rate0.BeginInit();
			this.TrackBar_WaterScroll2Angle0.BeginInit();
			this.expando11.BeginInit();
			this.expando11.SuspendLayout();
			this.TrackBar_WaterScroll3X0.BeginInit();
			this.TrackBar_WaterScroll3Y0.BeginInit();
			this.TrackBar_WaterScroll3Rate0.BeginInit();
			this.TrackBar_WaterScroll3Angle0.BeginInit();
			base.SuspendLayout();
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.taskPane1);
			this.panel1.Name = "panel1";
			resources.ApplyResources(this.taskPane1, "taskPane1");
			this.taskPane1.CustomSettings.GradientEndColor = SystemColors.Control;
			this.taskPane1.CustomSettings.GradientStartColor = SystemColors.Control;
			this.taskPane1.Expandos.AddRange(new XPExplorerBar.Expando[]
			{
				this.expando2,
				this.TerrainInnerControlsPanel,
				this.UnifiedBrushControlsPanel,
				this.TerrainInnerControlsPanel2,
				this.TextureInnerControlsPanel,
				this.TextureInnerControlsPanel2,
				this.GrassInnerControlsPanel,
				this.WaterControlsPanel,
				this.expando6,
				this.expando5,
				this.expando11
			});
			this.taskPane1.Name = "taskPane1";
			resources.ApplyResources(this.expando2, "expando2");
			this.expando2.CanCollapse = false;
			this.expando2.Items.AddRange(new Control[]
			{
				this.TerrainElevationMode,
				this.TextureModeButton,
				this.GrassMode,
				this.WaterMode
			});
			this.expando2.Name = "expando2";
			this.expando2.SpecialGroup = true;
			resources.ApplyResources(this.TerrainElevationMode, "rbTextureSetA");
			this.TerrainElevationMode.BackColor = Color.Tomato;
			this.TerrainElevationMode.Name = "rbTextureSetA";
			this.TerrainElevationMode.UseVisualStyleBackColor = false;
			this.TerrainElevationMode.CheckedChanged += new EventHandler(this.OnTerrainElevationModeClicked);
			resources.ApplyResources(this.TextureModeButton, "rbTextureSetB");
			this.TextureModeButton.BackColor = Color.Plum;
			this.TextureModeButton.Name = "rbTextureSetB";
			this.TextureModeButton.UseVisualStyleBackColor = false;
			this.TextureModeButton.CheckedChanged += new EventHandler(this.OnTextureModeClicked);
			resources.ApplyResources(this.GrassMode, "rbTextureSetC");
			this.GrassMode.BackColor = Color.FromArgb(0, 192, 0);
			this.GrassMode.Name = "rbTextureSetC";
			this.GrassMode.UseVisualStyleBackColor = false;
			this.GrassMode.CheckedChanged += new EventHandler(this.OnGrassModeClicked);
			resources.ApplyResources(this.WaterMode, "rbTextureSetD");
			this.WaterMode.BackColor = Color.RoyalBlue;
			this.WaterMode.Name = "rbTextureSetD";
			this.WaterMode.TabStop = true;
			this.WaterMode.UseVisualStyleBackColor = false;
			this.WaterMode.CheckedChanged += new EventHandler(this.WaterMode_Click);
			this.WaterMode.CheckedChanged += new EventHandler(this.WaterMode_CheckedChanged);
			resources.ApplyResources(this.TerrainInnerControlsPanel, "expando1");
			this.TerrainInnerControlsPanel.ExpandedHeight = 250;
			this.TerrainInnerControlsPanel.Items.AddRange(new Control[]
			{
				this.grpTexturesBasic
			});
			this.TerrainInnerControlsPanel.Name = "expando1";
			resources.ApplyResources(this.grpTexturesBasic, "grpTexturesBasic");
			this.grpTexturesBasic.Controls.Add(this.label16);
			this.grpTexturesBasic.Controls.Add(this.TerrainValueTextbox);
			this.grpTexturesBasic.Controls.Add(this.TerrainValueSlider);
			this.grpTexturesBasic.Controls.Add(this.label15);
			this.grpTexturesBasic.Controls.Add(this.label7);
			this.grpTexturesBasic.Controls.Add(this.btnTex00);
			this.grpTexturesBasic.Controls.Add(this.btnTex01);
			this.grpTexturesBasic.Controls.Add(this.btnTex02);
			this.grpTexturesBasic.Controls.Add(this.btnTex03);
			this.grpTexturesBasic.Controls.Add(this.TerrainValue2Textbox);
			this.grpTexturesBasic.Controls.Add(this.TerrainValue2Slider);
			this.grpTexturesBasic.Controls.Add(this.TerrainValue2Title);
			this.grpTexturesBasic.Controls.Add(this.TerrainInnerBrushRadius);
			this.grpTexturesBasic.Controls.Add(this.TerrainOuterBrushRadius);
			this.grpTexturesBasic.Controls.Add(this.label2);
			this.grpTexturesBasic.Controls.Add(this.label6);
			this.grpTexturesBasic.Controls.Add(this.TerrainInnerBrushRadiusSlider);
			this.grpTexturesBasic.Controls.Add(this.TerrainOuterBrushRadiusSlider);
			this.grpTexturesBasic.Controls.Add(this.TerrainValueSlider2);
			this.grpTexturesBasic.Name = "grpTexturesBasic";
			this.grpTexturesBasic.TabStop = false;
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			resources.ApplyResources(this.TerrainValueTextbox, "numDiffuse");
			this.TerrainValueTextbox.Name = "numDiffuse";
			this.TerrainValueTextbox.KeyDown += new KeyEventHandler(this.OnTerrainValueTextBox);
			this.TerrainValueTextbox.Leave += new EventHandler(this.OnTerrainValueTextboxLostFocus);
			this.TerrainValueTextbox.Enter += new EventHandler(this.OnValueTextboxChange);
			resources.ApplyResources(this.TerrainValueSlider, "tbDiffuse");
			this.TerrainValueSlider.LargeChange = 100;
			this.TerrainValueSlider.Maximum = 10000;
			this.TerrainValueSlider.Name = "tbDiffuse";
			this.TerrainValueSlider.SmallChange = 100;
			this.TerrainValueSlider.TickStyle = TickStyle.None;
			this.TerrainValueSlider.Value = 5000;
			this.TerrainValueSlider.ValueChanged += new EventHandler(this.OnValueTrackerChange);
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			resources.ApplyResources(this.btnTex00, "btnTex00");
			this.btnTex00.Name = "btnTex00";
			this.toolTip.SetToolTip(this.btnTex00, resources.GetString("btnTex00.ToolTip"));
			this.btnTex00.Click += new EventHandler(this.BrushSizePreset1_Click);
			resources.ApplyResources(this.btnTex01, "btnTex01");
			this.btnTex01.Name = "btnTex01";
			this.toolTip.SetToolTip(this.btnTex01, resources.GetString("btnTex01.ToolTip"));
			this.btnTex01.Click += new EventHandler(this.BrushSizePreset2_Click);
			resources.ApplyResources(this.btnTex02, "btnTex02");
			this.btnTex02.Name = "btnTex02";
			this.toolTip.SetToolTip(this.btnTex02, resources.GetString("btnTex02.ToolTip"));
			this.btnTex02.Click += new EventHandler(this.BrushSizePreset3_Click);
			resources.ApplyResources(this.btnTex03, "btnTex03");
			this.btnTex03.Name = "btnTex03";
			this.toolTip.SetToolTip(this.btnTex03, resources.GetString("btnTex03.ToolTip"));
			this.btnTex03.Click += new EventHandler(this.BrushSizePreset4_Click);
			resources.ApplyResources(this.TerrainValue2Textbox, "numNormalMap");
			this.TerrainValue2Textbox.Name = "numNormalMap";
			this.TerrainValue2Textbox.KeyDown += new KeyEventHandler(this.OnValueTextboxKeyDown);
			this.TerrainValue2Textbox.Leave += new EventHandler(this.OnValueTextboxLostFocus);
			this.TerrainValue2Textbox.Enter += new EventHandler(this.OnValue2TextboxChange);
			resources.ApplyResources(this.TerrainValue2Slider, "tbNormalMap");
			this.TerrainValue2Slider.LargeChange = 100;
			this.TerrainValue2Slider.Maximum = 10000;
			this.TerrainValue2Slider.Name = "tbNormalMap";
			this.TerrainValue2Slider.SmallChange = 100;
			this.TerrainValue2Slider.TickStyle = TickStyle.None;
			this.TerrainValue2Slider.Value = 5000;
			this.TerrainValue2Slider.Scroll += new EventHandler(this.Value2TrackerScrollEndedHandler);
			this.TerrainValue2Slider.ValueChanged += new EventHandler(this.OnValueTracker2Change);
			resources.ApplyResources(this.TerrainValue2Title, "label14");
			this.TerrainValue2Title.Name = "label14";
			resources.ApplyResources(this.TerrainInnerBrushRadius, "numBright");
			this.TerrainInnerBrushRadius.Name = "numBright";
			this.TerrainInnerBrushRadius.KeyDown += new KeyEventHandler(this.OnInnerBrushTextBox);
			this.TerrainInnerBrushRadius.Leave += new EventHandler(this.OnInnerRadiusTextboxChange);
			resources.ApplyResources(this.TerrainOuterBrushRadius, "numSaturation");
			this.TerrainOuterBrushRadius.Name = "numSaturation";
			this.TerrainOuterBrushRadius.KeyDown += new KeyEventHandler(this.OnOuterBrushTextBox);
			this.TerrainOuterBrushRadius.Leave += new EventHandler(this.OnOuterRadiusTextboxChange);
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			resources.ApplyResources(this.TerrainInnerBrushRadiusSlider, "tbBright");
			this.TerrainInnerBrushRadiusSlider.LargeChange = 2;
			this.TerrainInnerBrushRadiusSlider.Maximum = 40;
			this.TerrainInnerBrushRadiusSlider.Name = "tbBright";
			this.TerrainInnerBrushRadiusSlider.TickFrequency = 15;
			this.TerrainInnerBrushRadiusSlider.TickStyle = TickStyle.None;
			this.TerrainInnerBrushRadiusSlider.Value = 6;
			this.TerrainInnerBrushRadiusSlider.ValueChanged += new EventHandler(this.OnInnerRadiusChanged);
			resources.ApplyResources(this.TerrainOuterBrushRadiusSlider, "tbSaturation");
			this.TerrainOuterBrushRadiusSlider.LargeChange = 2;
			this.TerrainOuterBrushRadiusSlider.Maximum = 40;
			this.TerrainOuterBrushRadiusSlider.Name = "tbSaturation";
			this.TerrainOuterBrushRadiusSlider.TickFrequency = 15;
			this.TerrainOuterBrushRadiusSlider.TickStyle = TickStyle.None;
			this.TerrainOuterBrushRadiusSlider.Value = 6;
			this.TerrainOuterBrushRadiusSlider.ValueChanged += new EventHandler(this.OnOuterRadiusChanged);
			resources.ApplyResources(this.TerrainValueSlider2, "TerrainValueSlider2");
			this.TerrainValueSlider2.Name = "TerrainValueSlider2";
			resources.ApplyResources(this.UnifiedBrushControlsPanel, "expando3");
			this.UnifiedBrushControlsPanel.ExpandedHeight = 160;
			this.UnifiedBrushControlsPanel.Items.AddRange(new Control[]
			{
				this.grpColorAdjust,
				this.UnifiedBrushControlsPanel2
			});
			this.UnifiedBrushControlsPanel.Name = "expando3";
			resources.ApplyResources(this.grpColorAdjust, "grpColorAdjust");
			this.grpColorAdjust.Controls.Add(this.GrassSizeText);
			this.grpColorAdjust.Controls.Add(this.GrassVariationText);
			this.grpColorAdjust.Controls.Add(this.GrassSizeSlider);
			this.grpColorAdjust.Controls.Add(this.label4);
			this.grpColorAdjust.Controls.Add(this.GrassVariationSlider);
			this.grpColorAdjust.Controls.Add(this.label3);
			this.grpColorAdjust.Name = "grpColorAdjust";
			this.grpColorAdjust.TabStop = false;
			resources.ApplyResources(this.UnifiedBrushControlsPanel2, "UnifiedBrushControlsPanel2");
			this.UnifiedBrushControlsPanel2.Name = "UnifiedBrushControlsPanel2";
			resources.ApplyResources(this.GrassSizeText, "numContrast");
			this.GrassSizeText.Name = "numContrast";
			this.GrassSizeText.KeyDown += new KeyEventHandler(this.OnGrassSizeTBoxKeyDown);
			this.GrassSizeText.Leave += new EventHandler(this.OnSizeTextBoxFocusLost);
			resources.ApplyResources(this.GrassVariationText, "numLightness");
			this.GrassVariationText.Name = "numLightness";
			this.GrassVariationText.KeyDown += new KeyEventHandler(this.OnGrassVarTBoxKeyDown);
			this.GrassVariationText.Leave += new EventHandler(this.OnVariationTextBoxLostFocus);
			resources.ApplyResources(this.GrassSizeSlider, "tbContrast");
			this.GrassSizeSlider.Maximum = 100;
			this.GrassSizeSlider.Name = "tbContrast";
			this.GrassSizeSlider.TickStyle = TickStyle.None;
			this.GrassSizeSlider.ValueChanged += new EventHandler(this.OnGrassSizeChanged);
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			resources.ApplyResources(this.GrassVariationSlider, "tbLightness");
			this.GrassVariationSlider.Maximum = 100;
			this.GrassVariationSlider.Name = "tbLightness";
			this.GrassVariationSlider.TickStyle = TickStyle.None;
			this.GrassVariationSlider.Value = 50;
			this.GrassVariationSlider.ValueChanged += new EventHandler(this.OnGrassVariationChanged);
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			resources.ApplyResources(this.TerrainInnerControlsPanel2, "expando4");
			this.TerrainInnerControlsPanel2.ExpandedHeight = 350;
			this.TerrainInnerControlsPanel2.Items.AddRange(new Control[]
			{
				this.grpGeneratePreset,
				this.grpGenerateFX
			});
			this.TerrainInnerControlsPanel2.Name = "expando4";
			resources.ApplyResources(this.grpGeneratePreset, "grpGeneratePreset");
			this.grpGeneratePreset.Controls.Add(this.TerrainParameterChangeButton);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateTextureSetB);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateRoad);
			this.grpGeneratePreset.Controls.Add(this.TerrainElevationModeSmooth);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateWater);
			this.grpGeneratePreset.Controls.Add(this.btnGeneratePath);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateCarpet);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateLava);
			this.grpGeneratePreset.Name = "grpGeneratePreset";
			this.grpGeneratePreset.TabStop = false;
			resources.ApplyResources(this.TerrainParameterChangeButton, "btnGenerateTextureSetA");
			this.TerrainParameterChangeButton.Checked = true;
			this.TerrainParameterChangeButton.FlatAppearance.CheckedBackColor = Color.Silver;
			this.TerrainParameterChangeButton.Name = "btnGenerateTextureSetA";
			this.TerrainParameterChangeButton.TabStop = true;
			this.toolTip.SetToolTip(this.TerrainParameterChangeButton, resources.GetString("btnGenerateTextureSetA.ToolTip"));
			this.TerrainParameterChangeButton.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.btnGenerateTextureSetB, "btnGenerateTextureSetB");
			this.btnGenerateTextureSetB.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateTextureSetB.Name = "btnGenerateTextureSetB";
			this.toolTip.SetToolTip(this.btnGenerateTextureSetB, resources.GetString("btnGenerateTextureSetB.ToolTip"));
			this.btnGenerateTextureSetB.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.btnGenerateRoad, "btnGenerateRoad");
			this.btnGenerateRoad.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateRoad.Name = "btnGenerateRoad";
			this.toolTip.SetToolTip(this.btnGenerateRoad, resources.GetString("btnGenerateRoad.ToolTip"));
			this.btnGenerateRoad.CheckedChanged += new EventHandler(this.terrainRaiseLower_CheckChanged);
			resources.ApplyResources(this.TerrainElevationModeSmooth, "btnGenerateRoadBase");
			this.TerrainElevationModeSmooth.FlatAppearance.CheckedBackColor = Color.Silver;
			this.TerrainElevationModeSmooth.Name = "btnGenerateRoadBase";
			this.toolTip.SetToolTip(this.TerrainElevationModeSmooth, resources.GetString("btnGenerateRoadBase.ToolTip"));
			this.TerrainElevationModeSmooth.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.btnGenerateWater, "btnGenerateWater");
			this.btnGenerateWater.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateWater.Name = "btnGenerateWater";
			this.toolTip.SetToolTip(this.btnGenerateWater, resources.GetString("btnGenerateWater.ToolTip"));
			this.btnGenerateWater.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.btnGeneratePath, "btnGeneratePath");
			this.btnGeneratePath.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGeneratePath.Name = "btnGeneratePath";
			this.toolTip.SetToolTip(this.btnGeneratePath, resources.GetString("btnGeneratePath.ToolTip"));
			this.btnGeneratePath.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.btnGenerateCarpet, "btnGenerateCarpet");
			this.btnGenerateCarpet.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateCarpet.Name = "btnGenerateCarpet";
			this.toolTip.SetToolTip(this.btnGenerateCarpet, resources.GetString("btnGenerateCarpet.ToolTip"));
			this.btnGenerateCarpet.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.btnGenerateLava, "btnGenerateLava");
			this.btnGenerateLava.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateLava.Name = "btnGenerateLava";
			this.toolTip.SetToolTip(this.btnGenerateLava, resources.GetString("btnGenerateLava.ToolTip"));
			this.btnGenerateLava.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
			resources.ApplyResources(this.grpGenerateFX, "grpGenerateFX");
			this.grpGenerateFX.Controls.Add(this.label11);
			this.grpGenerateFX.Controls.Add(this.btnGenerateFoliage);
			this.grpGenerateFX.Controls.Add(this.btnGenerateBlood);
			this.grpGenerateFX.Controls.Add(this.TileFlatten);
			this.grpGenerateFX.Controls.Add(this.TileUnFlatten);
			this.grpGenerateFX.Name = "grpGenerateFX";
			this.grpGenerateFX.TabStop = false;
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			resources.ApplyResources(this.btnGenerateFoliage, "btnGenerateFoliage");
			this.btnGenerateFoliage.Name = "btnGenerateFoliage";
			this.toolTip.SetToolTip(this.btnGenerateFoliage, resources.GetString("btnGenerateFoliage.ToolTip"));
			this.btnGenerateFoliage.Click += new EventHandler(this.btnEyeDropHeight_Click);
			resources.ApplyResources(this.btnGenerateBlood, "btnGenerateBlood");
			this.btnGenerateBlood.BackColor = Color.Black;
			this.btnGenerateBlood.Name = "btnGenerateBlood";
			this.btnGenerateBlood.UseVisualStyleBackColor = false;
			this.btnGenerateBlood.Click += new EventHandler(this.CursorColorSelector_Click);
			resources.ApplyResources(this.TileFlatten, "btnGenerateFurnitureFootprint");
			this.TileFlatten.Name = "btnGenerateFurnitureFootprint";
			this.toolTip.SetToolTip(this.TileFlatten, resources.GetString("btnGenerateFurnitureFootprint.ToolTip"));
			this.TileFlatten.Click += new EventHandler(this.OnButtonClickFlattenTile);
			resources.ApplyResources(this.TileUnFlatten, "TileUnFlatten");
			this.TileUnFlatten.Name = "TileUnFlatten";
			resources.ApplyResources(this.TextureInnerControlsPanel, "expando7");
			this.TextureInnerControlsPanel.ExpandedHeight = 330;
			this.TextureInnerControlsPanel.Items.AddRange(new Control[]
			{
				this.TerrainBrushTextureChange,
				this.lstOverlays,
				this.btnAutoErode,
				this.btnClearOverlay,
				this.TerrainModeAddRemoveCombo,
				this.TerrainModeAddRemove
			});
			this.TextureInnerControlsPanel.Name = "expando7";
			resources.ApplyResources(this.TerrainBrushTextureChange, "rbAutoOverlayErode");
			this.TerrainBrushTextureChange.Checked = true;
			this.TerrainBrushTextureChange.Name = "rbAutoOverlayErode";
			this.TerrainBrushTextureChange.TabStop = true;
			this.toolTip.SetToolTip(this.TerrainBrushTextureChange, resources.GetString("rbAutoOverlayErode.ToolTip"));
			this.TerrainBrushTextureChange.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			resources.ApplyResources(this.lstOverlays, "lstOverlays");
			this.lstOverlays.DrawMode = DrawMode.OwnerDrawFixed;
			this.lstOverlays.Name = "lstOverlays";
			this.lstOverlays.Sorted = true;
			this.lstOverlays.DrawItem += new DrawItemEventHandler(this.myRadioButtonControl_DrawItem);
			this.lstOverlays.SelectedIndexChanged += new EventHandler(this.listBoxTextures_SelectedIndexChanged);
			resources.ApplyResources(this.btnAutoErode, "btnAutoErode");
			this.btnAutoErode.Name = "btnAutoErode";
			this.btnAutoErode.Click += new EventHandler(this.btnTextureBrush_Click);
			resources.ApplyResources(this.btnClearOverlay, "btnClearOverlay");
			this.btnClearOverlay.Name = "btnClearOverlay";
			this.btnClearOverlay.Click += new EventHandler(this.btnTextureCorrection_Click);
			resources.ApplyResources(this.TerrainModeAddRemoveCombo, "TerrainModeAddRemoveCombo");
			this.TerrainModeAddRemoveCombo.Name = "TerrainModeAddRemoveCombo";
			resources.ApplyResources(this.TerrainModeAddRemove, "TerrainModeAddRemove");
			this.TerrainModeAddRemove.Name = "TerrainModeAddRemove";
			this.TerrainModeAddRemove.Click += new EventHandler(this.TerrainModeAddRemove_Click);
			resources.ApplyResources(this.TextureInnerControlsPanel2, "expando8");
			this.TextureInnerControlsPanel2.ExpandedHeight = 320;
			this.TextureInnerControlsPanel2.Items.AddRange(new Control[]
			{
				this.grpTextureSet
			});
			this.TextureInnerControlsPanel2.Name = "expando8";
			resources.ApplyResources(this.grpTextureSet, "grpTextureSet");
			this.grpTextureSet.Controls.Add(this.TParameterButton1);
			this.grpTextureSet.Controls.Add(this.TParameterButton2);
			this.grpTextureSet.Controls.Add(this.TParameterButton3);
			this.grpTextureSet.Controls.Add(this.TParameterButton4);
			this.grpTextureSet.Controls.Add(this.TParameterButton5);
			this.grpTextureSet.Controls.Add(this.TParameterButton6);
			this.grpTextureSet.Controls.Add(this.btnSelectedTile);
			this.grpTextureSet.Controls.Add(this.TParameter6);
			this.grpTextureSet.Controls.Add(this.TParameter5);
			this.grpTextureSet.Controls.Add(this.TParameter4);
			this.grpTextureSet.Controls.Add(this.TParameter3);
			this.grpTextureSet.Controls.Add(this.TParameter2);
			this.grpTextureSet.Controls.Add(this.TParameter1);
			this.grpTextureSet.Name = "grpTextureSet";
			this.grpTextureSet.TabStop = false;
			resources.ApplyResources(this.TParameterButton1, "label22");
			this.TParameterButton1.Name = "label22";
			resources.ApplyResources(this.TParameterButton2, "label23");
			this.TParameterButton2.Name = "label23";
			resources.ApplyResources(this.TParameterButton3, "label24");
			this.TParameterButton3.Name = "label24";
			resources.ApplyResources(this.TParameterButton4, "label19");
			this.TParameterButton4.Name = "label19";
			resources.ApplyResources(this.TParameterButton5, "label20");
			this.TParameterButton5.Name = "label20";
			resources.ApplyResources(this.TParameterButton6, "label21");
			this.TParameterButton6.Name = "label21";
			resources.ApplyResources(this.btnSelectedTile, "label12");
			this.btnSelectedTile.Name = "label12";
			resources.ApplyResources(this.TParameter6, "rbTextureSetF");
			this.TParameter6.AutoCheck = false;
			this.TParameter6.Name = "rbTextureSetF";
			this.TParameter6.UseVisualStyleBackColor = false;
			this.TParameter6.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			this.TParameter6.MouseUp += new MouseEventHandler(this.ModeOnTextureMouseDown);
			resources.ApplyResources(this.TParameter5, "rbTextureSetE");
			this.TParameter5.AutoCheck = false;
			this.TParameter5.Name = "rbTextureSetE";
			this.TParameter5.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			this.TParameter5.MouseUp += new MouseEventHandler(this.ModeOnTextureMouseDown);
			resources.ApplyResources(this.TParameter4, "rbTextureSetD");
			this.TParameter4.AutoCheck = false;
			this.TParameter4.Name = "rbTextureSetD";
			this.TParameter4.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			this.TParameter4.MouseUp += new MouseEventHandler(this.ModeOnTextureMouseDown);
			resources.ApplyResources(this.TParameter3, "rbTextureSetC");
			this.TParameter3.AutoCheck = false;
			this.TParameter3.Name = "rbTextureSetC";
			this.TParameter3.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			this.TParameter3.MouseUp += new MouseEventHandler(this.ModeOnTextureMouseDown);
			resources.ApplyResources(this.TParameter2, "rbTextureSetB");
			this.TParameter2.AutoCheck = false;
			this.TParameter2.Name = "rbTextureSetB";
			this.TParameter2.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			this.TParameter2.MouseUp += new MouseEventHandler(this.ModeOnTextureMouseDown);
			resources.ApplyResources(this.TParameter1, "rbTextureSetA");
			this.TParameter1.AutoCheck = false;
			this.TParameter1.Name = "rbTextureSetA";
			this.TParameter1.CheckedChanged += new EventHandler(this.TextureButton_CheckedChanged);
			this.TParameter1.MouseUp += new MouseEventHandler(this.ModeOnTextureMouseDown);
			resources.ApplyResources(this.GrassInnerControlsPanel, "expando9");
			this.GrassInnerControlsPanel.ExpandedHeight = 350;
			this.GrassInnerControlsPanel.Items.AddRange(new Control[]
			{
				this.rbTextureStoreTexture,
				this.GrassParameterChangeButton,
				this.TextureListBox,
				this.label1,
				this.textTerrainTile
			});
			this.GrassInnerControlsPanel.Name = "expando9";
			resources.ApplyResources(this.rbTextureStoreTexture, "rbTextureStoreTexture");
			this.rbTextureStoreTexture.FlatAppearance.CheckedBackColor = Color.Silver;
			this.rbTextureStoreTexture.Name = "rbTextureStoreTexture";
			this.rbTextureStoreTexture.CheckedChanged += new EventHandler(this.FloraGrassListSelect);
			resources.ApplyResources(this.GrassParameterChangeButton, "rbTextureStoreSetTexture");
			this.GrassParameterChangeButton.FlatAppearance.CheckedBackColor = Color.Silver;
			this.GrassParameterChangeButton.Name = "rbTextureStoreSetTexture";
			this.GrassParameterChangeButton.CheckedChanged += new EventHandler(this.FloraGrassListSelect);
			resources.ApplyResources(this.TextureListBox, "lstTextures");
			this.TextureListBox.DrawMode = DrawMode.OwnerDrawFixed;
			this.TextureListBox.Name = "lstTextures";
			this.TextureListBox.SelectionMode = SelectionMode.MultiSimple;
			this.TextureListBox.Sorted = true;
			this.TextureListBox.DrawItem += new DrawItemEventHandler(this.OnTextureBoxDrawItem);
			this.TextureListBox.SelectedIndexChanged += new EventHandler(this.TexturesTileView_SelectedIndexChanged);
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this.textTerrainTile, "label13");
			this.textTerrainTile.Name = "label13";
			resources.ApplyResources(this.WaterControlsPanel, "expando10");
			this.WaterControlsPanel.ExpandedHeight = 500;
			this.WaterControlsPanel.Items.AddRange(new Control[]
			{
				this.grpNoCreep,
				this.groupBox4,
				this.WaterColorButton0,
				this.label5,
				this.TrackBar_WaterRippleX0,
				this.TextBox_WaterRippleX0,
				this.label8,
				this.TrackBar_WaterRippleY0,
				this.TrackBar_Smoothness0,
				this.TrackBar_RefractBias0,
				this.TrackBar_RefractPower0,
				this.TextBox_WaterRippleY0,
				this.TextBox_Smoothness0,
				this.TextBox_RefractBias0,
				this.TextBox_RefractPower0,
				this.label25,
				this.label26,
				this.label27,
				this.label28,
				this.rbUVAnimate1,
				this.rbUVAnimate2,
				this.rbUVAnimate3
			});
			this.WaterControlsPanel.Name = "expando10";
			resources.ApplyResources(this.grpNoCreep, "grpNoCreep");
			this.grpNoCreep.Controls.Add(this.WaterParameterChangeButton);
			this.grpNoCreep.Controls.Add(this.rbNoCreepView);
			this.grpNoCreep.Name = "grpNoCreep";
			this.grpNoCreep.TabStop = false;
			resources.ApplyResources(this.WaterParameterChangeButton, "rbNoCreepEdit");
			this.WaterParameterChangeButton.FlatAppearance.CheckedBackColor = Color.Silver;
			this.WaterParameterChangeButton.Name = "rbNoCreepEdit";
			this.WaterParameterChangeButton.TabStop = true;
			this.WaterParameterChangeButton.UseVisualStyleBackColor = false;
			resources.ApplyResources(this.rbNoCreepView, "rbNoCreepView");
			this.rbNoCreepView.FlatAppearance.CheckedBackColor = Color.Silver;
			this.rbNoCreepView.Name = "rbNoCreepView";
			this.rbNoCreepView.TabStop = true;
			this.rbNoCreepView.UseVisualStyleBackColor = false;
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Controls.Add(this.btnExpandIntegrity);
			this.groupBox4.Controls.Add(this.btnSoftEdge);
			this.groupBox4.Controls.Add(this.btnFixSeams);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			resources.ApplyResources(this.btnExpandIntegrity, "btnExpandIntegrity");
			this.btnExpandIntegrity.Name = "btnExpandIntegrity";
			this.btnExpandIntegrity.UseVisualStyleBackColor = false;
			this.btnExpandIntegrity.Click += new EventHandler(this.WaterSaveToolStripMenuItem_Click);
			resources.ApplyResources(this.btnSoftEdge, "btnSoftEdge");
			this.btnSoftEdge.Name = "btnSoftEdge";
			this.btnSoftEdge.UseVisualStyleBackColor = false;
			this.btnSoftEdge.Click += new EventHandler(this.WaterLoadToolStripMenuItem_Click);
			resources.ApplyResources(this.btnFixSeams, "btnFixSeams");
			this.btnFixSeams.Name = "btnFixSeams";
			this.btnFixSeams.UseVisualStyleBackColor = false;
			this.btnFixSeams.Click += new EventHandler(this.btnEyeDropHeight_Click);
			resources.ApplyResources(this.WaterColorButton0, "button1");
			this.WaterColorButton0.BackColor = Color.FromArgb(193, 219, 247);
			this.WaterColorButton0.ForeColor = SystemColors.ControlText;
			this.WaterColorButton0.Name = "button1";
			this.WaterColorButton0.UseVisualStyleBackColor = false;
			this.WaterColorButton0.Click += new EventHandler(this.TerrainWaterColor_Click);
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			resources.ApplyResources(this.TrackBar_WaterRippleX0, "TerrainMaxHeight");
			this.TrackBar_WaterRippleX0.Maximum = 10000;
			this.TrackBar_WaterRippleX0.Name = "TerrainMaxHeight";
			this.TrackBar_WaterRippleX0.TickStyle = TickStyle.None;
			this.TrackBar_WaterRippleX0.Value = 5500;
			this.TrackBar_WaterRippleX0.ValueChanged += new EventHandler(this.rippleSize_Changed);
			resources.ApplyResources(this.TextBox_WaterRippleX0, "numTerrainMaxHeight");
			this.TextBox_WaterRippleX0.Name = "numTerrainMaxHeight";
			this.TextBox_WaterRippleX0.KeyDown += new KeyEventHandler(this.rippleSize_KeyDown);
			this.TextBox_WaterRippleX0.Leave += new EventHandler(this.tbRippleSize_LostFocus);
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			resources.ApplyResources(this.TrackBar_WaterRippleY0, "SeaLevel");
			this.TrackBar_WaterRippleY0.Maximum = 10000;
			this.TrackBar_WaterRippleY0.Name = "SeaLevel";
			this.TrackBar_WaterRippleY0.TickStyle = TickStyle.None;
			this.TrackBar_WaterRippleY0.Value = 5190;
			this.TrackBar_WaterRippleY0.ValueChanged += new EventHandler(this.rippleSpeed_Changed);
			resources.ApplyResources(this.TrackBar_Smoothness0, "trackBar8");
			this.TrackBar_Smoothness0.Maximum = 10000;
			this.TrackBar_Smoothness0.Name = "trackBar8";
			this.TrackBar_Smoothness0.TickStyle = TickStyle.None;
			this.TrackBar_Smoothness0.Value = 4710;
			this.TrackBar_Smoothness0.ValueChanged += new EventHandler(this.kdSlider_Changed);
			resources.ApplyResources(this.TrackBar_RefractBias0, "MapPanning");
			this.TrackBar_RefractBias0.Maximum = 10000;
			this.TrackBar_RefractBias0.Name = "MapPanning";
			this.TrackBar_RefractBias0.TickStyle = TickStyle.None;
			this.TrackBar_RefractBias0.Value = 3365;
			this.TrackBar_RefractBias0.ValueChanged += new EventHandler(this.RefractBiasSlider_Changed);
			resources.ApplyResources(this.TrackBar_RefractPower0, "MapTilt");
			this.TrackBar_RefractPower0.Maximum = 10000;
			this.TrackBar_RefractPower0.Name = "MapTilt";
			this.TrackBar_RefractPower0.TickStyle = TickStyle.None;
			this.TrackBar_RefractPower0.ValueChanged += new EventHandler(this.RefractPowerSlider_Changed);
			resources.ApplyResources(this.TextBox_WaterRippleY0, "numSeaLevel");
			this.TextBox_WaterRippleY0.Name = "numSeaLevel";
			this.TextBox_WaterRippleY0.KeyDown += new KeyEventHandler(this.rippleSpeed_KeyDown);
			this.TextBox_WaterRippleY0.Leave += new EventHandler(this.tbRippleSpeed_LostFocus);
			resources.ApplyResources(this.TextBox_Smoothness0, "numTileProximity");
			this.TextBox_Smoothness0.Name = "numTileProximity";
			this.TextBox_Smoothness0.KeyDown += new KeyEventHandler(this.kdSlider_KeyDown);
			this.TextBox_Smoothness0.Leave += new EventHandler(this.tbkD_LostFocus);
			resources.ApplyResources(this.TextBox_RefractBias0, "numElevationPitch");
			this.TextBox_RefractBias0.Name = "numElevationPitch";
			this.TextBox_RefractBias0.KeyDown += new KeyEventHandler(this.RefractBiasSlider_KeyDown);
			this.TextBox_RefractBias0.Leave += new EventHandler(this.tbRefractBias_LostFocus);
			resources.ApplyResources(this.TextBox_RefractPower0, "numRotationBearing");
			this.TextBox_RefractPower0.Name = "numRotationBearing";
			this.TextBox_RefractPower0.KeyDown += new KeyEventHandler(this.RefractPowerSlider_KeyDown);
			this.TextBox_RefractPower0.Leave += new EventHandler(this.tbRefractPower_LostFocus);
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			resources.ApplyResources(this.label26, "label26");
			this.label26.Name = "label26";
			resources.ApplyResources(this.label27, "label27");
			this.label27.Name = "label27";
			resources.ApplyResources(this.label28, "label28");
			this.label28.Name = "label28";
			resources.ApplyResources(this.rbUVAnimate1, "rbUVAnimate1");
			this.rbUVAnimate1.Name = "rbUVAnimate1";
			resources.ApplyResources(this.rbUVAnimate2, "rbUVAnimate2");
			this.rbUVAnimate2.Name = "rbUVAnimate2";
			resources.ApplyResources(this.rbUVAnimate3, "rbUVAnimate3");
			this.rbUVAnimate3.Name = "rbUVAnimate3";
			resources.ApplyResources(this.expando6, "expando6");
			this.expando6.ExpandedHeight = 480;
			this.expando6.Items.AddRange(new Control[]
			{
				this.TrackBar_WaterScroll1X0,
				this.TrackBar_WaterScroll1Y0,
				this.TrackBar_WaterScroll1Rate0,
				this.TrackBar_WaterScroll1Angle0,
				this.TextBox_WaterScroll1X0,
				this.TextBox_WaterScroll1Y0,
				this.TextBox_WaterScroll1Rate0,
				this.TextBox_WaterScroll1Angle0,
				this.label17,
				this.label18,
				this.label9,
				this.label10,
				this.waterNormalMap_cb2
			});
			this.expando6.Name = "expando6";
			resources.ApplyResources(this.TrackBar_WaterScroll1X0, "NearLightsVandD");
			this.TrackBar_WaterScroll1X0.Maximum = 10000;
			this.TrackBar_WaterScroll1X0.Name = "NearLightsVandD";
			this.TrackBar_WaterScroll1X0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll1X0.Value = 8535;
			this.TrackBar_WaterScroll1X0.ValueChanged += new EventHandler(this.UScrollDirSlider1_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll1Y0, "NearLightsERandNL");
			this.TrackBar_WaterScroll1Y0.Maximum = 10000;
			this.TrackBar_WaterScroll1Y0.Name = "NearLightsERandNL";
			this.TrackBar_WaterScroll1Y0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll1Y0.Value = 8535;
			this.TrackBar_WaterScroll1Y0.ValueChanged += new EventHandler(this.VScrollDirSlider1_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll1Rate0, "NearLightsColorR");
			this.TrackBar_WaterScroll1Rate0.Maximum = 10000;
			this.TrackBar_WaterScroll1Rate0.Name = "NearLightsColorR";
			this.TrackBar_WaterScroll1Rate0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll1Rate0.Value = 192;
			this.TrackBar_WaterScroll1Rate0.ValueChanged += new EventHandler(this.ScrollRateSlider1_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll1Angle0, "NearLightsColorG");
			this.TrackBar_WaterScroll1Angle0.Maximum = 10000;
			this.TrackBar_WaterScroll1Angle0.Name = "NearLightsColorG";
			this.TrackBar_WaterScroll1Angle0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll1Angle0.ValueChanged += new EventHandler(this.ScrollAngleSlider1_Changed);
			resources.ApplyResources(this.TextBox_WaterScroll1X0, "numNearLightsVandD");
			this.TextBox_WaterScroll1X0.Name = "numNearLightsVandD";
			this.TextBox_WaterScroll1X0.KeyDown += new KeyEventHandler(this.prevTesselationX_txt_KeyDown);
			this.TextBox_WaterScroll1X0.Leave += new EventHandler(this.tbUScrollDir1_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll1Y0, "numNearLightsERandNL");
			this.TextBox_WaterScroll1Y0.Name = "numNearLightsERandNL";
			this.TextBox_WaterScroll1Y0.KeyDown += new KeyEventHandler(this.prevTesselationY_txt_KeyDown);
			this.TextBox_WaterScroll1Y0.Leave += new EventHandler(this.tbVScrollDir1_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll1Rate0, "numNearLightsColorR");
			this.TextBox_WaterScroll1Rate0.Name = "numNearLightsColorR";
			this.TextBox_WaterScroll1Rate0.KeyDown += new KeyEventHandler(this.height_txt_KeyDown);
			this.TextBox_WaterScroll1Rate0.Leave += new EventHandler(this.tbScrollRate1_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll1Angle0, "numNearLightsColorG");
			this.TextBox_WaterScroll1Angle0.Name = "numNearLightsColorG";
			this.TextBox_WaterScroll1Angle0.KeyDown += new KeyEventHandler(this.innerPressure_txt_KeyDown);
			this.TextBox_WaterScroll1Angle0.Leave += new EventHandler(this.tbScrollAngle1_LostFocus);
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			resources.ApplyResources(this.waterNormalMap_cb2, "lstLighting");
			this.waterNormalMap_cb2.DrawMode = DrawMode.OwnerDrawFixed;
			this.waterNormalMap_cb2.FormattingEnabled = true;
			this.waterNormalMap_cb2.Name = "lstLighting";
			this.waterNormalMap_cb2.DrawItem += new DrawItemEventHandler(this.comboBox2_DrawItem);
			this.waterNormalMap_cb2.SelectedIndexChanged += new EventHandler(this.TextBox_WaterNormalMap_cb1_SelectionChangeCommitted);
			resources.ApplyResources(this.expando5, "expando5");
			this.expando5.ExpandedHeight = 480;
			this.expando5.Items.AddRange(new Control[]
			{
				this.label29,
				this.label30,
				this.label31,
				this.label32,
				this.TextBox_WaterScroll2X0,
				this.TextBox_WaterScroll2Y0,
				this.TextBox_WaterScroll2Rate0,
				this.TextBox_WaterScroll2Angle0,
				this.comboBox1,
				this.TrackBar_WaterScroll2X0,
				this.TrackBar_WaterScroll2Y0,
				this.TrackBar_WaterScroll2Rate0,
				this.TrackBar_WaterScroll2Angle0
			});
			this.expando5.Name = "expando5";
			resources.ApplyResources(this.label29, "label29");
			this.label29.Name = "label29";
			resources.ApplyResources(this.label30, "label30");
			this.label30.Name = "label30";
			resources.ApplyResources(this.label31, "label31");
			this.label31.Name = "label31";
			resources.ApplyResources(this.label32, "label32");
			this.label32.Name = "label32";
			resources.ApplyResources(this.TextBox_WaterScroll2X0, "numNearLightsVandDStatic");
			this.TextBox_WaterScroll2X0.Name = "numNearLightsVandDStatic";
			this.TextBox_WaterScroll2X0.KeyDown += new KeyEventHandler(this.innerPressure2_txt_KeyDown);
			this.TextBox_WaterScroll2X0.Leave += new EventHandler(this.tbUScrollDir2_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll2Y0, "numNearLightsERandNLStatic");
			this.TextBox_WaterScroll2Y0.Name = "numNearLightsERandNLStatic";
			this.TextBox_WaterScroll2Y0.KeyDown += new KeyEventHandler(this.outerPressure_txt_KeyDown);
			this.TextBox_WaterScroll2Y0.Leave += new EventHandler(this.tbVScrollDir2_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll2Rate0, "numNearLightsColorRStatic");
			this.TextBox_WaterScroll2Rate0.Name = "numNearLightsColorRStatic";
			this.TextBox_WaterScroll2Rate0.KeyDown += new KeyEventHandler(this.outerPressure2_txt_KeyDown);
			this.TextBox_WaterScroll2Rate0.Leave += new EventHandler(this.tbScrollRate2_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll2Angle0, "numNearLightsColorGStatic");
			this.TextBox_WaterScroll2Angle0.Name = "numNearLightsColorGStatic";
			this.TextBox_WaterScroll2Angle0.KeyDown += new KeyEventHandler(this.innerNoise_txt_KeyDown);
			this.TextBox_WaterScroll2Angle0.Leave += new EventHandler(this.tbScrollAngle2_LostFocus);
			resources.ApplyResources(this.comboBox1, "lstStaticLight");
			this.comboBox1.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Name = "lstStaticLight";
			this.comboBox1.DrawItem += new DrawItemEventHandler(this.comboBox1_DrawItem);
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.TextBox_WaterNormalMap_cb2_SelectionChangeCommitted);
			resources.ApplyResources(this.TrackBar_WaterScroll2X0, "NearLightsVandDStatic");
			this.TrackBar_WaterScroll2X0.Maximum = 10000;
			this.TrackBar_WaterScroll2X0.Name = "NearLightsVandDStatic";
			this.TrackBar_WaterScroll2X0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll2X0.ValueChanged += new EventHandler(this.UScrollDirSlider2_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll2Y0, "NearLightsERandNLStatic");
			this.TrackBar_WaterScroll2Y0.Maximum = 10000;
			this.TrackBar_WaterScroll2Y0.Name = "NearLightsERandNLStatic";
			this.TrackBar_WaterScroll2Y0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll2Y0.Value = 5000;
			this.TrackBar_WaterScroll2Y0.ValueChanged += new EventHandler(this.VScrollDirSlider2_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll2Rate0, "NearLightsColorRStatic");
			this.TrackBar_WaterScroll2Rate0.Maximum = 10000;
			this.TrackBar_WaterScroll2Rate0.Name = "NearLightsColorRStatic";
			this.TrackBar_WaterScroll2Rate0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll2Rate0.Value = 96;
			this.TrackBar_WaterScroll2Rate0.ValueChanged += new EventHandler(this.ScrollRateSlider2_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll2Angle0, "NearLightsColorGStatic");
			this.TrackBar_WaterScroll2Angle0.Maximum = 10000;
			this.TrackBar_WaterScroll2Angle0.Name = "NearLightsColorGStatic";
			this.TrackBar_WaterScroll2Angle0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll2Angle0.ValueChanged += new EventHandler(this.ScrollAngleSlider2_Changed);
			resources.ApplyResources(this.expando11, "expando11");
			this.expando11.ExpandedHeight = 480;
			this.expando11.Items.AddRange(new Control[]
			{
				this.TrackBar_WaterScroll3X0,
				this.TrackBar_WaterScroll3Y0,
				this.TrackBar_WaterScroll3Rate0,
				this.TrackBar_WaterScroll3Angle0,
				this.label33,
				this.label34,
				this.label35,
				this.label36,
				this.TextBox_WaterScroll3X0,
				this.TextBox_WaterScroll3Y0,
				this.TextBox_WaterScroll3Rate0,
				this.TextBox_WaterScroll3Angle0,
				this.comboBox2
			});
			this.expando11.Name = "expando11";
			resources.ApplyResources(this.TrackBar_WaterScroll3X0, "DayLightsVandD");
			this.TrackBar_WaterScroll3X0.Maximum = 10000;
			this.TrackBar_WaterScroll3X0.Name = "DayLightsVandD";
			this.TrackBar_WaterScroll3X0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll3X0.Value = 6033;
			this.TrackBar_WaterScroll3X0.ValueChanged += new EventHandler(this.UScrollDirSlider3_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll3Y0, "DayLightsERandNL");
			this.TrackBar_WaterScroll3Y0.Maximum = 10000;
			this.TrackBar_WaterScroll3Y0.Name = "DayLightsERandNL";
			this.TrackBar_WaterScroll3Y0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll3Y0.Value = 107;
			this.TrackBar_WaterScroll3Y0.ValueChanged += new EventHandler(this.VScrollDirSlider3_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll3Rate0, "DayLightsColorR");
			this.TrackBar_WaterScroll3Rate0.Maximum = 10000;
			this.TrackBar_WaterScroll3Rate0.Name = "DayLightsColorR";
			this.TrackBar_WaterScroll3Rate0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll3Rate0.Value = 192;
			this.TrackBar_WaterScroll3Rate0.ValueChanged += new EventHandler(this.ScrollRateSlider3_Changed);
			resources.ApplyResources(this.TrackBar_WaterScroll3Angle0, "DayLightsColorG");
			this.TrackBar_WaterScroll3Angle0.Maximum = 10000;
			this.TrackBar_WaterScroll3Angle0.Name = "DayLightsColorG";
			this.TrackBar_WaterScroll3Angle0.TickStyle = TickStyle.None;
			this.TrackBar_WaterScroll3Angle0.ValueChanged += new EventHandler(this.ScrollAngleSlider3_Changed);
			resources.ApplyResources(this.label33, "label33");
			this.label33.Name = "label33";
			resources.ApplyResources(this.label34, "label34");
			this.label34.Name = "label34";
			resources.ApplyResources(this.label35, "label35");
			this.label35.Name = "label35";
			resources.ApplyResources(this.label36, "label36");
			this.label36.Name = "label36";
			resources.ApplyResources(this.TextBox_WaterScroll3X0, "numDayLightsVandD");
			this.TextBox_WaterScroll3X0.Name = "numDayLightsVandD";
			this.TextBox_WaterScroll3X0.KeyDown += new KeyEventHandler(this.outerNoise_txt_KeyDown);
			this.TextBox_WaterScroll3X0.Leave += new EventHandler(this.tbUScrollDir3_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll3Y0, "numDayLightsERandNL");
			this.TextBox_WaterScroll3Y0.Name = "numDayLightsERandNL";
			this.TextBox_WaterScroll3Y0.KeyDown += new KeyEventHandler(this.height2_txt_KeyDown);
			this.TextBox_WaterScroll3Y0.Leave += new EventHandler(this.tbVScrollDir3_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll3Rate0, "numDayLightsColorR");
			this.TextBox_WaterScroll3Rate0.Name = "numDayLightsColorR";
			this.TextBox_WaterScroll3Rate0.KeyDown += new KeyEventHandler(this.innerNoise2_txt_KeyDown);
			this.TextBox_WaterScroll3Rate0.Leave += new EventHandler(this.tbScrollRate3_LostFocus);
			resources.ApplyResources(this.TextBox_WaterScroll3Angle0, "numDayLightsColorG");
			this.TextBox_WaterScroll3Angle0.Name = "numDayLightsColorG";
			this.TextBox_WaterScroll3Angle0.KeyDown += new KeyEventHandler(this.outerNoise2_txt_KeyDown);
			this.TextBox_WaterScroll3Angle0.Leave += new EventHandler(this.tbScrollAngle3_LostFocus);
			resources.ApplyResources(this.comboBox2, "lstDayLight");
			this.comboBox2.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Name = "lstDayLight";
			this.comboBox2.DrawItem += new DrawItemEventHandler(this.TerrainAndWater_DrawItem);
			this.comboBox2.SelectedIndexChanged += new EventHandler(this.TextBox_WaterNormalMap_cb3_SelectionChangeCommitted);
			resources.ApplyResources(this.toolTip, "NWN2ToolTip");
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Name = "NWN2TerrainEditorForm";
			this.panel1.ResumeLayout(false);
			this.taskPane1.EndInit();
			this.taskPane1.ResumeLayout(false);
			this.expando2.EndInit();
			this.expando2.ResumeLayout(false);
			this.TerrainInnerControlsPanel.EndInit();
			this.TerrainInnerControlsPanel.ResumeLayout(false);
			this.grpTexturesBasic.ResumeLayout(false);
			this.grpTexturesBasic.PerformLayout();
			this.TerrainValueSlider.EndInit();
			this.TerrainValue2Slider.EndInit();
			this.TerrainInnerBrushRadiusSlider.EndInit();
			this.TerrainOuterBrushRadiusSlider.EndInit();
			this.UnifiedBrushControlsPanel.EndInit();
			this.UnifiedBrushControlsPanel.ResumeLayout(false);
			this.grpColorAdjust.ResumeLayout(false);
			this.grpColorAdjust.PerformLayout();
			this.GrassSizeSlider.EndInit();
			this.GrassVariationSlider.EndInit();
			this.TerrainInnerControlsPanel2.EndInit();
			this.TerrainInnerControlsPanel2.ResumeLayout(false);
			this.grpGeneratePreset.ResumeLayout(false);
			this.grpGenerateFX.ResumeLayout(false);
			this.TextureInnerControlsPanel.EndInit();
			this.TextureInnerControlsPanel.ResumeLayout(false);
			this.TextureInnerControlsPanel2.EndInit();
			this.TextureInnerControlsPanel2.ResumeLayout(false);
			this.grpTextureSet.ResumeLayout(false);
			this.GrassInnerControlsPanel.EndInit();
			this.GrassInnerControlsPanel.ResumeLayout(false);
			this.WaterControlsPanel.EndInit();
			this.WaterControlsPanel.ResumeLayout(false);
			this.WaterControlsPanel.PerformLayout();
			this.grpNoCreep.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.TrackBar_WaterRippleX0.EndInit();
			this.TrackBar_WaterRippleY0.EndInit();
			this.TrackBar_Smoothness0.EndInit();
			this.TrackBar_RefractBias0.EndInit();
			this.TrackBar_RefractPower0.EndInit();
			this.expando6.EndInit();
			this.expando6.ResumeLayout(false);
			this.expando6.PerformLayout();
			this.TrackBar_WaterScroll1X0.EndInit();
			this.TrackBar_WaterScroll1Y0.EndInit();
			this.TrackBar_WaterScroll1Rate0.EndInit();
			this.TrackBar_WaterScroll1Angle0.EndInit();
			this.expando5.EndInit();
			this.expando5.ResumeLayout(false);
			this.expando5.PerformLayout();
			this.TrackBar_WaterScroll2X0.EndInit();
			this.TrackBar_WaterScroll2Y0.EndInit();
			this.TrackBar_WaterScroll2Rate0.EndInit();
			this.TrackBar_WaterScroll2Angle0.EndInit();
			this.expando11.EndInit();
			this.expando11.ResumeLayout(false);
			this.expando11.PerformLayout();
			this.TrackBar_WaterScroll3X0.EndInit();
			this.TrackBar_WaterScroll3Y0.EndInit();
			this.TrackBar_WaterScroll3Rate0.EndInit();
			this.TrackBar_WaterScroll3Angle0.EndInit();
			base.ResumeLayout(false);
		}
	}
}
