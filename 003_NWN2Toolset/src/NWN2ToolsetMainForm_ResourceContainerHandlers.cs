/*
 * Partial main-form code that screens property-grid edits on placeables and sound blueprints,
 * builds the docked window layout, moves windows that have slipped off screen, and attaches or
 * detaches the form's handlers on game resource containers. InitializeDockingManager creates the
 * property grid and subscribes m_propertyGrid_ValueChanged, so edits are only screened after that
 * call. That handler runs after a value has already been applied and, when the user declines a
 * warning or a sound fails the check, writes the old value back. The Setup and Clear handler
 * methods must be called in matching pairs, because each Setup call adds one more subscription.
 */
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
			// One edit can cover several selected objects, so each is checked on its own and may
			// show its own message box and be reverted independently of the rest.
			foreach ( object obj in oArgs.ChangedObjects )
			{
				// Objects that are neither a placeable instance nor a sound blueprint leave both
				// casts null and are skipped.
				NWN2PlaceableInstance p = obj as NWN2PlaceableInstance;
				NWN2SoundBlueprint s = obj as NWN2SoundBlueprint;
				string sMessage = string.Empty;

				if ( p != null )
				{
					// The grid reports the localized display name, so it is matched against the
					// localized name of the template property rather than a fixed code name.
					if ( oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
										typeof(NWN2PlaceableTemplate), "Static") )
					{
						// Only a false-to-true change warns. If the placeable has both an
						// inventory and the usable flag, only the inventory warning is shown,
						// because the usable branch is an else-if.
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
				
						// An empty message means no warning applied. Answering Yes keeps the new
						// value, and answering No writes the old value back onto the placeable.
						if ( sMessage != string.Empty &&
							 MessageBox.Show(sMessage, RMManager.GetString(GetType(), "MakePlaceableStaticTitle"), 
											MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
						{
							p.Static = (bool)oArgs.OldValue;
						}
					}
					else if ( oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
										typeof(NWN2PlaceableTemplate), "Usable") )
					{
						// The reverse case: a placeable that is already static is being made
						// usable.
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
						// Same pattern for turning on an inventory while the placeable is static.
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
					// The property name is looked up on NWN2PlaceableTemplate even though the
					// object is a sound blueprint. The check only runs for positional sounds whose
					// list is not null.
					if ( oArgs.PropertyName == RMManager.GetLocalizedPropertyName(
												typeof(NWN2PlaceableTemplate), "Sounds") &&
						 s.Sounds != null && s.Positional )
					{
						foreach (NWN2SoundEntry entry in s.Sounds)
						{
							// Fresh headers are built for each entry, and both the WAV and MP3
							// readers are tried, so a clip in either format can set the flag.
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

								// The whole collection is replaced by the old value, not just the
								// offending entry. The foreach keeps enumerating the collection it
								// started with, so each later non-mono entry shows another message
								// and repeats the same revert.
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
			m_DockingManager = new DockingManager(this, VisualStyle.IDE);
			m_DockingManager.StubsShowAll = true;

			// Inform manager about the user work-space and which control will be its outer control
			m_DockingManager.InnerControl = m_TabbedGroups;
			m_DockingManager.OuterControl = Status;

			// Every context menu the docking manager raises goes to a handler that cancels it.
			m_DockingManager.ContextMenu += new DockingManager.ContextMenuHandler(m_oDockingManager_ContextMenu);

			// The views are created here and kept in fields so other parts of the form can reach
			// them after they are docked.
			m_View_AreaContents = new NWN2AreaContentsView();
			m_View_Blueprint = new NWN2BlueprintView();
			m_VerifyOutput = new NWN2VerifyOutputControl();
			m_View_TerrainEditor = new NWN2TerrainEditorForm();
			m_View_Tileset = new NWN2TileView();
			m_ConversationSearchControl = new NWN2ConversationSearchResultsControl();
			m_ScriptSearchControl = new NWN2ScriptSearchResultsControl();
			m_View_GameModuleExplorer = new NWN2ModuleAreaList();

			// Contents.Add only registers the control with a localized title. It is placed later
			// by AddContentWithState or the AddContentTo calls.
			Content ModuleAreaListContent = m_DockingManager.Contents.Add(m_View_GameModuleExplorer, RMManager.GetString( GetType(), "ModuleAreaList") );
			ModuleAreaListContent.FloatingSize = new Size(150, 200);

			ModuleAreaListContent.ImageList = imageListIcons;
			ModuleAreaListContent.ImageIndex = 0;

			m_View_GameModuleExplorer_ConversationOnly = new NWN2ModuleConversationList();
			m_View_ConversationList = new NWN2ModuleConversationList();
			// The view in m_View_GameModuleExplorer_ConversationOnly gets the
			// CampaignConversationList title, and m_View_ConversationList gets
			// ModuleConversationList. The scripts lists below follow the same pairing.
			Content ModuleConversationListContent = m_DockingManager.Contents.Add(
														m_View_GameModuleExplorer_ConversationOnly, RMManager.GetString( GetType(), "CampaignConversationList") );
			Content CampaignConversationListContent = m_DockingManager.Contents.Add( 
														m_View_ConversationList, RMManager.GetString( GetType(), "ModuleConversationList") );

			// Set size for content when floating
			ModuleConversationListContent.FloatingSize = new Size(150, 200);
			ModuleConversationListContent.ImageList = imageListIcons;
			// Image indices select icons from imageListIcons: 0 for the area list, 1 for both
			// conversation lists, 2 for both script lists.
			ModuleConversationListContent.ImageIndex = 1;
			CampaignConversationListContent.FloatingSize = new Size(150, 200);
			CampaignConversationListContent.ImageList = imageListIcons;
			CampaignConversationListContent.ImageIndex = 1;

			m_View_GameModuleExplorer_ScriptOnly = new NWN2ModuleScriptList();
			m_View_ScriptList = new NWN2ModuleScriptList();
			Content ModuleScriptListContent = m_DockingManager.Contents.Add(m_View_GameModuleExplorer_ScriptOnly, RMManager.GetString( GetType(), "CampaignScriptList") );
			Content CampaignScriptListContent = m_DockingManager.Contents.Add( m_View_ScriptList, RMManager.GetString( GetType(), "ModuleScriptList") );

			// Set size for content when floating
			ModuleScriptListContent.FloatingSize = new Size(150, 200);
			ModuleScriptListContent.ImageList = imageListIcons;
			ModuleScriptListContent.ImageIndex = 2;
			CampaignScriptListContent.FloatingSize = new Size(150, 200);
			CampaignScriptListContent.ImageList = imageListIcons;
			CampaignScriptListContent.ImageIndex = 2;

			Content AreaContent = m_DockingManager.Contents.Add( m_View_AreaContents, RMManager.GetString( GetType(), "AreaContents") );
			Content BlueprintContent = m_DockingManager.Contents.Add( m_View_Blueprint, RMManager.GetString( GetType(), "Blueprints") );
			Content TileContent = m_DockingManager.Contents.Add( m_View_Tileset, RMManager.GetString( GetType(), "Tiles") );
			// These three contents are kept in fields so they can be shown later. The two
			// search-result windows share the same ResultsDialog title.
			m_VerifyResultsWindow = m_DockingManager.Contents.Add( m_VerifyOutput, RMManager.GetString( GetType(), "Verifier") );
			m_ConversationSearchResultsWindow = m_DockingManager.Contents.Add( m_ConversationSearchControl, RMManager.GetString( GetType(), "ResultsDialog") );
			m_SearchResultsReplaceWindow = m_DockingManager.Contents.Add( m_ScriptSearchControl, RMManager.GetString( GetType(), "ResultsDialog") );

			m_NWN2PropertyGrid = new NWN2PropertyGrid();
			m_NWN2PropertyGrid.PreviewStateChanged += new EventHandler(NWN2ToolsetMainForm_PreviewWindowStateChanged);
			// Hooking ValueChanged here is what routes every property-grid edit through
			// m_propertyGrid_ValueChanged.
			m_NWN2PropertyGrid.ValueChanged += new NWN2PropertyGrid.NWN2PropertyValueChangedHandler(m_propertyGrid_ValueChanged);
			m_PropertyWindow = m_DockingManager.Contents.Add( m_NWN2PropertyGrid, RMManager.GetString( GetType(), "Properties") );
			m_PropertyWindow.FloatingSize = new Size(200, 300);
			Content TerrainEditorContent = m_DockingManager.Contents.Add( m_View_TerrainEditor, RMManager.GetString( GetType(), "TerrainEditor") );
			TerrainEditorContent.FloatingSize = new Size(150, 250);

			// Set default close behavior.
			ModuleAreaListContent.CloseButton = false;
			// The close button is turned off on these contents. The two lists added through
			// CampaignConversationListContent and CampaignScriptListContent, the verifier and the
			// search-result windows are not listed and keep their default.
			ModuleConversationListContent.CloseButton = false;
			ModuleScriptListContent.CloseButton = false;
			AreaContent.CloseButton = false;
			BlueprintContent.CloseButton = false;
			TileContent.CloseButton = false;
			m_PropertyWindow.CloseButton = false;
			TerrainEditorContent.CloseButton = false;

			// The left and right windows must exist before the later AddContentToZone and
			// AddContentToWindowContent calls, which use them and their ParentZone. Each side is
			// then set 250 wide.
			m_LeftWindowContent = m_DockingManager.AddContentWithState(ModuleAreaListContent, State.DockLeft);
			m_LeftWindowContent.ParentZone.Width = 250;

			m_RightWindowContent = m_DockingManager.AddContentWithState(BlueprintContent, State.DockRight);
			m_RightWindowContent.ParentZone.Width = 250;

			m_VerifyResultsWindow.FloatingSize = new Size(600, 150);

			// The area contents goes into the left zone at position 1, as a window separate from
			// the module list. The conversation and script lists are added as tabs in the module
			// list's window.
			m_DockingManager.AddContentToZone(AreaContent, m_LeftWindowContent.ParentZone, 1);
			m_DockingManager.AddContentToWindowContent(ModuleConversationListContent, m_LeftWindowContent);
			m_DockingManager.AddContentToWindowContent(ModuleScriptListContent, m_LeftWindowContent);
			m_DockingManager.AddContentToWindowContent(CampaignConversationListContent, m_LeftWindowContent);
			m_DockingManager.AddContentToWindowContent(CampaignScriptListContent, m_LeftWindowContent);
			// The properties window is placed at position 0 of the right zone, ahead of the
			// blueprint window, which then gains the tile and terrain editor tabs.
			m_DockingManager.AddContentToZone(m_PropertyWindow, m_RightWindowContent.ParentZone, 0);
			m_DockingManager.AddContentToWindowContent(TileContent, m_RightWindowContent);
			m_DockingManager.AddContentToWindowContent(TerrainEditorContent, m_RightWindowContent);

			m_DockingManager.AddContentWithState(m_VerifyResultsWindow, State.DockBottom);
			m_DockingManager.AddContentWithState(m_ConversationSearchResultsWindow, State.DockBottom);
			m_DockingManager.AddContentWithState(m_SearchResultsReplaceWindow, State.DockBottom);

			// Hiding and then showing everything displays all contents. The verifier and both
			// search-result windows are then hidden again, so they start docked at the bottom but
			// out of view.
			m_DockingManager.HideAllContents();
			m_DockingManager.ShowAllContents();
			m_DockingManager.HideContent(m_VerifyResultsWindow);
			m_DockingManager.HideContent(m_ConversationSearchResultsWindow);
			m_DockingManager.HideContent(m_SearchResultsReplaceWindow);


			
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
			// Setting Cancel suppresses the menu, so tab dragging shows none.
			e.Cancel = true;
		}

		/// <summary>
		/// Loop and reposition all floating windows that can't be seen
		/// (after a screen resolution change, for example)
		/// </summary>
		void m_oDockingManager_ResolutionChanged()
		{
			// The contents are copied first, so the loop does not enumerate m_DockingManager.Contents directly
			// while floating forms are moved.
			List<Content> cContents = new List<Content>();

			foreach (Content oContent in m_DockingManager.Contents)
			{
				cContents.Add(oContent);
			}

			foreach (Content oContent in cContents)
			{
				bool bCenteredOnAScreen = false;

				foreach (Screen scrnOn in Screen.AllScreens)
				{
					// Each content is tested against every screen's working area. Full
					// containment, or more than half its area overlapping one screen, counts as
					// visible.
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

						// Example: a 400x300 window has area 120000, and a 300x300 overlap is
						// 90000, which is above 60000, so it stays. A 200x300 overlap is exactly
						// 60000, which is not above the limit, so that window is moved.
						if (rectIntersect.Width * rectIntersect.Height > (rectFWPosition.Width * rectFWPosition.Height * .5f))
						{
							bCenteredOnAScreen = true;
							break;
						}
					}
				}

				// Only contents whose ParentWindowContent has a ParentForm are moved. The form
				// goes to the top-left corner of the bounds of the first entry in
				// Screen.AllScreens.
				if (!bCenteredOnAScreen && oContent.ParentWindowContent != null && oContent.ParentWindowContent.ParentForm != null)
				{
					oContent.ParentWindowContent.ParentForm.Location = Screen.AllScreens[0].Bounds.Location;

				}
			}
		}

		/// <summary>
		/// Same more-than-half-visible rule for a single control, using its Bounds. A null control
		/// returns at once, and a control judged off screen is moved to the top-left corner of the
		/// bounds of the first entry in Screen.AllScreens.
		/// </summary>
		public static void EnsureControlIsOnScreen(Control pControlToTest)
		{
			bool bCenteredOnAScreen = false;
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
			// One handler serves areas, conversations and scripts. Calling this twice on the same
			// container subscribes it twice, so each call needs a matching
			// ClearHandlersForGameResourceContainer.
			cContainer.Areas.Removed += new OEIDictionaryWithEvents.ChangeHandler(OnCollectionItemRemoved);
			cContainer.Conversations.Removed += new OEIDictionaryWithEvents.ChangeHandler(OnCollectionItemRemoved);
			cContainer.Scripts.Removed += new OEIDictionaryWithEvents.ChangeHandler(OnCollectionItemRemoved);
		}

		internal void SetupHandlersForModule(NWN2.Data.NWN2GameModule vModule)
		{
			// A change of campaign ID on the module runs the same handler that follows the options
			// form.
			vModule.CampaignIDChanged += new EventHandler(NWN2ToolsetMainForm_OptionsFormFinished);
		}

		/// <summary>
		/// Clear our event handlers we set up in SetupHandlersForGameResourceContainer
		/// Note: Make sure this is called on any resource containers other than the module or campaign.
		/// </summary>
		/// <param name="cContainer"></param>
		public void ClearHandlersForGameResourceContainer(NWN2.Data.INWN2GameResourceContainer cContainer)
		{
			// A newly built delegate for the same method and instance compares equal to the
			// subscribed one, so each line removes one earlier subscription.
			cContainer.Areas.Removed -= new OEIDictionaryWithEvents.ChangeHandler(OnCollectionItemRemoved);
			cContainer.Conversations.Removed -= new OEIDictionaryWithEvents.ChangeHandler(OnCollectionItemRemoved);
			cContainer.Scripts.Removed -= new OEIDictionaryWithEvents.ChangeHandler(OnCollectionItemRemoved);

			// Modules also had CampaignIDChanged hooked by SetupHandlersForModule, so that
			// subscription is removed here too.
			if (cContainer is NWN2.Data.NWN2GameModule)
			{
				ClearHandlersForModule(cContainer as NWN2.Data.NWN2GameModule);
			}
		}

		private void ClearHandlersForModule(NWN2.Data.NWN2GameModule vModule)
		{
			vModule.CampaignIDChanged -= new EventHandler(NWN2ToolsetMainForm_OptionsFormFinished);
		}

		/// <summary>
		/// Show a resource
		/// </summary>
		/// <param name="oResource">The resource to show.</param>
		public void ShowResource(object oResource)
		{
			// The single resource is wrapped in a one-item list so ShowResources handles it the
			// same way as a batch.
			System.Collections.ArrayList cResources = new System.Collections.ArrayList(1);
			cResources.Add(oResource);
			ShowResources(cResources);
		}
	}
}
