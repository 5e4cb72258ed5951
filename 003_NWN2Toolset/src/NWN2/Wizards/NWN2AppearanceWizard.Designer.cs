#pragma warning disable 1591
namespace NWN2Toolset.NWN2.Wizards
{
	partial class NWN2AppearanceWizard
	{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( NWN2AppearanceWizard ) );
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnWPHairTypeNext = new System.Windows.Forms.Button();
			this.btnWPHairTypeBack = new System.Windows.Forms.Button();
			this.btnWPVariationNext = new System.Windows.Forms.Button();
			this.btnWPVariationBack = new System.Windows.Forms.Button();
			this.cmbWPHairTypes = new System.Windows.Forms.ComboBox();
			this.cmbWPVariations = new System.Windows.Forms.ComboBox();
			this.btnWPSkinColor = new System.Windows.Forms.Button();
			this.btnWPFacialHairColor = new System.Windows.Forms.Button();
			this.btnWPHair2Color = new System.Windows.Forms.Button();
			this.btnWPEyeColor = new System.Windows.Forms.Button();
			this.btnWPHair1Color = new System.Windows.Forms.Button();
			this.btnWPHairAccessoryColor = new System.Windows.Forms.Button();
			this.cbRandomTints = new System.Windows.Forms.CheckBox();
			this.rbWPFacialHair = new System.Windows.Forms.RadioButton();
			this.rbWPHair2 = new System.Windows.Forms.RadioButton();
			this.rbWPHair1 = new System.Windows.Forms.RadioButton();
			this.rbWPHairAccessory = new System.Windows.Forms.RadioButton();
			this.rbWPEyes = new System.Windows.Forms.RadioButton();
			this.rbWPSkin = new System.Windows.Forms.RadioButton();
			this.lblTints = new System.Windows.Forms.Label();
			this.btnWPRandomize = new System.Windows.Forms.Button();
			this.labelWPFace = new System.Windows.Forms.Label();
			this.labelWPHairColor = new System.Windows.Forms.Label();
			this.cbWPFacialHair = new System.Windows.Forms.CheckBox();
			this.cmbWPSEFResRefs = new System.Windows.Forms.ComboBox();
			this.lblWPVariations = new System.Windows.Forms.Label();
			this.cmbWPGender = new System.Windows.Forms.ComboBox();
			this.lblWPGender = new System.Windows.Forms.Label();
			this.cmbWPAppType = new System.Windows.Forms.ComboBox();
			this.lblWPAppType = new System.Windows.Forms.Label();
			this.panelWPConfig = new System.Windows.Forms.Panel();
			this.wpColorPanel = new Sano.PersonalProjects.ColorPicker.Controls.ColorPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.wpPreviewPanel = new OEIShared.UI.ElectronPanel();
			this.WPAppSelect = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.chkShowWeapons = new System.Windows.Forms.CheckBox();
			this.btnWPCameraDown = new System.Windows.Forms.Button();
			this.btnWPCameraUp = new System.Windows.Forms.Button();
			this.btnWPZoomOut = new System.Windows.Forms.Button();
			this.btnWPZoomIn = new System.Windows.Forms.Button();
			this.btnWPRotatePreviewLeft = new System.Windows.Forms.Button();
			this.btnWPRotatePreviewRight = new System.Windows.Forms.Button();
			this.WPArmor = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.panelWPArmorConfig = new System.Windows.Forms.Panel();
			this.btnWPSaveArmor = new System.Windows.Forms.Button();
			this.btnWPTintFirst = new System.Windows.Forms.Button();
			this.btnWPTintSecond = new System.Windows.Forms.Button();
			this.btnWPTintThird = new System.Windows.Forms.Button();
			this.chkUseColor = new System.Windows.Forms.CheckBox();
			this.rbWPArmorTintAll = new System.Windows.Forms.RadioButton();
			this.rbWPArmorTint3 = new System.Windows.Forms.RadioButton();
			this.rbWPArmorTint2 = new System.Windows.Forms.RadioButton();
			this.rbWPArmorTint1 = new System.Windows.Forms.RadioButton();
			this.lblWPArmorTints = new System.Windows.Forms.Label();
			this.btnWPLoadArmor = new System.Windows.Forms.Button();
			this.lblWPLoadArmor = new System.Windows.Forms.Label();
			this.chkHasArmor = new System.Windows.Forms.CheckBox();
			this.cmbWPVariation = new System.Windows.Forms.ComboBox();
			this.btnWPNext = new System.Windows.Forms.Button();
			this.btnWPBack = new System.Windows.Forms.Button();
			this.lblWPPieceVariation = new System.Windows.Forms.Label();
			this.lblWPPieceType = new System.Windows.Forms.Label();
			this.cmbWPArmorTypes = new System.Windows.Forms.ComboBox();
			this.groupBoxWPArmorPieces = new System.Windows.Forms.GroupBox();
			this.lblWPPieceBoots = new System.Windows.Forms.Label();
			this.lblWPPieceHelm = new System.Windows.Forms.Label();
			this.lblWPPieceCloak = new System.Windows.Forms.Label();
			this.lblWPPieceBelt = new System.Windows.Forms.Label();
			this.lblWPPieceGloves = new System.Windows.Forms.Label();
			this.lblWPPieceChest = new System.Windows.Forms.Label();
			this.btnWPHide = new System.Windows.Forms.Button();
			this.btnWPShow = new System.Windows.Forms.Button();
			this.chkHelm = new System.Windows.Forms.CheckBox();
			this.chkBoots = new System.Windows.Forms.CheckBox();
			this.chkCloak = new System.Windows.Forms.CheckBox();
			this.chkGloves = new System.Windows.Forms.CheckBox();
			this.chkBelt = new System.Windows.Forms.CheckBox();
			this.chkChest = new System.Windows.Forms.CheckBox();
			this.panelWPArmorColors = new System.Windows.Forms.Panel();
			this.panelWPArmor = new System.Windows.Forms.Panel();
			this.wpArmorPreviewPanel = new OEIShared.UI.ElectronPanel();
			this.WPAccessories = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.panelWPAccessoryConfig = new System.Windows.Forms.Panel();
			this.btnWPSaveAccessories = new System.Windows.Forms.Button();
			this.chkUseArmorColors = new System.Windows.Forms.CheckBox();
			this.btnWPLoadAccessories = new System.Windows.Forms.Button();
			this.lblWPLoadAccessories = new System.Windows.Forms.Label();
			this.btnWPCopyArmorTint = new System.Windows.Forms.Button();
			this.groupBoxWPAccessorySide = new System.Windows.Forms.GroupBox();
			this.rbWPBoth = new System.Windows.Forms.RadioButton();
			this.rbWPRightOnly = new System.Windows.Forms.RadioButton();
			this.rbWPLeftOnly = new System.Windows.Forms.RadioButton();
			this.btnWPAccTintFirst = new System.Windows.Forms.Button();
			this.btnWPAccTintSecond = new System.Windows.Forms.Button();
			this.btnWPAccTintThird = new System.Windows.Forms.Button();
			this.rbWPAccTintAll = new System.Windows.Forms.RadioButton();
			this.rbWPAccTint3 = new System.Windows.Forms.RadioButton();
			this.rbWPAccTint2 = new System.Windows.Forms.RadioButton();
			this.rbWPAccTint1 = new System.Windows.Forms.RadioButton();
			this.lblWPAccTints = new System.Windows.Forms.Label();
			this.cmbWPAccessories = new System.Windows.Forms.ComboBox();
			this.btnWPAccNext = new System.Windows.Forms.Button();
			this.btnWPAccBack = new System.Windows.Forms.Button();
			this.lblWPAccessoryVariation = new System.Windows.Forms.Label();
			this.groupBoxWPAccessories = new System.Windows.Forms.GroupBox();
			this.lblWPAccessory20 = new System.Windows.Forms.Label();
			this.lblWPAccessory18 = new System.Windows.Forms.Label();
			this.lblWPAccessory14 = new System.Windows.Forms.Label();
			this.lblWPAccessory16 = new System.Windows.Forms.Label();
			this.lblWPAccessory6 = new System.Windows.Forms.Label();
			this.chkWPAccessory16 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory6 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory20 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory18 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory14 = new System.Windows.Forms.CheckBox();
			this.lblWPAccessory12 = new System.Windows.Forms.Label();
			this.lblWPAccessory10 = new System.Windows.Forms.Label();
			this.lblWPAccessory8 = new System.Windows.Forms.Label();
			this.lblWPAccessory4 = new System.Windows.Forms.Label();
			this.lblWPAccessory2 = new System.Windows.Forms.Label();
			this.lblWPAccessory0 = new System.Windows.Forms.Label();
			this.btnWPTintAccUncheckAll = new System.Windows.Forms.Button();
			this.btnWPTintAccCheckAll = new System.Windows.Forms.Button();
			this.chkWPAccessory10 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory12 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory8 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory2 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory4 = new System.Windows.Forms.CheckBox();
			this.chkWPAccessory0 = new System.Windows.Forms.CheckBox();
			this.panelWPAccessoryColors = new System.Windows.Forms.Panel();
			this.panelWPAccessoryPreview = new System.Windows.Forms.Panel();
			this.wpAccessoryPreviewPanel = new OEIShared.UI.ElectronPanel();
			this.RotateTimer = new System.Windows.Forms.Timer( this.components );
			this.HeightTimer = new System.Windows.Forms.Timer( this.components );
			this.ZoomTimer = new System.Windows.Forms.Timer( this.components );
			this.WizManualAccessoryTimer = new System.Windows.Forms.Timer( this.components );
			this.panel2.SuspendLayout();
			this.panelWPConfig.SuspendLayout();
			this.panel1.SuspendLayout();
			this.WPAppSelect.SuspendLayout();
			this.WPArmor.SuspendLayout();
			this.panelWPArmorConfig.SuspendLayout();
			this.groupBoxWPArmorPieces.SuspendLayout();
			this.panelWPArmor.SuspendLayout();
			this.WPAccessories.SuspendLayout();
			this.panelWPAccessoryConfig.SuspendLayout();
			this.groupBoxWPAccessorySide.SuspendLayout();
			this.groupBoxWPAccessories.SuspendLayout();
			this.panelWPAccessoryPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			resources.ApplyResources( this.WizardControlField.HeaderPanel, "HeaderPanel" );
			this.WizardControlField.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
			this.WizardControlField.HeaderPanel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject( "HeaderPanel.Dock" );
			this.WizardControlField.HeaderPanel.Location = (System.Drawing.Point)resources.GetObject( "HeaderPanel.Location" );
			this.WizardControlField.HeaderPanel.Name = "HeaderPanel";
			this.WizardControlField.HeaderPanel.Size = (System.Drawing.Size)resources.GetObject( "HeaderPanel.Size" );
			this.WizardControlField.HeaderPanel.TabIndex = (int)resources.GetObject( "HeaderPanel.TabIndex" );
			this.WizardControlField.SelectedIndex = 2;
			// 
			// TrailerPanel
			// 
			this.WizardControlField.TrailerPanel.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 191 ) ) ) ), ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
			this.WizardControlField.TrailerPanel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject( "TrailerPanel.Dock" );
			this.WizardControlField.TrailerPanel.Location = (System.Drawing.Point)resources.GetObject( "TrailerPanel.Location" );
			this.WizardControlField.TrailerPanel.Name = "TrailerPanel";
			this.WizardControlField.TrailerPanel.Size = (System.Drawing.Size)resources.GetObject( "TrailerPanel.Size" );
			this.WizardControlField.TrailerPanel.TabIndex = (int)resources.GetObject( "TrailerPanel.TabIndex" );
			this.WizardControlField.WizardPages.AddRange( new Crownwood.DotNetMagic.Controls.WizardPage[] {
            this.WPAppSelect,
            this.WPArmor,
            this.WPAccessories} );
			this.WizardControlField.WizardPageEnter += new Crownwood.DotNetMagic.Controls.WizardControl.WizardPageHandler( this.OnWizardPageEnter );
			this.WizardControlField.FinishClick += new System.EventHandler( this.WP_FinishWizard );
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add( this.btnWPHairTypeNext );
			this.panel2.Controls.Add( this.btnWPHairTypeBack );
			this.panel2.Controls.Add( this.btnWPVariationNext );
			this.panel2.Controls.Add( this.btnWPVariationBack );
			this.panel2.Controls.Add( this.cmbWPHairTypes );
			this.panel2.Controls.Add( this.cmbWPVariations );
			this.panel2.Controls.Add( this.btnWPSkinColor );
			this.panel2.Controls.Add( this.btnWPFacialHairColor );
			this.panel2.Controls.Add( this.btnWPHair2Color );
			this.panel2.Controls.Add( this.btnWPEyeColor );
			this.panel2.Controls.Add( this.btnWPHair1Color );
			this.panel2.Controls.Add( this.btnWPHairAccessoryColor );
			this.panel2.Controls.Add( this.cbRandomTints );
			this.panel2.Controls.Add( this.rbWPFacialHair );
			this.panel2.Controls.Add( this.rbWPHair2 );
			this.panel2.Controls.Add( this.rbWPHair1 );
			this.panel2.Controls.Add( this.rbWPHairAccessory );
			this.panel2.Controls.Add( this.rbWPEyes );
			this.panel2.Controls.Add( this.rbWPSkin );
			this.panel2.Controls.Add( this.lblTints );
			this.panel2.Controls.Add( this.btnWPRandomize );
			this.panel2.Controls.Add( this.labelWPFace );
			this.panel2.Controls.Add( this.labelWPHairColor );
			this.panel2.Controls.Add( this.cbWPFacialHair );
			this.panel2.Controls.Add( this.cmbWPSEFResRefs );
			this.panel2.Controls.Add( this.lblWPVariations );
			this.panel2.Controls.Add( this.cmbWPGender );
			this.panel2.Controls.Add( this.lblWPGender );
			this.panel2.Controls.Add( this.cmbWPAppType );
			this.panel2.Controls.Add( this.lblWPAppType );
			resources.ApplyResources( this.panel2, "panel2" );
			this.panel2.Name = "panel2";
			// 
			// btnWPHairTypeNext
			// 
			resources.ApplyResources( this.btnWPHairTypeNext, "btnWPHairTypeNext" );
			this.btnWPHairTypeNext.Name = "btnWPHairTypeNext";
			this.btnWPHairTypeNext.UseVisualStyleBackColor = true;
			this.btnWPHairTypeNext.Click += new System.EventHandler( this.btnWPHairTypeNext_Click );
			// 
			// btnWPHairTypeBack
			// 
			resources.ApplyResources( this.btnWPHairTypeBack, "btnWPHairTypeBack" );
			this.btnWPHairTypeBack.Name = "btnWPHairTypeBack";
			this.btnWPHairTypeBack.UseVisualStyleBackColor = true;
			this.btnWPHairTypeBack.Click += new System.EventHandler( this.btnWPHairTypeBack_Click );
			// 
			// btnWPVariationNext
			// 
			resources.ApplyResources( this.btnWPVariationNext, "btnWPVariationNext" );
			this.btnWPVariationNext.Name = "btnWPVariationNext";
			this.btnWPVariationNext.UseVisualStyleBackColor = true;
			this.btnWPVariationNext.Click += new System.EventHandler( this.btnWPVariationNext_Click );
			// 
			// btnWPVariationBack
			// 
			resources.ApplyResources( this.btnWPVariationBack, "btnWPVariationBack" );
			this.btnWPVariationBack.Name = "btnWPVariationBack";
			this.btnWPVariationBack.UseVisualStyleBackColor = true;
			this.btnWPVariationBack.Click += new System.EventHandler( this.btnWPVariationBack_Click );
			// 
			// cmbWPHairTypes
			// 
			this.cmbWPHairTypes.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPHairTypes, "cmbWPHairTypes" );
			this.cmbWPHairTypes.Name = "cmbWPHairTypes";
			this.cmbWPHairTypes.SelectedIndexChanged += new System.EventHandler( this.cmbHairTypes_SelectedIndexChanged );
			// 
			// cmbWPVariations
			// 
			this.cmbWPVariations.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPVariations, "cmbWPVariations" );
			this.cmbWPVariations.Name = "cmbWPVariations";
			this.cmbWPVariations.SelectedIndexChanged += new System.EventHandler( this.cmbVariations_SelectedIndexChanged );
			// 
			// btnWPSkinColor
			// 
			this.btnWPSkinColor.AllowDrop = true;
			this.btnWPSkinColor.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ) );
			resources.ApplyResources( this.btnWPSkinColor, "btnWPSkinColor" );
			this.btnWPSkinColor.Name = "btnWPSkinColor";
			this.btnWPSkinColor.UseVisualStyleBackColor = false;
			this.btnWPSkinColor.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPSkinColor.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPSkinColor.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPSkinColor.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPFacialHairColor
			// 
			this.btnWPFacialHairColor.AllowDrop = true;
			resources.ApplyResources( this.btnWPFacialHairColor, "btnWPFacialHairColor" );
			this.btnWPFacialHairColor.Name = "btnWPFacialHairColor";
			this.btnWPFacialHairColor.UseVisualStyleBackColor = true;
			this.btnWPFacialHairColor.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPFacialHairColor.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPFacialHairColor.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPFacialHairColor.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPHair2Color
			// 
			this.btnWPHair2Color.AllowDrop = true;
			resources.ApplyResources( this.btnWPHair2Color, "btnWPHair2Color" );
			this.btnWPHair2Color.Name = "btnWPHair2Color";
			this.btnWPHair2Color.UseVisualStyleBackColor = true;
			this.btnWPHair2Color.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPHair2Color.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPHair2Color.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPHair2Color.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPEyeColor
			// 
			this.btnWPEyeColor.AllowDrop = true;
			resources.ApplyResources( this.btnWPEyeColor, "btnWPEyeColor" );
			this.btnWPEyeColor.Name = "btnWPEyeColor";
			this.btnWPEyeColor.UseVisualStyleBackColor = true;
			this.btnWPEyeColor.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPEyeColor.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPEyeColor.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPEyeColor.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPHair1Color
			// 
			this.btnWPHair1Color.AllowDrop = true;
			resources.ApplyResources( this.btnWPHair1Color, "btnWPHair1Color" );
			this.btnWPHair1Color.Name = "btnWPHair1Color";
			this.btnWPHair1Color.UseVisualStyleBackColor = true;
			this.btnWPHair1Color.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPHair1Color.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPHair1Color.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPHair1Color.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPHairAccessoryColor
			// 
			this.btnWPHairAccessoryColor.AllowDrop = true;
			resources.ApplyResources( this.btnWPHairAccessoryColor, "btnWPHairAccessoryColor" );
			this.btnWPHairAccessoryColor.Name = "btnWPHairAccessoryColor";
			this.btnWPHairAccessoryColor.UseVisualStyleBackColor = true;
			this.btnWPHairAccessoryColor.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPHairAccessoryColor.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPHairAccessoryColor.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPHairAccessoryColor.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// cbRandomTints
			// 
			resources.ApplyResources( this.cbRandomTints, "cbRandomTints" );
			this.cbRandomTints.Checked = true;
			this.cbRandomTints.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRandomTints.Name = "cbRandomTints";
			this.cbRandomTints.UseVisualStyleBackColor = true;
			// 
			// rbWPFacialHair
			// 
			resources.ApplyResources( this.rbWPFacialHair, "rbWPFacialHair" );
			this.rbWPFacialHair.Name = "rbWPFacialHair";
			this.rbWPFacialHair.UseVisualStyleBackColor = true;
			// 
			// rbWPHair2
			// 
			resources.ApplyResources( this.rbWPHair2, "rbWPHair2" );
			this.rbWPHair2.Name = "rbWPHair2";
			this.rbWPHair2.UseVisualStyleBackColor = true;
			// 
			// rbWPHair1
			// 
			resources.ApplyResources( this.rbWPHair1, "rbWPHair1" );
			this.rbWPHair1.Name = "rbWPHair1";
			this.rbWPHair1.UseVisualStyleBackColor = true;
			// 
			// rbWPHairAccessory
			// 
			resources.ApplyResources( this.rbWPHairAccessory, "rbWPHairAccessory" );
			this.rbWPHairAccessory.Name = "rbWPHairAccessory";
			this.rbWPHairAccessory.UseVisualStyleBackColor = true;
			// 
			// rbWPEyes
			// 
			resources.ApplyResources( this.rbWPEyes, "rbWPEyes" );
			this.rbWPEyes.Name = "rbWPEyes";
			this.rbWPEyes.UseVisualStyleBackColor = true;
			// 
			// rbWPSkin
			// 
			resources.ApplyResources( this.rbWPSkin, "rbWPSkin" );
			this.rbWPSkin.Checked = true;
			this.rbWPSkin.Name = "rbWPSkin";
			this.rbWPSkin.TabStop = true;
			this.rbWPSkin.UseVisualStyleBackColor = true;
			// 
			// lblTints
			// 
			resources.ApplyResources( this.lblTints, "lblTints" );
			this.lblTints.Name = "lblTints";
			// 
			// btnWPRandomize
			// 
			resources.ApplyResources( this.btnWPRandomize, "btnWPRandomize" );
			this.btnWPRandomize.Name = "btnWPRandomize";
			this.btnWPRandomize.UseVisualStyleBackColor = true;
			this.btnWPRandomize.Click += new System.EventHandler( this.btnWPRandomize_Click );
			// 
			// labelWPFace
			// 
			resources.ApplyResources( this.labelWPFace, "labelWPFace" );
			this.labelWPFace.Name = "labelWPFace";
			// 
			// labelWPHairColor
			// 
			resources.ApplyResources( this.labelWPHairColor, "labelWPHairColor" );
			this.labelWPHairColor.Name = "labelWPHairColor";
			// 
			// cbWPFacialHair
			// 
			resources.ApplyResources( this.cbWPFacialHair, "cbWPFacialHair" );
			this.cbWPFacialHair.Name = "cbWPFacialHair";
			this.cbWPFacialHair.UseVisualStyleBackColor = true;
			this.cbWPFacialHair.CheckedChanged += new System.EventHandler( this.cbWPFacialHair_CheckedChanged );
			// 
			// cmbWPSEFResRefs
			// 
			this.cmbWPSEFResRefs.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPSEFResRefs, "cmbWPSEFResRefs" );
			this.cmbWPSEFResRefs.Name = "cmbWPSEFResRefs";
			this.cmbWPSEFResRefs.Sorted = true;
			this.cmbWPSEFResRefs.SelectionChangeCommitted += new System.EventHandler( this.cmbWPSEFResRefs_SelectionChangeCommitted );
			// 
			// lblWPVariations
			// 
			resources.ApplyResources( this.lblWPVariations, "lblWPVariations" );
			this.lblWPVariations.Name = "lblWPVariations";
			// 
			// cmbWPGender
			// 
			this.cmbWPGender.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPGender, "cmbWPGender" );
			this.cmbWPGender.Name = "cmbWPGender";
			this.cmbWPGender.SelectedIndexChanged += new System.EventHandler( this.TwoDARefChanged );
			// 
			// lblWPGender
			// 
			resources.ApplyResources( this.lblWPGender, "lblWPGender" );
			this.lblWPGender.Name = "lblWPGender";
			// 
			// cmbWPAppType
			// 
			this.cmbWPAppType.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPAppType, "cmbWPAppType" );
			this.cmbWPAppType.Name = "cmbWPAppType";
			this.cmbWPAppType.Sorted = true;
			this.cmbWPAppType.SelectedIndexChanged += new System.EventHandler( this.TwoDARefChanged );
			// 
			// lblWPAppType
			// 
			resources.ApplyResources( this.lblWPAppType, "lblWPAppType" );
			this.lblWPAppType.Name = "lblWPAppType";
			// 
			// panelWPConfig
			// 
			this.panelWPConfig.Controls.Add( this.wpColorPanel );
			resources.ApplyResources( this.panelWPConfig, "panelWPConfig" );
			this.panelWPConfig.Name = "panelWPConfig";
			// 
			// wpColorPanel
			// 
			resources.ApplyResources( this.wpColorPanel, "wpColorPanel" );
			this.wpColorPanel.Name = "wpColorPanel";
			this.wpColorPanel.ColorValueChanged += new System.EventHandler( this.OnWPColorValueChanged );
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add( this.wpPreviewPanel );
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.Name = "panel1";
			// 
			// wpPreviewPanel
			// 
			resources.ApplyResources( this.wpPreviewPanel, "wpPreviewPanel" );
			this.wpPreviewPanel.Name = "wpPreviewPanel";
			// 
			// WPAppSelect
			// 
			resources.ApplyResources( this.WPAppSelect, "WPAppSelect" );
			this.WPAppSelect.Controls.Add( this.chkShowWeapons );
			this.WPAppSelect.Controls.Add( this.btnWPCameraDown );
			this.WPAppSelect.Controls.Add( this.panel2 );
			this.WPAppSelect.Controls.Add( this.btnWPCameraUp );
			this.WPAppSelect.Controls.Add( this.panelWPConfig );
			this.WPAppSelect.Controls.Add( this.btnWPZoomOut );
			this.WPAppSelect.Controls.Add( this.panel1 );
			this.WPAppSelect.Controls.Add( this.btnWPZoomIn );
			this.WPAppSelect.Controls.Add( this.btnWPRotatePreviewLeft );
			this.WPAppSelect.Controls.Add( this.btnWPRotatePreviewRight );
			this.WPAppSelect.FullPage = false;
			this.WPAppSelect.InactiveBackColor = System.Drawing.Color.Empty;
			this.WPAppSelect.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.WPAppSelect.InactiveTextColor = System.Drawing.Color.Empty;
			this.WPAppSelect.Name = "WPAppSelect";
			this.WPAppSelect.PageDimmed = false;
			this.WPAppSelect.SelectBackColor = System.Drawing.Color.Empty;
			this.WPAppSelect.Selected = false;
			this.WPAppSelect.SelectTextBackColor = System.Drawing.Color.Empty;
			this.WPAppSelect.SelectTextColor = System.Drawing.Color.Empty;
			this.WPAppSelect.SubTitle = NWN2ToolsetResources.AppearanceWizardSubTitle();
			this.WPAppSelect.Paint += new System.Windows.Forms.PaintEventHandler( this.WPAppSelect_Paint );
			// 
			// chkShowWeapons
			// 
			resources.ApplyResources( this.chkShowWeapons, "chkShowWeapons" );
			this.chkShowWeapons.Checked = true;
			this.chkShowWeapons.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowWeapons.Name = "chkShowWeapons";
			this.chkShowWeapons.UseVisualStyleBackColor = true;
			this.chkShowWeapons.CheckedChanged += new System.EventHandler( this.chkShowWeapons_CheckedChanged );
			// 
			// btnWPCameraDown
			// 
			resources.ApplyResources( this.btnWPCameraDown, "btnWPCameraDown" );
			this.btnWPCameraDown.Name = "btnWPCameraDown";
			this.btnWPCameraDown.UseVisualStyleBackColor = true;
			this.btnWPCameraDown.MouseDown += new System.Windows.Forms.MouseEventHandler( this.btnWPCameraDown_MouseDown );
			this.btnWPCameraDown.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnCameraHeightMouseUp );
			// 
			// btnWPCameraUp
			// 
			resources.ApplyResources( this.btnWPCameraUp, "btnWPCameraUp" );
			this.btnWPCameraUp.Name = "btnWPCameraUp";
			this.btnWPCameraUp.UseVisualStyleBackColor = true;
			this.btnWPCameraUp.MouseDown += new System.Windows.Forms.MouseEventHandler( this.btnWPCameraUp_MouseDown );
			this.btnWPCameraUp.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnCameraHeightMouseUp );
			// 
			// btnWPZoomOut
			// 
			resources.ApplyResources( this.btnWPZoomOut, "btnWPZoomOut" );
			this.btnWPZoomOut.Image = NWN2ToolsetResources.ZoomOutImage();
			this.btnWPZoomOut.Name = "btnWPZoomOut";
			this.btnWPZoomOut.UseVisualStyleBackColor = true;
			this.btnWPZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler( this.btnWPZoomOut_MouseDown );
			this.btnWPZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnZoomMouseUp );
			// 
			// btnWPZoomIn
			// 
			resources.ApplyResources( this.btnWPZoomIn, "btnWPZoomIn" );
			this.btnWPZoomIn.Image = NWN2ToolsetResources.ZoomInImage();
			this.btnWPZoomIn.Name = "btnWPZoomIn";
			this.btnWPZoomIn.UseVisualStyleBackColor = true;
			this.btnWPZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler( this.btnWPZoomIn_MouseDown );
			this.btnWPZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnZoomMouseUp );
			// 
			// btnWPRotatePreviewLeft
			// 
			resources.ApplyResources( this.btnWPRotatePreviewLeft, "btnWPRotatePreviewLeft" );
			this.btnWPRotatePreviewLeft.Name = "btnWPRotatePreviewLeft";
			this.btnWPRotatePreviewLeft.UseVisualStyleBackColor = true;
			this.btnWPRotatePreviewLeft.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnRotatePreviewCameraLeftMouseDown );
			this.btnWPRotatePreviewLeft.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnRotateViewerCameraMouseUp );
			// 
			// btnWPRotatePreviewRight
			// 
			resources.ApplyResources( this.btnWPRotatePreviewRight, "btnWPRotatePreviewRight" );
			this.btnWPRotatePreviewRight.Name = "btnWPRotatePreviewRight";
			this.btnWPRotatePreviewRight.UseVisualStyleBackColor = true;
			this.btnWPRotatePreviewRight.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnRotatePreviewCameraRightMouseDown );
			this.btnWPRotatePreviewRight.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnRotateViewerCameraMouseUp );
			// 
			// WPArmor
			// 
			resources.ApplyResources( this.WPArmor, "WPArmor" );
			this.WPArmor.Controls.Add( this.panelWPArmorConfig );
			this.WPArmor.Controls.Add( this.panelWPArmorColors );
			this.WPArmor.Controls.Add( this.panelWPArmor );
			this.WPArmor.FullPage = false;
			this.WPArmor.InactiveBackColor = System.Drawing.Color.Empty;
			this.WPArmor.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.WPArmor.InactiveTextColor = System.Drawing.Color.Empty;
			this.WPArmor.Name = "WPArmor";
			this.WPArmor.PageDimmed = false;
			this.WPArmor.SelectBackColor = System.Drawing.Color.Empty;
			this.WPArmor.Selected = false;
			this.WPArmor.SelectTextBackColor = System.Drawing.Color.Empty;
			this.WPArmor.SelectTextColor = System.Drawing.Color.Empty;
			this.WPArmor.SubTitle = NWN2ToolsetResources.AppearanceWizardSubTitle();
			// 
			// panelWPArmorConfig
			// 
			this.panelWPArmorConfig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWPArmorConfig.Controls.Add( this.btnWPSaveArmor );
			this.panelWPArmorConfig.Controls.Add( this.btnWPTintFirst );
			this.panelWPArmorConfig.Controls.Add( this.btnWPTintSecond );
			this.panelWPArmorConfig.Controls.Add( this.btnWPTintThird );
			this.panelWPArmorConfig.Controls.Add( this.chkUseColor );
			this.panelWPArmorConfig.Controls.Add( this.rbWPArmorTintAll );
			this.panelWPArmorConfig.Controls.Add( this.rbWPArmorTint3 );
			this.panelWPArmorConfig.Controls.Add( this.rbWPArmorTint2 );
			this.panelWPArmorConfig.Controls.Add( this.rbWPArmorTint1 );
			this.panelWPArmorConfig.Controls.Add( this.lblWPArmorTints );
			this.panelWPArmorConfig.Controls.Add( this.btnWPLoadArmor );
			this.panelWPArmorConfig.Controls.Add( this.lblWPLoadArmor );
			this.panelWPArmorConfig.Controls.Add( this.chkHasArmor );
			this.panelWPArmorConfig.Controls.Add( this.cmbWPVariation );
			this.panelWPArmorConfig.Controls.Add( this.btnWPNext );
			this.panelWPArmorConfig.Controls.Add( this.btnWPBack );
			this.panelWPArmorConfig.Controls.Add( this.lblWPPieceVariation );
			this.panelWPArmorConfig.Controls.Add( this.lblWPPieceType );
			this.panelWPArmorConfig.Controls.Add( this.cmbWPArmorTypes );
			this.panelWPArmorConfig.Controls.Add( this.groupBoxWPArmorPieces );
			resources.ApplyResources( this.panelWPArmorConfig, "panelWPArmorConfig" );
			this.panelWPArmorConfig.Name = "panelWPArmorConfig";
			// 
			// btnWPSaveArmor
			// 
			resources.ApplyResources( this.btnWPSaveArmor, "btnWPSaveArmor" );
			this.btnWPSaveArmor.Name = "btnWPSaveArmor";
			this.btnWPSaveArmor.UseVisualStyleBackColor = true;
			this.btnWPSaveArmor.Click += new System.EventHandler( this.btnWPExportTemplate_Click );
			// 
			// btnWPTintFirst
			// 
			this.btnWPTintFirst.AllowDrop = true;
			this.btnWPTintFirst.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ) );
			resources.ApplyResources( this.btnWPTintFirst, "btnWPTintFirst" );
			this.btnWPTintFirst.Name = "btnWPTintFirst";
			this.btnWPTintFirst.UseVisualStyleBackColor = false;
			this.btnWPTintFirst.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPTintFirst.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPTintFirst.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPTintFirst.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPTintSecond
			// 
			this.btnWPTintSecond.AllowDrop = true;
			resources.ApplyResources( this.btnWPTintSecond, "btnWPTintSecond" );
			this.btnWPTintSecond.Name = "btnWPTintSecond";
			this.btnWPTintSecond.UseVisualStyleBackColor = true;
			this.btnWPTintSecond.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPTintSecond.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPTintSecond.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPTintSecond.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPTintThird
			// 
			this.btnWPTintThird.AllowDrop = true;
			resources.ApplyResources( this.btnWPTintThird, "btnWPTintThird" );
			this.btnWPTintThird.Name = "btnWPTintThird";
			this.btnWPTintThird.UseVisualStyleBackColor = true;
			this.btnWPTintThird.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPTintThird.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPTintThird.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPTintThird.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// chkUseColor
			// 
			resources.ApplyResources( this.chkUseColor, "chkUseColor" );
			this.chkUseColor.Checked = true;
			this.chkUseColor.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUseColor.Name = "chkUseColor";
			this.chkUseColor.UseVisualStyleBackColor = true;
			this.chkUseColor.CheckedChanged += new System.EventHandler( this.chkUseColor_CheckedChanged );
			// 
			// rbWPArmorTintAll
			// 
			resources.ApplyResources( this.rbWPArmorTintAll, "rbWPArmorTintAll" );
			this.rbWPArmorTintAll.Checked = true;
			this.rbWPArmorTintAll.Name = "rbWPArmorTintAll";
			this.rbWPArmorTintAll.TabStop = true;
			this.rbWPArmorTintAll.UseVisualStyleBackColor = true;
			// 
			// rbWPArmorTint3
			// 
			resources.ApplyResources( this.rbWPArmorTint3, "rbWPArmorTint3" );
			this.rbWPArmorTint3.Name = "rbWPArmorTint3";
			this.rbWPArmorTint3.UseVisualStyleBackColor = true;
			// 
			// rbWPArmorTint2
			// 
			resources.ApplyResources( this.rbWPArmorTint2, "rbWPArmorTint2" );
			this.rbWPArmorTint2.Name = "rbWPArmorTint2";
			this.rbWPArmorTint2.UseVisualStyleBackColor = true;
			// 
			// rbWPArmorTint1
			// 
			resources.ApplyResources( this.rbWPArmorTint1, "rbWPArmorTint1" );
			this.rbWPArmorTint1.Name = "rbWPArmorTint1";
			this.rbWPArmorTint1.UseVisualStyleBackColor = true;
			// 
			// lblWPArmorTints
			// 
			resources.ApplyResources( this.lblWPArmorTints, "lblWPArmorTints" );
			this.lblWPArmorTints.Name = "lblWPArmorTints";
			// 
			// btnWPLoadArmor
			// 
			resources.ApplyResources( this.btnWPLoadArmor, "btnWPLoadArmor" );
			this.btnWPLoadArmor.Name = "btnWPLoadArmor";
			this.btnWPLoadArmor.UseVisualStyleBackColor = true;
			this.btnWPLoadArmor.Click += new System.EventHandler( this.btnWPImportArmor_Click );
			// 
			// lblWPLoadArmor
			// 
			resources.ApplyResources( this.lblWPLoadArmor, "lblWPLoadArmor" );
			this.lblWPLoadArmor.Name = "lblWPLoadArmor";
			// 
			// chkHasArmor
			// 
			resources.ApplyResources( this.chkHasArmor, "chkHasArmor" );
			this.chkHasArmor.Name = "chkHasArmor";
			this.chkHasArmor.UseVisualStyleBackColor = true;
			this.chkHasArmor.Click += new System.EventHandler( this.chkHasArmor_Click );
			this.chkHasArmor.CheckedChanged += new System.EventHandler( this.chkHasArmorCheckedChanged );
			// 
			// cmbWPVariation
			// 
			this.cmbWPVariation.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPVariation, "cmbWPVariation" );
			this.cmbWPVariation.Name = "cmbWPVariation";
			this.cmbWPVariation.SelectedIndexChanged += new System.EventHandler( this.cmbWPArmorVariations_SelectedIndexChanged );
			// 
			// btnWPNext
			// 
			resources.ApplyResources( this.btnWPNext, "btnWPNext" );
			this.btnWPNext.Name = "btnWPNext";
			this.btnWPNext.UseVisualStyleBackColor = true;
			this.btnWPNext.Click += new System.EventHandler( this.btnWPArmorVariationNext_Click );
			// 
			// btnWPBack
			// 
			resources.ApplyResources( this.btnWPBack, "btnWPBack" );
			this.btnWPBack.Name = "btnWPBack";
			this.btnWPBack.UseVisualStyleBackColor = true;
			this.btnWPBack.Click += new System.EventHandler( this.btnWPArmorVariationBack_Click );
			// 
			// lblWPPieceVariation
			// 
			resources.ApplyResources( this.lblWPPieceVariation, "lblWPPieceVariation" );
			this.lblWPPieceVariation.Name = "lblWPPieceVariation";
			// 
			// lblWPPieceType
			// 
			resources.ApplyResources( this.lblWPPieceType, "lblWPPieceType" );
			this.lblWPPieceType.Name = "lblWPPieceType";
			// 
			// cmbWPArmorTypes
			// 
			this.cmbWPArmorTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWPArmorTypes.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPArmorTypes, "cmbWPArmorTypes" );
			this.cmbWPArmorTypes.Name = "cmbWPArmorTypes";
			this.cmbWPArmorTypes.SelectedIndexChanged += new System.EventHandler( this.cmbWPArmorTypes_SelectedIndexChanged );
			// 
			// groupBoxWPArmorPieces
			// 
			this.groupBoxWPArmorPieces.Controls.Add( this.lblWPPieceBoots );
			this.groupBoxWPArmorPieces.Controls.Add( this.lblWPPieceHelm );
			this.groupBoxWPArmorPieces.Controls.Add( this.lblWPPieceCloak );
			this.groupBoxWPArmorPieces.Controls.Add( this.lblWPPieceBelt );
			this.groupBoxWPArmorPieces.Controls.Add( this.lblWPPieceGloves );
			this.groupBoxWPArmorPieces.Controls.Add( this.lblWPPieceChest );
			this.groupBoxWPArmorPieces.Controls.Add( this.btnWPHide );
			this.groupBoxWPArmorPieces.Controls.Add( this.btnWPShow );
			this.groupBoxWPArmorPieces.Controls.Add( this.chkHelm );
			this.groupBoxWPArmorPieces.Controls.Add( this.chkBoots );
			this.groupBoxWPArmorPieces.Controls.Add( this.chkCloak );
			this.groupBoxWPArmorPieces.Controls.Add( this.chkGloves );
			this.groupBoxWPArmorPieces.Controls.Add( this.chkBelt );
			this.groupBoxWPArmorPieces.Controls.Add( this.chkChest );
			resources.ApplyResources( this.groupBoxWPArmorPieces, "groupBoxWPArmorPieces" );
			this.groupBoxWPArmorPieces.Name = "groupBoxWPArmorPieces";
			this.groupBoxWPArmorPieces.TabStop = false;
			// 
			// lblWPPieceBoots
			// 
			resources.ApplyResources( this.lblWPPieceBoots, "lblWPPieceBoots" );
			this.lblWPPieceBoots.Name = "lblWPPieceBoots";
			this.lblWPPieceBoots.Tag = "5";
			// 
			// lblWPPieceHelm
			// 
			resources.ApplyResources( this.lblWPPieceHelm, "lblWPPieceHelm" );
			this.lblWPPieceHelm.Name = "lblWPPieceHelm";
			this.lblWPPieceHelm.Tag = "3";
			// 
			// lblWPPieceCloak
			// 
			resources.ApplyResources( this.lblWPPieceCloak, "lblWPPieceCloak" );
			this.lblWPPieceCloak.Name = "lblWPPieceCloak";
			this.lblWPPieceCloak.Tag = "1";
			// 
			// lblWPPieceBelt
			// 
			resources.ApplyResources( this.lblWPPieceBelt, "lblWPPieceBelt" );
			this.lblWPPieceBelt.Name = "lblWPPieceBelt";
			this.lblWPPieceBelt.Tag = "4";
			// 
			// lblWPPieceGloves
			// 
			resources.ApplyResources( this.lblWPPieceGloves, "lblWPPieceGloves" );
			this.lblWPPieceGloves.Name = "lblWPPieceGloves";
			this.lblWPPieceGloves.Tag = "2";
			// 
			// lblWPPieceChest
			// 
			resources.ApplyResources( this.lblWPPieceChest, "lblWPPieceChest" );
			this.lblWPPieceChest.Name = "lblWPPieceChest";
			this.lblWPPieceChest.Tag = "0";
			// 
			// btnWPHide
			// 
			resources.ApplyResources( this.btnWPHide, "btnWPHide" );
			this.btnWPHide.Name = "btnWPHide";
			this.btnWPHide.UseVisualStyleBackColor = true;
			this.btnWPHide.Click += new System.EventHandler( this.btnWPHide_Click );
			// 
			// btnWPShow
			// 
			resources.ApplyResources( this.btnWPShow, "btnWPShow" );
			this.btnWPShow.Name = "btnWPShow";
			this.btnWPShow.UseVisualStyleBackColor = true;
			this.btnWPShow.Click += new System.EventHandler( this.btnWPShow_Click );
			// 
			// chkHelm
			// 
			resources.ApplyResources( this.chkHelm, "chkHelm" );
			this.chkHelm.Name = "chkHelm";
			this.chkHelm.Tag = "3";
			this.chkHelm.UseVisualStyleBackColor = true;
			this.chkHelm.CheckedChanged += new System.EventHandler( this.HandleWPArmorCheck );
			// 
			// chkBoots
			// 
			resources.ApplyResources( this.chkBoots, "chkBoots" );
			this.chkBoots.Name = "chkBoots";
			this.chkBoots.Tag = "5";
			this.chkBoots.UseVisualStyleBackColor = true;
			this.chkBoots.CheckedChanged += new System.EventHandler( this.HandleWPArmorCheck );
			// 
			// chkCloak
			// 
			resources.ApplyResources( this.chkCloak, "chkCloak" );
			this.chkCloak.Name = "chkCloak";
			this.chkCloak.Tag = "1";
			this.chkCloak.UseVisualStyleBackColor = true;
			this.chkCloak.CheckedChanged += new System.EventHandler( this.HandleWPArmorCheck );
			// 
			// chkGloves
			// 
			resources.ApplyResources( this.chkGloves, "chkGloves" );
			this.chkGloves.Name = "chkGloves";
			this.chkGloves.Tag = "2";
			this.chkGloves.UseVisualStyleBackColor = true;
			this.chkGloves.CheckedChanged += new System.EventHandler( this.HandleWPArmorCheck );
			// 
			// chkBelt
			// 
			resources.ApplyResources( this.chkBelt, "chkBelt" );
			this.chkBelt.Name = "chkBelt";
			this.chkBelt.Tag = "4";
			this.chkBelt.UseVisualStyleBackColor = true;
			this.chkBelt.CheckedChanged += new System.EventHandler( this.HandleWPArmorCheck );
			// 
			// chkChest
			// 
			resources.ApplyResources( this.chkChest, "chkChest" );
			this.chkChest.Name = "chkChest";
			this.chkChest.Tag = "0";
			this.chkChest.UseVisualStyleBackColor = true;
			this.chkChest.CheckedChanged += new System.EventHandler( this.HandleWPArmorCheck );
			// 
			// panelWPArmorColors
			// 
			resources.ApplyResources( this.panelWPArmorColors, "panelWPArmorColors" );
			this.panelWPArmorColors.Name = "panelWPArmorColors";
			// 
			// panelWPArmor
			// 
			this.panelWPArmor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWPArmor.Controls.Add( this.wpArmorPreviewPanel );
			resources.ApplyResources( this.panelWPArmor, "panelWPArmor" );
			this.panelWPArmor.Name = "panelWPArmor";
			// 
			// wpArmorPreviewPanel
			// 
			resources.ApplyResources( this.wpArmorPreviewPanel, "wpArmorPreviewPanel" );
			this.wpArmorPreviewPanel.Name = "wpArmorPreviewPanel";
			// 
			// WPAccessories
			// 
			resources.ApplyResources( this.WPAccessories, "WPAccessories" );
			this.WPAccessories.Controls.Add( this.panelWPAccessoryConfig );
			this.WPAccessories.Controls.Add( this.panelWPAccessoryColors );
			this.WPAccessories.Controls.Add( this.panelWPAccessoryPreview );
			this.WPAccessories.FullPage = false;
			this.WPAccessories.InactiveBackColor = System.Drawing.Color.Empty;
			this.WPAccessories.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.WPAccessories.InactiveTextColor = System.Drawing.Color.Empty;
			this.WPAccessories.Name = "WPAccessories";
			this.WPAccessories.PageDimmed = false;
			this.WPAccessories.SelectBackColor = System.Drawing.Color.Empty;
			this.WPAccessories.SelectTextBackColor = System.Drawing.Color.Empty;
			this.WPAccessories.SelectTextColor = System.Drawing.Color.Empty;
			this.WPAccessories.SubTitle = NWN2ToolsetResources.AppearanceWizardSubTitle();
			// 
			// panelWPAccessoryConfig
			// 
			this.panelWPAccessoryConfig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPSaveAccessories );
			this.panelWPAccessoryConfig.Controls.Add( this.chkUseArmorColors );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPLoadAccessories );
			this.panelWPAccessoryConfig.Controls.Add( this.lblWPLoadAccessories );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPCopyArmorTint );
			this.panelWPAccessoryConfig.Controls.Add( this.groupBoxWPAccessorySide );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPAccTintFirst );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPAccTintSecond );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPAccTintThird );
			this.panelWPAccessoryConfig.Controls.Add( this.rbWPAccTintAll );
			this.panelWPAccessoryConfig.Controls.Add( this.rbWPAccTint3 );
			this.panelWPAccessoryConfig.Controls.Add( this.rbWPAccTint2 );
			this.panelWPAccessoryConfig.Controls.Add( this.rbWPAccTint1 );
			this.panelWPAccessoryConfig.Controls.Add( this.lblWPAccTints );
			this.panelWPAccessoryConfig.Controls.Add( this.cmbWPAccessories );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPAccNext );
			this.panelWPAccessoryConfig.Controls.Add( this.btnWPAccBack );
			this.panelWPAccessoryConfig.Controls.Add( this.lblWPAccessoryVariation );
			this.panelWPAccessoryConfig.Controls.Add( this.groupBoxWPAccessories );
			resources.ApplyResources( this.panelWPAccessoryConfig, "panelWPAccessoryConfig" );
			this.panelWPAccessoryConfig.Name = "panelWPAccessoryConfig";
			// 
			// btnWPSaveAccessories
			// 
			resources.ApplyResources( this.btnWPSaveAccessories, "btnWPSaveAccessories" );
			this.btnWPSaveAccessories.Name = "btnWPSaveAccessories";
			this.btnWPSaveAccessories.UseVisualStyleBackColor = true;
			this.btnWPSaveAccessories.Click += new System.EventHandler( this.btnWPExportTemplate_Click );
			// 
			// chkUseArmorColors
			// 
			resources.ApplyResources( this.chkUseArmorColors, "chkUseArmorColors" );
			this.chkUseArmorColors.Checked = true;
			this.chkUseArmorColors.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUseArmorColors.Name = "chkUseArmorColors";
			this.chkUseArmorColors.UseVisualStyleBackColor = true;
			this.chkUseArmorColors.CheckedChanged += new System.EventHandler( this.chkUseArmorColors_CheckedChanged );
			// 
			// btnWPLoadAccessories
			// 
			resources.ApplyResources( this.btnWPLoadAccessories, "btnWPLoadAccessories" );
			this.btnWPLoadAccessories.Name = "btnWPLoadAccessories";
			this.btnWPLoadAccessories.UseVisualStyleBackColor = true;
			this.btnWPLoadAccessories.Click += new System.EventHandler( this.btnWPImportArmor_Click );
			// 
			// lblWPLoadAccessories
			// 
			resources.ApplyResources( this.lblWPLoadAccessories, "lblWPLoadAccessories" );
			this.lblWPLoadAccessories.Name = "lblWPLoadAccessories";
			// 
			// btnWPCopyArmorTint
			// 
			resources.ApplyResources( this.btnWPCopyArmorTint, "btnWPCopyArmorTint" );
			this.btnWPCopyArmorTint.Name = "btnWPCopyArmorTint";
			this.btnWPCopyArmorTint.UseVisualStyleBackColor = true;
			this.btnWPCopyArmorTint.Click += new System.EventHandler( this.btnWPCopyArmorTint_Click );
			// 
			// groupBoxWPAccessorySide
			// 
			this.groupBoxWPAccessorySide.Controls.Add( this.rbWPBoth );
			this.groupBoxWPAccessorySide.Controls.Add( this.rbWPRightOnly );
			this.groupBoxWPAccessorySide.Controls.Add( this.rbWPLeftOnly );
			resources.ApplyResources( this.groupBoxWPAccessorySide, "groupBoxWPAccessorySide" );
			this.groupBoxWPAccessorySide.Name = "groupBoxWPAccessorySide";
			this.groupBoxWPAccessorySide.TabStop = false;
			// 
			// rbWPBoth
			// 
			resources.ApplyResources( this.rbWPBoth, "rbWPBoth" );
			this.rbWPBoth.Checked = true;
			this.rbWPBoth.Name = "rbWPBoth";
			this.rbWPBoth.TabStop = true;
			this.rbWPBoth.UseVisualStyleBackColor = true;
			this.rbWPBoth.CheckedChanged += new System.EventHandler( this.rbWPAccessorySide_CheckedChanged );
			// 
			// rbWPRightOnly
			// 
			resources.ApplyResources( this.rbWPRightOnly, "rbWPRightOnly" );
			this.rbWPRightOnly.Name = "rbWPRightOnly";
			this.rbWPRightOnly.UseVisualStyleBackColor = true;
			this.rbWPRightOnly.CheckedChanged += new System.EventHandler( this.rbWPAccessorySide_CheckedChanged );
			// 
			// rbWPLeftOnly
			// 
			resources.ApplyResources( this.rbWPLeftOnly, "rbWPLeftOnly" );
			this.rbWPLeftOnly.Name = "rbWPLeftOnly";
			this.rbWPLeftOnly.UseVisualStyleBackColor = true;
			this.rbWPLeftOnly.CheckedChanged += new System.EventHandler( this.rbWPAccessorySide_CheckedChanged );
			// 
			// btnWPAccTintFirst
			// 
			this.btnWPAccTintFirst.AllowDrop = true;
			this.btnWPAccTintFirst.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ) );
			resources.ApplyResources( this.btnWPAccTintFirst, "btnWPAccTintFirst" );
			this.btnWPAccTintFirst.Name = "btnWPAccTintFirst";
			this.btnWPAccTintFirst.UseVisualStyleBackColor = false;
			this.btnWPAccTintFirst.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPAccTintFirst.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPAccTintFirst.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPAccTintFirst.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPAccTintSecond
			// 
			this.btnWPAccTintSecond.AllowDrop = true;
			resources.ApplyResources( this.btnWPAccTintSecond, "btnWPAccTintSecond" );
			this.btnWPAccTintSecond.Name = "btnWPAccTintSecond";
			this.btnWPAccTintSecond.UseVisualStyleBackColor = true;
			this.btnWPAccTintSecond.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPAccTintSecond.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPAccTintSecond.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPAccTintSecond.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// btnWPAccTintThird
			// 
			this.btnWPAccTintThird.AllowDrop = true;
			resources.ApplyResources( this.btnWPAccTintThird, "btnWPAccTintThird" );
			this.btnWPAccTintThird.Name = "btnWPAccTintThird";
			this.btnWPAccTintThird.UseVisualStyleBackColor = true;
			this.btnWPAccTintThird.DragOver += new System.Windows.Forms.DragEventHandler( this.HandleDragOver );
			this.btnWPAccTintThird.Click += new System.EventHandler( this.HandleColorChange );
			this.btnWPAccTintThird.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleMouseDragStart );
			this.btnWPAccTintThird.DragDrop += new System.Windows.Forms.DragEventHandler( this.HandleDragDrop );
			// 
			// rbWPAccTintAll
			// 
			resources.ApplyResources( this.rbWPAccTintAll, "rbWPAccTintAll" );
			this.rbWPAccTintAll.Checked = true;
			this.rbWPAccTintAll.Name = "rbWPAccTintAll";
			this.rbWPAccTintAll.TabStop = true;
			this.rbWPAccTintAll.UseVisualStyleBackColor = true;
			// 
			// rbWPAccTint3
			// 
			resources.ApplyResources( this.rbWPAccTint3, "rbWPAccTint3" );
			this.rbWPAccTint3.Name = "rbWPAccTint3";
			this.rbWPAccTint3.UseVisualStyleBackColor = true;
			// 
			// rbWPAccTint2
			// 
			resources.ApplyResources( this.rbWPAccTint2, "rbWPAccTint2" );
			this.rbWPAccTint2.Name = "rbWPAccTint2";
			this.rbWPAccTint2.UseVisualStyleBackColor = true;
			// 
			// rbWPAccTint1
			// 
			resources.ApplyResources( this.rbWPAccTint1, "rbWPAccTint1" );
			this.rbWPAccTint1.Name = "rbWPAccTint1";
			this.rbWPAccTint1.UseVisualStyleBackColor = true;
			// 
			// lblWPAccTints
			// 
			resources.ApplyResources( this.lblWPAccTints, "lblWPAccTints" );
			this.lblWPAccTints.Name = "lblWPAccTints";
			// 
			// cmbWPAccessories
			// 
			this.cmbWPAccessories.FormattingEnabled = true;
			resources.ApplyResources( this.cmbWPAccessories, "cmbWPAccessories" );
			this.cmbWPAccessories.Name = "cmbWPAccessories";
			this.cmbWPAccessories.SelectedIndexChanged += new System.EventHandler( this.cmbAccessories_SelectedIndexChanged );
			// 
			// btnWPAccNext
			// 
			resources.ApplyResources( this.btnWPAccNext, "btnWPAccNext" );
			this.btnWPAccNext.Name = "btnWPAccNext";
			this.btnWPAccNext.UseVisualStyleBackColor = true;
			this.btnWPAccNext.Click += new System.EventHandler( this.btnWPAccNext_Click );
			// 
			// btnWPAccBack
			// 
			resources.ApplyResources( this.btnWPAccBack, "btnWPAccBack" );
			this.btnWPAccBack.Name = "btnWPAccBack";
			this.btnWPAccBack.UseVisualStyleBackColor = true;
			this.btnWPAccBack.Click += new System.EventHandler( this.btnWPAccBack_Click );
			// 
			// lblWPAccessoryVariation
			// 
			resources.ApplyResources( this.lblWPAccessoryVariation, "lblWPAccessoryVariation" );
			this.lblWPAccessoryVariation.Name = "lblWPAccessoryVariation";
			// 
			// groupBoxWPAccessories
			// 
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory20 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory18 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory14 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory16 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory6 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory16 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory6 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory20 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory18 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory14 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory12 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory10 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory8 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory4 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory2 );
			this.groupBoxWPAccessories.Controls.Add( this.lblWPAccessory0 );
			this.groupBoxWPAccessories.Controls.Add( this.btnWPTintAccUncheckAll );
			this.groupBoxWPAccessories.Controls.Add( this.btnWPTintAccCheckAll );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory10 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory12 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory8 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory2 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory4 );
			this.groupBoxWPAccessories.Controls.Add( this.chkWPAccessory0 );
			resources.ApplyResources( this.groupBoxWPAccessories, "groupBoxWPAccessories" );
			this.groupBoxWPAccessories.Name = "groupBoxWPAccessories";
			this.groupBoxWPAccessories.TabStop = false;
			// 
			// lblWPAccessory20
			// 
			resources.ApplyResources( this.lblWPAccessory20, "lblWPAccessory20" );
			this.lblWPAccessory20.Name = "lblWPAccessory20";
			this.lblWPAccessory20.Tag = "20";
			// 
			// lblWPAccessory18
			// 
			resources.ApplyResources( this.lblWPAccessory18, "lblWPAccessory18" );
			this.lblWPAccessory18.Name = "lblWPAccessory18";
			this.lblWPAccessory18.Tag = "18";
			// 
			// lblWPAccessory14
			// 
			resources.ApplyResources( this.lblWPAccessory14, "lblWPAccessory14" );
			this.lblWPAccessory14.Name = "lblWPAccessory14";
			this.lblWPAccessory14.Tag = "14";
			// 
			// lblWPAccessory16
			// 
			resources.ApplyResources( this.lblWPAccessory16, "lblWPAccessory16" );
			this.lblWPAccessory16.Name = "lblWPAccessory16";
			this.lblWPAccessory16.Tag = "16";
			// 
			// lblWPAccessory6
			// 
			resources.ApplyResources( this.lblWPAccessory6, "lblWPAccessory6" );
			this.lblWPAccessory6.Name = "lblWPAccessory6";
			this.lblWPAccessory6.Tag = "6";
			// 
			// chkWPAccessory16
			// 
			resources.ApplyResources( this.chkWPAccessory16, "chkWPAccessory16" );
			this.chkWPAccessory16.Name = "chkWPAccessory16";
			this.chkWPAccessory16.Tag = "16";
			this.chkWPAccessory16.UseVisualStyleBackColor = true;
			this.chkWPAccessory16.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory6
			// 
			resources.ApplyResources( this.chkWPAccessory6, "chkWPAccessory6" );
			this.chkWPAccessory6.Name = "chkWPAccessory6";
			this.chkWPAccessory6.Tag = "6";
			this.chkWPAccessory6.UseVisualStyleBackColor = true;
			this.chkWPAccessory6.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory20
			// 
			resources.ApplyResources( this.chkWPAccessory20, "chkWPAccessory20" );
			this.chkWPAccessory20.Name = "chkWPAccessory20";
			this.chkWPAccessory20.Tag = "20";
			this.chkWPAccessory20.UseVisualStyleBackColor = true;
			this.chkWPAccessory20.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory18
			// 
			resources.ApplyResources( this.chkWPAccessory18, "chkWPAccessory18" );
			this.chkWPAccessory18.Name = "chkWPAccessory18";
			this.chkWPAccessory18.Tag = "18";
			this.chkWPAccessory18.UseVisualStyleBackColor = true;
			this.chkWPAccessory18.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory14
			// 
			resources.ApplyResources( this.chkWPAccessory14, "chkWPAccessory14" );
			this.chkWPAccessory14.Name = "chkWPAccessory14";
			this.chkWPAccessory14.Tag = "14";
			this.chkWPAccessory14.UseVisualStyleBackColor = true;
			this.chkWPAccessory14.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// lblWPAccessory12
			// 
			resources.ApplyResources( this.lblWPAccessory12, "lblWPAccessory12" );
			this.lblWPAccessory12.Name = "lblWPAccessory12";
			this.lblWPAccessory12.Tag = "12";
			// 
			// lblWPAccessory10
			// 
			resources.ApplyResources( this.lblWPAccessory10, "lblWPAccessory10" );
			this.lblWPAccessory10.Name = "lblWPAccessory10";
			this.lblWPAccessory10.Tag = "10";
			// 
			// lblWPAccessory8
			// 
			resources.ApplyResources( this.lblWPAccessory8, "lblWPAccessory8" );
			this.lblWPAccessory8.Name = "lblWPAccessory8";
			this.lblWPAccessory8.Tag = "8";
			// 
			// lblWPAccessory4
			// 
			resources.ApplyResources( this.lblWPAccessory4, "lblWPAccessory4" );
			this.lblWPAccessory4.Name = "lblWPAccessory4";
			this.lblWPAccessory4.Tag = "4";
			// 
			// lblWPAccessory2
			// 
			resources.ApplyResources( this.lblWPAccessory2, "lblWPAccessory2" );
			this.lblWPAccessory2.Name = "lblWPAccessory2";
			this.lblWPAccessory2.Tag = "2";
			// 
			// lblWPAccessory0
			// 
			resources.ApplyResources( this.lblWPAccessory0, "lblWPAccessory0" );
			this.lblWPAccessory0.Name = "lblWPAccessory0";
			this.lblWPAccessory0.Tag = "0";
			// 
			// btnWPTintAccUncheckAll
			// 
			resources.ApplyResources( this.btnWPTintAccUncheckAll, "btnWPTintAccUncheckAll" );
			this.btnWPTintAccUncheckAll.Name = "btnWPTintAccUncheckAll";
			this.btnWPTintAccUncheckAll.UseVisualStyleBackColor = true;
			this.btnWPTintAccUncheckAll.Click += new System.EventHandler( this.btnWPTintAccUncheckAll_Click );
			// 
			// btnWPTintAccCheckAll
			// 
			resources.ApplyResources( this.btnWPTintAccCheckAll, "btnWPTintAccCheckAll" );
			this.btnWPTintAccCheckAll.Name = "btnWPTintAccCheckAll";
			this.btnWPTintAccCheckAll.UseVisualStyleBackColor = true;
			this.btnWPTintAccCheckAll.Click += new System.EventHandler( this.btnWPTintAccCheckAll_Click );
			// 
			// chkWPAccessory10
			// 
			resources.ApplyResources( this.chkWPAccessory10, "chkWPAccessory10" );
			this.chkWPAccessory10.Name = "chkWPAccessory10";
			this.chkWPAccessory10.Tag = "10";
			this.chkWPAccessory10.UseVisualStyleBackColor = true;
			this.chkWPAccessory10.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory12
			// 
			resources.ApplyResources( this.chkWPAccessory12, "chkWPAccessory12" );
			this.chkWPAccessory12.Name = "chkWPAccessory12";
			this.chkWPAccessory12.Tag = "12";
			this.chkWPAccessory12.UseVisualStyleBackColor = true;
			this.chkWPAccessory12.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory8
			// 
			resources.ApplyResources( this.chkWPAccessory8, "chkWPAccessory8" );
			this.chkWPAccessory8.Name = "chkWPAccessory8";
			this.chkWPAccessory8.Tag = "8";
			this.chkWPAccessory8.UseVisualStyleBackColor = true;
			this.chkWPAccessory8.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory2
			// 
			resources.ApplyResources( this.chkWPAccessory2, "chkWPAccessory2" );
			this.chkWPAccessory2.Name = "chkWPAccessory2";
			this.chkWPAccessory2.Tag = "2";
			this.chkWPAccessory2.UseVisualStyleBackColor = true;
			this.chkWPAccessory2.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory4
			// 
			resources.ApplyResources( this.chkWPAccessory4, "chkWPAccessory4" );
			this.chkWPAccessory4.Name = "chkWPAccessory4";
			this.chkWPAccessory4.Tag = "4";
			this.chkWPAccessory4.UseVisualStyleBackColor = true;
			this.chkWPAccessory4.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// chkWPAccessory0
			// 
			resources.ApplyResources( this.chkWPAccessory0, "chkWPAccessory0" );
			this.chkWPAccessory0.Name = "chkWPAccessory0";
			this.chkWPAccessory0.Tag = "0";
			this.chkWPAccessory0.UseVisualStyleBackColor = true;
			this.chkWPAccessory0.CheckedChanged += new System.EventHandler( this.cbAccessoryCheckedChanged );
			// 
			// panelWPAccessoryColors
			// 
			resources.ApplyResources( this.panelWPAccessoryColors, "panelWPAccessoryColors" );
			this.panelWPAccessoryColors.Name = "panelWPAccessoryColors";
			// 
			// panelWPAccessoryPreview
			// 
			this.panelWPAccessoryPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWPAccessoryPreview.Controls.Add( this.wpAccessoryPreviewPanel );
			resources.ApplyResources( this.panelWPAccessoryPreview, "panelWPAccessoryPreview" );
			this.panelWPAccessoryPreview.Name = "panelWPAccessoryPreview";
			// 
			// wpAccessoryPreviewPanel
			// 
			resources.ApplyResources( this.wpAccessoryPreviewPanel, "wpAccessoryPreviewPanel" );
			this.wpAccessoryPreviewPanel.Name = "wpAccessoryPreviewPanel";
			// 
			// RotateTimer
			// 
			this.RotateTimer.Tick += new System.EventHandler( this.RotateTimer_Tick );
			// 
			// HeightTimer
			// 
			this.HeightTimer.Tick += new System.EventHandler( this.HeightTimer_Tick );
			// 
			// ZoomTimer
			// 
			this.ZoomTimer.Tick += new System.EventHandler( this.ZoomTimer_Tick );
			// 
			// WizManualAccessoryTimer
			// 
			this.WizManualAccessoryTimer.Interval = 3000;
			this.WizManualAccessoryTimer.Tick += new System.EventHandler( this.WizManualAccessoryTimer_Tick );
			// 
			// NWN2AppearanceWizard
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NWN2AppearanceWizard";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.TitleMode = Crownwood.DotNetMagic.Forms.WizardDialog.TitleModes.None;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.OnFormClosed );
			this.panel2.ResumeLayout( false );
			this.panel2.PerformLayout();
			this.panelWPConfig.ResumeLayout( false );
			this.panel1.ResumeLayout( false );
			this.WPAppSelect.ResumeLayout( false );
			this.WPAppSelect.PerformLayout();
			this.WPArmor.ResumeLayout( false );
			this.panelWPArmorConfig.ResumeLayout( false );
			this.panelWPArmorConfig.PerformLayout();
			this.groupBoxWPArmorPieces.ResumeLayout( false );
			this.groupBoxWPArmorPieces.PerformLayout();
			this.panelWPArmor.ResumeLayout( false );
			this.WPAccessories.ResumeLayout( false );
			this.panelWPAccessoryConfig.ResumeLayout( false );
			this.panelWPAccessoryConfig.PerformLayout();
			this.groupBoxWPAccessorySide.ResumeLayout( false );
			this.groupBoxWPAccessorySide.PerformLayout();
			this.groupBoxWPAccessories.ResumeLayout( false );
			this.groupBoxWPAccessories.PerformLayout();
			this.panelWPAccessoryPreview.ResumeLayout( false );
			this.ResumeLayout( false );

		}

		#endregion
		
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnWPHairTypeNext;
		private System.Windows.Forms.Button btnWPHairTypeBack;
		private System.Windows.Forms.Button btnWPVariationNext;
		private System.Windows.Forms.Button btnWPVariationBack;
		private System.Windows.Forms.ComboBox cmbWPHairTypes;
		private System.Windows.Forms.ComboBox cmbWPVariations;
		private System.Windows.Forms.Button btnWPSkinColor;
		private System.Windows.Forms.Button btnWPFacialHairColor;
		private System.Windows.Forms.Button btnWPHair2Color;
		private System.Windows.Forms.Button btnWPEyeColor;
		private System.Windows.Forms.Button btnWPHair1Color;
		private System.Windows.Forms.Button btnWPHairAccessoryColor;
		private System.Windows.Forms.RadioButton rbWPFacialHair;
		private System.Windows.Forms.RadioButton rbWPHair2;
		private System.Windows.Forms.RadioButton rbWPHair1;
		private System.Windows.Forms.RadioButton rbWPHairAccessory;
		private System.Windows.Forms.RadioButton rbWPEyes;
		private System.Windows.Forms.RadioButton rbWPSkin;
		private System.Windows.Forms.Label lblTints;
		private System.Windows.Forms.Button btnWPRandomize;
		private System.Windows.Forms.Label labelWPFace;
		private System.Windows.Forms.Label labelWPHairColor;
		private System.Windows.Forms.CheckBox cbWPFacialHair;
		private System.Windows.Forms.ComboBox cmbWPSEFResRefs;
		private System.Windows.Forms.Label lblWPVariations;
		private System.Windows.Forms.ComboBox cmbWPGender;
		private System.Windows.Forms.Label lblWPGender;
		private System.Windows.Forms.ComboBox cmbWPAppType;
		private System.Windows.Forms.Label lblWPAppType;
		private System.Windows.Forms.Panel panelWPConfig;
		private System.Windows.Forms.Panel panel1;
		private OEIShared.UI.ElectronPanel wpPreviewPanel;
		private Crownwood.DotNetMagic.Controls.WizardPage WPAppSelect;
		private Crownwood.DotNetMagic.Controls.WizardPage WPArmor;
		private System.Windows.Forms.Panel panelWPArmorConfig;
		private System.Windows.Forms.Panel panelWPArmorColors;
		private System.Windows.Forms.Panel panelWPArmor;
		private OEIShared.UI.ElectronPanel wpArmorPreviewPanel;
		private System.Windows.Forms.GroupBox groupBoxWPArmorPieces;
		private System.Windows.Forms.Button btnWPHide;
		private System.Windows.Forms.Button btnWPShow;
		private System.Windows.Forms.CheckBox chkHelm;
		private System.Windows.Forms.CheckBox chkBoots;
		private System.Windows.Forms.CheckBox chkCloak;
		private System.Windows.Forms.CheckBox chkGloves;
		private System.Windows.Forms.CheckBox chkBelt;
		private System.Windows.Forms.CheckBox chkChest;
		private System.Windows.Forms.Label lblWPPieceVariation;
		private System.Windows.Forms.Label lblWPPieceType;
		private System.Windows.Forms.ComboBox cmbWPArmorTypes;
		private System.Windows.Forms.Label lblWPLoadArmor;
		private System.Windows.Forms.CheckBox chkHasArmor;
		private System.Windows.Forms.ComboBox cmbWPVariation;
		private System.Windows.Forms.Button btnWPNext;
		private System.Windows.Forms.Button btnWPBack;
		private System.Windows.Forms.Button btnWPLoadArmor;
		private System.Windows.Forms.Button btnWPTintFirst;
		private System.Windows.Forms.Button btnWPTintSecond;
		private System.Windows.Forms.Button btnWPTintThird;
		private System.Windows.Forms.CheckBox chkUseColor;
		private System.Windows.Forms.RadioButton rbWPArmorTintAll;
		private System.Windows.Forms.RadioButton rbWPArmorTint3;
		private System.Windows.Forms.RadioButton rbWPArmorTint2;
		private System.Windows.Forms.RadioButton rbWPArmorTint1;
		private System.Windows.Forms.Label lblWPArmorTints;
		private System.Windows.Forms.Label lblWPPieceBoots;
		private System.Windows.Forms.Label lblWPPieceHelm;
		private System.Windows.Forms.Label lblWPPieceCloak;
		private System.Windows.Forms.Label lblWPPieceBelt;
		private System.Windows.Forms.Label lblWPPieceGloves;
		private System.Windows.Forms.Label lblWPPieceChest;
		private Crownwood.DotNetMagic.Controls.WizardPage WPAccessories;
		private System.Windows.Forms.Panel panelWPAccessoryConfig;
		private System.Windows.Forms.Button btnWPAccTintFirst;
		private System.Windows.Forms.Button btnWPAccTintSecond;
		private System.Windows.Forms.Button btnWPAccTintThird;
		private System.Windows.Forms.RadioButton rbWPAccTintAll;
		private System.Windows.Forms.RadioButton rbWPAccTint3;
		private System.Windows.Forms.RadioButton rbWPAccTint2;
		private System.Windows.Forms.RadioButton rbWPAccTint1;
		private System.Windows.Forms.Label lblWPAccTints;
		private System.Windows.Forms.ComboBox cmbWPAccessories;
		private System.Windows.Forms.Button btnWPAccNext;
		private System.Windows.Forms.Button btnWPAccBack;
		private System.Windows.Forms.Label lblWPAccessoryVariation;
		private System.Windows.Forms.GroupBox groupBoxWPAccessories;
		private System.Windows.Forms.Label lblWPAccessory12;
		private System.Windows.Forms.Label lblWPAccessory10;
		private System.Windows.Forms.Label lblWPAccessory8;
		private System.Windows.Forms.Label lblWPAccessory4;
		private System.Windows.Forms.Label lblWPAccessory2;
		private System.Windows.Forms.Label lblWPAccessory0;
		private System.Windows.Forms.Button btnWPTintAccUncheckAll;
		private System.Windows.Forms.Button btnWPTintAccCheckAll;
		private System.Windows.Forms.CheckBox chkWPAccessory10;
		private System.Windows.Forms.CheckBox chkWPAccessory12;
		private System.Windows.Forms.CheckBox chkWPAccessory8;
		private System.Windows.Forms.CheckBox chkWPAccessory2;
		private System.Windows.Forms.CheckBox chkWPAccessory4;
		private System.Windows.Forms.CheckBox chkWPAccessory0;
		private System.Windows.Forms.Panel panelWPAccessoryColors;
		private System.Windows.Forms.Panel panelWPAccessoryPreview;
		private OEIShared.UI.ElectronPanel wpAccessoryPreviewPanel;
		private System.Windows.Forms.GroupBox groupBoxWPAccessorySide;
		private System.Windows.Forms.RadioButton rbWPBoth;
		private System.Windows.Forms.RadioButton rbWPRightOnly;
		private System.Windows.Forms.RadioButton rbWPLeftOnly;
		private System.Windows.Forms.CheckBox chkWPAccessory14;
		private System.Windows.Forms.CheckBox chkWPAccessory18;
		private System.Windows.Forms.CheckBox chkWPAccessory20;
		private System.Windows.Forms.CheckBox chkWPAccessory6;
		private System.Windows.Forms.CheckBox chkWPAccessory16;
		private System.Windows.Forms.Label lblWPAccessory20;
		private System.Windows.Forms.Label lblWPAccessory18;
		private System.Windows.Forms.Label lblWPAccessory14;
		private System.Windows.Forms.Label lblWPAccessory16;
		private System.Windows.Forms.Label lblWPAccessory6;
		private System.Windows.Forms.Button btnWPSaveArmor;
		private System.Windows.Forms.Timer RotateTimer;
		private System.Windows.Forms.CheckBox cbRandomTints;
		private System.Windows.Forms.Button btnWPCopyArmorTint;
		private System.Windows.Forms.Button btnWPSaveAccessories;
		private System.Windows.Forms.CheckBox chkUseArmorColors;
		private System.Windows.Forms.Button btnWPLoadAccessories;
		private System.Windows.Forms.Label lblWPLoadAccessories;
		private System.Windows.Forms.Timer HeightTimer;
		private System.Windows.Forms.Timer ZoomTimer;
		private System.Windows.Forms.Timer WizManualAccessoryTimer;
		private Sano.PersonalProjects.ColorPicker.Controls.ColorPanel wpColorPanel;
		private System.Windows.Forms.Button btnWPCameraDown;
		private System.Windows.Forms.Button btnWPCameraUp;
		private System.Windows.Forms.Button btnWPZoomOut;
		private System.Windows.Forms.Button btnWPZoomIn;
		private System.Windows.Forms.Button btnWPRotatePreviewLeft;
		private System.Windows.Forms.Button btnWPRotatePreviewRight;
		private System.Windows.Forms.CheckBox chkShowWeapons;
	}

}
#pragma warning restore 1591
