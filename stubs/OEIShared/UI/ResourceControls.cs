// OEIShared.UI/Utils resource pickers, tag editor, texture and 2DA icon editors, tint buttons, localized-string edit box: working replacement of the maker's shared library
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace OEIShared.UI
{
	// A drop-down list of the resources of one type; FilterString is a regular expression on the names.
	public class ResourceEntryUIControl : UserControl
	{
		private ComboBox m_cCombo = new ComboBox();
		private ushort m_nResourceType;
		private string m_sFilterString = string.Empty;
		private ResourceSearchRestriction m_eRestriction = ResourceSearchRestriction.All;
		private IResourceEntry m_cResource;

		public event EventHandler ResourceChanged;

		public ResourceEntryUIControl()
		{
			m_cCombo.Dock = DockStyle.Fill;
			m_cCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cCombo.DropDown += delegate { FillList(); };
			m_cCombo.SelectionChangeCommitted += delegate { Resource = m_cCombo.SelectedItem as IResourceEntry; };
			Controls.Add(m_cCombo);
			Height = m_cCombo.Height;
		}

		public ushort ResourceType { get { return m_nResourceType; } set { m_nResourceType = value; } }
		public string FilterString { get { return m_sFilterString; } set { m_sFilterString = value ?? string.Empty; } }
		public ResourceSearchRestriction ResourceRestriction { get { return m_eRestriction; } set { m_eRestriction = value; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IResourceEntry Resource
		{
			get { return m_cResource; }
			set
			{
				m_cResource = value;
				m_cCombo.Items.Clear();
				if (value != null)
				{
					m_cCombo.Items.Add(value);
					m_cCombo.SelectedIndex = 0;
				}
				if (ResourceChanged != null)
					ResourceChanged(this, EventArgs.Empty);
			}
		}

		private void FillList()
		{
			m_cCombo.Items.Clear();
			ResourceSearchRestriction eRestriction = (m_eRestriction & (ResourceSearchRestriction.Directory | ResourceSearchRestriction.Zip | ResourceSearchRestriction.Hak)) == 0 ? ResourceSearchRestriction.All : m_eRestriction;
			Regex cFilter = m_sFilterString.Length == 0 ? null : new Regex(m_sFilterString, RegexOptions.IgnoreCase);
			foreach (IResourceEntry cEntry in ResourceManager.Instance.FindEntriesByType(m_nResourceType, eRestriction))
			{
				if (cFilter == null || cFilter.IsMatch(cEntry.ResRef.Value))
					m_cCombo.Items.Add(cEntry);
			}
			if (m_cResource != null)
				m_cCombo.SelectedItem = m_cResource;
		}
	}

	// Three buttons showing the colours of a tint set; a click picks a new colour.
	public class TintButtonSet : UserControl
	{
		private Button[] m_aButtons = new Button[3];
		private OEITintSet m_cTint = new OEITintSet();

		public event EventHandler TintChanged;

		public TintButtonSet()
		{
			for (int i = 0; i < 3; i++)
			{
				int iIndex = i;
				m_aButtons[i] = new Button();
				m_aButtons[i].FlatStyle = FlatStyle.Flat;
				m_aButtons[i].Click += delegate { PickColor(iIndex); };
			}
			Controls.AddRange(m_aButtons);
			ResetTintButtons();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OEITintSet Tint
		{
			get { return m_cTint; }
			set
			{
				m_cTint = value ?? new OEITintSet();
				ResetTintButtons();
			}
		}

		// Shows the tint's colours on the buttons.
		public void ResetTintButtons()
		{
			m_aButtons[0].BackColor = m_cTint.Color1;
			m_aButtons[1].BackColor = m_cTint.Color2;
			m_aButtons[2].BackColor = m_cTint.Color3;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int iWidth = Width / 3;
			for (int i = 0; i < 3; i++)
				m_aButtons[i].SetBounds(i * iWidth, 0, iWidth, Height);
		}

		private void PickColor(int iIndex)
		{
			using (ColorDialog cDialog = new ColorDialog())
			{
				cDialog.Color = m_aButtons[iIndex].BackColor;
				if (cDialog.ShowDialog(this) != DialogResult.OK)
					return;
				if (iIndex == 0) m_cTint.Color1 = cDialog.Color;
				else if (iIndex == 1) m_cTint.Color2 = cDialog.Color;
				else m_cTint.Color3 = cDialog.Color;
			}
			ResetTintButtons();
			if (TintChanged != null)
				TintChanged(this, EventArgs.Empty);
		}
	}

	// Picks a texture file for a string property.
	public class TextureFileNameEditor : FileNameEditor
	{
		protected override void InitializeDialog(OpenFileDialog cDialog)
		{
			base.InitializeDialog(cDialog);
			cDialog.Filter = "Textures (*.tga;*.dds)|*.tga;*.dds|All files (*.*)|*.*";
		}
	}

	// The control a tag editor shows.
	public interface IOEITagEditControl
	{
		string OEITag { get; set; }
		bool FilterByType { get; set; }
		object FilterType { get; set; }
		event EventHandler TagChosen;
	}

	// Limits a tag editor to the objects of one type.
	[AttributeUsage(AttributeTargets.Property)]
	public class OEITagEditFilterAttribute : Attribute
	{
		private object m_oFilterType;

		public OEITagEditFilterAttribute(object oFilterType)
		{
			m_oFilterType = oFilterType;
		}

		public object FilterType
		{
			get { return m_oFilterType; }
		}
	}

	// Edits a tag string in a drop-down holding a control of ControlType (an IOEITagEditControl).
	public class OEITagUITypeEditor : UITypeEditor
	{
		public static Type ControlType;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext cContext)
		{
			return ControlType == null ? UITypeEditorEditStyle.None : UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext cContext, IServiceProvider cProvider, object oValue)
		{
			IWindowsFormsEditorService cService = cProvider == null ? null : (IWindowsFormsEditorService)cProvider.GetService(typeof(IWindowsFormsEditorService));
			if (cService == null || ControlType == null)
				return oValue;
			IOEITagEditControl cEditor = (IOEITagEditControl)Activator.CreateInstance(ControlType);
			cEditor.OEITag = oValue as string;
			OEITagEditFilterAttribute cFilter = cContext != null && cContext.PropertyDescriptor != null ? cContext.PropertyDescriptor.Attributes[typeof(OEITagEditFilterAttribute)] as OEITagEditFilterAttribute : null;
			cEditor.FilterByType = cFilter != null;
			if (cFilter != null)
				cEditor.FilterType = cFilter.FilterType;
			cEditor.TagChosen += delegate { cService.CloseDropDown(); };
			cService.DropDownControl((Control)cEditor);
			string sTag = cEditor.OEITag;
			((Control)cEditor).Dispose();
			return sTag;
		}
	}

}

namespace OEIShared.Utils
{
	// Picks a resource of the type the property's ResourceEntryAttribute names, from a drop-down list.
	public class ResourceEntryUITypeEditor : UITypeEditor
	{
		public delegate void OpenResourceDelegate(IResourceEntry cEntry);

		// Resource type -> previewer control type, and resource type -> OpenResourceDelegate.
		public static Hashtable ResourceTypeToEditorMapping = new Hashtable();
		public static Hashtable ResourceTypeToOpenDelegateMapping = new Hashtable();

		public static ushort GetResourceType(ITypeDescriptorContext cContext)
		{
			ResourceEntryAttribute cAttr = cContext == null || cContext.PropertyDescriptor == null ? null : cContext.PropertyDescriptor.Attributes[typeof(ResourceEntryAttribute)] as ResourceEntryAttribute;
			return cAttr == null ? (ushort)0 : BWResourceTypes.GetResourceType(cAttr.Extension);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext cContext)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext cContext, IServiceProvider cProvider, object oValue)
		{
			IWindowsFormsEditorService cService = cProvider == null ? null : (IWindowsFormsEditorService)cProvider.GetService(typeof(IWindowsFormsEditorService));
			if (cService == null)
				return oValue;
			ResourceEntryEditControl cList = new ResourceEntryEditControl(GetResourceType(cContext), oValue as IResourceEntry);
			cList.Click += delegate { cService.CloseDropDown(); };
			cService.DropDownControl(cList);
			return cList.SelectedIndex < 0 ? oValue : cList.SelectedResource;
		}
	}

	// The list a resource property's drop-down shows: "<None>" and the resources of one type.
	public class ResourceEntryEditControl : ListBox
	{
		public ResourceEntryEditControl(ushort nType, IResourceEntry cSelected)
		{
			System.Resources.ResourceManager cStrings = new System.Resources.ResourceManager(typeof(ResourceEntryEditControl));
			Items.Add(cStrings.GetString("ResourceEntryEditControl_\u1438None\u1433"));
			foreach (IResourceEntry cEntry in ResourceManager.Instance.FindEntriesByType(nType))
				Items.Add(cEntry);
			SelectedItem = cSelected;
			Height = Math.Min(ItemHeight * (Items.Count + 1), 250);
		}

		public IResourceEntry SelectedResource
		{
			get { return SelectedItem as IResourceEntry; }
		}
	}

	// Shows a resource by name; a typed name is looked up among the resources of the property's type.
	public class ResourceEntryTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext cContext, Type cType)
		{
			return cType == typeof(string) || base.CanConvertFrom(cContext, cType);
		}

		public override object ConvertFrom(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue)
		{
			string sValue = oValue as string;
			if (sValue == null)
				return base.ConvertFrom(cContext, cCulture, oValue);
			if (sValue.Trim().Length == 0)
				return null;
			IResourceEntry cEntry = ResourceManager.Instance.GetEntry(new OEIResRef(sValue.Trim()), ResourceEntryUITypeEditor.GetResourceType(cContext));
			if (cEntry == null)
				throw new FormatException(sValue);
			return cEntry;
		}

		public override object ConvertTo(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue, Type cDestType)
		{
			if (cDestType == typeof(string))
				return oValue is IResourceEntry ? ((IResourceEntry)oValue).ResRef.Value : string.Empty;
			return base.ConvertTo(cContext, cCulture, oValue, cDestType);
		}
	}

	// Picks a row of the 2DA a TwoDAReference points at from a drop-down list of its rows; a previewer
	// registered for the 2DA's name shows the highlighted row.
	public class TwoDAUITypeEditor : UITypeEditor
	{
		// 2DA name -> previewer control type (an I2DAPreviewer).
		public static Hashtable TwoDATypeToEditorMapping = new Hashtable(StringComparer.OrdinalIgnoreCase);

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext cContext)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext cContext, IServiceProvider cProvider, object oValue)
		{
			TwoDAReference cRef = oValue as TwoDAReference;
			IWindowsFormsEditorService cService = cProvider == null ? null : (IWindowsFormsEditorService)cProvider.GetService(typeof(IWindowsFormsEditorService));
			TwoDAFile cFile = cRef == null ? null : TwoDAManager.Instance.Get(cRef.TwoDAName);
			if (cService == null || cFile == null || cFile.Columns.Count == 0)
				return oValue;
			TwoDAColumn cColumn = cFile.Columns[cRef.ColumnName] ?? cFile.Columns[0];
			Panel cPanel = new Panel();
			ListBox cList = new ListBox();
			cList.Dock = DockStyle.Fill;
			for (int i = 0; i < cFile.RowCount; i++)
				cList.Items.Add(i + ": " + (i < cColumn.Count ? cColumn[i] : string.Empty));
			cPanel.Controls.Add(cList);
			cPanel.Height = Math.Min(cList.ItemHeight * (cList.Items.Count + 1), 250);
			Type cPreviewType = TwoDATypeToEditorMapping[cRef.TwoDAName] as Type;
			I2DAPreviewer cPreviewer = cPreviewType == null ? null : Activator.CreateInstance(cPreviewType) as I2DAPreviewer;
			if (cPreviewer is Control)
			{
				((Control)cPreviewer).Dock = DockStyle.Right;
				cPanel.Controls.Add((Control)cPreviewer);
				cPanel.Width = 200 + ((Control)cPreviewer).Width;
				cList.SelectedIndexChanged += delegate
				{
					TwoDAReference cPreview = (TwoDAReference)CommonUtils.SerializationClone(cRef);
					cPreview.Row = cList.SelectedIndex;
					cPreviewer.PreviewTarget = cPreview;
				};
			}
			if (cRef.Row >= 0 && cRef.Row < cList.Items.Count)
				cList.SelectedIndex = cRef.Row;
			cList.Click += delegate { cService.CloseDropDown(); };
			cService.DropDownControl(cPanel);
			if (cList.SelectedIndex < 0 || cList.SelectedIndex == cRef.Row)
				return oValue;
			TwoDAReference cNew = (TwoDAReference)CommonUtils.SerializationClone(cRef);
			cNew.Row = cList.SelectedIndex;
			return cNew;
		}
	}

	// The row picker for item icons.
	public class TwoDAIconTypeEditor : TwoDAUITypeEditor
	{
	}

	// Edits the string of one language and gender of a localized string.
	public class OEIExoLocStringEditControl : UserControl
	{
		private TextBox m_cText = new TextBox();
		private OEIExoLocString m_cLocalizedText;
		private BWLanguages.Gender m_eGender = BWLanguages.Gender.Male;
		private bool m_bPassThroughEnterAndEscape;
		private bool m_bUpdating;

		public event EventHandler LocalizedTextChanged;
		public event EventHandler EnterPressed;
		public event EventHandler EscapePressed;

		public OEIExoLocStringEditControl()
		{
			m_cText.Dock = DockStyle.Fill;
			m_cText.AcceptsReturn = true;
			m_cText.ScrollBars = ScrollBars.Vertical;
			m_cText.TextChanged += OnTextChanged;
			m_cText.KeyDown += OnTextKeyDown;
			Controls.Add(m_cText);
		}

		public bool Multiline
		{
			get { return m_cText.Multiline; }
			set { m_cText.Multiline = value; }
		}

		// Enter and Escape raise EnterPressed/EscapePressed instead of editing.
		public bool PassThroughEnterAndEscape
		{
			get { return m_bPassThroughEnterAndEscape; }
			set { m_bPassThroughEnterAndEscape = value; }
		}

		public BWLanguages.Gender GenderType
		{
			get { return m_eGender; }
			set { m_eGender = value; ShowText(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OEIExoLocString LocalizedText
		{
			get { return m_cLocalizedText; }
			set { m_cLocalizedText = value; ShowText(); }
		}

		private void ShowText()
		{
			m_bUpdating = true;
			m_cText.Text = m_cLocalizedText == null ? string.Empty : m_cLocalizedText[BWLanguages.CurrentLanguage, m_eGender];
			m_bUpdating = false;
		}

		private void OnTextChanged(object oSender, EventArgs e)
		{
			if (m_bUpdating)
				return;
			if (m_cLocalizedText == null)
				m_cLocalizedText = new OEIExoLocString();
			m_cLocalizedText[BWLanguages.CurrentLanguage, m_eGender] = m_cText.Text;
			if (LocalizedTextChanged != null)
				LocalizedTextChanged(this, EventArgs.Empty);
		}

		private void OnTextKeyDown(object oSender, KeyEventArgs e)
		{
			if (!m_bPassThroughEnterAndEscape)
				return;
			if (e.KeyCode == Keys.Return && !e.Shift)
			{
				e.SuppressKeyPress = e.Handled = true;
				if (EnterPressed != null)
					EnterPressed(this, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Escape)
			{
				e.SuppressKeyPress = e.Handled = true;
				if (EscapePressed != null)
					EscapePressed(this, EventArgs.Empty);
			}
		}
	}
}
