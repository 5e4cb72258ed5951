using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Helpers;
using NWN2Toolset.NWN2.UI;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;

namespace NWN2Toolset
{
	/// <summary>
	/// The main form, sort of an MDI.
	/// </summary>
	public partial class NWN2ToolsetMainForm : Form
	{

		#region Handlers
		/// <summary>
		/// Called when a a property is changed.
		/// </summary>
		/// <param name="oSender">Sender object.</param>
		/// <param name="oArgs">Type of change.</param>
		private void m_propertyGrid_ValueChanged( object oSender, NWN2.Views.NWN2PropertyValueChangedEventArgs oArgs)
		{
			// Every changed object is checked on its own, so a multi-selection edit can warn and
			// revert several objects in one call.
			foreach ( object obj in oArgs.ChangedObjects )
			{
				NWN2PlaceableInstance p = obj as NWN2PlaceableInstance;
				NWN2SoundBlueprint s = obj as NWN2SoundBlueprint;
				string sMessage = string.Empty;

				if ( p != null )
				{
					if ( oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
										typeof(NWN2PlaceableTemplate), "Static") )
					{
						// Warnings fire only on a false-to-true change, and OldValue and NewValue
						// are cast to bool. An inventory takes precedence over usability, so at
						// most one Static warning is shown per object.
						if ( p.HasInventory && !((bool)oArgs.OldValue) && ((bool)oArgs.NewValue) )
						{
							sMessage = string.Format( 
										RMManager.GetString( GetType(), "MakeStaticInventoryWarning"), p.Name );
						}
						else if ( p.Usable && !((bool)oArgs.OldValue) && ((bool)oArgs.NewValue) )
						{
							sMessage = string.Format(
										RMManager.GetString(GetType(), "MakeStaticInventoryWarningU"), p.Name);
						}
				
						// An empty message means no conflict was found, so no dialog is shown and
						// the edit stands.
						if ( sMessage != string.Empty &&
							 MessageBox.Show(sMessage, RMManager.GetString(GetType(), "MakePlaceableStaticTitle"), 
											MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
						{
							// Answering No restores the previous value on the instance. The change
							// has already been applied by the time this handler runs.
							p.Static = (bool)oArgs.OldValue;
						}
					}
					else if ( oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
										typeof(NWN2PlaceableTemplate), "Usable") )
					{
						// Making a static placeable usable needs confirmation, just as making a
						// usable one static does.
						if ( p.Static && !((bool)oArgs.OldValue) && ((bool)oArgs.NewValue) )
						{
							sMessage = string.Format( 
												RMManager.GetString( GetType(), "MakeStaticUsableWarning"), p.Name );


							if ( MessageBox.Show(sMessage, RMManager.GetString(GetType(), "MakePlaceableStaticTitle"), 
													MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
							{
								p.Usable = (bool)oArgs.OldValue;
							}
						}
					}
					else if (oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
							typeof(NWN2PlaceableTemplate), "HasInventory"))
					{
						// An inventory on a static placeable follows the same confirm-or-revert
						// rule as Usable.
						if (p.Static && !((bool)oArgs.OldValue) && ((bool)oArgs.NewValue))
						{
							sMessage = string.Format(
												RMManager.GetString(GetType(), "MakeStaticHasInventoryWarning"), p.Name);
							if (MessageBox.Show(sMessage, RMManager.GetString(GetType(), "MakePlaceableStaticTitle"), 
													MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
								p.HasInventory = (bool)oArgs.OldValue;
							}
						}
					}

				}
				else if ( s != null )
				{
					// Only positional sound blueprints with a non-null Sounds collection are
					// checked.
					if ( oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
												typeof(NWN2PlaceableTemplate), "Sounds") &&
						 s.Sounds != null && s.Positional )
					{
						foreach (NWN2SoundEntry entry in s.Sounds)
						{
							// Each entry is probed as both WAV and MP3. Either probe that succeeds
							// can set the flag.
							WAVHeader header = new WAVHeader();
							MP3Header mp3Header = new MP3Header();
							bool mono = false;

							if (header.RetrieveWavHeaderInfo(entry.Sound))
							{
								if (!header.isMono)
								{
									mono = true;
								}
							}
							if (mp3Header.ReadMP3Information(entry.Sound))
							{
								if (!mp3Header.isMono)
								{
									mono = true;
								}
							}
							if (mono)
							{
								sMessage = string.Format(
														RMManager.GetString(GetType(), "MonoSoundWarning"), entry.Sound.FullName);
								MessageBox.Show(sMessage, RMManager.GetString(GetType(), "MakePlaceableStaticTitle"), 
														MessageBoxButtons.OK, MessageBoxIcon.Error);

								// One flagged entry puts back the whole previous collection. The
								// loop keeps running, so later flagged entries show their own
								// messages and assign the same old value again.
								s.Sounds = (NWN2SoundEntryCollection)oArgs.OldValue;
							}

						}
						

					}
				}
			}

		}
		#endregion

		/// <summary>
		/// Build and initialize the DockingManager.
		/// </summary>
		private void InitializeDockingManager()
		{
			// Create the manager object and source
			bb = new DockingManager(this, VisualStyle.IDE);
			// Stubs are shown for all auto-hidden contents.
			bb.StubsShowAll = true;

			// Inform manager about the user work-space and which control will be its outer control
			bb.InnerControl = bw;
			// The docking manager lays out windows between the inner and outer controls.
			bb.OuterControl = cd;

			bb.ContextMenu += new DockingManager.ContextMenuHandler(m_oDockingManager_ContextMenu);

			bn = new NWN2AreaContentsView();
			bo = new NWN2BlueprintView();
			bh = new NWN2VerifyOutputControl();
			bp = new NWN2TerrainEditorForm();
			bq = new NWN2TileView();
			bi = new NWN2ConversationSearchResultsControl();
			bj = new NWN2ScriptSearchResultsControl();
			br = new NWN2ModuleAreaList();

			Content ModuleAreaListContent = bb.Contents.Add(br, RMManager.GetString( GetType(), "ModuleAreaList") );
			ModuleAreaListContent.FloatingSize = new Size(150, 200);

			ModuleAreaListContent.ImageList = fi;
			ModuleAreaListContent.ImageIndex = 0;

			bs = new NWN2ModuleConversationList();
			bu = new NWN2ModuleConversationList();
			Content ModuleConversationListContent = bb.Contents.Add(
														bs, RMManager.GetString( GetType(), "CampaignConversationList") );
			Content CampaignConversationListContent = bb.Contents.Add( 
														bu, RMManager.GetString( GetType(), "ModuleConversationList") );

			// Set size for content when floating
			ModuleConversationListContent.FloatingSize = new Size(150, 200);
			ModuleConversationListContent.ImageList = fi;
			ModuleConversationListContent.ImageIndex = 1;
			CampaignConversationListContent.FloatingSize = new Size(150, 200);
			CampaignConversationListContent.ImageList = fi;
			CampaignConversationListContent.ImageIndex = 1;

			bt = new NWN2ModuleScriptList();
			bv = new NWN2ModuleScriptList();
			Content ModuleScriptListContent = bb.Contents.Add(bt, RMManager.GetString( GetType(), "CampaignScriptList") );
			Content CampaignScriptListContent = bb.Contents.Add( bv, RMManager.GetString( GetType(), "ModuleScriptList") );

			// Set size for content when floating
			ModuleScriptListContent.FloatingSize = new Size(150, 200);
			ModuleScriptListContent.ImageList = fi;
			ModuleScriptListContent.ImageIndex = 2;
			CampaignScriptListContent.FloatingSize = new Size(150, 200);
			CampaignScriptListContent.ImageList = fi;
			CampaignScriptListContent.ImageIndex = 2;

			Content AreaContent = bb.Contents.Add( bn, RMManager.GetString( GetType(), "AreaContents") );
			Content BlueprintContent = bb.Contents.Add( bo, RMManager.GetString( GetType(), "Blueprints") );
			Content TileContent = bb.Contents.Add( bq, RMManager.GetString( GetType(), "Tiles") );
			bk = bb.Contents.Add( bh, RMManager.GetString( GetType(), "Verifier") );
			bf = bb.Contents.Add( bi, RMManager.GetString( GetType(), "ResultsDialog") );
			bg = bb.Contents.Add( bj, RMManager.GetString( GetType(), "ResultsDialog") );

			bl = new NWN2PropertyGrid();
			bl.PreviewStateChanged += new EventHandler(ᐯ);
			bl.ValueChanged += new NWN2PropertyGrid.NWN2PropertyValueChangedHandler(ᐂ);
			be = bb.Contents.Add( bl, RMManager.GetString( GetType(), "Properties") );
			be.FloatingSize = new Size(200, 300);
			Content TerrainEditorContent = bb.Contents.Add( bp, RMManager.GetString( GetType(), "TerrainEditor") );
			TerrainEditorContent.FloatingSize = new Size(150, 250);

			// Set default close behavior.
			ModuleAreaListContent.CloseButton = false;
			ModuleConversationListContent.CloseButton = false;
			ModuleScriptListContent.CloseButton = false;
			AreaContent.CloseButton = false;
			BlueprintContent.CloseButton = false;
			TileContent.CloseButton = false;
			be.CloseButton = false;
			TerrainEditorContent.CloseButton = false;

			bc = bb.AddContentWithState(ModuleAreaListContent, State.DockLeft);
			// ParentZone exists only after the content is docked, so the width is set after
			// AddContentWithState.
			bc.ParentZone.Width = 250;

			bd = bb.AddContentWithState(BlueprintContent, State.DockRight);
			bd.ParentZone.Width = 250;

			bk.FloatingSize = new Size(600, 150);

			// Index 1 places Area Contents after the area list's window in the left zone. Index 0
			// below puts Properties before the Blueprints window in the right zone.
			bb.AddContentToZone(AreaContent, bc.ParentZone, 1);
			// These lists join the area list's window as tabs, not as separate windows.
			bb.AddContentToWindowContent(ModuleConversationListContent, bc);
			bb.AddContentToWindowContent(ModuleScriptListContent, bc);
			bb.AddContentToWindowContent(CampaignConversationListContent, bc);
			bb.AddContentToWindowContent(CampaignScriptListContent, bc);
			bb.AddContentToZone(be, bd.ParentZone, 0);
			bb.AddContentToWindowContent(TileContent, bd);
			bb.AddContentToWindowContent(TerrainEditorContent, bd);

			bb.AddContentWithState(bk, State.DockBottom);
			bb.AddContentWithState(bf, State.DockBottom);
			bb.AddContentWithState(bg, State.DockBottom);

			// Hiding all contents and then showing them again brings the whole layout up. After
			// that the verifier and both search-result panels are hidden, so they start closed but
			// keep their docked position at the bottom.
			bb.HideAllContents();
			bb.ShowAllContents();
			bb.HideContent(bk);
			bb.HideContent(bf);
			bb.HideContent(bg);


			
		}
		/// <summary>
		/// Delegate for handling the context menu
		/// <remarks>We just eat the context menu and dont return it by canceling the event
		/// so we have no context menu on the tab dragging thing
		/// if this turns out to be a bad idea, we can just handle the event and show our own context menu
		/// </remarks>
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">CancelEventArgs for canceling </param>
		void m_oDockingManager_ContextMenu(ContextMenuStrip sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the event suppresses the docking manager's context menu entirely.
			e.Cancel = true;
		}

		/// <summary>
		/// Loop and reposition all floating windows that can't be seen
		/// (after a screen resolution change, for example)
		/// </summary>
		void m_oDockingManager_ResolutionChanged()
		{
			// The contents are copied first, so the loop does not enumerate bb.Contents directly
			// while floating forms are moved.
			List<Content> cContents = new List<Content>();

			foreach (Content oContent in bb.Contents)
			{
				cContents.Add(oContent);
			}

			foreach (Content oContent in cContents)
			{
				bool bCenteredOnAScreen = false;

				foreach (Screen scrnOn in Screen.AllScreens)
				{
					// A window counts as visible if it fits inside a screen's working area, or if
					// more than half of its area overlaps that screen.
					Rectangle rectFWPosition = new Rectangle(oContent.DisplayLocation, oContent.DisplaySize);
					if (scrnOn.WorkingArea.Contains(rectFWPosition))
					{
						bCenteredOnAScreen = true;
						break;
					}
					else
					{
						Rectangle rectIntersect = scrnOn.WorkingArea;
						rectIntersect.Intersect(new Rectangle(oContent.DisplayLocation, oContent.DisplaySize));

						// For example, with a 400x300 window (120000) the overlap must be more
						// than 60000 square pixels.
						if (rectIntersect.Width * rectIntersect.Height > (rectFWPosition.Width * rectFWPosition.Height * .5f))
						{
							bCenteredOnAScreen = true;
							break;
						}
					}
				}

				// Only contents hosted in a floating form are moved. Docked contents have no
				// parent form and are left where they are.
				if (!bCenteredOnAScreen && oContent.ParentWindowContent != null && oContent.ParentWindowContent.ParentForm != null)
				{
					// The form is placed at the top-left corner of the first screen in
					// Screen.AllScreens.
					oContent.ParentWindowContent.ParentForm.Location = Screen.AllScreens[0].Bounds.Location;

				}
			}
		}

		/// <summary>
		/// This applies the same more-than-half-visible rule as the resolution handler, but to any
		/// control's Bounds.
		/// </summary>
		public static void EnsureControlIsOnScreen(Control pControlToTest)
		{
			bool bCenteredOnAScreen = false;
			// A null control does nothing.
			if (pControlToTest == null)
			{
				return;
			}

			foreach (Screen scrnOn in Screen.AllScreens)
			{
				if (scrnOn.WorkingArea.Contains(pControlToTest.Bounds))
				{
					bCenteredOnAScreen = true;
					break;
				}
				else
				{
					Rectangle rectIntersect = scrnOn.WorkingArea;
					rectIntersect.Intersect(pControlToTest.Bounds);

					// For example, a 200x100 control needs more than 10000 square pixels on one
					// working area.
					if (rectIntersect.Width * rectIntersect.Height > (pControlToTest.Bounds.Width * pControlToTest.Bounds.Height * .5f))
					{
						bCenteredOnAScreen = true;
						break;
					}
				}
			}                

			if (!bCenteredOnAScreen)
			{
				pControlToTest.Location = Screen.AllScreens[0].Bounds.Location;
			}
		}
		/// <summary>
		/// Hook in to the Removed event so we can dump resources from the result form when they're gone.
		/// </summary>
		/// <param name="cContainer"></param>
		public void SetupHandlersForGameResourceContainer(NWN2.Data.INWN2GameResourceContainer cContainer)
		{
			// The same handler serves all three dictionaries. Every subscription here must be
			// matched in ClearHandlersForGameResourceContainer, or the container keeps a reference
			// to this form.
			cContainer.Areas.Removed += new OEIDictionaryWithEvents.ChangeHandler(ᐁ);
			cContainer.Conversations.Removed += new OEIDictionaryWithEvents.ChangeHandler(ᐁ);
			cContainer.Scripts.Removed += new OEIDictionaryWithEvents.ChangeHandler(ᐁ);
		}

		internal void SetupHandlersForModule(NWN2.Data.NWN2GameModule vModule)
		{
			// This handler is removed only through ClearHandlersForModule.
			vModule.CampaignIDChanged += new EventHandler(ᐮ);
		}

		/// <summary>
		/// Clear our event handlers we set up in SetupHandlersForGameResourceContainer
		/// Note: Make sure this is called on any resource containers other than the module or campaign.
		/// </summary>
		/// <param name="cContainer"></param>
		public void ClearHandlersForGameResourceContainer(NWN2.Data.INWN2GameResourceContainer cContainer)
		{
			// Removal works with a new delegate instance because delegates with the same target
			// and method compare equal.
			cContainer.Areas.Removed -= new OEIDictionaryWithEvents.ChangeHandler(ᐁ);
			cContainer.Conversations.Removed -= new OEIDictionaryWithEvents.ChangeHandler(ᐁ);
			cContainer.Scripts.Removed -= new OEIDictionaryWithEvents.ChangeHandler(ᐁ);

			// Module-specific handlers are removed only when the container is a module.
			if (cContainer is NWN2.Data.NWN2GameModule)
			{
				ClearHandlersForModule(cContainer as NWN2.Data.NWN2GameModule);
			}
		}

		private void ClearHandlersForModule(NWN2.Data.NWN2GameModule vModule)
		{
			vModule.CampaignIDChanged -= new EventHandler(ᐮ);
		}

		/// <summary>
		/// Show a resource
		/// </summary>
		/// <param name="oResource">The resource to show.</param>
		public void ShowResource(object oResource)
		{
			// A single resource is wrapped in a list so it goes through the same path as a
			// multi-resource open.
			System.Collections.ArrayList cResources = new System.Collections.ArrayList(1);
			cResources.Add(oResource);
			ShowResources(cResources);
		}
	}
}
