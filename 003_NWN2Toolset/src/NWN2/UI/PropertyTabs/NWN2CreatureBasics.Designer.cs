namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
    partial class NWN2CreatureBasics
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( NWN2CreatureBasics ) );
            this.basicPanel = new System.Windows.Forms.Panel();
            this.enemylbl = new System.Windows.Forms.Label();
            this.conversationgb = new System.Windows.Forms.GroupBox();
            this.dialogcmbbox = new System.Windows.Forms.ComboBox();
            this.clearfeatsbtn = new System.Windows.Forms.Button();
            this.interruptableCB = new System.Windows.Forms.CheckBox();
            this.dialogeditbtn = new System.Windows.Forms.Button();
            this.classesgroupBox = new System.Windows.Forms.GroupBox();
            this.resetfrompackagebtn = new System.Windows.Forms.Button();
            this.startpkgcmbbox = new System.Windows.Forms.ComboBox();
            this.startpkglbl = new System.Windows.Forms.Label();
            this.classremovelvlbtn = new System.Windows.Forms.Button();
            this.classaddlvlbtn = new System.Windows.Forms.Button();
            this.classcmbbox0 = new System.Windows.Forms.ComboBox();
            this.classnumbox3 = new System.Windows.Forms.NumericUpDown();
            this.classnumbox1 = new System.Windows.Forms.NumericUpDown();
            this.classnumbox2 = new System.Windows.Forms.NumericUpDown();
            this.classnumbox0 = new System.Windows.Forms.NumericUpDown();
            this.classcmbbox3 = new System.Windows.Forms.ComboBox();
            this.classcmbbox1 = new System.Windows.Forms.ComboBox();
            this.classcmbbox2 = new System.Windows.Forms.ComboBox();
            this.alignmentGroup = new System.Windows.Forms.GroupBox();
            this.lawfulVal = new System.Windows.Forms.Label();
            this.goodVal = new System.Windows.Forms.Label();
            this.lawfulTitle = new System.Windows.Forms.Label();
            this.chaoticTitle = new System.Windows.Forms.Label();
            this.goodTitle = new System.Windows.Forms.Label();
            this.evilTitle = new System.Windows.Forms.Label();
            this.lawfulSlider = new System.Windows.Forms.TrackBar();
            this.goodSlider = new System.Windows.Forms.TrackBar();
            this.appearanceGroup = new System.Windows.Forms.GroupBox();
            this.cbvalueud = new System.Windows.Forms.NumericUpDown();
            this.fnametxtbox = new System.Windows.Forms.TextBox();
            this.gendercmbbox = new System.Windows.Forms.ComboBox();
            this.typecmbbox = new System.Windows.Forms.ComboBox();
            this.racecmbbox = new System.Windows.Forms.ComboBox();
            this.racetxtbox = new System.Windows.Forms.TextBox();
            this.showaccessbtn = new System.Windows.Forms.Button();
            this.tagtxtbox = new System.Windows.Forms.TextBox();
            this.challengeratinglbl = new System.Windows.Forms.Label();
            this.typelbl = new System.Windows.Forms.Label();
            this.sharelbl = new System.Windows.Forms.Label();
            this.racelbl = new System.Windows.Forms.Label();
            this.tablbl = new System.Windows.Forms.Label();
            this.firstnamelbl = new System.Windows.Forms.Label();
            this.genderlbl = new System.Windows.Forms.Label();
            this.lnametxtbox = new System.Windows.Forms.TextBox();
            this.appearancebtn = new System.Windows.Forms.Button();
            this.basicPanel.SuspendLayout();
            this.conversationgb.SuspendLayout();
            this.classesgroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox0)).BeginInit();
            this.alignmentGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lawfulSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.goodSlider)).BeginInit();
            this.appearanceGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbvalueud)).BeginInit();
            this.SuspendLayout();
            // 
            // basicPanel
            // 
            resources.ApplyResources( this.basicPanel, "basicPanel" );
            this.basicPanel.Controls.Add( this.appearancebtn );
            this.basicPanel.Controls.Add( this.conversationgb );
            this.basicPanel.Controls.Add( this.classesgroupBox );
            this.basicPanel.Controls.Add( this.alignmentGroup );
            this.basicPanel.Controls.Add( this.appearanceGroup );
            this.basicPanel.Name = "basicPanel";
            // 
            // enemylbl
            // 
            resources.ApplyResources( this.enemylbl, "enemylbl" );
            this.enemylbl.Name = "enemylbl";
            // 
            // conversationgb
            // 
            resources.ApplyResources( this.conversationgb, "conversationgb" );
            this.conversationgb.Controls.Add( this.dialogeditbtn );
            this.conversationgb.Controls.Add( this.interruptableCB );
            this.conversationgb.Controls.Add( this.dialogcmbbox );
            this.conversationgb.Name = "conversationgb";
            this.conversationgb.TabStop = false;
            // 
            // dialogcmbbox
            // 
            resources.ApplyResources( this.dialogcmbbox, "dialogcmbbox" );
            this.dialogcmbbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dialogcmbbox.Name = "dialogcmbbox";
            // 
            // clearfeatsbtn
            // 
            resources.ApplyResources( this.clearfeatsbtn, "clearfeatsbtn" );
            this.clearfeatsbtn.Name = "clearfeatsbtn";
            this.clearfeatsbtn.Click += new System.EventHandler( this.clearfeatsbtn_Click );
            // 
            // interruptableCB
            // 
            resources.ApplyResources( this.interruptableCB, "interruptableCB" );
            this.interruptableCB.Name = "interruptableCB";
            this.interruptableCB.Click += new System.EventHandler( this.interruptableCB_Click );
            // 
            // dialogeditbtn
            // 
            resources.ApplyResources( this.dialogeditbtn, "dialogeditbtn" );
            this.dialogeditbtn.Name = "dialogeditbtn";
            // 
            // classesgroupBox
            // 
            resources.ApplyResources( this.classesgroupBox, "classesgroupBox" );
            this.classesgroupBox.Controls.Add( this.resetfrompackagebtn );
            this.classesgroupBox.Controls.Add( this.startpkgcmbbox );
            this.classesgroupBox.Controls.Add( this.startpkglbl );
            this.classesgroupBox.Controls.Add( this.clearfeatsbtn );
            this.classesgroupBox.Controls.Add( this.classremovelvlbtn );
            this.classesgroupBox.Controls.Add( this.classaddlvlbtn );
            this.classesgroupBox.Controls.Add( this.classcmbbox0 );
            this.classesgroupBox.Controls.Add( this.classnumbox3 );
            this.classesgroupBox.Controls.Add( this.classnumbox1 );
            this.classesgroupBox.Controls.Add( this.classnumbox2 );
            this.classesgroupBox.Controls.Add( this.classnumbox0 );
            this.classesgroupBox.Controls.Add( this.classcmbbox3 );
            this.classesgroupBox.Controls.Add( this.classcmbbox1 );
            this.classesgroupBox.Controls.Add( this.classcmbbox2 );
            this.classesgroupBox.Name = "classesgroupBox";
            this.classesgroupBox.TabStop = false;
            // 
            // resetfrompackagebtn
            // 
            resources.ApplyResources( this.resetfrompackagebtn, "resetfrompackagebtn" );
            this.resetfrompackagebtn.Name = "resetfrompackagebtn";
            this.resetfrompackagebtn.Click += new System.EventHandler( this.resetfrompackagebtn_Click );
            // 
            // startpkgcmbbox
            // 
            this.startpkgcmbbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.startpkgcmbbox.DropDownWidth = 250;
            resources.ApplyResources( this.startpkgcmbbox, "startpkgcmbbox" );
            this.startpkgcmbbox.Name = "startpkgcmbbox";
            // 
            // startpkglbl
            // 
            resources.ApplyResources( this.startpkglbl, "startpkglbl" );
            this.startpkglbl.Name = "startpkglbl";
            // 
            // classremovelvlbtn
            // 
            resources.ApplyResources( this.classremovelvlbtn, "classremovelvlbtn" );
            this.classremovelvlbtn.Name = "classremovelvlbtn";
            this.classremovelvlbtn.Click += new System.EventHandler( this.classremovelvlbtn_Click );
            // 
            // classaddlvlbtn
            // 
            resources.ApplyResources( this.classaddlvlbtn, "classaddlvlbtn" );
            this.classaddlvlbtn.Name = "classaddlvlbtn";
            this.classaddlvlbtn.Click += new System.EventHandler( this.classaddlvlbtn_Click );
            // 
            // classcmbbox0
            // 
            this.classcmbbox0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classcmbbox0.DropDownWidth = 250;
            resources.ApplyResources( this.classcmbbox0, "classcmbbox0" );
            this.classcmbbox0.Name = "classcmbbox0";
            this.classcmbbox0.Sorted = true;
            // 
            // classnumbox3
            // 
            resources.ApplyResources( this.classnumbox3, "classnumbox3" );
            this.classnumbox3.Maximum = new decimal( new int[] {
            20,
            0,
            0,
            0} );
            this.classnumbox3.Name = "classnumbox3";
            this.classnumbox3.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            // 
            // classnumbox1
            // 
            resources.ApplyResources( this.classnumbox1, "classnumbox1" );
            this.classnumbox1.Maximum = new decimal( new int[] {
            20,
            0,
            0,
            0} );
            this.classnumbox1.Name = "classnumbox1";
            this.classnumbox1.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            // 
            // classnumbox2
            // 
            resources.ApplyResources( this.classnumbox2, "classnumbox2" );
            this.classnumbox2.Maximum = new decimal( new int[] {
            20,
            0,
            0,
            0} );
            this.classnumbox2.Name = "classnumbox2";
            this.classnumbox2.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            // 
            // classnumbox0
            // 
            resources.ApplyResources( this.classnumbox0, "classnumbox0" );
            this.classnumbox0.Maximum = new decimal( new int[] {
            20,
            0,
            0,
            0} );
            this.classnumbox0.Name = "classnumbox0";
            this.classnumbox0.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            // 
            // classcmbbox3
            // 
            this.classcmbbox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classcmbbox3.DropDownWidth = 250;
            resources.ApplyResources( this.classcmbbox3, "classcmbbox3" );
            this.classcmbbox3.Name = "classcmbbox3";
            this.classcmbbox3.Sorted = true;
            // 
            // classcmbbox1
            // 
            this.classcmbbox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classcmbbox1.DropDownWidth = 250;
            resources.ApplyResources( this.classcmbbox1, "classcmbbox1" );
            this.classcmbbox1.Name = "classcmbbox1";
            this.classcmbbox1.Sorted = true;
            // 
            // classcmbbox2
            // 
            this.classcmbbox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classcmbbox2.DropDownWidth = 250;
            resources.ApplyResources( this.classcmbbox2, "classcmbbox2" );
            this.classcmbbox2.Name = "classcmbbox2";
            this.classcmbbox2.Sorted = true;
            // 
            // alignmentGroup
            // 
            resources.ApplyResources( this.alignmentGroup, "alignmentGroup" );
            this.alignmentGroup.Controls.Add( this.lawfulVal );
            this.alignmentGroup.Controls.Add( this.goodVal );
            this.alignmentGroup.Controls.Add( this.lawfulTitle );
            this.alignmentGroup.Controls.Add( this.chaoticTitle );
            this.alignmentGroup.Controls.Add( this.goodTitle );
            this.alignmentGroup.Controls.Add( this.evilTitle );
            this.alignmentGroup.Controls.Add( this.goodSlider );
            this.alignmentGroup.Controls.Add( this.lawfulSlider );
            this.alignmentGroup.Name = "alignmentGroup";
            this.alignmentGroup.TabStop = false;
            // 
            // lawfulVal
            // 
            resources.ApplyResources( this.lawfulVal, "lawfulVal" );
            this.lawfulVal.Name = "lawfulVal";
            // 
            // goodVal
            // 
            resources.ApplyResources( this.goodVal, "goodVal" );
            this.goodVal.Name = "goodVal";
            // 
            // lawfulTitle
            // 
            resources.ApplyResources( this.lawfulTitle, "lawfulTitle" );
            this.lawfulTitle.Name = "lawfulTitle";
            // 
            // chaoticTitle
            // 
            resources.ApplyResources( this.chaoticTitle, "chaoticTitle" );
            this.chaoticTitle.Name = "chaoticTitle";
            // 
            // goodTitle
            // 
            resources.ApplyResources( this.goodTitle, "goodTitle" );
            this.goodTitle.Name = "goodTitle";
            // 
            // evilTitle
            // 
            resources.ApplyResources( this.evilTitle, "evilTitle" );
            this.evilTitle.Name = "evilTitle";
            // 
            // lawfulSlider
            // 
            resources.ApplyResources( this.lawfulSlider, "lawfulSlider" );
            this.lawfulSlider.Maximum = 100;
            this.lawfulSlider.Name = "lawfulSlider";
            this.lawfulSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // goodSlider
            // 
            resources.ApplyResources( this.goodSlider, "goodSlider" );
            this.goodSlider.Maximum = 100;
            this.goodSlider.Name = "goodSlider";
            this.goodSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // appearanceGroup
            // 
            resources.ApplyResources( this.appearanceGroup, "appearanceGroup" );
            this.appearanceGroup.Controls.Add( this.enemylbl );
            this.appearanceGroup.Controls.Add( this.cbvalueud );
            this.appearanceGroup.Controls.Add( this.fnametxtbox );
            this.appearanceGroup.Controls.Add( this.gendercmbbox );
            this.appearanceGroup.Controls.Add( this.typecmbbox );
            this.appearanceGroup.Controls.Add( this.racecmbbox );
            this.appearanceGroup.Controls.Add( this.racetxtbox );
            this.appearanceGroup.Controls.Add( this.showaccessbtn );
            this.appearanceGroup.Controls.Add( this.tagtxtbox );
            this.appearanceGroup.Controls.Add( this.challengeratinglbl );
            this.appearanceGroup.Controls.Add( this.typelbl );
            this.appearanceGroup.Controls.Add( this.sharelbl );
            this.appearanceGroup.Controls.Add( this.racelbl );
            this.appearanceGroup.Controls.Add( this.tablbl );
            this.appearanceGroup.Controls.Add( this.firstnamelbl );
            this.appearanceGroup.Controls.Add( this.genderlbl );
            this.appearanceGroup.Controls.Add( this.lnametxtbox );
            this.appearanceGroup.Name = "appearanceGroup";
            this.appearanceGroup.TabStop = false;
            // 
            // cbvalueud
            // 
            resources.ApplyResources( this.cbvalueud, "cbvalueud" );
            this.cbvalueud.DecimalPlaces = 2;
            this.cbvalueud.Maximum = new decimal( new int[] {
            0,
            0,
            0,
            0} );
            this.cbvalueud.Name = "cbvalueud";
            // 
            // fnametxtbox
            // 
            resources.ApplyResources( this.fnametxtbox, "fnametxtbox" );
            this.fnametxtbox.Name = "fnametxtbox";
            // 
            // gendercmbbox
            // 
            this.gendercmbbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.gendercmbbox, "gendercmbbox" );
            this.gendercmbbox.Name = "gendercmbbox";
            // 
            // typecmbbox
            // 
            this.typecmbbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typecmbbox.DropDownWidth = 200;
            resources.ApplyResources( this.typecmbbox, "typecmbbox" );
            this.typecmbbox.Name = "typecmbbox";
            this.typecmbbox.Sorted = true;
            // 
            // racecmbbox
            // 
            this.racecmbbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.racecmbbox.DropDownWidth = 200;
            resources.ApplyResources( this.racecmbbox, "racecmbbox" );
            this.racecmbbox.Name = "racecmbbox";
            this.racecmbbox.Sorted = true;
            // 
            // racetxtbox
            // 
            resources.ApplyResources( this.racetxtbox, "racetxtbox" );
            this.racetxtbox.Name = "racetxtbox";
            // 
            // showaccessbtn
            // 
            resources.ApplyResources( this.showaccessbtn, "showaccessbtn" );
            this.showaccessbtn.Name = "showaccessbtn";
            // 
            // tagtxtbox
            // 
            resources.ApplyResources( this.tagtxtbox, "tagtxtbox" );
            this.tagtxtbox.Name = "tagtxtbox";
            // 
            // challengeratinglbl
            // 
            resources.ApplyResources( this.challengeratinglbl, "challengeratinglbl" );
            this.challengeratinglbl.Name = "challengeratinglbl";
            // 
            // typelbl
            // 
            resources.ApplyResources( this.typelbl, "typelbl" );
            this.typelbl.Name = "typelbl";
            // 
            // sharelbl
            // 
            resources.ApplyResources( this.sharelbl, "sharelbl" );
            this.sharelbl.Name = "sharelbl";
            // 
            // racelbl
            // 
            resources.ApplyResources( this.racelbl, "racelbl" );
            this.racelbl.Name = "racelbl";
            // 
            // tablbl
            // 
            resources.ApplyResources( this.tablbl, "tablbl" );
            this.tablbl.Name = "tablbl";
            // 
            // firstnamelbl
            // 
            resources.ApplyResources( this.firstnamelbl, "firstnamelbl" );
            this.firstnamelbl.Name = "firstnamelbl";
            // 
            // genderlbl
            // 
            resources.ApplyResources( this.genderlbl, "genderlbl" );
            this.genderlbl.Name = "genderlbl";
            // 
            // lnametxtbox
            // 
            resources.ApplyResources( this.lnametxtbox, "lnametxtbox" );
            this.lnametxtbox.Name = "lnametxtbox";
            // 
            // appearancebtn
            // 
            resources.ApplyResources( this.appearancebtn, "appearancebtn" );
            this.appearancebtn.Name = "appearancebtn";
            this.appearancebtn.UseVisualStyleBackColor = true;
            this.appearancebtn.Click += new System.EventHandler( this.appearancebtn_Click );
            // 
            // NWN2CreatureBasics
            // 
            this.Controls.Add( this.basicPanel );
            this.Name = "NWN2CreatureBasics";
            resources.ApplyResources( this, "$this" );
            this.VisibleChanged += new System.EventHandler( this.NWN2ObjectBasics_VisibleChanged );
            this.Load += new System.EventHandler( this.NWN2CreatureBasics_Load );
            this.basicPanel.ResumeLayout( false );
            this.conversationgb.ResumeLayout( false );
            this.classesgroupBox.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.classnumbox0)).EndInit();
            this.alignmentGroup.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.lawfulSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.goodSlider)).EndInit();
            this.appearanceGroup.ResumeLayout( false );
            this.appearanceGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbvalueud)).EndInit();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Panel basicPanel;
        private System.Windows.Forms.GroupBox appearanceGroup;
        private System.Windows.Forms.Label enemylbl;
        private System.Windows.Forms.NumericUpDown cbvalueud;
        private System.Windows.Forms.ComboBox dialogcmbbox;
        private System.Windows.Forms.TextBox fnametxtbox;
        private System.Windows.Forms.GroupBox conversationgb;
        private System.Windows.Forms.ComboBox gendercmbbox;
        private System.Windows.Forms.ComboBox typecmbbox;
        private System.Windows.Forms.ComboBox racecmbbox;
        private System.Windows.Forms.TextBox racetxtbox;
        private System.Windows.Forms.Button clearfeatsbtn;
        private System.Windows.Forms.CheckBox interruptableCB;
        private System.Windows.Forms.Button dialogeditbtn;
        private System.Windows.Forms.Button showaccessbtn;
        private System.Windows.Forms.TextBox tagtxtbox;
        private System.Windows.Forms.Label challengeratinglbl;
        private System.Windows.Forms.Label typelbl;
        private System.Windows.Forms.Label sharelbl;
        private System.Windows.Forms.Label racelbl;
        private System.Windows.Forms.Label tablbl;
        private System.Windows.Forms.Label firstnamelbl;
        private System.Windows.Forms.Label genderlbl;
        private System.Windows.Forms.TextBox lnametxtbox;
        private System.Windows.Forms.GroupBox classesgroupBox;
        private System.Windows.Forms.NumericUpDown classnumbox3;
        private System.Windows.Forms.NumericUpDown classnumbox1;
        private System.Windows.Forms.NumericUpDown classnumbox2;
        private System.Windows.Forms.NumericUpDown classnumbox0;
        private System.Windows.Forms.ComboBox classcmbbox3;
        private System.Windows.Forms.ComboBox classcmbbox1;
        private System.Windows.Forms.ComboBox classcmbbox2;
        private System.Windows.Forms.Label startpkglbl;
        private System.Windows.Forms.Button classremovelvlbtn;
        private System.Windows.Forms.Button classaddlvlbtn;
        private System.Windows.Forms.ComboBox classcmbbox0;
        private System.Windows.Forms.GroupBox alignmentGroup;
        private System.Windows.Forms.Label lawfulVal;
        private System.Windows.Forms.Label goodVal;
        private System.Windows.Forms.Label lawfulTitle;
        private System.Windows.Forms.Label chaoticTitle;
        private System.Windows.Forms.Label goodTitle;
        private System.Windows.Forms.Label evilTitle;
        private System.Windows.Forms.TrackBar lawfulSlider;
        private System.Windows.Forms.TrackBar goodSlider;
        private System.Windows.Forms.ComboBox startpkgcmbbox;
        private System.Windows.Forms.Button resetfrompackagebtn;
        private System.Windows.Forms.Button appearancebtn;
    }
}
