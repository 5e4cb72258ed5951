/*
 * Shows verification results as a one-column list; each row has an icon and a message tagged with
 * its NWN2VerifyOutputType. AddResult goes through Invoke, so rows are added on the list's UI
 * thread. The toolbar can clear the list or save every row to a text file. Ctrl+C or Copy puts the
 * selected rows on the clipboard, and all output is built by GetResultString with a type prefix
 * per line. Double-clicking a row sends the text after its first colon to open script viewers, and
 * otherwise to NWN2ScriptViewer, to locate that error.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Demeanor;
using OEILocalization;
using OEIShared.Actions;
using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;

namespace NWN2Toolset.NWN2.UI
{

	public class NWN2VerifyOutputControl : UserControl, INWN2VerifyOutput, IClipboardSupport
	{
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeader;
		private System.Windows.Forms.ImageList imageList;
		private TD.SandBar.ToolBar toolBar;
		private TD.SandBar.ButtonItem saveInformationItem;
		private TD.SandBar.ButtonItem clearInformationItem;
		private System.ComponentModel.IContainer components;

		public NWN2VerifyOutputControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2VerifyOutputControl));
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolBar = new TD.SandBar.ToolBar();
			this.saveInformationItem = new TD.SandBar.ButtonItem();
			this.clearInformationItem = new TD.SandBar.ButtonItem();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader});
			resources.ApplyResources(this.listView, "listView");
			this.listView.FullRowSelect = true;
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView.Name = "listView";
			this.listView.SmallImageList = this.imageList;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			this.listView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_KeyUp);
			// 
			// columnHeader
			// 
			this.columnHeader.Text = NWN2ToolsetResources.VerifyOutput_Warning;
			resources.ApplyResources(this.columnHeader, "columnHeader");
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.White;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			// 
			// toolBar
			// 
			this.toolBar.Guid = new System.Guid("9853ebfc-f15e-4e7f-aa4b-056066a16f97");
			this.toolBar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			 this.saveInformationItem,
																			 this.clearInformationItem});
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Name = "toolBar";
			// 
			// clearInformationItem
			// 
			this.clearInformationItem.BeginGroup = true;
			resources.ApplyResources(this.clearInformationItem, "clearInformationItem");
			this.clearInformationItem.Activate += new System.EventHandler(this.ClearInformation_ButtonClick);
			// 
			// saveInformationItem
			// 
			resources.ApplyResources(this.saveInformationItem, "saveInformationItem");
			this.saveInformationItem.Activate += new System.EventHandler(this.SaveInformation_ButtonClick);
			// 
			// NWN2VerifyOutputControl
			// 
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolBar);
			this.Name = "NWN2VerifyOutputControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion

		#region AddResult Functions
		public void AddResult(NWN2VerifyOutputType cType, string sResult)
		{
			// Invoke blocks the caller until AddResultFunc has run on the thread that owns the
			// list.
			listView.Invoke(new AddResultDelegate(AddResultFunc), new object[]{cType, sResult});
		}

		delegate void AddResultDelegate(NWN2VerifyOutputType cType, string sResult);

		private void AddResultFunc(NWN2VerifyOutputType r, string t)
		{
			ListViewItem item = new ListViewItem();
			item.Text = t;
			// The enum's numeric value is used directly as the icon index, so its order must match
			// the three images in imageList.
			item.ImageIndex = (int) r;
			// The tag is what GetResultString reads to choose each line's prefix.
			item.Tag = r;

			listView.Items.Add(item);

			// The column is widened to the client width when it is narrower, and never shrunk.
			if(listView.Columns[0].Width < listView.ClientSize.Width)
			{
				listView.Columns[0].Width = listView.ClientSize.Width;
			}
		
		}

		#endregion

		#region INWN2VerifyOutput Members

		public void ClearVerifyOutput()
		{
			listView.Items.Clear();
		}

		#endregion

		#region IClipboardSupport Members

		public bool CanCopy
		{
			get
			{
				// Copy is offered only with a selection; cut and paste are always reported as
				// unavailable and do nothing.
				return listView.SelectedItems.Count > 0;
			}
		}

		public void Copy()
		{
			// Passing true keeps the text on the clipboard after the application exits.
			Clipboard.SetDataObject(GetSelectedResults().ToString(), true);
		}

		public bool CanPaste
		{
			get
			{
				return false;
			}
		}

		public void Cut()
		{
			// no-op
		}

		public bool CanCut
		{
			get
			{
				return false;
			}
		}

		public void Paste()
		{
			// no-op
		}

		#endregion

		private void ClearInformation_ButtonClick(object sender, System.EventArgs e)
		{
			ClearVerifyOutput();
		}

		private void listView_KeyUp(object sender, KeyEventArgs e)
		{
			//Handle Ctrl+C copy
			if(e.KeyCode == Keys.C && (e.Modifiers & Keys.Control) != 0)
			{
				Clipboard.SetDataObject(GetSelectedResults().ToString(), true);  
			}
		}


		private StringBuilder GetSelectedResults()
		{
			return GetResultString(listView.SelectedItems);
		}

		/// <summary>
		/// Lines follow the collection's order: a prefix chosen by the item's tagged type, then its
		/// text and a newline. A tag outside the three handled types throws, which aborts the whole
		/// copy or save.
		/// </summary>
		private StringBuilder GetResultString(ICollection results)
		{
			StringBuilder resultsString = new StringBuilder();

			foreach( ListViewItem item in results )
			{
				NWN2VerifyOutputType t = (NWN2VerifyOutputType)item.Tag;
				switch(t)
				{
					case NWN2VerifyOutputType.Warning:
						resultsString.Append(StringEncryptor.ᐁ("ᓀᓊᓛᓗᓒᓗᓐᒣᒉ"));
						break;
					case NWN2VerifyOutputType.Error:
						resultsString.Append(StringEncryptor.ᐁ("ᒮᓛᓛᓘᓛᒣᒉ"));
						break;
					case NWN2VerifyOutputType.Information:
						resultsString.Append(StringEncryptor.ᐁ("ᒲᓗᓏᓘᓛᓖᓊᓝᓒᓘᓗᒣᒉ"));
						break;

					default:
						throw new Exception(StringEncryptor.ᐁ("ᒾᓗᓔᓗᓘᓠᓗᒉᓟᓎᓛᓒᓏᓢᒉᓛᓎᓜᓞᓕᓝᒉᓝᓢᓙᓎ"));
				}
				resultsString.Append(item.Text);
				resultsString.Append(Environment.NewLine);
			}

			return resultsString;
		}

		private void SaveInformation_ButtonClick(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			// The localized filter description is joined with a fixed filter pattern.
			dialog.Filter = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒽᓎᓡᓝᒯᓒᓕᓎᒯᓒᓕᓝᓎᓛ")) + StringEncryptor.ᐁ("ᒉᒑᒓᒗᓝᓡᓝᒒᓥᒓᒗᓝᓡᓝ");
			if( dialog.ShowDialog() == DialogResult.OK )
			{
				StringBuilder resultsString = GetResultString(listView.Items);

				// The StreamWriter replaces any existing file of that name and writes every row,
				// not only the selected ones.
				using( StreamWriter writer = new StreamWriter(dialog.FileName) )
				{
					writer.Write(resultsString.ToString());
					writer.Close();
				}
			}
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			// FocusedItem is null when no row has focus, so there is nothing to look up.
			if (listView.FocusedItem == null)
				return;
			
			// IndexOf returns -1 when there is no colon, so the whole text is used. For example,
			// "Error: foo" becomes " foo", which is trimmed to "foo".
			String str = listView.FocusedItem.Text.Substring(listView.FocusedItem.Text.IndexOf(':') + 1);
			
			// The first script viewer that can focus the error is brought forward. If none can,
			// the static lookup below takes over.
			foreach(INWN2Viewer viewer in NWN2ToolsetMainForm.App.GetAllViewers())
			{
				if(viewer is NWN2ScriptViewer)
				{
					NWN2ScriptViewer scriptViewer = viewer as NWN2ScriptViewer;

					if(scriptViewer.FocusOnErrorString(str.Trim(), true))
					{
						NWN2ToolsetMainForm.App.ShowResource(scriptViewer.Script);
						return;
					}
				}
			}
			
			NWN2ScriptViewer.ShowScriptFromErrorString(str.Trim());
		}
	}
}
