/*
 * Holds three small types for the toolset views. StartExpanded is an attribute that carries no
 * data. NWN2PropertyValueChangedEventArgs holds one property change: the changed objects, the
 * change type, the property name and the old and new values. NWN2FloraEditorForm is a form with no
 * controls, whose look comes only from its resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.UI.PropertyGrid;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data;

using OEIShared.UI;
using OEIShared.NetDisplay;

using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Carries no data; only its presence on a member can be detected.
	/// </summary>
	public class StartExpanded : System.Attribute
	{
		public StartExpanded()
		{}
	}
/// <summary>
/// Not derived from EventArgs. The parameterless constructor leaves the objects and values null,
/// PropertyName empty and ChangeType at the enum's default.
/// </summary>
public class NWN2PropertyValueChangedEventArgs
{
	private ChangeProcessorChangeType	m_ChangeType;

	private Object[]	m_ChangedObjects = null;

	private Object		m_OldValue = null;

	private Object		m_NewValue = null;

	private string		m_sPropertyName = String.Empty;


	public NWN2PropertyValueChangedEventArgs()
	{
	}

	/// <summary>
	/// Stores the array reference as given, so later changes the caller makes to its elements show
	/// through ChangedObjects.
	/// </summary>
	public NWN2PropertyValueChangedEventArgs( Object[] oChangedObjects,
											  ChangeProcessorChangeType eType,
											  string sPropertyName,
											  Object oOldValue,
											  Object oNewValue )
	{
		m_ChangedObjects = oChangedObjects;
		m_ChangeType = eType;
		m_OldValue = oOldValue;
		m_NewValue = oNewValue;
		m_sPropertyName = sPropertyName;
	}

	public ChangeProcessorChangeType ChangeType
	{
		get { return m_ChangeType; }
		set { m_ChangeType = value; }
	}
	public Object[] ChangedObjects
	{
		get { return m_ChangedObjects; }
		set { m_ChangedObjects = value; }
	}
	public Object OldValue
	{
		get { return m_OldValue; }
		set { m_OldValue = value; }
	}
	public Object NewValue
	{
		get { return m_NewValue; }
		set { m_NewValue = value; }
	}
	public string PropertyName
	{
		get { return m_sPropertyName; }
		set { m_sPropertyName = value; }
	}

}

	public class NWN2FloraEditorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent applies the resources stored under "$this", so the size, text and
		/// other form settings come from the resource file.
		/// </summary>
		public NWN2FloraEditorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2FloraEditorForm));
			this.SuspendLayout();
			// 
			// NWN2FloraEditorForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "NWN2FloraEditorForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
