/*
 * Lists resource entries in a filterable, owner-drawn list box, with an optional previewer panel
 * and an Open button. Assigning Items stores the collection and calls refreshList, which rebuilds
 * the list from the current filter text. Typing in the filter box restarts a 500 ms timer, and its
 * tick calls refreshList through Invoke. Changing the selection updates the previewer target and
 * the Open button's Enabled state. Double-click, Enter in the filter box, and the Open button all
 * raise ResourceSelected, while size changes resize the preview panel and move the control back
 * onto its screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

using OEIShared.UI;
using OEIShared.IO;

using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.IO;

namespace NWN2Toolset.NWN2.UI
{
	public class ScriptResourceEntryEditControl : UserControl
	{
		/// <summary>
		/// Pairs display text with a resource entry; a null Tag marks the "Unspecified" row that
		/// refreshList always adds.
		/// </summary>
		internal class ListBoxItem
		{
			public string Text = "";
			public IResourceEntry Tag;
			public ListBoxItem() {}
			public ListBoxItem( string sTextValue )
			{
				Text = sTextValue;
			}

			public override string ToString ()
			{
				return Text;
			}
		}

		/// <summary>
		/// Orders null-tag items first, then module entries by text, then all other entries by
		/// text; for example "Unspecified", module "a1", module "b2", then non-module "a0".
		/// </summary>
		internal class ItemComparer : IComparer<ListBoxItem>
		{
			public int Compare( ListBoxItem x, ListBoxItem y )
			{
				if ( x.Tag == null && y.Tag == null )
				{
					return 0;
				}
				if ( y.Tag == null )
				{
					return 1;
				}
				if ( x.Tag == null )
				{
					return -1;
				}

				// An entry counts as from the module only if it is a DirectoryResourceEntry whose
				// Repository is the same reference as the current module's repository.
				bool bXIsFromModule = x.Tag is DirectoryResourceEntry &&
					NWN2ToolsetMainForm.App.Module.Repository == (x.Tag as DirectoryResourceEntry).Repository;

				bool bYIsFromModule = y.Tag is DirectoryResourceEntry &&
					NWN2ToolsetMainForm.App.Module.Repository == (y.Tag as DirectoryResourceEntry).Repository;

				if ( bXIsFromModule && bYIsFromModule )
				{
					return x.Text.CompareTo( y.Text );
				}

				if ( bXIsFromModule && !bYIsFromModule )
				{
					return -1;
				}

				if ( !bXIsFromModule && bYIsFromModule )
				{
					return 1;
				}

				return x.Text.CompareTo( y.Text );
			}
		}

		#region class members

		private System.ComponentModel.IContainer components = null;

		private System.EventHandler resource_selected_;
		private IResourcePreviewer previewer_;

		/// <summary>
		/// Collection that refreshList reads on every rebuild; it is replaced only through the
		/// Items setter.
		/// </summary>
		private OEIShared.Utils.OEIGenericCollectionWithEvents<IResourceEntry> m_Items;

		/// <summary>
		/// Set while timerFilter_Tick is running so that a nested tick returns without doing
		/// anything.
		/// </summary>
		private bool m_bNoRecursion = false;
		/// <summary>
		/// Fraction of the control height given to the preview panel; with 0.4, a 388 px control
		/// gets (int)(388 * 0.4) = 155 px.
		/// </summary>
		private float m_PreviewerSizePercentage = .4f;
		/// <summary>
		/// Set while OnLocationChanged rewrites Bounds so that the Location and Size events this
		/// raises do not re-enter the clamping.
		/// </summary>
		private bool m_NoResizeRecursion = false;

		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.ListBox listBoxResources;
		private System.Windows.Forms.Timer timerFilter;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.TextBox textBoxFilter;
		private System.Windows.Forms.Splitter splitter1;
		public System.Windows.Forms.Button buttonOpen;

		#endregion

		/// <summary>
		/// Assigning the text fires TextChanged, so the list is rebuilt only after the filter timer
		/// elapses, not immediately.
		/// </summary>
		public void SetFilter(string filterStr)
		{
			textBoxFilter.Text = filterStr;
		}

		public ScriptResourceEntryEditControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.listBoxResources = new System.Windows.Forms.ListBox();
			this.timerFilter = new System.Windows.Forms.Timer( this.components );
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.textBoxFilter = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelPreview.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelPreview
			// 
			this.panelPreview.Controls.Add( this.buttonOpen );
			this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPreview.Location = new System.Drawing.Point( 0, 0 );
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size( 384, 168 );
			this.panelPreview.TabIndex = 1;
			// 
			// buttonOpen
			// 
			this.buttonOpen.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonOpen.Location = new System.Drawing.Point( 0, 0 );
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size( 384, 23 );
			this.buttonOpen.TabIndex = 0;
			this.buttonOpen.Text = "Open";
			this.buttonOpen.UseVisualStyleBackColor = true;
			this.buttonOpen.Click += new System.EventHandler( this.buttonOpen_Click );
			// 
			// listBoxResources
			// 
			this.listBoxResources.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxResources.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBoxResources.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.listBoxResources.FormattingEnabled = true;
			this.listBoxResources.Location = new System.Drawing.Point( 0, 20 );
			this.listBoxResources.Name = "listBoxResources";
			this.listBoxResources.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxResources.Size = new System.Drawing.Size( 384, 186 );
			this.listBoxResources.TabIndex = 1;
			this.listBoxResources.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.listBoxResources_DrawItem );
			this.listBoxResources.DoubleClick += new System.EventHandler( this.listBoxResources_DoubleClick );
			this.listBoxResources.SelectedIndexChanged += new System.EventHandler( this.listBoxResources_SelectedIndexChanged );
			// 
			// timerFilter
			// 
			this.timerFilter.Interval = 500;
			this.timerFilter.Tick += new System.EventHandler( this.timerFilter_Tick );
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add( this.panelPreview );
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point( 0, 217 );
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size( 384, 168 );
			this.panelBottom.TabIndex = 5;
			// 
			// panelTop
			// 
			this.panelTop.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.panelTop.Controls.Add( this.listBoxResources );
			this.panelTop.Controls.Add( this.textBoxFilter );
			this.panelTop.Location = new System.Drawing.Point( 0, 0 );
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size( 384, 211 );
			this.panelTop.TabIndex = 3;
			// 
			// textBoxFilter
			// 
			this.textBoxFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxFilter.Location = new System.Drawing.Point( 0, 0 );
			this.textBoxFilter.Name = "textBoxFilter";
			this.textBoxFilter.Size = new System.Drawing.Size( 384, 20 );
			this.textBoxFilter.TabIndex = 0;
			this.textBoxFilter.KeyUp += new System.Windows.Forms.KeyEventHandler( this.textBoxFilter_OnKeyUp );
			this.textBoxFilter.TextChanged += new System.EventHandler( this.textBoxFilter_TextChanged );
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.splitter1.Location = new System.Drawing.Point( 0, 385 );
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size( 384, 3 );
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// ScriptResourceEntryEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.panelBottom );
			this.Controls.Add( this.panelTop );
			this.Controls.Add( this.splitter1 );
			this.Name = "ScriptResourceEntryEditControl";
			this.Size = new System.Drawing.Size( 384, 388 );
			this.LocationChanged += new System.EventHandler( this.NWN2ScriptResourceEntryEditControl_LocationChanged );
			this.SizeChanged += new System.EventHandler( this.NWN2ScriptResourceEntryEditControl_SizeChanged );
			this.panelPreview.ResumeLayout( false );
			this.panelBottom.ResumeLayout( false );
			this.panelTop.ResumeLayout( false );
			this.panelTop.PerformLayout();
			this.ResumeLayout( false );
		}

		#region methods

		private void listBoxResources_DoubleClick( object sender, EventArgs e )
		{
			if ( resource_selected_ != null )
			{
				resource_selected_( this, e );
			}
		}

		/// <summary>
		/// Scrolls the list so that the first selected item sits at the top.
		/// </summary>
		private void listBoxResources_MakeVisible( object sender, EventArgs e )
		{
			if ( listBoxResources.SelectedItems.Count > 0 )
			{
				listBoxResources.TopIndex = listBoxResources.Items.IndexOf( listBoxResources.SelectedItems[0] );
			}
		}

		/// <summary>
		/// Restarting the timer on each keystroke means refreshList runs only once typing has
		/// paused for the full 500 ms interval.
		/// </summary>
		private void textBoxFilter_TextChanged( object sender, EventArgs e )
		{
			timerFilter.Enabled = true;
			timerFilter.Stop();
			timerFilter.Start();
		}

		/// <summary>
		/// Only Return is consumed; it raises ResourceSelected for whatever is selected, and every
		/// other key passes through.
		/// </summary>
		private void textBoxFilter_OnKeyUp( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				if ( resource_selected_ != null )
				{
					resource_selected_( this, EventArgs.Empty );
				}
				e.Handled = true;
			}
		}

		private void buttonOpen_Click( object sender, EventArgs e )
		{
			if ( resource_selected_ != null )
			{
				resource_selected_( this, EventArgs.Empty );
			}
		}

		private void NWN2ScriptResourceEntryEditControl_LocationChanged( object sender, EventArgs e )
		{
			if ( !m_NoResizeRecursion )
			{
				OnLocationChanged();
			}
		}

		private void NWN2ScriptResourceEntryEditControl_SizeChanged( object sender, EventArgs e )
		{
			if ( !m_NoResizeRecursion )
			{
				OnResizePreviewer();
				OnLocationChanged();
			}
		}

		/// <summary>
		/// Shifts the control by however far it overhangs the screen containing its Location.
		/// Example: a screen right edge of 1920 and a control right edge of 2000 move x left by 80.
		/// The left check runs after the right check, so a control wider than the screen ends up
		/// aligned to the left edge.
		/// </summary>
		private void OnLocationChanged()
		{
			try
			{
				m_NoResizeRecursion = true;

				Screen curScreen = Screen.FromPoint( this.Location );
				Rectangle curScreenBounds = curScreen.Bounds;
				if ( !curScreenBounds.Contains( Bounds ) )
				{
					int x = Bounds.X;
					int y = Bounds.Y;
					if ( Bounds.Right > curScreen.Bounds.Right )
					{
						x -= Bounds.Right - curScreen.Bounds.Right;
					}
					if ( Bounds.Left < curScreen.Bounds.Left )
					{
						x += curScreen.Bounds.Left - Bounds.Left;
					}
					if ( Bounds.Top < curScreen.Bounds.Top )
					{
						y += curScreen.Bounds.Top - Bounds.Top;
					}
					if ( Bounds.Bottom > curScreen.Bounds.Bottom )
					{
						y -= Bounds.Bottom - curScreen.Bounds.Bottom;
					}
					Bounds = new Rectangle( new Point(x, y), Bounds.Size );
				}
			}
			finally
			{
				m_NoResizeRecursion = false;
			}
		}

		/// <summary>
		/// Rebuilds the list: it remembers the first selected item, filters and sorts the entries,
		/// and refills the box. It then selects every case-insensitive exact match, or tries to
		/// restore the earlier selection when there are none.
		/// </summary>
		private void refreshList()
		{
			using ( OEIWaitCursor waitCursor = new OEIWaitCursor() )
			{
				ListBoxItem LastItem = null;
				if ( listBoxResources.SelectedItems.Count > 0 )
				{
					LastItem = listBoxResources.SelectedItems[0] as ListBoxItem;
				}

				List<ListBoxItem> itemsAll = new List<ListBoxItem>();
				List<ListBoxItem> itemsSearched = new List<ListBoxItem>();

				// The "Unspecified" row is added whatever the filter says, and its null Tag sorts
				// it to the top.
				ListBoxItem newItem = new ListBoxItem( RMManager.GetString( typeof( ResourceEntryEditControl ), "Unspecified" ) );
				newItem.Tag = null;
				itemsAll.Add( newItem );

				foreach ( IResourceEntry res in m_Items )
				{
					// IndexOf here is case-sensitive, so an entry survives only if its ResRef
					// contains the filter exactly as typed.
					if ( textBoxFilter.Text != String.Empty &&
						res.ResRef.Value.IndexOf( textBoxFilter.Text ) < 0 )
					{
						continue; //does not match the filter
					}

					ListBoxItem item = new ListBoxItem( res.ResRef.Value );
					item.Tag = res;

					if ( textBoxFilter.Text == String.Empty )
					{
						itemsAll.Add( item );
					}
					else
					{
						string strItemText = item.Text.ToLower();
						string strFilter = textBoxFilter.Text.ToLower();
						if ( strItemText.Contains( strFilter ) )
						{
							itemsAll.Add( item );

							// Whole-name matches are collected so that they can be selected once
							// the list box has been refilled.
							if ( strItemText == strFilter )
							{
								itemsSearched.Add( item );
							}
						}
					}
				}

				// sort the list
				itemsAll.Sort( new ItemComparer() );

				// Items are replaced in bulk inside BeginUpdate/EndUpdate, and Clear drops the
				// current selection.
				listBoxResources.BeginUpdate();
				listBoxResources.Items.Clear();
				listBoxResources.Items.AddRange( itemsAll.ToArray() );
				listBoxResources.EndUpdate();

				// select an item that matched filter
				for ( int i = 0; i < itemsSearched.Count; i++ )
				{
					// MultiExtended selection lets every exact match end up selected together.
					listBoxResources.SetSelected( listBoxResources.Items.IndexOf( itemsSearched[i] ), true );
				}

				if ( LastItem != null )
				{
					if ( itemsSearched.Count == 0 )
					{
						listBoxResources.SelectedItem = LastItem;
					}
				}

				OnResizePreviewer();
			}
		}

		/// <summary>
		/// Does nothing when no previewer is set; otherwise width follows the control and height is
		/// Size.Height times PreviewerSizePercentage, truncated.
		/// </summary>
		private void OnResizePreviewer()
		{
			if ( Previewer != null )
			{
				this.panelPreview.Size = new System.Drawing.Size( this.Size.Width, ( int )( this.Size.Height * PreviewerSizePercentage ) );
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// Write-only; each assignment rebuilds the list at once, without waiting for the filter
		/// timer.
		/// </summary>
		public OEIShared.Utils.OEIGenericCollectionWithEvents<IResourceEntry> Items
		{
			set
			{
				m_Items = value;
				refreshList();
			}
		}

		public IResourceEntry SelectedResource
		{
			get
			{
				// Only the first selected item is reported; the "Unspecified" row or no selection
				// gives null.
				if ( listBoxResources.SelectedItems.Count > 0 )
				{
					return ( listBoxResources.SelectedItems[0] as
						ListBoxItem ).Tag;
				}
				return null;
			}
			set
			{
				// find the item in the list box corresponding to the passed in resource, and
				// select it.
				ListBoxItem matching = null;
				// Picks the first row whose Tag Equals the value; a null or unmatched value sets
				// SelectedItem to null, which clears the selection.
				foreach ( ListBoxItem item in listBoxResources.Items )
				{
					if ( item.Tag != null &&
						item.Tag.Equals( value ) )
					{
						matching = item;
						break;
					}
				}
				listBoxResources.SelectedItem = matching;
				buttonOpen.Enabled = SelectedResource != null;

			}
		}

		/// <summary>
		/// Moves the old preview control out of panelPreview and docks the new one to fill it. The
		/// new control is pointed at the current selection and brought in front of the Open button.
		/// </summary>
		public IResourcePreviewer Previewer
		{
			set
			{
				if ( previewer_ != null )
				{
					this.panelPreview.Controls.Remove( previewer_.PreviewControl );
				}
				previewer_ = value;
				if ( previewer_ != null )
				{
					this.panelPreview.Controls.Add( previewer_.PreviewControl );
					previewer_.PreviewControl.Dock = DockStyle.Fill;

					previewer_.PreviewTarget = SelectedResource;
					previewer_.PreviewControl.BringToFront();
				}
				OnResizePreviewer();

			}

			get
			{
				return previewer_;
			}
		}

		public float PreviewerSizePercentage
		{
			get
			{
				return m_PreviewerSizePercentage;
			}
			set
			{
				m_PreviewerSizePercentage = value;
				OnResizePreviewer();
			}
		}

		#endregion

		#region events

		/// <summary>
		/// The accessors are marked Synchronized, so adding and removing handlers lock on the
		/// instance.
		/// </summary>
		public event System.EventHandler ResourceSelected
		{
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			add
			{
				this.resource_selected_ += value;
			}

			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			remove
			{
				this.resource_selected_ -= value;
			}
		}

		/// <summary>
		/// Keeps the previewer and the Open button in step with each selection change.
		/// </summary>
		private void listBoxResources_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( previewer_ != null )
			{
				previewer_.PreviewTarget = SelectedResource;
			}

			buttonOpen.Enabled = SelectedResource != null;
		}

		/// <summary>
		/// Draws module entries in bold, judged by repository Name here, whereas ItemComparer
		/// compares repository references.
		/// </summary>
		private void listBoxResources_DrawItem( object sender, DrawItemEventArgs e )
		{
			if ( e.Index == -1 )
			{
				return; // no item
			}

			if ( e.Index >= listBoxResources.Items.Count )
			{
				return; // out of range
			}

			IResourceEntry tag = ( listBoxResources.Items[e.Index] as
				ListBoxItem ).Tag;

			// if this repository is the same as the module repository, then make bold
			bool bUseBold = tag != null &&
				tag.Repository != null && NWN2ToolsetMainForm.App.Module.Repository.Name.Equals( tag.Repository.Name );

			Rectangle bounds = e.Bounds;
			if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
			{
				e.Graphics.FillRectangle( SystemBrushes.Highlight, bounds );
			}
			else
			{
				e.Graphics.FillRectangle( SystemBrushes.Window, bounds );
			}

			SolidBrush stringBrush;

			if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
			{
				// The system highlight brush is shared, so only the brush created for unselected
				// rows is disposed below.
				stringBrush = SystemBrushes.HighlightText as SolidBrush;
			}
			else
			{
				stringBrush = new SolidBrush( e.ForeColor );
			}

			Font f = e.Font;
			if ( bUseBold )
			{
				// A new bold Font is made on each draw and disposed at the end of the method.
				f = new Font( e.Font, FontStyle.Bold );
			}

			e.Graphics.DrawString( listBoxResources.Items[e.Index].ToString(),
				f,
				stringBrush,
				bounds.X + 1,
				bounds.Y );
			if ( ( e.State & DrawItemState.Selected ) != DrawItemState.Selected )
			{
				stringBrush.Dispose();
			}

			if ( bUseBold )
			{
				f.Dispose();
			}
		}

		private void timerFilter_Tick( object sender, EventArgs e )
		{
			if ( m_bNoRecursion )
			{
				return;
			}
			// The timer is stopped before the refresh so that it fires once per pause in typing.
			m_bNoRecursion = true;

			timerFilter.Stop();

			// did have to call from a different thread, otherwise got
			// a cross-thread operation from timer tick
			this.Invoke( new System.Windows.Forms.MethodInvoker( MiCallback ) );

			m_bNoRecursion = false;
		}

		private void MiCallback()
		{
			refreshList();
		}



		#endregion
	}
}
