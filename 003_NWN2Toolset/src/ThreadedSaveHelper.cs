/*
 * Wraps save, bake and open operations on the main form in objects that capture their arguments at
 * construction, so each parameterless Go call can run them, and report saves and loads to the
 * version control manager. Save always reports after saving, while bake reports only when it was
 * asked to save as well. Open installs a fresh module on the form, reads it from a file or folder,
 * and initializes the terrain and tile editors. On any failure it starts a new module on the
 * form's own thread instead.
 */
using System;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.IO;

namespace NWN2Toolset
{
	public class ThreadedSaveHelper
	{
		private NWN2ToolsetMainForm m_cForm;

		private string m_sName;
		private ModuleLocationType m_eType;

		public ThreadedSaveHelper( NWN2ToolsetMainForm cForm, string sName, ModuleLocationType eType )
		{
			m_cForm = cForm;
			m_sName = sName;
			m_eType = eType;
		}

		public void Go()
		{
			GC.Collect();
			m_cForm.SaveModule( m_sName, m_eType, false );
			NWN2ToolsetMainForm.VersionControlManager.OnModuleSaved();
		}
	}

	public class ThreadedBakeHelper
	{
		private NWN2ToolsetMainForm m_cForm;

		private string m_sName;
		private ModuleLocationType m_eType;
		private bool m_bSaveModule;

		public ThreadedBakeHelper( NWN2ToolsetMainForm cForm, string sName, ModuleLocationType eType, bool bSaveModule )
		{
			m_cForm = cForm;
			m_sName = sName;
			m_eType = eType;
			m_bSaveModule = bSaveModule;
		}

		public void Go()
		{
			GC.Collect();
			m_cForm.BakeModule( m_sName, m_eType, m_bSaveModule );

			if ( m_bSaveModule )
			{
				NWN2ToolsetMainForm.VersionControlManager.OnModuleSaved();
			}
		}
	}

	public class ThreadedOpenHelper
	{
		private NWN2ToolsetMainForm m_cForm;
		private string m_sName;
		private ModuleLocationType m_eType;
		private static MethodInvoker s_Invoke = null;

		public ThreadedOpenHelper( NWN2ToolsetMainForm cForm, string sName, ModuleLocationType eType )
		{
			this.m_cForm = cForm;
			this.m_sName = sName;
			this.m_eType = eType;
		}

		public void Go()
		{
			try
			{
				// Clears the active campaign before the new module is created.
				NWN2CampaignManager.Instance.ActiveCampaign = null;
				NWN2GameModule cNewModule = new NWN2GameModule( true );
				// While the module opens, each ModuleExpanded event reports OnModuleLoading to
				// version control.
				cNewModule.ModuleExpanded += new EventHandler( OnModuleExpanded );
				m_cForm.SetupHandlersForModule( cNewModule );
				// The new module is handler-wired and installed on the form before anything is
				// read into it.
				m_cForm.Module = cNewModule;

				GC.Collect();

				switch( this.m_eType )
				{
					case ModuleLocationType.Temporary:
					// Temporary and File locations both open from a file; any other location type
					// throws and ends in the catch below.
					case ModuleLocationType.File:
						cNewModule.OpenModuleFile( m_sName );
						break;
				
					case ModuleLocationType.Directory:
						cNewModule.OpenModuleDirectory( m_sName );
						break;

					default:
						throw new Exception( @"bad ModuleLocationType" );
				}

				// Delegate equality compares target and method, so this new delegate removes the
				// one added above.
				m_cForm.Module.ModuleExpanded -= new EventHandler( OnModuleExpanded );

				m_cForm.TerrainEditor.Initialize();
				m_cForm.TileView.Initialize();

				NWN2ToolsetMainForm.VersionControlManager.OnModuleLoaded();
			}
			catch ( Exception )
			{
				// Any failure, including an unknown location type, runs StartNewModule through
				// Invoke on the thread that owns the form; the delegate is created once and kept
				// in s_Invoke.
				NWN2ToolsetMainForm app = NWN2ToolsetMainForm.App;
				if ( s_Invoke == null )
				{
					s_Invoke = new MethodInvoker( StartNewModule );
				}
				app.Invoke( s_Invoke );
			}
		}

		private void OnModuleExpanded( object sender, EventArgs e )
		{
			NWN2ToolsetMainForm.VersionControlManager.OnModuleLoading();
		}

		private static void StartNewModule()
		{
			NWN2ToolsetMainForm.App.DoNewModule( false );
		}
	}
}
