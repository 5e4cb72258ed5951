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
			this.rbModeA = new System.Windows.Forms.RadioButton();
			this.rbModeB = new System.Windows.Forms.RadioButton();
			this.rbModeC = new System.Windows.Forms.RadioButton();
			this.rbModeD = new System.Windows.Forms.RadioButton();
			this.expando1 = new XPExplorerBar.Expando();
			this.grpTexturesBasic = new System.Windows.Forms.GroupBox();
			this.label16 = new System.Windows.Forms.Label();
			this.numDiffuse = new System.Windows.Forms.TextBox();
			this.tbDiffuse = new System.Windows.Forms.TrackBar();
			this.label15 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnTex00 = new System.Windows.Forms.Button();
			this.btnTex01 = new System.Windows.Forms.Button();
			this.btnTex02 = new System.Windows.Forms.Button();
			this.btnTex03 = new System.Windows.Forms.Button();
			this.numNormalMap = new System.Windows.Forms.TextBox();
			this.tbNormalMap = new System.Windows.Forms.TrackBar();
			this.label14 = new System.Windows.Forms.Label();
			this.numBright = new System.Windows.Forms.TextBox();
			this.numSaturation = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tbBright = new System.Windows.Forms.TrackBar();
			this.tbSaturation = new System.Windows.Forms.TrackBar();
			this.expando3 = new XPExplorerBar.Expando();
			this.grpColorAdjust = new System.Windows.Forms.GroupBox();
			this.numContrast = new System.Windows.Forms.TextBox();
			this.numLightness = new System.Windows.Forms.TextBox();
			this.tbContrast = new System.Windows.Forms.TrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.tbLightness = new System.Windows.Forms.TrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.expando4 = new XPExplorerBar.Expando();
			this.grpGeneratePreset = new System.Windows.Forms.GroupBox();
			this.btnGenerateTextureSetA = new System.Windows.Forms.RadioButton();
			this.btnGenerateTextureSetB = new System.Windows.Forms.RadioButton();
			this.btnGenerateRoad = new System.Windows.Forms.RadioButton();
			this.btnGenerateRoadBase = new System.Windows.Forms.RadioButton();
			this.btnGenerateWater = new System.Windows.Forms.RadioButton();
			this.btnGeneratePath = new System.Windows.Forms.RadioButton();
			this.btnGenerateCarpet = new System.Windows.Forms.RadioButton();
			this.btnGenerateLava = new System.Windows.Forms.RadioButton();
			this.grpGenerateFX = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.btnGenerateFoliage = new System.Windows.Forms.Button();
			this.btnGenerateBlood = new System.Windows.Forms.Button();
			this.btnGenerateFurnitureFootprint = new System.Windows.Forms.Button();
			this.expando7 = new XPExplorerBar.Expando();
			this.rbAutoOverlayErode = new System.Windows.Forms.RadioButton();
			this.lstOverlays = new System.Windows.Forms.ListBox();
			this.btnAutoErode = new System.Windows.Forms.Button();
			this.btnClearOverlay = new System.Windows.Forms.Button();
			this.expando8 = new XPExplorerBar.Expando();
			this.grpTextureSet = new System.Windows.Forms.GroupBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.rbTextureSetF = new System.Windows.Forms.RadioButton();
			this.rbTextureSetE = new System.Windows.Forms.RadioButton();
			this.rbTextureSetD = new System.Windows.Forms.RadioButton();
			this.rbTextureSetC = new System.Windows.Forms.RadioButton();
			this.rbTextureSetB = new System.Windows.Forms.RadioButton();
			this.rbTextureSetA = new System.Windows.Forms.RadioButton();
			this.expando9 = new XPExplorerBar.Expando();
			this.rbTextureStoreTexture = new System.Windows.Forms.RadioButton();
			this.rbTextureStoreSetTexture = new System.Windows.Forms.RadioButton();
			this.lstTextures = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.expando10 = new XPExplorerBar.Expando();
			this.grpNoCreep = new System.Windows.Forms.GroupBox();
			this.rbNoCreepEdit = new System.Windows.Forms.RadioButton();
			this.rbNoCreepView = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnExpandIntegrity = new System.Windows.Forms.Button();
			this.btnSoftEdge = new System.Windows.Forms.Button();
			this.btnFixSeams = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.tbTerrainMaxHeight = new System.Windows.Forms.TrackBar();
			this.numTerrainMaxHeight = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbSeaLevel = new System.Windows.Forms.TrackBar();
			this.trackBar8 = new System.Windows.Forms.TrackBar();
			this.tbMapPanning = new System.Windows.Forms.TrackBar();
			this.tbMapTilt = new System.Windows.Forms.TrackBar();
			this.numSeaLevel = new System.Windows.Forms.TextBox();
			this.numTileProximity = new System.Windows.Forms.TextBox();
			this.numElevationPitch = new System.Windows.Forms.TextBox();
			this.numRotationBearing = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.expando6 = new XPExplorerBar.Expando();
			this.tbNearLightsVandD = new System.Windows.Forms.TrackBar();
			this.tbNearLightsERandNL = new System.Windows.Forms.TrackBar();
			this.tbNearLightsColorR = new System.Windows.Forms.TrackBar();
			this.tbNearLightsColorG = new System.Windows.Forms.TrackBar();
			this.numNearLightsVandD = new System.Windows.Forms.TextBox();
			this.numNearLightsERandNL = new System.Windows.Forms.TextBox();
			this.numNearLightsColorR = new System.Windows.Forms.TextBox();
			this.numNearLightsColorG = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lstLighting = new System.Windows.Forms.ListBox();
			this.expando5 = new XPExplorerBar.Expando();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.numNearLightsVandDStatic = new System.Windows.Forms.TextBox();
			this.numNearLightsERandNLStatic = new System.Windows.Forms.TextBox();
			this.numNearLightsColorRStatic = new System.Windows.Forms.TextBox();
			this.numNearLightsColorGStatic = new System.Windows.Forms.TextBox();
			this.lstStaticLight = new System.Windows.Forms.ListBox();
			this.tbNearLightsVandDStatic = new System.Windows.Forms.TrackBar();
			this.tbNearLightsERandNLStatic = new System.Windows.Forms.TrackBar();
			this.tbNearLightsColorRStatic = new System.Windows.Forms.TrackBar();
			this.tbNearLightsColorGStatic = new System.Windows.Forms.TrackBar();
			this.expando11 = new XPExplorerBar.Expando();
			this.tbDayLightsVandD = new System.Windows.Forms.TrackBar();
			this.tbDayLightsERandNL = new System.Windows.Forms.TrackBar();
			this.tbDayLightsColorR = new System.Windows.Forms.TrackBar();
			this.tbDayLightsColorG = new System.Windows.Forms.TrackBar();
			this.label33 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.numDayLightsVandD = new System.Windows.Forms.TextBox();
			this.numDayLightsERandNL = new System.Windows.Forms.TextBox();
			this.numDayLightsColorR = new System.Windows.Forms.TextBox();
			this.numDayLightsColorG = new System.Windows.Forms.TextBox();
			this.lstDayLight = new System.Windows.Forms.ListBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.taskPane1.BeginInit();
			this.taskPane1.SuspendLayout();
			this.expando2.BeginInit();
			this.expando2.SuspendLayout();
			this.expando1.BeginInit();
			this.expando1.SuspendLayout();
			this.grpTexturesBasic.SuspendLayout();
			this.tbDiffuse.BeginInit();
			this.tbNormalMap.BeginInit();
			this.tbBright.BeginInit();
			this.tbSaturation.BeginInit();
			this.expando3.BeginInit();
			this.expando3.SuspendLayout();
			this.grpColorAdjust.SuspendLayout();
			this.tbContrast.BeginInit();
			this.tbLightness.BeginInit();
			this.expando4.BeginInit();
			this.expando4.SuspendLayout();
			this.grpGeneratePreset.SuspendLayout();
			this.grpGenerateFX.SuspendLayout();
			this.expando7.BeginInit();
			this.expando7.SuspendLayout();
			this.expando8.BeginInit();
			this.expando8.SuspendLayout();
			this.grpTextureSet.SuspendLayout();
			this.expando9.BeginInit();
			this.expando9.SuspendLayout();
			this.expando10.BeginInit();
			this.expando10.SuspendLayout();
			this.grpNoCreep.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tbTerrainMaxHeight.BeginInit();
			this.tbSeaLevel.BeginInit();
			this.trackBar8.BeginInit();
			this.tbMapPanning.BeginInit();
			this.tbMapTilt.BeginInit();
			this.expando6.BeginInit();
			this.expando6.SuspendLayout();
			this.tbNearLightsVandD.BeginInit();
			this.tbNearLightsERandNL.BeginInit();
			this.tbNearLightsColorR.BeginInit();
			this.tbNearLightsColorG.BeginInit();
			this.expando5.BeginInit();
			this.expando5.SuspendLayout();
			this.tbNearLightsVandDStatic.BeginInit();
			this.tbNearLightsERandNLStatic.BeginInit();
			this.tbNearLightsColorRStatic.BeginInit();
			this.tbNearLightsColorGStatic.BeginInit();
			this.expando11.BeginInit();
			this.expando11.SuspendLayout();
			this.tbDayLightsVandD.BeginInit();
			this.tbDayLightsERandNL.BeginInit();
			this.tbDayLightsColorR.BeginInit();
			this.tbDayLightsColorG.BeginInit();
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
				this.expando1,
				this.expando3,
				this.expando4,
				this.expando7,
				this.expando8,
				this.expando9,
				this.expando10,
				this.expando6,
				this.expando5,
				this.expando11
			});
			this.taskPane1.Name = "taskPane1";
			resources.ApplyResources(this.expando2, "expando2");
			this.expando2.CanCollapse = false;
			this.expando2.Items.AddRange(new Control[]
			{
				this.rbModeA,
				this.rbModeB,
				this.rbModeC,
				this.rbModeD
			});
			this.expando2.Name = "expando2";
			this.expando2.SpecialGroup = true;
			resources.ApplyResources(this.rbModeA, "rbTextureSetA");
			this.rbModeA.BackColor = Color.Tomato;
			this.rbModeA.Name = "rbTextureSetA";
			this.rbModeA.UseVisualStyleBackColor = false;
			this.rbModeA.CheckedChanged += new EventHandler(this.rbModeA_CheckedChanged);
			resources.ApplyResources(this.rbModeB, "rbTextureSetB");
			this.rbModeB.BackColor = Color.Plum;
			this.rbModeB.Name = "rbTextureSetB";
			this.rbModeB.UseVisualStyleBackColor = false;
			this.rbModeB.CheckedChanged += new EventHandler(this.rbModeB_CheckedChanged);
			resources.ApplyResources(this.rbModeC, "rbTextureSetC");
			this.rbModeC.BackColor = Color.FromArgb(0, 192, 0);
			this.rbModeC.Name = "rbTextureSetC";
			this.rbModeC.UseVisualStyleBackColor = false;
			this.rbModeC.CheckedChanged += new EventHandler(this.rbModeC_CheckedChanged);
			resources.ApplyResources(this.rbModeD, "rbTextureSetD");
			this.rbModeD.BackColor = Color.RoyalBlue;
			this.rbModeD.Name = "rbTextureSetD";
			this.rbModeD.TabStop = true;
			this.rbModeD.UseVisualStyleBackColor = false;
			this.rbModeD.CheckedChanged += new EventHandler(this.rbModeD_CheckedChanged);
			resources.ApplyResources(this.expando1, "expando1");
			this.expando1.ExpandedHeight = 250;
			this.expando1.Items.AddRange(new Control[]
			{
				this.grpTexturesBasic
			});
			this.expando1.Name = "expando1";
			resources.ApplyResources(this.grpTexturesBasic, "grpTexturesBasic");
			this.grpTexturesBasic.Controls.Add(this.label16);
			this.grpTexturesBasic.Controls.Add(this.numDiffuse);
			this.grpTexturesBasic.Controls.Add(this.tbDiffuse);
			this.grpTexturesBasic.Controls.Add(this.label15);
			this.grpTexturesBasic.Controls.Add(this.label7);
			this.grpTexturesBasic.Controls.Add(this.btnTex00);
			this.grpTexturesBasic.Controls.Add(this.btnTex01);
			this.grpTexturesBasic.Controls.Add(this.btnTex02);
			this.grpTexturesBasic.Controls.Add(this.btnTex03);
			this.grpTexturesBasic.Controls.Add(this.numNormalMap);
			this.grpTexturesBasic.Controls.Add(this.tbNormalMap);
			this.grpTexturesBasic.Controls.Add(this.label14);
			this.grpTexturesBasic.Controls.Add(this.numBright);
			this.grpTexturesBasic.Controls.Add(this.numSaturation);
			this.grpTexturesBasic.Controls.Add(this.label2);
			this.grpTexturesBasic.Controls.Add(this.label6);
			this.grpTexturesBasic.Controls.Add(this.tbBright);
			this.grpTexturesBasic.Controls.Add(this.tbSaturation);
			this.grpTexturesBasic.Name = "grpTexturesBasic";
			this.grpTexturesBasic.TabStop = false;
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			resources.ApplyResources(this.numDiffuse, "numDiffuse");
			this.numDiffuse.Name = "numDiffuse";
			this.numDiffuse.KeyDown += new KeyEventHandler(this.numDiffuse_KeyDown);
			this.numDiffuse.Leave += new EventHandler(this.numDiffuse_Leave);
			this.numDiffuse.Enter += new EventHandler(this.numDiffuse_Enter);
			resources.ApplyResources(this.tbDiffuse, "tbDiffuse");
			this.tbDiffuse.LargeChange = 100;
			this.tbDiffuse.Maximum = 10000;
			this.tbDiffuse.Name = "tbDiffuse";
			this.tbDiffuse.SmallChange = 100;
			this.tbDiffuse.TickStyle = TickStyle.None;
			this.tbDiffuse.Value = 5000;
			this.tbDiffuse.Scroll += new EventHandler(this.tbDiffuse_Scroll);
			this.tbDiffuse.ValueChanged += new EventHandler(this.tbDiffuse_ValueChanged);
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			resources.ApplyResources(this.btnTex00, "btnTex00");
			this.btnTex00.Name = "btnTex00";
			this.toolTip.SetToolTip(this.btnTex00, resources.GetString("btnTex00.ToolTip"));
			this.btnTex00.Click += new EventHandler(this.btnTex00_Click);
			resources.ApplyResources(this.btnTex01, "btnTex01");
			this.btnTex01.Name = "btnTex01";
			this.toolTip.SetToolTip(this.btnTex01, resources.GetString("btnTex01.ToolTip"));
			this.btnTex01.Click += new EventHandler(this.btnTex01_Click);
			resources.ApplyResources(this.btnTex02, "btnTex02");
			this.btnTex02.Name = "btnTex02";
			this.toolTip.SetToolTip(this.btnTex02, resources.GetString("btnTex02.ToolTip"));
			this.btnTex02.Click += new EventHandler(this.btnTex02_Click);
			resources.ApplyResources(this.btnTex03, "btnTex03");
			this.btnTex03.Name = "btnTex03";
			this.toolTip.SetToolTip(this.btnTex03, resources.GetString("btnTex03.ToolTip"));
			this.btnTex03.Click += new EventHandler(this.btnTex03_Click);
			resources.ApplyResources(this.numNormalMap, "numNormalMap");
			this.numNormalMap.Name = "numNormalMap";
			this.numNormalMap.KeyDown += new KeyEventHandler(this.numNormalMap_KeyDown);
			this.numNormalMap.Leave += new EventHandler(this.numNormalMap_Leave);
			this.numNormalMap.Enter += new EventHandler(this.numNormalMap_Enter);
			resources.ApplyResources(this.tbNormalMap, "tbNormalMap");
			this.tbNormalMap.LargeChange = 100;
			this.tbNormalMap.Maximum = 10000;
			this.tbNormalMap.Name = "tbNormalMap";
			this.tbNormalMap.SmallChange = 100;
			this.tbNormalMap.TickStyle = TickStyle.None;
			this.tbNormalMap.Value = 5000;
			this.tbNormalMap.Scroll += new EventHandler(this.tbNormalMap_Scroll);
			this.tbNormalMap.ValueChanged += new EventHandler(this.tbNormalMap_ValueChanged);
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			resources.ApplyResources(this.numBright, "numBright");
			this.numBright.Name = "numBright";
			this.numBright.KeyDown += new KeyEventHandler(this.numBright_KeyDown);
			this.numBright.Leave += new EventHandler(this.numBright_Leave);
			resources.ApplyResources(this.numSaturation, "numSaturation");
			this.numSaturation.Name = "numSaturation";
			this.numSaturation.KeyDown += new KeyEventHandler(this.numSaturation_KeyDown);
			this.numSaturation.Leave += new EventHandler(this.numSaturation_Leave);
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			resources.ApplyResources(this.tbBright, "tbBright");
			this.tbBright.LargeChange = 2;
			this.tbBright.Maximum = 40;
			this.tbBright.Name = "tbBright";
			this.tbBright.TickFrequency = 15;
			this.tbBright.TickStyle = TickStyle.None;
			this.tbBright.Value = 6;
			this.tbBright.ValueChanged += new EventHandler(this.tbBright_ValueChanged);
			resources.ApplyResources(this.tbSaturation, "tbSaturation");
			this.tbSaturation.LargeChange = 2;
			this.tbSaturation.Maximum = 40;
			this.tbSaturation.Name = "tbSaturation";
			this.tbSaturation.TickFrequency = 15;
			this.tbSaturation.TickStyle = TickStyle.None;
			this.tbSaturation.Value = 6;
			this.tbSaturation.ValueChanged += new EventHandler(this.tbSaturation_ValueChanged);
			resources.ApplyResources(this.expando3, "expando3");
			this.expando3.ExpandedHeight = 160;
			this.expando3.Items.AddRange(new Control[]
			{
				this.grpColorAdjust
			});
			this.expando3.Name = "expando3";
			resources.ApplyResources(this.grpColorAdjust, "grpColorAdjust");
			this.grpColorAdjust.Controls.Add(this.numContrast);
			this.grpColorAdjust.Controls.Add(this.numLightness);
			this.grpColorAdjust.Controls.Add(this.tbContrast);
			this.grpColorAdjust.Controls.Add(this.label4);
			this.grpColorAdjust.Controls.Add(this.tbLightness);
			this.grpColorAdjust.Controls.Add(this.label3);
			this.grpColorAdjust.Name = "grpColorAdjust";
			this.grpColorAdjust.TabStop = false;
			resources.ApplyResources(this.numContrast, "numContrast");
			this.numContrast.Name = "numContrast";
			this.numContrast.KeyDown += new KeyEventHandler(this.numContrast_KeyDown);
			this.numContrast.Leave += new EventHandler(this.numContrast_Leave);
			resources.ApplyResources(this.numLightness, "numLightness");
			this.numLightness.Name = "numLightness";
			this.numLightness.KeyDown += new KeyEventHandler(this.numLightness_KeyDown);
			this.numLightness.Leave += new EventHandler(this.numLightness_Leave);
			resources.ApplyResources(this.tbContrast, "tbContrast");
			this.tbContrast.Maximum = 100;
			this.tbContrast.Name = "tbContrast";
			this.tbContrast.TickStyle = TickStyle.None;
			this.tbContrast.ValueChanged += new EventHandler(this.tbContrast_ValueChanged);
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			resources.ApplyResources(this.tbLightness, "tbLightness");
			this.tbLightness.Maximum = 100;
			this.tbLightness.Name = "tbLightness";
			this.tbLightness.TickStyle = TickStyle.None;
			this.tbLightness.Value = 50;
			this.tbLightness.ValueChanged += new EventHandler(this.tbLightness_ValueChanged);
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			resources.ApplyResources(this.expando4, "expando4");
			this.expando4.ExpandedHeight = 350;
			this.expando4.Items.AddRange(new Control[]
			{
				this.grpGeneratePreset,
				this.grpGenerateFX
			});
			this.expando4.Name = "expando4";
			resources.ApplyResources(this.grpGeneratePreset, "grpGeneratePreset");
			this.grpGeneratePreset.Controls.Add(this.btnGenerateTextureSetA);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateTextureSetB);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateRoad);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateRoadBase);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateWater);
			this.grpGeneratePreset.Controls.Add(this.btnGeneratePath);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateCarpet);
			this.grpGeneratePreset.Controls.Add(this.btnGenerateLava);
			this.grpGeneratePreset.Name = "grpGeneratePreset";
			this.grpGeneratePreset.TabStop = false;
			resources.ApplyResources(this.btnGenerateTextureSetA, "btnGenerateTextureSetA");
			this.btnGenerateTextureSetA.Checked = true;
			this.btnGenerateTextureSetA.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateTextureSetA.Name = "btnGenerateTextureSetA";
			this.btnGenerateTextureSetA.TabStop = true;
			this.toolTip.SetToolTip(this.btnGenerateTextureSetA, resources.GetString("btnGenerateTextureSetA.ToolTip"));
			this.btnGenerateTextureSetA.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.btnGenerateTextureSetB, "btnGenerateTextureSetB");
			this.btnGenerateTextureSetB.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateTextureSetB.Name = "btnGenerateTextureSetB";
			this.toolTip.SetToolTip(this.btnGenerateTextureSetB, resources.GetString("btnGenerateTextureSetB.ToolTip"));
			this.btnGenerateTextureSetB.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.btnGenerateRoad, "btnGenerateRoad");
			this.btnGenerateRoad.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateRoad.Name = "btnGenerateRoad";
			this.toolTip.SetToolTip(this.btnGenerateRoad, resources.GetString("btnGenerateRoad.ToolTip"));
			this.btnGenerateRoad.CheckedChanged += new EventHandler(this.btnGenerateRoad_CheckedChanged);
			resources.ApplyResources(this.btnGenerateRoadBase, "btnGenerateRoadBase");
			this.btnGenerateRoadBase.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateRoadBase.Name = "btnGenerateRoadBase";
			this.toolTip.SetToolTip(this.btnGenerateRoadBase, resources.GetString("btnGenerateRoadBase.ToolTip"));
			this.btnGenerateRoadBase.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.btnGenerateWater, "btnGenerateWater");
			this.btnGenerateWater.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateWater.Name = "btnGenerateWater";
			this.toolTip.SetToolTip(this.btnGenerateWater, resources.GetString("btnGenerateWater.ToolTip"));
			this.btnGenerateWater.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.btnGeneratePath, "btnGeneratePath");
			this.btnGeneratePath.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGeneratePath.Name = "btnGeneratePath";
			this.toolTip.SetToolTip(this.btnGeneratePath, resources.GetString("btnGeneratePath.ToolTip"));
			this.btnGeneratePath.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.btnGenerateCarpet, "btnGenerateCarpet");
			this.btnGenerateCarpet.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateCarpet.Name = "btnGenerateCarpet";
			this.toolTip.SetToolTip(this.btnGenerateCarpet, resources.GetString("btnGenerateCarpet.ToolTip"));
			this.btnGenerateCarpet.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.btnGenerateLava, "btnGenerateLava");
			this.btnGenerateLava.FlatAppearance.CheckedBackColor = Color.Silver;
			this.btnGenerateLava.Name = "btnGenerateLava";
			this.toolTip.SetToolTip(this.btnGenerateLava, resources.GetString("btnGenerateLava.ToolTip"));
			this.btnGenerateLava.CheckedChanged += new EventHandler(this.generatePreset_CheckedChanged);
			resources.ApplyResources(this.grpGenerateFX, "grpGenerateFX");
			this.grpGenerateFX.Controls.Add(this.label11);
			this.grpGenerateFX.Controls.Add(this.btnGenerateFoliage);
			this.grpGenerateFX.Controls.Add(this.btnGenerateBlood);
			this.grpGenerateFX.Controls.Add(this.btnGenerateFurnitureFootprint);
			this.grpGenerateFX.Name = "grpGenerateFX";
			this.grpGenerateFX.TabStop = false;
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			resources.ApplyResources(this.btnGenerateFoliage, "btnGenerateFoliage");
			this.btnGenerateFoliage.Name = "btnGenerateFoliage";
			this.toolTip.SetToolTip(this.btnGenerateFoliage, resources.GetString("btnGenerateFoliage.ToolTip"));
			this.btnGenerateFoliage.Click += new EventHandler(this.btnFixSeams_Click);
			resources.ApplyResources(this.btnGenerateBlood, "btnGenerateBlood");
			this.btnGenerateBlood.BackColor = Color.Black;
			this.btnGenerateBlood.Name = "btnGenerateBlood";
			this.btnGenerateBlood.UseVisualStyleBackColor = false;
			this.btnGenerateBlood.Click += new EventHandler(this.btnGenerateBlood_Click);
			resources.ApplyResources(this.btnGenerateFurnitureFootprint, "btnGenerateFurnitureFootprint");
			this.btnGenerateFurnitureFootprint.Name = "btnGenerateFurnitureFootprint";
			this.toolTip.SetToolTip(this.btnGenerateFurnitureFootprint, resources.GetString("btnGenerateFurnitureFootprint.ToolTip"));
			this.btnGenerateFurnitureFootprint.Click += new EventHandler(this.btnGenerateFurnitureFootprint_Click);
			resources.ApplyResources(this.expando7, "expando7");
			this.expando7.ExpandedHeight = 330;
			this.expando7.Items.AddRange(new Control[]
			{
				this.rbAutoOverlayErode,
				this.lstOverlays,
				this.btnAutoErode,
				this.btnClearOverlay
			});
			this.expando7.Name = "expando7";
			resources.ApplyResources(this.rbAutoOverlayErode, "rbAutoOverlayErode");
			this.rbAutoOverlayErode.Checked = true;
			this.rbAutoOverlayErode.Name = "rbAutoOverlayErode";
			this.rbAutoOverlayErode.TabStop = true;
			this.toolTip.SetToolTip(this.rbAutoOverlayErode, resources.GetString("rbAutoOverlayErode.ToolTip"));
			this.rbAutoOverlayErode.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			resources.ApplyResources(this.lstOverlays, "lstOverlays");
			this.lstOverlays.DrawMode = DrawMode.OwnerDrawFixed;
			this.lstOverlays.Name = "lstOverlays";
			this.lstOverlays.Sorted = true;
			this.lstOverlays.DrawItem += new DrawItemEventHandler(this.lstOverlays_DrawItem);
			this.lstOverlays.SelectedIndexChanged += new EventHandler(this.lstOverlays_SelectedIndexChanged);
			resources.ApplyResources(this.btnAutoErode, "btnAutoErode");
			this.btnAutoErode.Name = "btnAutoErode";
			this.btnAutoErode.Click += new EventHandler(this.btnAutoErode_Click);
			resources.ApplyResources(this.btnClearOverlay, "btnClearOverlay");
			this.btnClearOverlay.Name = "btnClearOverlay";
			this.btnClearOverlay.Click += new EventHandler(this.btnClearOverlay_Click);
			resources.ApplyResources(this.expando8, "expando8");
			this.expando8.ExpandedHeight = 320;
			this.expando8.Items.AddRange(new Control[]
			{
				this.grpTextureSet
			});
			this.expando8.Name = "expando8";
			resources.ApplyResources(this.grpTextureSet, "grpTextureSet");
			this.grpTextureSet.Controls.Add(this.label22);
			this.grpTextureSet.Controls.Add(this.label23);
			this.grpTextureSet.Controls.Add(this.label24);
			this.grpTextureSet.Controls.Add(this.label19);
			this.grpTextureSet.Controls.Add(this.label20);
			this.grpTextureSet.Controls.Add(this.label21);
			this.grpTextureSet.Controls.Add(this.label12);
			this.grpTextureSet.Controls.Add(this.rbTextureSetF);
			this.grpTextureSet.Controls.Add(this.rbTextureSetE);
			this.grpTextureSet.Controls.Add(this.rbTextureSetD);
			this.grpTextureSet.Controls.Add(this.rbTextureSetC);
			this.grpTextureSet.Controls.Add(this.rbTextureSetB);
			this.grpTextureSet.Controls.Add(this.rbTextureSetA);
			this.grpTextureSet.Name = "grpTextureSet";
			this.grpTextureSet.TabStop = false;
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			resources.ApplyResources(this.label24, "label24");
			this.label24.Name = "label24";
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			resources.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			resources.ApplyResources(this.rbTextureSetF, "rbTextureSetF");
			this.rbTextureSetF.AutoCheck = false;
			this.rbTextureSetF.Name = "rbTextureSetF";
			this.rbTextureSetF.UseVisualStyleBackColor = false;
			this.rbTextureSetF.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			this.rbTextureSetF.MouseUp += new MouseEventHandler(this.textureSet_MouseUp);
			resources.ApplyResources(this.rbTextureSetE, "rbTextureSetE");
			this.rbTextureSetE.AutoCheck = false;
			this.rbTextureSetE.Name = "rbTextureSetE";
			this.rbTextureSetE.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			this.rbTextureSetE.MouseUp += new MouseEventHandler(this.textureSet_MouseUp);
			resources.ApplyResources(this.rbTextureSetD, "rbTextureSetD");
			this.rbTextureSetD.AutoCheck = false;
			this.rbTextureSetD.Name = "rbTextureSetD";
			this.rbTextureSetD.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			this.rbTextureSetD.MouseUp += new MouseEventHandler(this.textureSet_MouseUp);
			resources.ApplyResources(this.rbTextureSetC, "rbTextureSetC");
			this.rbTextureSetC.AutoCheck = false;
			this.rbTextureSetC.Name = "rbTextureSetC";
			this.rbTextureSetC.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			this.rbTextureSetC.MouseUp += new MouseEventHandler(this.textureSet_MouseUp);
			resources.ApplyResources(this.rbTextureSetB, "rbTextureSetB");
			this.rbTextureSetB.AutoCheck = false;
			this.rbTextureSetB.Name = "rbTextureSetB";
			this.rbTextureSetB.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			this.rbTextureSetB.MouseUp += new MouseEventHandler(this.textureSet_MouseUp);
			resources.ApplyResources(this.rbTextureSetA, "rbTextureSetA");
			this.rbTextureSetA.AutoCheck = false;
			this.rbTextureSetA.Name = "rbTextureSetA";
			this.rbTextureSetA.CheckedChanged += new EventHandler(this.textureSet_CheckedChanged);
			this.rbTextureSetA.MouseUp += new MouseEventHandler(this.textureSet_MouseUp);
			resources.ApplyResources(this.expando9, "expando9");
			this.expando9.ExpandedHeight = 350;
			this.expando9.Items.AddRange(new Control[]
			{
				this.rbTextureStoreTexture,
				this.rbTextureStoreSetTexture,
				this.lstTextures,
				this.label1,
				this.label13
			});
			this.expando9.Name = "expando9";
			resources.ApplyResources(this.rbTextureStoreTexture, "rbTextureStoreTexture");
			this.rbTextureStoreTexture.FlatAppearance.CheckedBackColor = Color.Silver;
			this.rbTextureStoreTexture.Name = "rbTextureStoreTexture";
			this.rbTextureStoreTexture.CheckedChanged += new EventHandler(this.textureStore_CheckedChanged);
			resources.ApplyResources(this.rbTextureStoreSetTexture, "rbTextureStoreSetTexture");
			this.rbTextureStoreSetTexture.FlatAppearance.CheckedBackColor = Color.Silver;
			this.rbTextureStoreSetTexture.Name = "rbTextureStoreSetTexture";
			this.rbTextureStoreSetTexture.CheckedChanged += new EventHandler(this.textureStore_CheckedChanged);
			resources.ApplyResources(this.lstTextures, "lstTextures");
			this.lstTextures.DrawMode = DrawMode.OwnerDrawFixed;
			this.lstTextures.Name = "lstTextures";
			this.lstTextures.SelectionMode = SelectionMode.MultiSimple;
			this.lstTextures.Sorted = true;
			this.lstTextures.DrawItem += new DrawItemEventHandler(this.lstTextures_DrawItem);
			this.lstTextures.SelectedIndexChanged += new EventHandler(this.lstTextures_SelectedIndexChanged);
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			resources.ApplyResources(this.expando10, "expando10");
			this.expando10.ExpandedHeight = 500;
			this.expando10.Items.AddRange(new Control[]
			{
				this.grpNoCreep,
				this.groupBox4,
				this.button1,
				this.label5,
				this.tbTerrainMaxHeight,
				this.numTerrainMaxHeight,
				this.label8,
				this.tbSeaLevel,
				this.trackBar8,
				this.tbMapPanning,
				this.tbMapTilt,
				this.numSeaLevel,
				this.numTileProximity,
				this.numElevationPitch,
				this.numRotationBearing,
				this.label25,
				this.label26,
				this.label27,
				this.label28
			});
			this.expando10.Name = "expando10";
			resources.ApplyResources(this.grpNoCreep, "grpNoCreep");
			this.grpNoCreep.Controls.Add(this.rbNoCreepEdit);
			this.grpNoCreep.Controls.Add(this.rbNoCreepView);
			this.grpNoCreep.Name = "grpNoCreep";
			this.grpNoCreep.TabStop = false;
			resources.ApplyResources(this.rbNoCreepEdit, "rbNoCreepEdit");
			this.rbNoCreepEdit.FlatAppearance.CheckedBackColor = Color.Silver;
			this.rbNoCreepEdit.Name = "rbNoCreepEdit";
			this.rbNoCreepEdit.TabStop = true;
			this.rbNoCreepEdit.UseVisualStyleBackColor = false;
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
			this.btnExpandIntegrity.Click += new EventHandler(this.btnExpandIntegrity_Click);
			resources.ApplyResources(this.btnSoftEdge, "btnSoftEdge");
			this.btnSoftEdge.Name = "btnSoftEdge";
			this.btnSoftEdge.UseVisualStyleBackColor = false;
			this.btnSoftEdge.Click += new EventHandler(this.btnSoftEdge_Click);
			resources.ApplyResources(this.btnFixSeams, "btnFixSeams");
			this.btnFixSeams.Name = "btnFixSeams";
			this.btnFixSeams.UseVisualStyleBackColor = false;
			this.btnFixSeams.Click += new EventHandler(this.btnFixSeams_Click);
			resources.ApplyResources(this.button1, "button1");
			this.button1.BackColor = Color.FromArgb(193, 219, 247);
			this.button1.ForeColor = SystemColors.ControlText;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			resources.ApplyResources(this.tbTerrainMaxHeight, "TerrainMaxHeight");
			this.tbTerrainMaxHeight.Maximum = 10000;
			this.tbTerrainMaxHeight.Name = "TerrainMaxHeight";
			this.tbTerrainMaxHeight.TickStyle = TickStyle.None;
			this.tbTerrainMaxHeight.Value = 5500;
			this.tbTerrainMaxHeight.ValueChanged += new EventHandler(this.tbTerrainMaxHeight_ValueChanged);
			resources.ApplyResources(this.numTerrainMaxHeight, "numTerrainMaxHeight");
			this.numTerrainMaxHeight.Name = "numTerrainMaxHeight";
			this.numTerrainMaxHeight.KeyDown += new KeyEventHandler(this.numTerrainMaxHeight_KeyDown);
			this.numTerrainMaxHeight.Leave += new EventHandler(this.numTerrainMaxHeight_Leave);
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			resources.ApplyResources(this.tbSeaLevel, "SeaLevel");
			this.tbSeaLevel.Maximum = 10000;
			this.tbSeaLevel.Name = "SeaLevel";
			this.tbSeaLevel.TickStyle = TickStyle.None;
			this.tbSeaLevel.Value = 5190;
			this.tbSeaLevel.ValueChanged += new EventHandler(this.tbSeaLevel_ValueChanged);
			resources.ApplyResources(this.trackBar8, "trackBar8");
			this.trackBar8.Maximum = 10000;
			this.trackBar8.Name = "trackBar8";
			this.trackBar8.TickStyle = TickStyle.None;
			this.trackBar8.Value = 4710;
			this.trackBar8.ValueChanged += new EventHandler(this.trackBar8_ValueChanged);
			resources.ApplyResources(this.tbMapPanning, "MapPanning");
			this.tbMapPanning.Maximum = 10000;
			this.tbMapPanning.Name = "MapPanning";
			this.tbMapPanning.TickStyle = TickStyle.None;
			this.tbMapPanning.Value = 3365;
			this.tbMapPanning.ValueChanged += new EventHandler(this.tbMapPanning_ValueChanged);
			resources.ApplyResources(this.tbMapTilt, "MapTilt");
			this.tbMapTilt.Maximum = 10000;
			this.tbMapTilt.Name = "MapTilt";
			this.tbMapTilt.TickStyle = TickStyle.None;
			this.tbMapTilt.ValueChanged += new EventHandler(this.tbMapTilt_ValueChanged);
			resources.ApplyResources(this.numSeaLevel, "numSeaLevel");
			this.numSeaLevel.Name = "numSeaLevel";
			this.numSeaLevel.KeyDown += new KeyEventHandler(this.numSeaLevel_KeyDown);
			this.numSeaLevel.Leave += new EventHandler(this.numSeaLevel_Leave);
			resources.ApplyResources(this.numTileProximity, "numTileProximity");
			this.numTileProximity.Name = "numTileProximity";
			this.numTileProximity.KeyDown += new KeyEventHandler(this.numTileProximity_KeyDown);
			this.numTileProximity.Leave += new EventHandler(this.numTileProximity_Leave);
			resources.ApplyResources(this.numElevationPitch, "numElevationPitch");
			this.numElevationPitch.Name = "numElevationPitch";
			this.numElevationPitch.KeyDown += new KeyEventHandler(this.numElevationPitch_KeyDown);
			this.numElevationPitch.Leave += new EventHandler(this.numElevationPitch_Leave);
			resources.ApplyResources(this.numRotationBearing, "numRotationBearing");
			this.numRotationBearing.Name = "numRotationBearing";
			this.numRotationBearing.KeyDown += new KeyEventHandler(this.numRotationBearing_KeyDown);
			this.numRotationBearing.Leave += new EventHandler(this.numRotationBearing_Leave);
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			resources.ApplyResources(this.label26, "label26");
			this.label26.Name = "label26";
			resources.ApplyResources(this.label27, "label27");
			this.label27.Name = "label27";
			resources.ApplyResources(this.label28, "label28");
			this.label28.Name = "label28";
			resources.ApplyResources(this.expando6, "expando6");
			this.expando6.ExpandedHeight = 480;
			this.expando6.Items.AddRange(new Control[]
			{
				this.tbNearLightsVandD,
				this.tbNearLightsERandNL,
				this.tbNearLightsColorR,
				this.tbNearLightsColorG,
				this.numNearLightsVandD,
				this.numNearLightsERandNL,
				this.numNearLightsColorR,
				this.numNearLightsColorG,
				this.label17,
				this.label18,
				this.label9,
				this.label10,
				this.lstLighting
			});
			this.expando6.Name = "expando6";
			resources.ApplyResources(this.tbNearLightsVandD, "NearLightsVandD");
			this.tbNearLightsVandD.Maximum = 10000;
			this.tbNearLightsVandD.Name = "NearLightsVandD";
			this.tbNearLightsVandD.TickStyle = TickStyle.None;
			this.tbNearLightsVandD.Value = 8535;
			this.tbNearLightsVandD.ValueChanged += new EventHandler(this.tbNearLightsVandD_ValueChanged);
			resources.ApplyResources(this.tbNearLightsERandNL, "NearLightsERandNL");
			this.tbNearLightsERandNL.Maximum = 10000;
			this.tbNearLightsERandNL.Name = "NearLightsERandNL";
			this.tbNearLightsERandNL.TickStyle = TickStyle.None;
			this.tbNearLightsERandNL.Value = 8535;
			this.tbNearLightsERandNL.ValueChanged += new EventHandler(this.tbNearLightsERandNL_ValueChanged);
			resources.ApplyResources(this.tbNearLightsColorR, "NearLightsColorR");
			this.tbNearLightsColorR.Maximum = 10000;
			this.tbNearLightsColorR.Name = "NearLightsColorR";
			this.tbNearLightsColorR.TickStyle = TickStyle.None;
			this.tbNearLightsColorR.Value = 192;
			this.tbNearLightsColorR.ValueChanged += new EventHandler(this.tbNearLightsColorR_ValueChanged);
			resources.ApplyResources(this.tbNearLightsColorG, "NearLightsColorG");
			this.tbNearLightsColorG.Maximum = 10000;
			this.tbNearLightsColorG.Name = "NearLightsColorG";
			this.tbNearLightsColorG.TickStyle = TickStyle.None;
			this.tbNearLightsColorG.ValueChanged += new EventHandler(this.tbNearLightsColorG_ValueChanged);
			resources.ApplyResources(this.numNearLightsVandD, "numNearLightsVandD");
			this.numNearLightsVandD.Name = "numNearLightsVandD";
			this.numNearLightsVandD.KeyDown += new KeyEventHandler(this.numNearLightsVandD_KeyDown);
			this.numNearLightsVandD.Leave += new EventHandler(this.numNearLightsVandD_Leave);
			resources.ApplyResources(this.numNearLightsERandNL, "numNearLightsERandNL");
			this.numNearLightsERandNL.Name = "numNearLightsERandNL";
			this.numNearLightsERandNL.KeyDown += new KeyEventHandler(this.numNearLightsERandNL_KeyDown);
			this.numNearLightsERandNL.Leave += new EventHandler(this.numNearLightsERandNL_Leave);
			resources.ApplyResources(this.numNearLightsColorR, "numNearLightsColorR");
			this.numNearLightsColorR.Name = "numNearLightsColorR";
			this.numNearLightsColorR.KeyDown += new KeyEventHandler(this.numNearLightsColorR_KeyDown);
			this.numNearLightsColorR.Leave += new EventHandler(this.numNearLightsColorR_Leave);
			resources.ApplyResources(this.numNearLightsColorG, "numNearLightsColorG");
			this.numNearLightsColorG.Name = "numNearLightsColorG";
			this.numNearLightsColorG.KeyDown += new KeyEventHandler(this.numNearLightsColorG_KeyDown);
			this.numNearLightsColorG.Leave += new EventHandler(this.numNearLightsColorG_Leave);
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			resources.ApplyResources(this.lstLighting, "lstLighting");
			this.lstLighting.DrawMode = DrawMode.OwnerDrawFixed;
			this.lstLighting.FormattingEnabled = true;
			this.lstLighting.Name = "lstLighting";
			this.lstLighting.DrawItem += new DrawItemEventHandler(this.lstLighting_DrawItem);
			this.lstLighting.SelectedIndexChanged += new EventHandler(this.lstLighting_SelectedIndexChanged);
			resources.ApplyResources(this.expando5, "expando5");
			this.expando5.ExpandedHeight = 480;
			this.expando5.Items.AddRange(new Control[]
			{
				this.label29,
				this.label30,
				this.label31,
				this.label32,
				this.numNearLightsVandDStatic,
				this.numNearLightsERandNLStatic,
				this.numNearLightsColorRStatic,
				this.numNearLightsColorGStatic,
				this.lstStaticLight,
				this.tbNearLightsVandDStatic,
				this.tbNearLightsERandNLStatic,
				this.tbNearLightsColorRStatic,
				this.tbNearLightsColorGStatic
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
			resources.ApplyResources(this.numNearLightsVandDStatic, "numNearLightsVandDStatic");
			this.numNearLightsVandDStatic.Name = "numNearLightsVandDStatic";
			this.numNearLightsVandDStatic.KeyDown += new KeyEventHandler(this.numNearLightsVandDStatic_KeyDown);
			this.numNearLightsVandDStatic.Leave += new EventHandler(this.numNearLightsVandDStatic_Leave);
			resources.ApplyResources(this.numNearLightsERandNLStatic, "numNearLightsERandNLStatic");
			this.numNearLightsERandNLStatic.Name = "numNearLightsERandNLStatic";
			this.numNearLightsERandNLStatic.KeyDown += new KeyEventHandler(this.numNearLightsERandNLStatic_KeyDown);
			this.numNearLightsERandNLStatic.Leave += new EventHandler(this.numNearLightsERandNLStatic_Leave);
			resources.ApplyResources(this.numNearLightsColorRStatic, "numNearLightsColorRStatic");
			this.numNearLightsColorRStatic.Name = "numNearLightsColorRStatic";
			this.numNearLightsColorRStatic.KeyDown += new KeyEventHandler(this.numNearLightsColorRStatic_KeyDown);
			this.numNearLightsColorRStatic.Leave += new EventHandler(this.numNearLightsColorRStatic_Leave);
			resources.ApplyResources(this.numNearLightsColorGStatic, "numNearLightsColorGStatic");
			this.numNearLightsColorGStatic.Name = "numNearLightsColorGStatic";
			this.numNearLightsColorGStatic.KeyDown += new KeyEventHandler(this.numNearLightsColorGStatic_KeyDown);
			this.numNearLightsColorGStatic.Leave += new EventHandler(this.numNearLightsColorGStatic_Leave);
			resources.ApplyResources(this.lstStaticLight, "lstStaticLight");
			this.lstStaticLight.DrawMode = DrawMode.OwnerDrawFixed;
			this.lstStaticLight.FormattingEnabled = true;
			this.lstStaticLight.Name = "lstStaticLight";
			this.lstStaticLight.DrawItem += new DrawItemEventHandler(this.lstStaticLight_DrawItem);
			this.lstStaticLight.SelectedIndexChanged += new EventHandler(this.lstStaticLight_SelectedIndexChanged);
			resources.ApplyResources(this.tbNearLightsVandDStatic, "NearLightsVandDStatic");
			this.tbNearLightsVandDStatic.Maximum = 10000;
			this.tbNearLightsVandDStatic.Name = "NearLightsVandDStatic";
			this.tbNearLightsVandDStatic.TickStyle = TickStyle.None;
			this.tbNearLightsVandDStatic.ValueChanged += new EventHandler(this.tbNearLightsVandDStatic_ValueChanged);
			resources.ApplyResources(this.tbNearLightsERandNLStatic, "NearLightsERandNLStatic");
			this.tbNearLightsERandNLStatic.Maximum = 10000;
			this.tbNearLightsERandNLStatic.Name = "NearLightsERandNLStatic";
			this.tbNearLightsERandNLStatic.TickStyle = TickStyle.None;
			this.tbNearLightsERandNLStatic.Value = 5000;
			this.tbNearLightsERandNLStatic.ValueChanged += new EventHandler(this.tbNearLightsERandNLStatic_ValueChanged);
			resources.ApplyResources(this.tbNearLightsColorRStatic, "NearLightsColorRStatic");
			this.tbNearLightsColorRStatic.Maximum = 10000;
			this.tbNearLightsColorRStatic.Name = "NearLightsColorRStatic";
			this.tbNearLightsColorRStatic.TickStyle = TickStyle.None;
			this.tbNearLightsColorRStatic.Value = 96;
			this.tbNearLightsColorRStatic.ValueChanged += new EventHandler(this.tbNearLightsColorRStatic_ValueChanged);
			resources.ApplyResources(this.tbNearLightsColorGStatic, "NearLightsColorGStatic");
			this.tbNearLightsColorGStatic.Maximum = 10000;
			this.tbNearLightsColorGStatic.Name = "NearLightsColorGStatic";
			this.tbNearLightsColorGStatic.TickStyle = TickStyle.None;
			this.tbNearLightsColorGStatic.ValueChanged += new EventHandler(this.tbNearLightsColorGStatic_ValueChanged);
			resources.ApplyResources(this.expando11, "expando11");
			this.expando11.ExpandedHeight = 480;
			this.expando11.Items.AddRange(new Control[]
			{
				this.tbDayLightsVandD,
				this.tbDayLightsERandNL,
				this.tbDayLightsColorR,
				this.tbDayLightsColorG,
				this.label33,
				this.label34,
				this.label35,
				this.label36,
				this.numDayLightsVandD,
				this.numDayLightsERandNL,
				this.numDayLightsColorR,
				this.numDayLightsColorG,
				this.lstDayLight
			});
			this.expando11.Name = "expando11";
			resources.ApplyResources(this.tbDayLightsVandD, "DayLightsVandD");
			this.tbDayLightsVandD.Maximum = 10000;
			this.tbDayLightsVandD.Name = "DayLightsVandD";
			this.tbDayLightsVandD.TickStyle = TickStyle.None;
			this.tbDayLightsVandD.Value = 6033;
			this.tbDayLightsVandD.ValueChanged += new EventHandler(this.tbDayLightsVandD_ValueChanged);
			resources.ApplyResources(this.tbDayLightsERandNL, "DayLightsERandNL");
			this.tbDayLightsERandNL.Maximum = 10000;
			this.tbDayLightsERandNL.Name = "DayLightsERandNL";
			this.tbDayLightsERandNL.TickStyle = TickStyle.None;
			this.tbDayLightsERandNL.Value = 107;
			this.tbDayLightsERandNL.ValueChanged += new EventHandler(this.tbDayLightsERandNL_ValueChanged);
			resources.ApplyResources(this.tbDayLightsColorR, "DayLightsColorR");
			this.tbDayLightsColorR.Maximum = 10000;
			this.tbDayLightsColorR.Name = "DayLightsColorR";
			this.tbDayLightsColorR.TickStyle = TickStyle.None;
			this.tbDayLightsColorR.Value = 192;
			this.tbDayLightsColorR.ValueChanged += new EventHandler(this.tbDayLightsColorR_ValueChanged);
			resources.ApplyResources(this.tbDayLightsColorG, "DayLightsColorG");
			this.tbDayLightsColorG.Maximum = 10000;
			this.tbDayLightsColorG.Name = "DayLightsColorG";
			this.tbDayLightsColorG.TickStyle = TickStyle.None;
			this.tbDayLightsColorG.ValueChanged += new EventHandler(this.tbDayLightsColorG_ValueChanged);
			resources.ApplyResources(this.label33, "label33");
			this.label33.Name = "label33";
			resources.ApplyResources(this.label34, "label34");
			this.label34.Name = "label34";
			resources.ApplyResources(this.label35, "label35");
			this.label35.Name = "label35";
			resources.ApplyResources(this.label36, "label36");
			this.label36.Name = "label36";
			resources.ApplyResources(this.numDayLightsVandD, "numDayLightsVandD");
			this.numDayLightsVandD.Name = "numDayLightsVandD";
			this.numDayLightsVandD.KeyDown += new KeyEventHandler(this.numDayLightsVandD_KeyDown);
			this.numDayLightsVandD.Leave += new EventHandler(this.numDayLightsVandD_Leave);
			resources.ApplyResources(this.numDayLightsERandNL, "numDayLightsERandNL");
			this.numDayLightsERandNL.Name = "numDayLightsERandNL";
			this.numDayLightsERandNL.KeyDown += new KeyEventHandler(this.numDayLightsERandNL_KeyDown);
			this.numDayLightsERandNL.Leave += new EventHandler(this.numDayLightsERandNL_Leave);
			resources.ApplyResources(this.numDayLightsColorR, "numDayLightsColorR");
			this.numDayLightsColorR.Name = "numDayLightsColorR";
			this.numDayLightsColorR.KeyDown += new KeyEventHandler(this.numDayLightsColorR_KeyDown);
			this.numDayLightsColorR.Leave += new EventHandler(this.numDayLightsColorR_Leave);
			resources.ApplyResources(this.numDayLightsColorG, "numDayLightsColorG");
			this.numDayLightsColorG.Name = "numDayLightsColorG";
			this.numDayLightsColorG.KeyDown += new KeyEventHandler(this.numDayLightsColorG_KeyDown);
			this.numDayLightsColorG.Leave += new EventHandler(this.numDayLightsColorG_Leave);
			resources.ApplyResources(this.lstDayLight, "lstDayLight");
			this.lstDayLight.DrawMode = DrawMode.OwnerDrawFixed;
			this.lstDayLight.FormattingEnabled = true;
			this.lstDayLight.Name = "lstDayLight";
			this.lstDayLight.DrawItem += new DrawItemEventHandler(this.lstDayLight_DrawItem);
			this.lstDayLight.SelectedIndexChanged += new EventHandler(this.lstDayLight_SelectedIndexChanged);
			resources.ApplyResources(this.toolTip, "NWN2ToolTip");
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Name = "NWN2TerrainEditorForm";
			this.panel1.ResumeLayout(false);
			this.taskPane1.EndInit();
			this.taskPane1.ResumeLayout(false);
			this.expando2.EndInit();
			this.expando2.ResumeLayout(false);
			this.expando1.EndInit();
			this.expando1.ResumeLayout(false);
			this.grpTexturesBasic.ResumeLayout(false);
			this.grpTexturesBasic.PerformLayout();
			this.tbDiffuse.EndInit();
			this.tbNormalMap.EndInit();
			this.tbBright.EndInit();
			this.tbSaturation.EndInit();
			this.expando3.EndInit();
			this.expando3.ResumeLayout(false);
			this.grpColorAdjust.ResumeLayout(false);
			this.grpColorAdjust.PerformLayout();
			this.tbContrast.EndInit();
			this.tbLightness.EndInit();
			this.expando4.EndInit();
			this.expando4.ResumeLayout(false);
			this.grpGeneratePreset.ResumeLayout(false);
			this.grpGenerateFX.ResumeLayout(false);
			this.expando7.EndInit();
			this.expando7.ResumeLayout(false);
			this.expando8.EndInit();
			this.expando8.ResumeLayout(false);
			this.grpTextureSet.ResumeLayout(false);
			this.expando9.EndInit();
			this.expando9.ResumeLayout(false);
			this.expando10.EndInit();
			this.expando10.ResumeLayout(false);
			this.expando10.PerformLayout();
			this.grpNoCreep.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tbTerrainMaxHeight.EndInit();
			this.tbSeaLevel.EndInit();
			this.trackBar8.EndInit();
			this.tbMapPanning.EndInit();
			this.tbMapTilt.EndInit();
			this.expando6.EndInit();
			this.expando6.ResumeLayout(false);
			this.expando6.PerformLayout();
			this.tbNearLightsVandD.EndInit();
			this.tbNearLightsERandNL.EndInit();
			this.tbNearLightsColorR.EndInit();
			this.tbNearLightsColorG.EndInit();
			this.expando5.EndInit();
			this.expando5.ResumeLayout(false);
			this.expando5.PerformLayout();
			this.tbNearLightsVandDStatic.EndInit();
			this.tbNearLightsERandNLStatic.EndInit();
			this.tbNearLightsColorRStatic.EndInit();
			this.tbNearLightsColorGStatic.EndInit();
			this.expando11.EndInit();
			this.expando11.ResumeLayout(false);
			this.expando11.PerformLayout();
			this.tbDayLightsVandD.EndInit();
			this.tbDayLightsERandNL.EndInit();
			this.tbDayLightsColorR.EndInit();
			this.tbDayLightsColorG.EndInit();
			base.ResumeLayout(false);
		}
	}
}
