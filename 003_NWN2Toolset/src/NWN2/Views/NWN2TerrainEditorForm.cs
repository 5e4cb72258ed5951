/*
 * Holds the state and startup setup of a terrain-editing user control: brush settings, texture,
 * grass and water name slots, the selected tile, and the many WinForms and XPExplorerBar controls
 * it lays out. The constructor calls InitializeComponent first so the controls exist. It then
 * fills the string arrays and resets every terrain brush entry to the shared 6/6/5000 defaults.
 * Next it sets both radius sliders to 6 before calling saveTerrainSettings, builds four size
 * presets and pairs each parameter radio button with its label. Dispose releases the component
 * container along with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using XPExplorerBar;

namespace NWN2Toolset.NWN2.Views
{
	public partial class NWN2TerrainEditorForm : UserControl
	{
		/// <summary>
		/// No initializer and the constructor never sets it, so it starts at the enum's default
		/// value until other code in the class assigns it.
		/// </summary>
		private NWN2TerrainEditorForm.BrushType TerrainBrushType;

		private bool m_bClearingRadioButtons;

		/// <summary>
		/// Both tile grid indices start at -1, a value no zero-based grid position takes, rather
		/// than at 0.
		/// </summary>
		private int SelectedTileGridIndexX = -1;

		private int SelectedTileGridIndexY = -1;

		private int iTextureCount;

		/// <summary>
		/// The terrain, texture, grass and water brushes all start from the same arguments; 0x1388
		/// is 5000, so each begins as 6, 6, 5000, 5000.
		/// </summary>
		private NWN2TerrainEditorForm.EnvironmentBrush m_cTerrainSettings = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush m_cTextureSettings = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush m_cGrassSettings = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush m_cWaterSettings = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		/// <summary>
		/// Four size presets, which the constructor fills from the smallest (1, 2) to the largest
		/// (15, 15).
		/// </summary>
		private NWN2TerrainEditorForm.EnvironmentBrush[] _aBrushSizePreset = new NWN2TerrainEditorForm.EnvironmentBrush[4];

		/// <summary>
		/// Eleven terrain brush entries, each given Inner 6, Outer 6 and Value 5000 by the
		/// constructor loop.
		/// </summary>
		private NWN2TerrainEditorForm.EnvironmentBrush[] _aTerrainSettings = new NWN2TerrainEditorForm.EnvironmentBrush[11];

		private int lastColorIndex = 0;

		private Label label16;

		private Label label15;

		private Label label7;

		private Label TerrainValue2Title;

		private TextBox TerrainInnerBrushRadius;

		private TextBox TerrainOuterBrushRadius;

		private TextBox GrassSizeText;

		private TextBox GrassVariationText;

		private ListBox comboBox2;

		/// <summary>
		/// Six texture path slots, all set to string.Empty in the constructor, so none is null
		/// right after construction.
		/// </summary>
		private string[] aTexturePath = new string[6];

		private string TerrainBrushTexturePath = string.Empty;

		private string[] m_WaterTextureName = new string[3];

		private Label TParameterButton3;

		private Label TParameterButton2;

		private Label TParameterButton1;

		private ListBox waterNormalMap_cb2;

		private Label label2;

		private Label label6;

		private Label label4;

		private Label label3;

		private TextBox TextBox_WaterRippleX0;

		private TextBox TextBox_WaterRippleY0;

		private TextBox TextBox_Smoothness0;

		private TextBox TextBox_RefractBias0;

		private ListBox comboBox1;

		private string[] aGrassName = new string[3];

		private TrackBar GrassSizeSlider;

		private TrackBar GrassVariationSlider;

		private TrackBar TrackBar_WaterRippleX0;

		private TrackBar TrackBar_WaterRippleY0;

		private TrackBar TrackBar_Smoothness0;

		private TrackBar TrackBar_RefractBias0;

		private TrackBar TrackBar_RefractPower0;

		private TrackBar TrackBar_WaterScroll1X0;

		private Label TParameterButton6;

		private Label TParameterButton5;

		private Label TParameterButton4;

		private Label label11;

		private TextBox TerrainValue2Textbox;

		private TrackBar TerrainValue2Slider;

		private GroupBox grpTexturesBasic;

		private GroupBox grpColorAdjust;

		private GroupBox grpGeneratePreset;

		private Label btnSelectedTile;

		private ListBox lstOverlays;

		private Button btnTex00;

		private RadioButton TerrainParameterChangeButton;

		private RadioButton btnGenerateTextureSetB;

		private RadioButton TerrainElevationModeSmooth;

		private RadioButton btnGenerateWater;

		private RadioButton TParameter1;

		private RadioButton TParameter2;

		private RadioButton TParameter3;

		private RadioButton TParameter4;

		private RadioButton TerrainElevationMode;

		private RadioButton TextureModeButton;

		private RadioButton btnGenerateRoad;

		private RadioButton btnGeneratePath;

		private RadioButton btnGenerateCarpet;

		private RadioButton btnGenerateLava;

		private Button btnGenerateBlood;

		private Button btnTex01;

		private RadioButton TParameter5;

		private RadioButton TParameter6;

		private RadioButton TerrainBrushTextureChange;

		private Panel panel1;

		private ToolTip toolTip;

		private RadioButton rbTextureStoreTexture;

		private RadioButton GrassParameterChangeButton;

		private Button btnTex02;

		private TaskPane taskPane1;

		private Expando expando2;

		private Expando TerrainInnerControlsPanel;

		private Expando UnifiedBrushControlsPanel;

		private Expando TerrainInnerControlsPanel2;

		private Expando TextureInnerControlsPanel;

		private Expando TextureInnerControlsPanel2;

		private RadioButton GrassMode;

		private Expando GrassInnerControlsPanel;

		private GroupBox grpGenerateFX;

		private Button btnTex03;

		private Button btnGenerateFoliage;

		private Button TileFlatten;

		private Button btnAutoErode;

		private TextBox TerrainValueTextbox;

		private TrackBar TerrainValueSlider;

		private TextBox TextBox_RefractPower0;

		private TextBox TextBox_WaterScroll1X0;

		private Label label1;

		private Label textTerrainTile;

		private TrackBar TerrainOuterBrushRadiusSlider;

		private TrackBar TerrainInnerBrushRadiusSlider;

		private Label label5;

		private Label label8;

		private GroupBox grpTextureSet;

		private Label label25;

		private TrackBar TrackBar_WaterScroll1Y0;

		private Label label26;

		private TrackBar TrackBar_WaterScroll1Rate0;

		private TextBox TextBox_WaterScroll1Y0;

		private TextBox TextBox_WaterScroll1Rate0;

		private Label label27;

		private ListBox TextureListBox;

		private Label label28;

		private Label label17;

		private Button btnClearOverlay;

		private Expando WaterControlsPanel;

		private RadioButton WaterParameterChangeButton;

		private RadioButton rbNoCreepView;

		private RadioButton WaterMode;

		private Button btnExpandIntegrity;

		private GroupBox grpNoCreep;

		private GroupBox groupBox4;

		private Expando expando6;

		private Expando expando5;

		private Expando expando11;

		private Button btnSoftEdge;

		private Label label18;

		private Label label9;

		private TrackBar TrackBar_WaterScroll1Angle0;

		private TextBox TextBox_WaterScroll1Angle0;

		private Label label10;

		private TrackBar TrackBar_WaterScroll2X0;

		private TrackBar TrackBar_WaterScroll2Y0;

		private TrackBar TrackBar_WaterScroll2Rate0;

		private TrackBar TrackBar_WaterScroll2Angle0;

		private TextBox TextBox_WaterScroll2X0;

		private TextBox TextBox_WaterScroll2Y0;

		private TextBox TextBox_WaterScroll2Rate0;

		private TextBox TextBox_WaterScroll2Angle0;

		private Label label29;

		private Label label30;

		private Label label31;

		private Label label32;

		private Button btnFixSeams;

		private Button WaterColorButton0;

		private TrackBar TrackBar_WaterScroll3X0;

		private TrackBar TrackBar_WaterScroll3Y0;

		private TrackBar TrackBar_WaterScroll3Rate0;

		private TrackBar TrackBar_WaterScroll3Angle0;

		private TextBox TextBox_WaterScroll3X0;

		private TextBox TextBox_WaterScroll3Y0;

		private TextBox TextBox_WaterScroll3Rate0;

		private TextBox TextBox_WaterScroll3Angle0;

		private Label label33;

		private Label label34;

		private Label label35;

		private Label label36;

		private Panel UnifiedBrushControlsPanel2;

		private TrackBar TerrainValueSlider2;

		private Button TileUnFlatten;

		private RadioButton rbUVAnimate1;

		private RadioButton rbUVAnimate2;

		private RadioButton rbUVAnimate3;

		private ComboBox TerrainModeAddRemoveCombo;

		private Button TerrainModeAddRemove;

		private int RapidPen_Width;

		private int RapidPen_Height;

		/// <summary>
		/// Container for designer-created components; Dispose releases it only when it is non-null.
		/// </summary>
		private IContainer components;

		private bool avoidRecursiveCall;

		private bool m_bDontUpdate;

		public NWN2TerrainEditorForm()
		{
			// Must run first, because the steps below write to sliders, radio buttons and labels
			// that exist only once it has built them.
			this.InitializeComponent();
			for (int i = 0; i < 6; i++)
			{
				this.aTexturePath[i] = string.Empty;
			}
			for (int j = 0; j < 2; j++)
			{
				this.aGrassName[j] = string.Empty;
			}
			for (int k = 0; k < 2; k++)
			{
				// Water texture slots 0 and 1 each receive the string this call returns, with the
				// call made again on each pass.
				this.m_WaterTextureName[k] = Demeanor.StringEncryptor.ᐁ("ᓀᒽᓈᒵᒪᒴᒮᒙᒚᓈᓗ");
			}
			// Gives all eleven entries the same radii and value as the per-mode brush defaults: 6,
			// 6 and 0x1388, which is 5000.
			for (int l = 0; l < 11; l++)
			{
				this._aTerrainSettings[l].Inner = 6;
				this._aTerrainSettings[l].Outer = 6;
				this._aTerrainSettings[l].Value = 0x1388;
			}
			// Both radius sliders are set to 6 before saveTerrainSettings runs, so the save
			// happens with the sliders already matching the 6/6 defaults.
			this.TerrainInnerBrushRadiusSlider.Value = 6;
			this.TerrainOuterBrushRadiusSlider.Value = 6;
			this.saveTerrainSettings();
			// Presets rise in size from 1/2 through 6/6 and 10/10 to 15/15. The second preset
			// equals the per-mode defaults, and all four share the 5000 value.
			this._aBrushSizePreset[0] = new NWN2TerrainEditorForm.EnvironmentBrush(1, 2, 0x1388, 0x1388);
			this._aBrushSizePreset[1] = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);
			this._aBrushSizePreset[2] = new NWN2TerrainEditorForm.EnvironmentBrush(10, 10, 0x1388, 0x1388);
			this._aBrushSizePreset[3] = new NWN2TerrainEditorForm.EnvironmentBrush(15, 15, 0x1388, 0x1388);
			// Each TParameter radio button carries its matching TParameterButton label in Tag.
			// Code that has only the radio button, such as a shared handler, can then reach the
			// paired label through it.
			this.TParameter1.Tag = this.TParameterButton1;
			this.TParameter2.Tag = this.TParameterButton2;
			this.TParameter3.Tag = this.TParameterButton3;
			this.TParameter4.Tag = this.TParameterButton4;
			this.TParameter5.Tag = this.TParameterButton5;
			this.TParameter6.Tag = this.TParameterButton6;
		}

		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, where disposing is true,
			// not from a finalizer, and only if the container was created.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// Base disposal runs in every case, after any owned components have been released.
			base.Dispose(disposing);
		}
	}
}
