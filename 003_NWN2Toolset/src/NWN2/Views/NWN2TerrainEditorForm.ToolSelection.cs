/*
 * Runs the terrain editor's tool panel. Radio-button handlers switch between sculpting, texture
 * painting and grass modes, set the brush type on the shared terrain editor, and send the
 * resulting brush to the 3D display through NWN2NetDisplayManager. Each mode handler clears the
 * other button groups under the m_bClearingRadioButtons guard, saves slider values before the
 * switch and reloads them after it. HandleSelectTerrain decodes a tile-selection message into
 * SelectedTileGridIndexX/Y and the six aTexturePath slots. listBoxTextures_SelectedIndexChanged
 * later writes a picked texture into the checked slot and records an undo action. Initialize fills
 * the texture, flora and grass-mask lists from 2DA tables, and the TerrainMode, TextureMode,
 * CursorColor and TerrainBrushColor properties turn the checked buttons into values passed to the
 * display.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.DirectX;
using OEIShared.IO.TwoDA;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.NWN2.Views
{
	public partial class NWN2TerrainEditorForm : UserControl
	{
		/// <summary>
		/// Switches the panel into grass mode. It clears the texture slot and sculpt groups but
		/// leaves the grass sub-buttons as they are, checks GrassMode, and moves the shared terrain
		/// editor to the FloraGrass brush only if it is not already there.
		/// </summary>
		private void FloraGrassListSelect( object sender, EventArgs e )
		{
			// m_bClearingRadioButtons is true while one of the *RadioButtonsOff helpers is unchecking
			// buttons. Those unchecks raise CheckedChanged again, and this guard keeps the nested
			// handlers from clearing the other groups a second time.
			if( !m_bClearingRadioButtons )
			{
				TerrainRadioButtonsOff( );
				TerrainRaiseLowerButtonRadioButtonsOff( );
			}
			// saveTerrainSliderSettings runs before the brush type changes and loadTerrainSliderSettings runs after
			// it, so each one sees the brush type on its own side of the switch.
			saveTerrainSliderSettings( );

			// Once GrassMode is checked, CursorColor returns GrassMode's colour and TerrainMode
			// reads the grass sub-buttons.
			GrassMode.Checked = true;

			if( NWN2ToolsetMainForm.App.TerrainEditor.GetBrushType() != BrushType.FloraGrass )
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.FloraGrass );
			}

			// The guard is cleared only after GrassMode and the brush type are set, so any guarded
			// handler raised by those assignments still skips the clearing step.
			m_bClearingRadioButtons = false;

			loadTerrainSliderSettings();
			this.ChangeToTerrainBrushMouseMode();
		}
		/// <summary>
		/// Unchecks both grass sub-buttons, after which grass mode gives TerrainMode its fallback
		/// value until one is checked again. It sets the guard and leaves it set; the calling
		/// handler clears it after its own work.
		/// </summary>
		private void RadioButtonsOff()
		{
			m_bClearingRadioButtons = true;
			rbTextureStoreTexture.Checked = false;
			GrassParameterChangeButton.Checked = false;
		}
		/// <summary>
		/// Texture mode handler. It clears the sculpt and grass groups but keeps the six slot
		/// buttons, because those choose the slot that a picked texture is written into, and then
		/// selects the StandardTerrain brush.
		/// </summary>
		private void TextureButton_CheckedChanged( object sender, EventArgs e )
		{
			if( !m_bClearingRadioButtons )
			{
				TerrainRaiseLowerButtonRadioButtonsOff( );
				RadioButtonsOff( );
			}

			saveTerrainSliderSettings();

			TextureModeButton.Checked = true;
			if( NWN2ToolsetMainForm.App.TerrainEditor.GetBrushType() != BrushType.StandardTerrain )
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.StandardTerrain );
			}

			m_bClearingRadioButtons = false;
			loadTerrainSliderSettings();
			this.ChangeToTerrainBrushMouseMode();
		}
		/// <summary>
		/// Unchecks all six slot buttons. After this TextureMode returns -1, and picking a texture
		/// in lstOverlays only updates the brush instead of writing a tile slot.
		/// </summary>
		private void TerrainRadioButtonsOff()
		{
			m_bClearingRadioButtons = true;
			TParameter1.Checked = false;
			TParameter2.Checked = false;
			TParameter3.Checked = false;
			TParameter4.Checked = false;
			TParameter5.Checked = false;
			TParameter6.Checked = false;
		}

		private void btnTextureBrush_Click( object sender, EventArgs e )
		{
			InitTextureBrushSelection();
		}

		/// <summary>
		/// Runs when a texture is picked in lstOverlays. The item's image name becomes the brush
		/// texture and its thumbnail is shown on TerrainBrushTextureChange before the viewer check,
		/// so the preview changes even with no area viewer open.
		/// </summary>
		private void listBoxTextures_SelectedIndexChanged( object sender, EventArgs e )
		{
			TerrainBrushTexturePath = ( lstOverlays.SelectedItem as TextureListItem ).GetImageName ();
			TerrainBrushTextureChange.BackgroundImage = GetImageByImageName( TerrainBrushTexturePath );
			NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer( ) as NWN2AreaViewer;
			if( activeViewer != null )
			{
				// A texture is written only when a tile has been picked by HandleSelectTerrain
				// (SelectedTileGridIndexX and SelectedTileGridIndexY not -1) and a slot button is checked. Otherwise only the brush
				// preview is refreshed.
				if( SelectedTileGridIndexX != -1 && SelectedTileGridIndexY != -1 && TextureMode != -1 )
				{
					//we are setting a texture
					aTexturePath[TextureMode] = ( lstOverlays.SelectedItem as TextureListItem ).GetImageName();
					// The chosen slot and the brush take the same image name. For example, with
					// TParameter3 checked, slot 2 of aTexturePath is replaced and the other five
					// keep their current values.
					TerrainBrushTexturePath = ( lstOverlays.SelectedItem as TextureListItem ).GetImageName();
					// The brush is redrawn at Vector3.Empty with the editor's radii and values.
					// The argument after the scene is 1 while the area viewer is in PaintTerrain
					// mouse mode and 0 otherwise.
					NWN2NetDisplayManager.Instance.TerrainBrush(activeViewer.AreaNetDisplayWindow.Scene,
						NWN2AreaViewer.MouseMode == MouseMode.PaintTerrain ? 1 : 0,1,
						Vector3.Empty,NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius, 
						NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius,
						NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue,
						NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2,
						this.TerrainBrushColor, this.CursorColor,
						this.TerrainBrushTexture, this.TerrainMode);
					// Sends all six slots for the selected tile in one call, so the display gets
					// the full set even though only one slot changed.
					NWN2NetDisplayManager.Instance.TerrainTexture(activeViewer.AreaNetDisplayWindow.Scene,SelectedTileGridIndexX,SelectedTileGridIndexY,aTexturePath[0],aTexturePath[1],aTexturePath[2],aTexturePath[3],aTexturePath[4],aTexturePath[5]);
					// Slot buttons are refreshed from the list. A path with no matching item gives
					// a null image and clears that button's picture.
					TParameter1.BackgroundImage = GetImageByImageName( aTexturePath[0] );
					TParameter2.BackgroundImage = GetImageByImageName( aTexturePath[1] );
					TParameter3.BackgroundImage = GetImageByImageName( aTexturePath[2] );
					TParameter4.BackgroundImage = GetImageByImageName( aTexturePath[3] );
					TParameter5.BackgroundImage = GetImageByImageName( aTexturePath[4] );
					TParameter6.BackgroundImage = GetImageByImageName( aTexturePath[5] );

					// The action is built and told to record only after TerrainTexture has run, so
					// it captures the scene with the new texture; it is then registered with the
					// shared action manager.
					NWN2Toolset.Actions.NWN2TerrainAction action = new NWN2Toolset.Actions.NWN2TerrainAction( activeViewer.AreaNetDisplayWindow.Scene );
					action.RecordModifiedState(  );
				   	OEIShared.Actions.ActionManager.Manager.AddAction( action );
				}
				else
				{
					// With no selected tile or no checked slot, only the brush is refreshed, using
					// the same arguments as the branch above.
					NWN2NetDisplayManager.Instance.TerrainBrush(activeViewer.AreaNetDisplayWindow.Scene,
						NWN2AreaViewer.MouseMode == MouseMode.PaintTerrain?1:0,1,
						Vector3.Empty,NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius, 
						NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius,
						NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue,
						NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2,
						this.TerrainBrushColor, this.CursorColor,
						this.TerrainBrushTexture, this.TerrainMode);
				}
				this.ChangeToTerrainBrushMouseMode();
			}
		}
		/// <summary>
		/// Selects the lstOverlays item whose ToString text equals TerrainBrushTexture and stops at
		/// the first match. A null brush texture or no match leaves the current selection
		/// unchanged.
		/// </summary>
		private void InitTextureBrushSelection()
		{
			string texture = TerrainBrushTexture;
			if( texture != null )
			{
				foreach( TextureListItem textureItem in lstOverlays.Items )
				{
					string theImage = textureItem.ToString();
					if( theImage == texture )
					{
						lstOverlays.SelectedItem = textureItem;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Searches lstOverlays item by item by image name. It returns the first match's Image as a
		/// Bitmap, or null when nothing matches or the image is not a Bitmap; callers assign the
		/// result straight to BackgroundImage, so null clears it.
		/// </summary>
		private Bitmap GetImageByImageName( string nImageName )
		{
			foreach( TextureListItem textureItem in lstOverlays.Items )
			{
				string theImage = textureItem.GetImageName();
				if( theImage == nImageName )
				{
					return textureItem.Image as Bitmap;
				}
			}
			return null;
		}

		/// <summary>
		/// Does the same search as GetImageByImageName but returns the item's ToString text, which
		/// HandleSelectTerrain shows as the slot button caption. It returns null when no item has
		/// that image name.
		/// </summary>
		private string GetAliasByImageName( string nImageName )
		{
			foreach( TextureListItem textureItem in lstOverlays.Items )
			{
				string theImage = textureItem.GetImageName();
				if( theImage == nImageName )
				{
					return textureItem.ToString();
				}
			}
			return null;
		}

		/// <summary>
		/// Returns slot iIndex of aTexturePath directly. Indices 0 to 5 are the slots
		/// HandleSelectTerrain fills, and an empty string marks a slot it disables.
		/// </summary>
		public string GetTexture( int iIndex )
		{
			return aTexturePath[iIndex];
		}

		/// <summary>
		/// Sculpt-group handler that clears the texture slots and grass sub-buttons. CheckedChanged
		/// fires for the button being unchecked as well as the one being checked, so only a checked
		/// sender switches the panel to elevation mode.
		/// </summary>
		private void radioButtons_CheckedChanged( object sender, EventArgs e )
		{
			if( !m_bClearingRadioButtons )
			{
				TerrainRadioButtonsOff( );
				RadioButtonsOff( );
			}
			saveTerrainSliderSettings();
			if( ( sender as RadioButton ).Checked )
			{
				TerrainElevationMode.Checked = true;
			}
			m_bClearingRadioButtons = false;
			loadTerrainSliderSettings();
			this.ChangeToTerrainBrushMouseMode();
			// Carpet and path, which TerrainMode maps to FloraScalable and FloraRotatable, turn
			// the surface mesh on. Nothing here turns it off when another tool is chosen.
			if( sender == btnGenerateCarpet || sender == btnGeneratePath )
			{
				NWN2ToolsetMainForm.App.SurfaceMeshVisible = true;
			}
		}

		/// <summary>
		/// Works like radioButtons_CheckedChanged but also picks the brush type. The road button,
		/// which TerrainMode maps to Flatten, selects FlattenTerrain, and every other sender
		/// selects StandardTerrain.
		/// </summary>
		private void terrainRaiseLower_CheckChanged( object sender, EventArgs e )
		{
			if( !m_bClearingRadioButtons )
			{
				TerrainRadioButtonsOff( );
				RadioButtonsOff( );
			}
			
			saveTerrainSliderSettings();
			if( ( sender as RadioButton ).Checked )
			{
				TerrainElevationMode.Checked = true;
			}

			if( btnGenerateRoad.Checked )
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.FlattenTerrain );
				// Settings are reloaded only after SetBrushType so they match the brush just
				// chosen.
				loadTerrainSliderSettings();
				// The flatten brush shows TerrainValue itself in the text box, unscaled.
				TerrainValueTextbox.Text = TerrainValue.ToString();
				OnValueTextboxLostFocus();
				updateNetDisplayTerrainBrush( );
			}
			else//otherwise set it back to the standard terrain brush
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.StandardTerrain );
				loadTerrainSliderSettings();
				// Other brushes show the slider position divided by 100 in the current culture's
				// number format. A slider at 250 shows 2.5 here, with no percent sign, unlike
				// loadTerrainSettings.
				TerrainValueTextbox.Text = ( (float)TerrainValueSlider.Value / 100 ).ToString();
				OnValueTextboxLostFocus( TerrainValueSlider, TerrainValueTextbox, TerrainValue );
				updateNetDisplayTerrainBrush( );
			}
			
			this.ChangeToTerrainBrushMouseMode();
			// Unlike the other mode handlers, this one clears the guard only after the mouse mode
			// change.
			m_bClearingRadioButtons = false;
		}

		/// <summary>
		/// Unchecks all eight sculpt buttons, which leaves TerrainMode at its Raise fallback while
		/// TerrainElevationMode stays checked.
		/// </summary>
		private void TerrainRaiseLowerButtonRadioButtonsOff()
		{
			m_bClearingRadioButtons = true;
			TerrainParameterChangeButton.Checked = false;
			btnGenerateTextureSetB.Checked = false;
			TerrainElevationModeSmooth.Checked = false;
			btnGenerateWater.Checked = false;
			btnGenerateRoad.Checked = false;
			btnGeneratePath.Checked = false;
			btnGenerateCarpet.Checked = false;
			btnGenerateLava.Checked = false;
        }
		/// <summary>
		/// Owner-draws one lstOverlays row. It draws a 64 by 64 thumbnail inset 2 pixels, then the
		/// caption in a column starting at 68 pixels (2 + 64 + 2) whose top is 16 pixels above the
		/// row's bottom. A negative index means there is no item, so only the background is
		/// painted.
		/// </summary>
		private void myRadioButtonControl_DrawItem( object sender, DrawItemEventArgs e )
		{
			e.DrawBackground();
			if (e.Index < 0)
				return;
			TextureListItem item = lstOverlays.Items[e.Index] as TextureListItem;
			if( item.Image != null )
			{
				e.Graphics.DrawImage( item.Image, new Rectangle( e.Bounds.Left + 2, e.Bounds.Top + 2, 64, 64 ) );
			}
			e.Graphics.DrawString( item.ToString(), Font, SystemBrushes.WindowText, new Rectangle( e.Bounds.Left + 68, e.Bounds.Bottom - 16, e.Bounds.Width - 68, e.Bounds.Height ), StringFormat.GenericDefault );
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Edits the colour kept in btnGenerateBlood's BackColor, which TerrainBrushColor reads;
		/// CursorColor is not affected. On OK the new colour is applied and the brush mode
		/// refreshed, and on any other result the old colour is put back.
		/// </summary>
		private void CursorColorSelector_Click( object sender, EventArgs e )
		{				   
			Sano.PersonalProjects.ColorPicker.Controls.ColorEditForm colorDialog = new Sano.PersonalProjects.ColorPicker.Controls.ColorEditForm();
			colorDialog.colorPanel.SelectedColor = btnGenerateBlood.BackColor;
			
			Color oldColor;
			oldColor = btnGenerateBlood.BackColor;
			
			if( colorDialog.ShowDialog(NWN2ToolsetMainForm.App) == DialogResult.OK )
			{
				btnGenerateBlood.BackColor = colorDialog.colorPanel.SelectedColor;	
				this.ChangeToTerrainBrushMouseMode();
			}
			else
			{
				btnGenerateBlood.BackColor = oldColor;
			}
		}

		/// <summary>
		/// The brush colour as a packed 32-bit ARGB value, taken from btnGenerateBlood's BackColor.
		/// </summary>
		[Browsable(false)]
		public int TerrainBrushColor
		{
			get
			{
				return btnGenerateBlood.BackColor.ToArgb();
			}
		}

		[Browsable(false)]
		public string TerrainBrushTexture
		{
			get
			{
				return TerrainBrushTexturePath;
			}
		}

		/// <summary>
		/// The cursor colour is the BackColor of the checked mode button, tested in the order
		/// elevation, texture, grass. Water mode and no checked mode both give WhiteSmoke.
		/// </summary>
		[Browsable(false)]
		public int CursorColor
		{
			get
			{
				if ( TerrainElevationMode.Checked )
				{
					Color col = TerrainElevationMode.BackColor;
					return col.ToArgb();
				}
				if( TextureModeButton.Checked )
				{
					Color col = TextureModeButton.BackColor;
					return col.ToArgb();
				}
				if( GrassMode.Checked)
				{
					Color col = GrassMode.BackColor;
					return col.ToArgb();
				}
				else
				{
					Color white = Color.WhiteSmoke;
					return white.ToArgb();
				}
			}
		}

		/// <summary>
		/// Sculpt buttons are only read when TerrainElevationMode is checked. Grass and water sub-buttons are only
		/// read when their group button is checked. Any state that matches nothing, such as water
		/// with neither sub-button checked, falls back to Raise.
		/// </summary>
		[Browsable(false)]
		public TerrainModificationType TerrainMode
		{
			get
			{
				if( TerrainElevationMode.Checked )
				{
					if( TerrainParameterChangeButton.Checked )
					{
						return TerrainModificationType.Raise;
					}
					else if( btnGenerateTextureSetB.Checked )
					{
						return TerrainModificationType.Lower;
					}
					else if( TerrainElevationModeSmooth.Checked )
					{
						return TerrainModificationType.Smooth;
					}
					else if( btnGenerateWater.Checked )
					{
						return TerrainModificationType.Noise;
					}
					else if( btnGenerateRoad.Checked )
					{
						return TerrainModificationType.Flatten;
					}
					else if( btnGeneratePath.Checked )
					{
						return TerrainModificationType.FloraRotatable;
					}
					else if( btnGenerateCarpet.Checked )
					{
						return TerrainModificationType.FloraScalable;
					}
					else if( btnGenerateLava.Checked )
					{
						return TerrainModificationType.FloraDelete;
					}
				}
				else 
				{
					// Texture is tested before grass and water, and grass and water exclude each
					// other here. With both GrassMode and WaterMode checked, only the grass
					// sub-buttons are read.
					if( TextureModeButton.Checked )
					{
						return TerrainModificationType.Texture;
					}
					if( GrassMode.Checked )
					{
						if ( rbTextureStoreTexture.Checked )
						{
							return TerrainModificationType.GrassOff;
						}
						else if ( GrassParameterChangeButton.Checked )
						{
							return TerrainModificationType.GrassOn;
						}
					}
					else if( WaterMode.Checked )
					{
						if( WaterParameterChangeButton.Checked )
						{
							return TerrainModificationType.WaterLevel;
						}
						else if( rbNoCreepView.Checked )
						{
							return TerrainModificationType.WaterRemove;
						}
					}
				}
				return TerrainModificationType.Raise;//default return value
			}
		}		

		/// <summary>
		/// Index into aTexturePath of the checked slot button, 0 to 5. The first checked button wins, and -1
		/// means no slot is chosen.
		/// </summary>
		[Browsable(false)]
		public int TextureMode
		{
			get
			{
				if( TParameter1.Checked ) return 0;
				if( TParameter2.Checked ) return 1;
				if( TParameter3.Checked ) return 2;
				if( TParameter4.Checked ) return 3;
				if( TParameter5.Checked ) return 4;
				if( TParameter6.Checked ) return 5;
				return -1;
			}
		}

		/// <summary>
		/// Handles a tile-selection message from the display. The layout read is an Int32 scene ID,
		/// Int32 X and Z grid indices, then six length-prefixed BinaryReader strings holding the
		/// slot texture names. It returns at once when bCancel is already set or no area viewer is
		/// active.
		/// </summary>
		public void HandleSelectTerrain( byte[] cMessage, ref bool bCancel ) 
		{
			if( bCancel )
				return;

			NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if( activeViewer == null ) 
				return;

			BinaryReader reader = new BinaryReader( new MemoryStream( cMessage ) );
			
			int n = reader.ReadInt32();

			if( n != activeViewer.AreaNetDisplayWindow.Scene.ID )
			{
				// A message for another scene throws before any field is written, so the
				// previously selected tile and slots stay as they were.
				throw new Exception( "Received an invalid target for this message" );
			}

			// Storing these indices is what lets listBoxTextures_SelectedIndexChanged later write
			// a texture into this tile.
			SelectedTileGridIndexX = reader.ReadInt32();//read x grid index
			SelectedTileGridIndexY = reader.ReadInt32();//read z grid index

			aTexturePath[0] = reader.ReadString();//read texture1 id#
			aTexturePath[1] = reader.ReadString();//read texture2 id#
			aTexturePath[2] = reader.ReadString();//read texture3 id#
			aTexturePath[3] = reader.ReadString();//read texture4 id#
			aTexturePath[4] = reader.ReadString();//read texture5 id#
			aTexturePath[5] = reader.ReadString();//read texture6 id#

			Image image = GetImageByImageName( aTexturePath[0] );
			// Each BackgroundImage is assigned only when it differs, so unchanged slots are not
			// reassigned.
			if( TParameter1.BackgroundImage != image ){ TParameter1.BackgroundImage = image; }

			image = GetImageByImageName( aTexturePath[1] );
			if( TParameter2.BackgroundImage != image ){ TParameter2.BackgroundImage = image; }

			image = GetImageByImageName( aTexturePath[2] );
			if( TParameter3.BackgroundImage != image ) { TParameter3.BackgroundImage = image; }
			
			image = GetImageByImageName( aTexturePath[3] );
			if( TParameter4.BackgroundImage != image ) { TParameter4.BackgroundImage = image; }

			image = GetImageByImageName( aTexturePath[4] );
			if( TParameter5.BackgroundImage != image ) { TParameter5.BackgroundImage = image; }

			image = GetImageByImageName( aTexturePath[5] );
			if( TParameter6.BackgroundImage != image ) { TParameter6.BackgroundImage = image; }

			// Captions come from the list aliases. A name that is not in lstOverlays gives a null
			// caption.
			TParameterButton1.Text = GetAliasByImageName( aTexturePath[0] );
			TParameterButton2.Text = GetAliasByImageName( aTexturePath[1] );
			TParameterButton3.Text = GetAliasByImageName( aTexturePath[2] );
			TParameterButton4.Text = GetAliasByImageName( aTexturePath[3] );
			TParameterButton5.Text = GetAliasByImageName( aTexturePath[4] );
			TParameterButton6.Text = GetAliasByImageName( aTexturePath[5] );

			//enable or disable the radio buttons as necessary; the first texture is never disabled
			bool[] bTextureEnabled = {true,true,true,true,true,true};
			RadioButton[] textureRadios = {TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6 };
			// Slots 2 to 6 with an empty name are unchecked and disabled. For example, names a, b,
			// then four empty strings leave only TParameter1 and TParameter2 usable; slot 1 stays
			// enabled even when its name is empty.
			for( int i = 0; i < 6; i++ )
			{
				if( aTexturePath[i] == string.Empty && i>0 )
				{
					textureRadios[i].Checked = false;
					bTextureEnabled[i] = false;
				}
			}
			// Enabling is done in a separate pass over every slot, so slots disabled for an
			// earlier tile are enabled again.
			for( int i = 0; i < 6; i++ )
			{
				textureRadios[i].Enabled = bTextureEnabled[i];
			}

			//update the tile index so that they can be seen from the UI if a problem arises
			btnSelectedTile.Text = string.Format( "(x{0},z{1})", SelectedTileGridIndexX, SelectedTileGridIndexY );
			TParameter6.Parent.ResumeLayout();
			// Reselects the brush texture in lstOverlays so the list matches the current brush
			// after the new tile is loaded.
			InitTextureBrushSelection();
			this.ChangeToTerrainBrushMouseMode();
		}

		/// <summary>
		/// Fills the lists from three 2DA tables: terraintexture rows go into lstOverlays,
		/// floratexture rows into TextureListBox, and 7_grassmask rows into three combo boxes.
		/// Every list is cleared first, so a repeat call rebuilds the lists instead of appending to
		/// them.
		/// </summary>
		public void Initialize()
		{
			TwoDAFile c2DA = TwoDAManager.Instance.Get( "terraintexture" );
			TwoDAColumn colIDs = c2DA.Columns[ "texturename" ];
			// user is the resolved patch folder under the user's Personal (Documents) folder. Its
			// trailing separator lets the texture subfolder be appended by plain concatenation
			// below.
			string user = System.IO.Path.Combine
				( System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal ), @"Neverwinter Nights 2\nwtoolset\patch\resolved\" );
			lstOverlays.Items.Clear();
			TextureListBox.Items.Clear();
			waterNormalMap_cb2.Items.Clear();
			comboBox1.Items.Clear();
			comboBox2.Items.Clear();

			//to pick up new files, always resolve from the highest priority location
			for( int i = 0; i < colIDs.Count; ++i )
			{
				Bitmap img = null;
				if( colIDs.IsPopulatedValue( i ) )
				{
					string systemPath = System.IO.Path.Combine( OEIShared.IO.ResourceManager.Instance.BaseDirectory, @"nwn2toolset\" + colIDs[i] + ".tga" );
					string overridePath = System.IO.Path.Combine( OEIShared.IO.ResourceManager.Instance.BaseDirectory, @"nwn2toolset\overrides\fr\" + colIDs[i] + ".tga" );
					string heAKitPath = System.IO.Path.Combine( OEIShared.IO.ResourceManager.Instance.BaseDirectory, @"nwn2toolset\heakit\selected\" + colIDs[i] + ".tga" );
					string patchPath = System.IO.Path.Combine( user + "texture", colIDs[i] + ".tga" );


					// The first existing file wins, in the order user patch, heakit, overrides,
					// system path. The system path is used even when it does not exist, and the
					// Bitmap constructor then throws.
					string pathChoice = patchPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = heAKitPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = overridePath;
					if(! File.Exists( pathChoice ) )
						pathChoice = systemPath;
					
					try
					{
						// The bitmap read from disk is disposed at the end of the using block, and
						// only the clone is kept in the list item.
						using(Bitmap bmp = new Bitmap( pathChoice ))
							img = bmp.Clone() as Bitmap;
					}
					catch(Exception)
					{
						// A row whose image cannot be loaded is reported in a message box and
						// skipped, so lstOverlays can hold fewer items than the table has
						// populated rows.
						MessageBox.Show( string.Format( OEILocalization.RMManager.GetString( this.GetType(), "cfunableToFindTerrainTexture" ), colIDs[i] , systemPath, overridePath) );
						continue;
					}

					TextureListItem item = new TextureListItem( img, colIDs.LiteralValue( i ), new TwoDAReference( "terraintexture", "resid#", true, i ) );
					lstOverlays.Items.Add( item );

				}
			}
			// Selecting the first texture gives TerrainBrushTexturePath a starting value on the next line.
			if( lstOverlays.Items.Count > 0 )
				lstOverlays.SelectedItem = lstOverlays.Items[0];

			TerrainBrushTexturePath = lstOverlays.SelectedItem.ToString();
			c2DA = TwoDAManager.Instance.Get( "floratexture" );//load flora texture brushes
			colIDs = c2DA.Columns[ "iconresref" ];

			for( int i = 0; i < colIDs.Count; ++i )
			{
				Bitmap img = null;
				if( colIDs.IsPopulatedValue( i ) )
				{
					// This loop uses the same folder chain as above, but builds the paths by
					// string concatenation with a leading separator instead of Path.Combine.
					string systemPath = OEIShared.IO.ResourceManager.Instance.BaseDirectory + @"\nwn2toolset\" + colIDs[i] + ".tga";
					string overridePath = OEIShared.IO.ResourceManager.Instance.BaseDirectory + @"\nwn2toolset\overrides\fr\" + colIDs[i] + ".tga";
					string heAKitPath = OEIShared.IO.ResourceManager.Instance.BaseDirectory + @"\nwn2toolset\heakit\selected\" + colIDs[i] + ".tga";
					string patchPath = System.IO.Path.Combine( user + "texture", colIDs[i] + ".tga" );


					string pathChoice = patchPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = heAKitPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = overridePath;
					if( !File.Exists( pathChoice ) )
						pathChoice = systemPath;
					

					try
					{
						using(Bitmap bmp = new Bitmap( pathChoice ))
							img = bmp.Clone() as Bitmap;
					}
					catch(Exception)
					{
						MessageBox.Show( string.Format( OEILocalization.RMManager.GetString( this.GetType(), "cfunableToFindTerrainTexture" ), colIDs[i] , systemPath, overridePath) );
						continue;
					}

					TextureListItem item = new TextureListItem( img, colIDs[i], new TwoDAReference( "terraintexture", "resid#", true, i ) );
					TextureListBox.Items.Add( item );
				}
			}
			// Sorting is turned on after all items are added, and the selection is cleared so no
			// flora brush starts out selected.
			TextureListBox.Sorted = true;
			TextureListBox.SelectedItem = null;

			c2DA = TwoDAManager.Instance.Get( "7_grassmask" );
			colIDs = c2DA.Columns[ "iconresref" ];
			for( int i = 0; i < colIDs.Count; ++i )
			{
				Bitmap img = null;
				if( colIDs.IsPopulatedValue( i ) )
				{
					string systemPath = OEIShared.IO.ResourceManager.Instance.BaseDirectory + @"\nwn2toolset\" + colIDs[i] + ".tga";
					string overridePath = OEIShared.IO.ResourceManager.Instance.BaseDirectory + @"\nwn2toolset\overrides\fr\" + colIDs[i] + ".tga";
					string heAKitPath = OEIShared.IO.ResourceManager.Instance.BaseDirectory + @"\nwn2toolset\heakit\selected\" + colIDs[i] + ".tga";
					string patchPath = System.IO.Path.Combine( user + "texture", colIDs[i] + ".tga" );


					string pathChoice = patchPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = heAKitPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = overridePath;
					if( !File.Exists( pathChoice ) )
						pathChoice = systemPath;
					

					// Unlike the two loops above, this one checks File.Exists instead of catching
					// an exception. It still adds the row with a null image when no file exists,
					// and shows one message box for each missing row.
					if( File.Exists( pathChoice ) )
					{
						using(Bitmap bmp = new Bitmap( pathChoice ))
							img = bmp.Clone() as Bitmap;
					}
					else
					{
						MessageBox.Show( string.Format( OEILocalization.RMManager.GetString( this.GetType(), "cfunableToFindTerrainTexture" ), colIDs[i] , systemPath, overridePath) );
					}

					// The same item instance is added to all three combo boxes.
					TextureListItem item = new TextureListItem( img, colIDs[i], new TwoDAReference( "7_grassmask", "resid#", true, i ) );
					waterNormalMap_cb2.Items.Add( item );
					comboBox1.Items.Add( item );
					comboBox2.Items.Add( item );
				}
			}
			// The three combo boxes are filled together, so checking the first one's count covers
			// the other two.
			if( waterNormalMap_cb2.Items.Count > 0 )
			{
				waterNormalMap_cb2.SelectedItem = waterNormalMap_cb2.Items[0];
				comboBox1.SelectedItem = comboBox1.Items[0];
				comboBox2.SelectedItem = comboBox2.Items[0];
			}
		}

		// ----------------------------------------------------------
		// Save/Load the environment settings between tab flips
		// ----------------------------------------------------------
		public void saveTerrainSettings()
		{
			// Each mode keeps its own slider snapshot (m_cTerrainSettings, m_cTextureSettings,
			// m_cGrassSettings, m_cWaterSettings). Only the terrain snapshot also stores Value2.
			m_cTerrainSettings.Inner = TerrainInnerBrushRadiusSlider.Value;
			m_cTerrainSettings.Outer = TerrainOuterBrushRadiusSlider.Value;
			m_cTerrainSettings.Value = TerrainValueSlider.Value;
			m_cTerrainSettings.Value2 = TerrainValue2Slider.Value;
		}

		public void saveTextureSettings()
		{
			m_cTextureSettings.Inner = TerrainInnerBrushRadiusSlider.Value;
			m_cTextureSettings.Outer = TerrainOuterBrushRadiusSlider.Value;
			m_cTextureSettings.Value = TerrainValueSlider.Value;
		}

		public void saveGrassSettings()
		{
			m_cGrassSettings.Inner = TerrainInnerBrushRadiusSlider.Value;
			m_cGrassSettings.Outer = TerrainOuterBrushRadiusSlider.Value;
			m_cGrassSettings.Value = TerrainValueSlider.Value;
		}

		public void saveWaterSettings()
		{
			m_cWaterSettings.Inner = TerrainInnerBrushRadiusSlider.Value;
			m_cWaterSettings.Outer = TerrainOuterBrushRadiusSlider.Value;
			m_cWaterSettings.Value = TerrainValueSlider.Value;
		}

		/// <summary>
		/// Restores the terrain snapshot and rebuilds the value text. With the FlattenTerrain brush
		/// the text is TerrainValue unscaled and both value boxes are refreshed; otherwise it is
		/// the stored value divided by 100 plus the culture's percent sign, so a stored 50 shows as
		/// 0.5 followed by that sign.
		/// </summary>
		public void loadTerrainSettings()
		{
			TerrainInnerBrushRadiusSlider.Value = m_cTerrainSettings.Inner;
			TerrainOuterBrushRadiusSlider.Value = m_cTerrainSettings.Outer;
			TerrainValueSlider.Value = m_cTerrainSettings.Value;
			TerrainValue2Slider.Value = m_cTerrainSettings.Value2;
			if( TerrainBrushType == BrushType.FlattenTerrain )
			{
				TerrainValueTextbox.Text = TerrainValue.ToString();
				OnValueTextboxLostFocus( );
				OnValueTextboxLostFocus( TerrainValue2Slider, TerrainValue2Textbox, TerrainValue2 );
			}
			else
			{
				TerrainValueTextbox.Text = ( (float)m_cTerrainSettings.Value / 100 ).ToString() + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				OnValueTextboxLostFocus( TerrainValueSlider, TerrainValueTextbox, TerrainValue );
			}
			updateNetDisplayTerrainBrush( );
		}

		public void loadTextureSettings()
		{
			TerrainInnerBrushRadiusSlider.Value = m_cTextureSettings.Inner;
			TerrainOuterBrushRadiusSlider.Value = m_cTextureSettings.Outer;
			TerrainValueSlider.Value = m_cTextureSettings.Value;
			// m_cTextureSettings.Value2 is read here, but saveTextureSettings never writes it.
			TerrainValue2Slider.Value = m_cTextureSettings.Value2;
			// Both texts are written before the brush test. In the non-flatten branch the first
			// one is then replaced with a version ending in the percent sign.
			TerrainValueTextbox.Text = ( (float)m_cTextureSettings.Value / 100 ).ToString();
			TerrainValue2Textbox.Text = ( (float)m_cTextureSettings.Value2 / 100 ).ToString();
			if( TerrainBrushType == BrushType.FlattenTerrain )
			{
				OnValueTextboxLostFocus( );
			}
			else
			{
				TerrainValueTextbox.Text = ( (float)m_cTextureSettings.Value / 100 ).ToString() + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				OnValueTextboxLostFocus( TerrainValueSlider, TerrainValueTextbox, TerrainValue );
			}
			updateNetDisplayTerrainBrush( );
		}

		public void loadGrassSettings()
		{
			TerrainInnerBrushRadiusSlider.Value = m_cGrassSettings.Inner;
			TerrainOuterBrushRadiusSlider.Value = m_cGrassSettings.Outer;
			TerrainValueSlider.Value = m_cGrassSettings.Value;
			// In the non-flatten branch this text is overwritten below with the percent sign
			// appended.
			TerrainValueTextbox.Text = ( (float)m_cGrassSettings.Value / 100 ).ToString();
			if( TerrainBrushType == BrushType.FlattenTerrain )
			{
				OnValueTextboxLostFocus( );
			}
			else
			{
				TerrainValueTextbox.Text = ( (float)m_cGrassSettings.Value / 100 ).ToString() + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				OnValueTextboxLostFocus( TerrainValueSlider, TerrainValueTextbox, TerrainValue );
			}
			updateNetDisplayTerrainBrush( );
		}

		public void loadWaterSettings()
		{
			TerrainInnerBrushRadiusSlider.Value = m_cWaterSettings.Inner;
			TerrainOuterBrushRadiusSlider.Value = m_cWaterSettings.Outer;
			TerrainValueSlider.Value = m_cWaterSettings.Value;
			// Water takes its text from the TerrainValue property rather than from the stored
			// slider value, and the non-flatten branch appends the percent sign to that text.
			TerrainValueTextbox.Text = TerrainValue.ToString();
			if( TerrainBrushType == BrushType.FlattenTerrain )
			{
				OnValueTextboxLostFocus( );
			}
			else
			{
				TerrainValueTextbox.Text = TerrainValueTextbox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				OnValueTextboxLostFocus( TerrainValueSlider, TerrainValueTextbox, TerrainValue );
			}
			updateNetDisplayTerrainBrush( );
		}
		
		/// <summary>
		/// Calls TerrainFlatten on the active scene and then records the scene state as an undo
		/// action. With no area viewer open, nothing happens.
		/// </summary>
		private void btnTextureCorrection_Click( object sender, EventArgs e )
		{
			NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if( activeViewer == null ) { return; }//if something has gone wrong, just exit
			NWN2NetDisplayManager.Instance.TerrainFlatten(activeViewer.AreaNetDisplayWindow.Scene);

			NWN2Toolset.Actions.NWN2TerrainAction action = new NWN2Toolset.Actions.NWN2TerrainAction( activeViewer.AreaNetDisplayWindow.Scene );
			action.RecordModifiedState( );
			OEIShared.Actions.ActionManager.Manager.AddAction( action );
		}
    }
}
