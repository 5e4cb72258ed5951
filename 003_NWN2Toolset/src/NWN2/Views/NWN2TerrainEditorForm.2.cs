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
		private void FloraGrassListSelect( object sender, EventArgs e )
		{
			// adu is true while one of the *RadioButtonsOff helpers is unchecking buttons. Those
			// unchecks raise CheckedChanged again, and this guard keeps the nested handlers from
			// clearing the other groups a second time.
			if( !adu )
			{
				TerrainRadioButtonsOff( );
				TerrainRaiseLowerButtonRadioButtonsOff( );
			}
			// PreserveSettings runs before the brush type changes and RestoreSettings runs after
			// it, so each one sees the brush type on its own side of the switch.
			PreserveSettings( );

			afu.Checked = true;

			// The brush type is only set when it differs from the current one.
			if( NWN2ToolsetMainForm.App.TerrainEditor.GetBrushType() != BrushType.FloraGrass )
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.FloraGrass );
			}

			// Cleared only after the checks above are set, so any handler these changes trigger
			// still sees the guard set.
			adu = false;

			RestoreSettings();
			this.ChangeToTerrainBrushMouseMode();
		}
		private void RadioButtonsOff()
		{
			adu = true;
			afk.Checked = false;
			afl.Checked = false;
		}
		private void TextureButton_CheckedChanged( object sender, EventArgs e )
		{
			if( !adu )
			{
				TerrainRaiseLowerButtonRadioButtonsOff( );
				RadioButtonsOff( );
			}

			PreserveSettings();

			aet.Checked = true;
			if( NWN2ToolsetMainForm.App.TerrainEditor.GetBrushType() != BrushType.StandardTerrain )
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.StandardTerrain );
			}

			adu = false;
			RestoreSettings();
			this.ChangeToTerrainBrushMouseMode();
		}
		private void TerrainRadioButtonsOff()
		{
			adu = true;
			aeo.Checked = false;
			aep.Checked = false;
			aeq.Checked = false;
			aer.Checked = false;
			aff.Checked = false;
			afg.Checked = false;
		}

		private void btnTextureBrush_Click( object sender, EventArgs e )
		{
			InitTextureBrushSelection();
		}

		private void listBoxTextures_SelectedIndexChanged( object sender, EventArgs e )
		{
			aef = ( aex.SelectedItem as TextureListItem ).GetImageName ();
			afh.BackgroundImage = GetImageByImageName( aef );
			NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer( ) as NWN2AreaViewer;
			if( activeViewer != null )
			{
				// A texture is written only when a tile has been picked by HandleSelectTerrain
				// (adv and adw not -1) and a slot button is checked. Otherwise only the brush
				// preview is refreshed.
				if( adv != -1 && adw != -1 && TextureMode != -1 )
				{
					//we are setting a texture
					aee[TextureMode] = ( aex.SelectedItem as TextureListItem ).GetImageName();
					aef = ( aex.SelectedItem as TextureListItem ).GetImageName();
					NWN2NetDisplayManager.Instance.TerrainBrush(activeViewer.AreaNetDisplayWindow.Scene,
						NWN2AreaViewer.MouseMode == MouseMode.PaintTerrain ? 1 : 0,1,
						Vector3.Empty,NWN2ToolsetMainForm.App.TerrainEditor.InnerRadius, 
						NWN2ToolsetMainForm.App.TerrainEditor.OuterRadius,
						NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue,
						NWN2ToolsetMainForm.App.TerrainEditor.TerrainValue2,
						this.TerrainBrushColor, this.CursorColor,
						this.TerrainBrushTexture, this.TerrainMode);
					// The tile is sent all six slot names at once, so the array must be complete
					// before this call.
					NWN2NetDisplayManager.Instance.TerrainTexture(activeViewer.AreaNetDisplayWindow.Scene,adv,adw,aee[0],aee[1],aee[2],aee[3],aee[4],aee[5]);
					aeo.BackgroundImage = GetImageByImageName( aee[0] );
					aep.BackgroundImage = GetImageByImageName( aee[1] );
					aeq.BackgroundImage = GetImageByImageName( aee[2] );
					aer.BackgroundImage = GetImageByImageName( aee[3] );
					aff.BackgroundImage = GetImageByImageName( aee[4] );
					afg.BackgroundImage = GetImageByImageName( aee[5] );

					// The undo record is taken after TerrainTexture, so it captures the state with
					// the new texture applied.
					NWN2Toolset.Actions.NWN2TerrainAction action = new NWN2Toolset.Actions.NWN2TerrainAction( activeViewer.AreaNetDisplayWindow.Scene );
					action.RecordModifiedState(  );
				   	OEIShared.Actions.ActionManager.Manager.AddAction( action );
				}
				else
				{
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
		/// Matches on the list item's display string (ToString), not on GetImageName. Nothing
		/// changes when no item matches or the texture is null.
		/// </summary>
		private void InitTextureBrushSelection()
		{
			string texture = TerrainBrushTexture;
			if( texture != null )
			{
				foreach( TextureListItem textureItem in aex.Items )
				{
					string theImage = textureItem.ToString();
					if( theImage == texture )
					{
						aex.SelectedItem = textureItem;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Linear search by image name. Returns null when no list item has that name.
		/// </summary>
		private Bitmap GetImageByImageName( string nImageName )
		{
			foreach( TextureListItem textureItem in aex.Items )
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
		/// Returns the display string of the item with that image name, or null when there is none.
		/// </summary>
		private string GetAliasByImageName( string nImageName )
		{
			foreach( TextureListItem textureItem in aex.Items )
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
		/// Valid for slots 0 to 5 as filled by HandleSelectTerrain. The index is not checked here.
		/// </summary>
		public string GetTexture( int iIndex )
		{
			return aee[iIndex];
		}

		private void radioButtons_CheckedChanged( object sender, EventArgs e )
		{
			if( !adu )
			{
				TerrainRadioButtonsOff( );
				RadioButtonsOff( );
			}
			PreserveSettings();
			if( ( sender as RadioButton ).Checked )
			{
				aes.Checked = true;
			}
			adu = false;
			RestoreSettings();
			this.ChangeToTerrainBrushMouseMode();
			// The buttons that TerrainMode maps to FloraRotatable and FloraScalable also make the
			// surface mesh visible.
			if( sender == afb || sender == afa )
			{
				NWN2ToolsetMainForm.App.SurfaceMeshVisible = true;
			}
		}

		private void terrainRaiseLower_CheckChanged( object sender, EventArgs e )
		{
			if( !adu )
			{
				TerrainRadioButtonsOff( );
				RadioButtonsOff( );
			}
			
			PreserveSettings();
			if( ( sender as RadioButton ).Checked )
			{
				aes.Checked = true;
			}

			// Only the button that TerrainMode maps to Flatten selects the flatten brush. Every
			// other sculpt button reverts to the standard brush.
			if( aeu.Checked )
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.FlattenTerrain );
				RestoreSettings();
				agb.Text = TerrainValue.ToString();
				SetTerrainBrushMaximums();
				UpdateBrushInfo( );
			}
			else//otherwise set it back to the standard terrain brush
			{
				NWN2ToolsetMainForm.App.TerrainEditor.SetBrushType( BrushType.StandardTerrain );
				RestoreSettings();
				// Slider units are hundredths, for example 2550 shows as 25.5. This path adds no
				// percent sign.
				agb.Text = ( (float)agc.Value / 100 ).ToString();
				UpdateBracketLabel( agc, agb, TerrainValue );
				UpdateBrushInfo( );
			}
			
			this.ChangeToTerrainBrushMouseMode();
			// Here the guard is cleared only after the mouse mode change, later than in the other
			// handlers.
			adu = false;
		}

		private void TerrainRaiseLowerButtonRadioButtonsOff()
		{
			adu = true;
			aek.Checked = false;
			ael.Checked = false;
			aem.Checked = false;
			aen.Checked = false;
			aeu.Checked = false;
			afa.Checked = false;
			afb.Checked = false;
			afc.Checked = false;
        }
		private void myRadioButtonControl_DrawItem( object sender, DrawItemEventArgs e )
		{
			e.DrawBackground();
			TextureListItem item = aex.Items[e.Index] as TextureListItem;
			if( item.Image != null )
			{
				// The thumbnail is 64x64, inset 2 px. The text starts at 68 = 2 + 64 + 2 and sits
				// 16 px above the item's bottom edge.
				e.Graphics.DrawImage( item.Image, new Rectangle( e.Bounds.Left + 2, e.Bounds.Top + 2, 64, 64 ) );
			}
			e.Graphics.DrawString( item.ToString(), Font, SystemBrushes.WindowText, new Rectangle( e.Bounds.Left + 68, e.Bounds.Bottom - 16, e.Bounds.Width - 68, e.Bounds.Height ), StringFormat.GenericDefault );
			e.DrawFocusRectangle();
		}

		private void CursorColorSelector_Click( object sender, EventArgs e )
		{				   
			Sano.PersonalProjects.ColorPicker.Controls.ColorEditForm colorDialog = new Sano.PersonalProjects.ColorPicker.Controls.ColorEditForm();
			colorDialog.colorPanel.SelectedColor = afd.BackColor;
			
			Color oldColor;
			oldColor = afd.BackColor;
			
			// The mouse mode is refreshed only on OK, so the brush is redrawn with the new colour.
			// Cancel puts the previous colour back.
			if( colorDialog.ShowDialog(NWN2ToolsetMainForm.App) == DialogResult.OK )
			{
				afd.BackColor = colorDialog.colorPanel.SelectedColor;	
				this.ChangeToTerrainBrushMouseMode();
			}
			else
			{
				afd.BackColor = oldColor;
			}
		}

		/// <summary>
		/// Packed ARGB, for example opaque red gives 0xFFFF0000, which reads as -65536 as an int.
		/// </summary>
		[Browsable(false)]
		public int TerrainBrushColor
		{
			get
			{
				return afd.BackColor.ToArgb();
			}
		}

		[Browsable(false)]
		public string TerrainBrushTexture
		{
			get
			{
				return aef;
			}
		}

		/// <summary>
		/// Priority is sculpt, then texture, then grass. Any other tool, water included, gets
		/// WhiteSmoke.
		/// </summary>
		[Browsable(false)]
		public int CursorColor
		{
			get
			{
				if ( aes.Checked )
				{
					Color col = aes.BackColor;
					return col.ToArgb();
				}
				if( aet.Checked )
				{
					Color col = aet.BackColor;
					return col.ToArgb();
				}
				if( afu.Checked)
				{
					Color col = afu.BackColor;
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
		/// Sculpt buttons are only read when aes is checked. Grass and water sub-buttons are only
		/// read when their group button is checked. Any state that matches nothing, such as water
		/// with neither sub-button checked, falls back to Raise.
		/// </summary>
		[Browsable(false)]
		public TerrainModificationType TerrainMode
		{
			get
			{
				if( aes.Checked )
				{
					if( aek.Checked )
					{
						return TerrainModificationType.Raise;
					}
					else if( ael.Checked )
					{
						return TerrainModificationType.Lower;
					}
					else if( aem.Checked )
					{
						return TerrainModificationType.Smooth;
					}
					else if( aen.Checked )
					{
						return TerrainModificationType.Noise;
					}
					else if( aeu.Checked )
					{
						return TerrainModificationType.Flatten;
					}
					else if( afa.Checked )
					{
						return TerrainModificationType.FloraRotatable;
					}
					else if( afb.Checked )
					{
						return TerrainModificationType.FloraScalable;
					}
					else if( afc.Checked )
					{
						return TerrainModificationType.FloraDelete;
					}
				}
				else 
				{
					if( aet.Checked )
					{
						return TerrainModificationType.Texture;
					}
					if( afu.Checked )
					{
						if ( afk.Checked )
						{
							return TerrainModificationType.GrassOff;
						}
						else if ( afl.Checked )
						{
							return TerrainModificationType.GrassOn;
						}
					}
					else if( aha.Checked )
					{
						if( agy.Checked )
						{
							return TerrainModificationType.WaterLevel;
						}
						else if( agz.Checked )
						{
							return TerrainModificationType.WaterRemove;
						}
					}
				}
				return TerrainModificationType.Raise;//default return value
			}
		}		

		/// <summary>
		/// Index into aee of the checked slot button, 0 to 5. The first checked button wins, and -1
		/// means no slot is chosen.
		/// </summary>
		[Browsable(false)]
		public int TextureMode
		{
			get
			{
				if( aeo.Checked ) return 0;
				if( aep.Checked ) return 1;
				if( aeq.Checked ) return 2;
				if( aer.Checked ) return 3;
				if( aff.Checked ) return 4;
				if( afg.Checked ) return 5;
				return -1;
			}
		}

		/// <summary>
		/// Message layout: int32 scene ID, int32 x index, int32 z index, then six BinaryReader
		/// length-prefixed strings, one per texture slot. A message for any other scene throws.
		/// </summary>
		public void HandleSelectTerrain( byte[] cMessage, ref bool bCancel ) 
		{
			// An earlier handler has already cancelled this message, so it is ignored.
			if( bCancel )
				return;

			NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if( activeViewer == null ) 
				return;

			BinaryReader reader = new BinaryReader( new MemoryStream( cMessage ) );
			
			int n = reader.ReadInt32();

			if( n != activeViewer.AreaNetDisplayWindow.Scene.ID )
			{
				throw new Exception( "Received an invalid target for this message" );
			}

			adv = reader.ReadInt32();//read x grid index
			adw = reader.ReadInt32();//read z grid index

			aee[0] = reader.ReadString();//read texture1 id#
			aee[1] = reader.ReadString();//read texture2 id#
			aee[2] = reader.ReadString();//read texture3 id#
			aee[3] = reader.ReadString();//read texture4 id#
			aee[4] = reader.ReadString();//read texture5 id#
			aee[5] = reader.ReadString();//read texture6 id#

			// A name with no loaded thumbnail gives null, which clears the button image. The image
			// is only reassigned when it differs from the current one.
			Image image = GetImageByImageName( aee[0] );
			if( aeo.BackgroundImage != image ){ aeo.BackgroundImage = image; }

			image = GetImageByImageName( aee[1] );
			if( aep.BackgroundImage != image ){ aep.BackgroundImage = image; }

			image = GetImageByImageName( aee[2] );
			if( aeq.BackgroundImage != image ) { aeq.BackgroundImage = image; }
			
			image = GetImageByImageName( aee[3] );
			if( aer.BackgroundImage != image ) { aer.BackgroundImage = image; }

			image = GetImageByImageName( aee[4] );
			if( aff.BackgroundImage != image ) { aff.BackgroundImage = image; }

			image = GetImageByImageName( aee[5] );
			if( afg.BackgroundImage != image ) { afg.BackgroundImage = image; }

			ajq.Text = GetAliasByImageName( aee[0] );
			ajp.Text = GetAliasByImageName( aee[1] );
			ajo.Text = GetAliasByImageName( aee[2] );
			ajt.Text = GetAliasByImageName( aee[3] );
			ajs.Text = GetAliasByImageName( aee[4] );
			ajr.Text = GetAliasByImageName( aee[5] );

			//enable or disable the radio buttons as necessary; the first texture is never disabled
			bool[] bTextureEnabled = {true,true,true,true,true,true};
			RadioButton[] textureRadios = {aeo, aep, aeq, aer, aff, afg };
			// Slots 1 to 5 with an empty name are unchecked and disabled. Slot 0 always stays
			// enabled.
			for( int i = 0; i < 6; i++ )
			{
				if( aee[i] == string.Empty && i>0 )
				{
					textureRadios[i].Checked = false;
					bTextureEnabled[i] = false;
				}
			}
			for( int i = 0; i < 6; i++ )
			{
				textureRadios[i].Enabled = bTextureEnabled[i];
			}

			//update the tile index so that they can be seen from the UI if a problem arises
			aew.Text = string.Format( "(x{0},z{1})", adv, adw );
			afg.Parent.ResumeLayout();
			InitTextureBrushSelection();
			this.ChangeToTerrainBrushMouseMode();
		}

		public void Initialize()
		{
			TwoDAFile foo = TwoDAManager.Instance.Get( "terraintexture" );
			TwoDAColumn colIDs = foo.Columns[ "texturename" ];
			string user = System.IO.Path.Combine
				( System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal ), @"Neverwinter Nights 2\nwtoolset\patch\resolved\" );
			aex.Items.Clear();
			agt.Items.Clear();
			ain.Items.Clear();
			aiw.Items.Clear();
			ajn.Items.Clear();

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


					string pathChoice = patchPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = heAKitPath;
					if( !File.Exists( pathChoice ) )
						pathChoice = overridePath;
					if(! File.Exists( pathChoice ) )
						pathChoice = systemPath;
					
					try
					{
						// The bitmap is cloned and the file-backed one disposed, because GDI+
						// keeps the source file locked while that bitmap lives.
						using(Bitmap bmp = new Bitmap( pathChoice ))
							img = bmp.Clone() as Bitmap;
					}
					catch(Exception)
					{
						MessageBox.Show( string.Format( OEILocalization.RMManager.GetString( this.GetType(), "cfunableToFindTerrainTexture" ), colIDs[i] , systemPath, overridePath) );
						// When a texture fails to load, the user is shown a message and the row
						// gets no list entry.
						continue;
					}

					TextureListItem item = new TextureListItem( img, colIDs.LiteralValue( i ), new TwoDAReference( "terraintexture", "resid#", true, i ) );
					aex.Items.Add( item );

				}
			}
			// Selecting the first texture gives aef a starting value on the next line.
			if( aex.Items.Count > 0 )
				aex.SelectedItem = aex.Items[0];

			aef = aex.SelectedItem.ToString();
			foo = TwoDAManager.Instance.Get( "floratexture" );//load flora texture brushes
			colIDs = foo.Columns[ "iconresref" ];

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
					agt.Items.Add( item );
				}
			}
			agt.Sorted = true;
			agt.SelectedItem = null;

			foo = TwoDAManager.Instance.Get( "7_grassmask" );
			colIDs = foo.Columns[ "iconresref" ];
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
					

					// Unlike the two lists above, a missing grass mask still gets an entry, with a
					// null image. The draw handler skips null images.
					if( File.Exists( pathChoice ) )
					{
						using(Bitmap bmp = new Bitmap( pathChoice ))
							img = bmp.Clone() as Bitmap;
					}
					else
					{
						MessageBox.Show( string.Format( OEILocalization.RMManager.GetString( this.GetType(), "cfunableToFindTerrainTexture" ), colIDs[i] , systemPath, overridePath) );
					}

					TextureListItem item = new TextureListItem( img, colIDs[i], new TwoDAReference( "7_grassmask", "resid#", true, i ) );
					// The same item instance is shared by all three grass lists.
					ain.Items.Add( item );
					aiw.Items.Add( item );
					ajn.Items.Add( item );
				}
			}
			if( ain.Items.Count > 0 )
			{
				ain.SelectedItem = ain.Items[0];
				aiw.SelectedItem = aiw.Items[0];
				ajn.SelectedItem = ajn.Items[0];
			}
		}

		// ----------------------------------------------------------
		// Save/Load the environment settings between tab flips
		// ----------------------------------------------------------
		public void saveTerrainSettings()
		{
			// Only the terrain set stores Value2. The texture, grass and water sets keep Inner,
			// Outer and Value only.
			ady.Inner = agi.Value;
			ady.Outer = agh.Value;
			ady.Value = agc.Value;
			ady.Value2 = ajw.Value;
		}

		public void saveTextureSettings()
		{
			adz.Inner = agi.Value;
			adz.Outer = agh.Value;
			adz.Value = agc.Value;
		}

		public void saveGrassSettings()
		{
			aea.Inner = agi.Value;
			aea.Outer = agh.Value;
			aea.Value = agc.Value;
		}

		public void saveWaterSettings()
		{
			aeb.Inner = agi.Value;
			aeb.Outer = agh.Value;
			aeb.Value = agc.Value;
		}

		public void loadTerrainSettings()
		{
			agi.Value = ady.Inner;
			agh.Value = ady.Outer;
			agc.Value = ady.Value;
			ajw.Value = ady.Value2;
			if( adt == BrushType.FlattenTerrain )
			{
				agb.Text = TerrainValue.ToString();
				SetTerrainBrushMaximums( );
				UpdateBracketLabel( ajw, ajv, TerrainValue2 );
			}
			else
			{
				// Same hundredths scale with the culture's percent symbol appended, for example
				// 1000 shows as 10 followed by that symbol.
				agb.Text = ( (float)ady.Value / 100 ).ToString() + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				UpdateBracketLabel( agc, agb, TerrainValue );
			}
			UpdateBrushInfo( );
		}

		public void loadTextureSettings()
		{
			agi.Value = adz.Inner;
			agh.Value = adz.Outer;
			agc.Value = adz.Value;
			// adz.Value2 is read here, but saveTextureSettings never writes it.
			ajw.Value = adz.Value2;
			// For non-flatten brushes, this text is replaced below by the same value with a
			// percent symbol.
			agb.Text = ( (float)adz.Value / 100 ).ToString();
			ajv.Text = ( (float)adz.Value2 / 100 ).ToString();
			if( adt == BrushType.FlattenTerrain )
			{
				SetTerrainBrushMaximums( );
			}
			else
			{
				agb.Text = ( (float)adz.Value / 100 ).ToString() + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				UpdateBracketLabel( agc, agb, TerrainValue );
			}
			UpdateBrushInfo( );
		}

		public void loadGrassSettings()
		{
			agi.Value = aea.Inner;
			agh.Value = aea.Outer;
			agc.Value = aea.Value;
			agb.Text = ( (float)aea.Value / 100 ).ToString();
			if( adt == BrushType.FlattenTerrain )
			{
				SetTerrainBrushMaximums( );
			}
			else
			{
				agb.Text = ( (float)aea.Value / 100 ).ToString() + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				UpdateBracketLabel( agc, agb, TerrainValue );
			}
			UpdateBrushInfo( );
		}

		public void loadWaterSettings()
		{
			agi.Value = aeb.Inner;
			agh.Value = aeb.Outer;
			agc.Value = aeb.Value;
			// In the non-flatten branch, the percent symbol is appended to this TerrainValue text
			// rather than to a slider-derived value.
			agb.Text = TerrainValue.ToString();
			if( adt == BrushType.FlattenTerrain )
			{
				SetTerrainBrushMaximums( );
			}
			else
			{
				agb.Text = agb.Text + System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
				UpdateBracketLabel( agc, agb, TerrainValue );
			}
			UpdateBrushInfo( );
		}
		
		private void btnTextureCorrection_Click( object sender, EventArgs e )
		{
			NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if( activeViewer == null ) { return; }//if something has gone wrong, just exit
			// The undo record is made after the flatten call, so it holds the flattened state.
			NWN2NetDisplayManager.Instance.TerrainFlatten(activeViewer.AreaNetDisplayWindow.Scene);

			NWN2Toolset.Actions.NWN2TerrainAction action = new NWN2Toolset.Actions.NWN2TerrainAction( activeViewer.AreaNetDisplayWindow.Scene );
			action.RecordModifiedState( );
			OEIShared.Actions.ActionManager.Manager.AddAction( action );
		}
    }
}
