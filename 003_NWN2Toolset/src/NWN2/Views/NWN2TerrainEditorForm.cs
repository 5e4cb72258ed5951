using System.ComponentModel;
using System.Windows.Forms;
using XPExplorerBar;

namespace NWN2Toolset.NWN2.Views
{
	public partial class NWN2TerrainEditorForm : UserControl
	{
		private NWN2TerrainEditorForm.BrushType adt;

		private bool adu;

		private int adv = -1;

		private int adw = -1;

		private int adx;

		private NWN2TerrainEditorForm.EnvironmentBrush ady = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush adz = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush aea = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush aeb = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);

		private NWN2TerrainEditorForm.EnvironmentBrush[] aec = new NWN2TerrainEditorForm.EnvironmentBrush[4];

		private NWN2TerrainEditorForm.EnvironmentBrush[] aed = new NWN2TerrainEditorForm.EnvironmentBrush[11];

		private int aei = 0;

		private Label ajf;

		private Label ajg;

		private Label ajh;

		private Label aji;

		private TextBox ajj;

		private TextBox ajk;

		private TextBox ajl;

		private TextBox ajm;

		private ListBox ajn;

		private string[] aee = new string[6];

		private string aef = string.Empty;

		private string[] aeg = new string[3];

		private Label ajo;

		private Label ajp;

		private Label ajq;

		private ListBox ain;

		private Label aio;

		private Label aip;

		private Label aiq;

		private Label air;

		private TextBox ais;

		private TextBox ait;

		private TextBox aiu;

		private TextBox aiv;

		private ListBox aiw;

		private string[] aeh = new string[3];

		private TrackBar aix;

		private TrackBar aiy;

		private TrackBar aiz;

		private TrackBar aja;

		private TrackBar ajb;

		private TrackBar ajc;

		private TrackBar ajd;

		private TrackBar aje;

		private Label ajr;

		private Label ajs;

		private Label ajt;

		private Label aju;

		private TextBox ajv;

		private TrackBar ajw;

		private GroupBox aej;

		private GroupBox aev;

		private GroupBox aez;

		private Label aew;

		private ListBox aex;

		private Button aey;

		private RadioButton aek;

		private RadioButton ael;

		private RadioButton aem;

		private RadioButton aen;

		private RadioButton aeo;

		private RadioButton aep;

		private RadioButton aeq;

		private RadioButton aer;

		private RadioButton aes;

		private RadioButton aet;

		private RadioButton aeu;

		private RadioButton afa;

		private RadioButton afb;

		private RadioButton afc;

		private Button afd;

		private Button afe;

		private RadioButton aff;

		private RadioButton afg;

		private RadioButton afh;

		private Panel afi;

		private ToolTip afj;

		private RadioButton afk;

		private RadioButton afl;

		private Button afm;

		private TaskPane afn;

		private Expando afo;

		private Expando afp;

		private Expando afq;

		private Expando afr;

		private Expando afs;

		private Expando aft;

		private RadioButton afu;

		private Expando afv;

		private GroupBox afw;

		private Button afx;

		private Button afy;

		private Button afz;

		private Button aga;

		private TextBox agb;

		private TrackBar agc;

		private TextBox agd;

		private TextBox age;

		private Label agf;

		private Label agg;

		private TrackBar agh;

		private TrackBar agi;

		private Label agj;

		private Label agk;

		private GroupBox agl;

		private Label agm;

		private TrackBar agn;

		private Label ago;

		private TrackBar agp;

		private TextBox agq;

		private TextBox agr;

		private Label ags;

		private ListBox agt;

		private Label agu;

		private Label agv;

		private Button agw;

		private Expando agx;

		private RadioButton agy;

		private RadioButton agz;

		private RadioButton aha;

		private Button ahb;

		private GroupBox ahc;

		private GroupBox ahd;

		private Expando ahe;

		private Expando ahf;

		private Expando ahg;

		private Button ahh;

		private Label ahi;

		private Label ahj;

		private TrackBar ahk;

		private TextBox ahl;

		private Label ahm;

		private TrackBar ahn;

		private TrackBar aho;

		private TrackBar ahp;

		private TrackBar ahq;

		private TextBox ahr;

		private TextBox ahs;

		private TextBox aht;

		private TextBox ahu;

		private Label ahv;

		private Label ahw;

		private Label ahx;

		private Label ahy;

		private Button ahz;

		private Button aia;

		private TrackBar aib;

		private TrackBar aic;

		private TrackBar aid;

		private TrackBar aie;

		private TextBox aif;

		private TextBox aig;

		private TextBox aih;

		private TextBox aii;

		private Label aij;

		private Label aik;

		private Label ail;

		private Label aim;

		private IContainer ajx;

		private bool ajy;

		private bool ajz;

		public NWN2TerrainEditorForm()
		{
			// Every control below is read only after this call, and nothing else in this file
			// assigns those fields, so it must stay first.
			this.ᐁ();
			// All six entries start empty rather than null.
			for (int i = 0; i < 6; i++)
			{
				this.aee[i] = string.Empty;
			}
			for (int j = 0; j < 2; j++)
			{
				this.aeh[j] = string.Empty;
			}
			for (int k = 0; k < 2; k++)
			{
				this.aeg[k] = Demeanor.StringEncryptor.ᐁ("ᓀᒽᓈᒵᒪᒴᒮᒙᒚᓈᓗ");
			}
			// Gives each of the eleven brushes the same values as the four single brushes above:
			// inner 6, outer 6, strength 5000 (0x1388).
			for (int l = 0; l < 11; l++)
			{
				this.aed[l].Inner = 6;
				this.aed[l].Outer = 6;
				this.aed[l].Value = 0x1388;
			}
			// TrackBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so 6
			// must stay within both sliders' ranges.
			this.agi.Value = 6;
			this.agh.Value = 6;
			// Runs after both sliders are set to 6, so it sees those values rather than the
			// designer defaults.
			this.ᐍ();
			// Four size presets, all at strength 5000. Only the smallest has a different inner and
			// outer size (1 and 2); the others are 6, 10 and 15 on both.
			this.aec[0] = new NWN2TerrainEditorForm.EnvironmentBrush(1, 2, 0x1388, 0x1388);
			this.aec[1] = new NWN2TerrainEditorForm.EnvironmentBrush(6, 0x6, 0x1388, 0x1388);
			this.aec[2] = new NWN2TerrainEditorForm.EnvironmentBrush(10, 10, 0x1388, 0x1388);
			this.aec[3] = new NWN2TerrainEditorForm.EnvironmentBrush(15, 15, 0x1388, 0x1388);
			// Each radio button keeps its label in Tag. Changing a button or label breaks the
			// pairing unless the matching line changes too.
			this.aeo.Tag = this.ajq;
			this.aep.Tag = this.ajp;
			this.aeq.Tag = this.ajo;
			this.aer.Tag = this.ajt;
			this.aff.Tag = this.ajs;
			this.afg.Tag = this.ajr;
		}

		protected override void Dispose(bool disposing)
		{
			// Only a call from Dispose() disposes the container; when finalizing, other managed
			// objects are not touched. The container is null if it was never created.
			if (disposing && this.ajx != null)
			{
				this.ajx.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
