/*
 * Packs the open module into a playable .mod archive and converts terrain areas into interior tile
 * areas, as members of the main toolset form. Export first writes a client info file holding only
 * the module ID into the repository folder. It then bakes each area in turn and collects the baked
 * areas, the client-required repository files and that info file into one archive under the user's
 * documents folder. Interior conversion opens a viewer if the area has none, rescales situated
 * instances onto the tile grid, saves, and closes only a viewer it opened itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics.CodeAnalysis;

using OEIShared.Utils;
using OEIShared.UI;
using OEIShared.IO;
using OEIShared.IO.ERF;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.NetDisplay;

using OEILocalization;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.Plugins;

using NWN2Toolset.NWN2.Data.ConversationData;

using Microsoft.DirectX;

namespace NWN2Toolset
{
	/// <summary>
	/// Passes registration requests to whatever delegates are installed in AddEventHandler and
	/// RemoveEventHandler, with the handler itself as the sender argument; when no delegate is
	/// installed, a call does nothing.
	/// </summary>
	public class NWN2ExceptionHandlerContainer
	{
		public static EventHandler AddEventHandler;
		public static EventHandler RemoveEventHandler;

		public static void AddExceptionHandler( CancelEventHandler cHandler )
		{
			if ( AddEventHandler != null )
			{
				AddEventHandler( cHandler, EventArgs.Empty );
			}
		}

		public static void RemoveExceptionHandler( CancelEventHandler cHandler )
		{
			if ( RemoveEventHandler != null )
			{
				RemoveEventHandler( cHandler, EventArgs.Empty );
			}
		}
	}

	public partial class NWN2ToolsetMainForm : System.Windows.Forms.Form
	{
		public static ModuleChangedEventHandler ModuleChanged = null;
		private static NWN2ToolsetMainForm s_cApp = null;
		private static System.Windows.Forms.Timer cAutoSaveTimer = new System.Windows.Forms.Timer();

		private static NWN2PluginHost s_cPluginManager = new NWN2PluginHost();

		private static NWN2VersionControlManager s_cVersionControlManager = new NWN2VersionControlManager();

		// The module's information file, read and written in the module's folder.
		public static readonly string ModuleInfoFilenameLeaf = "module.ifo";

		// File extensions of the module resource types, by resource type.
		public static readonly System.Collections.Generic.Dictionary<ushort, string> MODExtList = new System.Collections.Generic.Dictionary<ushort, string>
		{
			{ BWResourceTypes.GetResourceType( "are" ), "are" },
			{ BWResourceTypes.GetResourceType( "dlg" ), "dlg" },
			{ BWResourceTypes.GetResourceType( "nss" ), "nss" }
		};

		/// <summary>
		/// Looks up a localized string by key, scoped to this form's type; the calls below pass the
		/// English text itself as the key.
		/// </summary>
		public static string LoadMessage( string sKey )
		{
			return RMManager.GetString( typeof( NWN2ToolsetMainForm ), sKey );
		}

		private delegate void ChangeNameDelegate ( string sTitle );

		private delegate void AutosaveDelegate();

		private delegate void RunVerificationDelegate ( NWN2ModuleVerificationType cType );

		/// <summary>
		/// For a module named Keep the archive goes to Documents\Neverwinter Nights
		/// 2\temp\Keep.mod. Any exception is shown to the user with its message and logged, and is
		/// not rethrown.
		/// </summary>
		private void OnPrepareExport( object cSender, EventArgs cArgs )
		{
			try
			{
				string sModuleDirectoryBase = System.IO.Path.Combine( 
					Environment.GetFolderPath( System.Environment.SpecialFolder.Personal ),
					@"Neverwinter Nights 2\temp" );

				string sModuleDirectory = System.IO.Path.Combine( sModuleDirectoryBase, Module.Name + @".mod" );

				if ( !Directory.Exists( sModuleDirectoryBase ) )
				{
					Directory.CreateDirectory( sModuleDirectoryBase );
				}

				// Must run before packing, because the info file it writes is added to the archive
				// at the end.
				WriteClientModuleFile();

				using ( ERFFile cModuleFile = new ERFFile() )
				{
					foreach ( NWN2GameArea cArea in Module.Areas.Values )
					{
						// A null name ends the export at once: the using block disposes the
						// archive, and no file is saved and no message is shown.
						string sFileName = ForceRequiredBake( cArea );
						if ( sFileName == null )
						{
							return;
						}

						ERFResource cAreaResource = new ERFResource();
						cAreaResource.DiskFilename = sFileName;
						cModuleFile.Resources.Add( cAreaResource );
					}

					// Add all repository files the client requires
					DirectoryInfo cRepoDirectoryInfo = new DirectoryInfo( Module.Repository.DirectoryName );
					FileInfo [] cRepoFileInfos = cRepoDirectoryInfo.GetFiles();

					foreach ( FileInfo cFileInfo in cRepoFileInfos )
					{
						// Only files that IsClientRequiredResource accepts are packed; the other
						// repository files stay out of the archive.
						if ( CommonUtils.IsClientRequiredResource( cFileInfo.Name, true ) )
						{
							ERFResource cRepoResource = new ERFResource();
							cRepoResource.DiskFilename = cFileInfo.FullName;
							cModuleFile.Resources.Add( cRepoResource );
						}
					}

					// Add the Module IFO file.
					ERFResource cIFO = new ERFResource();
					// This is the file WriteClientModuleFile just wrote, holding only the module
					// ID.
					cIFO.DiskFilename = Path.Combine( Module.Repository.DirectoryName, @"module.ifo" );
					cModuleFile.Resources.Add( cIFO );

					// The header type field is four characters, so MOD is padded with a space.
					cModuleFile.FileHeader.FileType = "MOD ";

					cModuleFile.Save( sModuleDirectory );

					string sText = RMManager.GetString(
						this.GetType(),
						@"The module ""{0}"" has been saved to ""{1}"".  Please copy the file to your NWN2 installation -> modules directory or use the Local Vault tab in the New Game screen." );

					// {0} becomes the archive's file name and {1} the temp folder, not the full
					// archive path.
					sText = string.Format( sText, Module.Name + @".mod", sModuleDirectoryBase );

					MessageBox.Show(
						sText,
						RMManager.GetString( GetType(), @"Module Saved" ),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information );
				}

			}
			catch ( Exception cExp )
			{
				MessageBox.Show(
					RMManager.GetString( this.GetType(),
						@"An unexpected error occurred while exporting the module for play.  Please check the log file for details." ) +
						"\r\n" + cExp.Message,
					RMManager.GetString( GetType(), @"Error Exporting Module" ),
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop );

				OEIExceptionLogger.LogException ( cExp );
			}
		}

		/////////////////////////////
		// Terrain Conversion Stuff

		public void ConvertNWN1AreaToInterior( NWN2GameArea cArea )
		{
			ConvertAreaToInterior( cArea, false );
		}

		/// <summary>
		/// Demand here is paired with the Release in the finally block, so the area is released
		/// even if conversion throws or returns early.
		/// </summary>
		public void ConvertAreaToInterior( NWN2GameArea cArea, bool bAdjustForBorderTiles )
		{
			try
			{
				cArea.Demand();

				NWN2AreaViewer cViewer = GetViewerForResource( cArea ) as NWN2AreaViewer;
				bool bOpenedViewer = false;

				if ( null == cViewer )
				{
					ShowResource( cArea );
					cViewer = GetViewerForResource( cArea ) as NWN2AreaViewer;
					bOpenedViewer = true;
				}

				// If ShowResource still produced no area viewer, nothing is converted or saved.
				if ( null == cViewer )
				{
					return;
				}

				// An area without terrain skips conversion but is still saved below.
				if ( cViewer.Area.HasTerrain )
				{
					(NetDisplayManager.Instance as NWN2NetDisplayManager).TerrainConvert( cViewer.AreaNetDisplayWindow.Scene, true, cViewer.Area.Size.Width, cViewer.Area.Size.Height, "interiors_invis" );

					TwoDAFile	cTiles = TwoDAManager.Instance.Get( "tile" );
					TwoDAColumn	cAreaTileColumn = cTiles.Columns[ "AreaRoomName" ];
					TwoDAReference cCaveFloorReference = null;

					// Finds the first tile table row whose AreaRoomName is interiors_invis, the
					// same name passed to TerrainConvert, and uses that row to fill the whole tile
					// grid.
					for ( int i = 0; i < cTiles.RowCount; ++i )
					{
						string sValue = cAreaTileColumn[i].ToString();
						if ( "interiors_invis" == sValue )
						{
							cCaveFloorReference = new TwoDAReference( "tile", "Interior_Tile", true );
							cCaveFloorReference.Row = i;
							break;
						}
					}

					cViewer.Area.HasTerrain = false;
					cViewer.Area.Tiles.FillWithTile( cCaveFloorReference, cViewer.Area.Size.Width, cViewer.Area.Size.Height );
					// The scale is size times 9 over size times 10, with 80 more in the divisor
					// when adjusting for border tiles. For width 8 with the adjustment: 72 / 160 =
					// 0.45; without it: 72 / 80 = 0.9.
					float fAreaTileIndexScale = cViewer.Area.Size.Width * 9.0f / ( ( bAdjustForBorderTiles ? 10.0f * 8 : 0 ) + ( cViewer.Area.Size.Width * 10.0f ) );
					float fAreaColIndexScale = cViewer.Area.Size.Height * 9.0f / ( ( bAdjustForBorderTiles ? 10.0f * 8 : 0 ) + ( cViewer.Area.Size.Height * 10.0f ) );

					foreach ( NWN2InstanceCollection cCollection in cViewer.Area.AllInstances )
					{
						foreach ( INWN2Instance cInstance in cCollection )
						{
							if ( !( cInstance is INWN2SituatedInstance ) )
							{
								break;
							}

							INWN2SituatedInstance cSituatedInstance = cInstance as INWN2SituatedInstance;

							Vector3 vPos = new Vector3();
							// When adjusting, 40 (half the 80 added to the divisor) is subtracted
							// after scaling. At width 8, X = 100 becomes 100 * 0.45 - 40 = 5 with
							// the adjustment, or 100 * 0.9 = 90 without it; Z is kept.
							vPos.X = ( cSituatedInstance.Position.X * fAreaTileIndexScale ) - ( bAdjustForBorderTiles ? 10.0f * 4 : 0 ) ;
							vPos.Y = ( cSituatedInstance.Position.Y * fAreaColIndexScale ) - ( bAdjustForBorderTiles ? 10.0f * 4 : 0 );
							vPos.Z = cSituatedInstance.Position.Z;
							cSituatedInstance.Position = vPos;
						}
					}

					cViewer.Area.Size = new Size( cViewer.Area.Size.Width, cViewer.Area.Size.Height );

					// The camera centre uses the same factor of 9, so width 8 gives X = 36.
					float fCenterX = cViewer.Area.Size.Width * 9.0f / 2;
					float fCenterY = cViewer.Area.Size.Height * 9.0f / 2;
					cViewer.MoveCameraTo( new Vector3(fCenterX, fCenterY, 0) );
				}

				// Runs whether or not terrain was converted, and before any viewer opened here is
				// closed.
				cViewer.SaveContents ( false, OEIMessageBoxResult.NoToAll );

				if ( bOpenedViewer )
				{
					CloseViewer( cViewer, true );
				}
			}
			finally
			{
				cArea.Release();
			}
		}

		/// <summary>
		/// Builds a minimal IFO whose top-level struct holds only Mod_ID, the module ID as a byte
		/// array. It is saved as module.ifo in the repository folder, the same path OnPrepareExport
		/// packs.
		/// </summary>
		private void WriteClientModuleFile()
		{
			// Write the ClientOnly ifo
			GFFFile cClientModuleFile = new GFFFile();
			cClientModuleFile.FileHeader.FileType = "IFO ";

			cClientModuleFile.TopLevelStruct.Fields.Add(
				GFFField.CreateGFFField( "Mod_ID", Module.ModuleInfo.ModuleID.ToByteArray() ) );

			cClientModuleFile.Save( Path.Combine( Module.Repository.DirectoryName, @"module.ifo" ) );
		}
	}
}
