/*
 * Finds, starts and tracks toolset plugins and gives them menus. StartupPlugins scans the tools
 * folder beside the executable and then the user's documents folder, creating and starting every
 * non-interface type in each DLL that implements INWN2Plugin. The started plugins are kept in one
 * collection, which LoadPlugins, UnloadPlugins and ShutdownPlugins walk in the order the plugins
 * were added. ShutdownPlugins also empties that collection. GetMenuForPlugin hands out one submenu
 * per menu name under RootMenu, which must be set beforehand.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using OEIShared.Utils;

using NWN2Toolset.NWN2.UI;

using TD.SandBar;
using OEILocalization;

namespace NWN2Toolset.Plugins
{
	public class NWN2PluginHost: INWN2PluginHost
	{
		/// <summary>
		/// Holds every plugin instance started by LoadPluginsFromDirectory.
		/// </summary>
		NWN2PluginCollection m_cPlugins = new NWN2PluginCollection();
		MenuBarItem m_cPluginMenu = null;

		#region INWN2PluginHost Implementation

		public NWN2PluginHost()
		{
			
		}

		public void StartupPlugins()
		{
			// When plugins are prohibited, neither folder is scanned.
			if (NWN2ToolsetPreferences.Instance.General.AllowPlugins == PluginSecurityPreference.Prohibited)
			{
				return;
			}

			// This folder is relative to the executable's folder, not the current working
			// directory. The user's documents folder is scanned second.
			string sToolsetPluginDirectory = Path.Combine(Path.GetDirectoryName(typeof(NWN2PluginHost).Assembly.Location), "tools");
			LoadPluginsFromDirectory(sToolsetPluginDirectory);

			sToolsetPluginDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NWN2 Toolset\\plugins");
			LoadPluginsFromDirectory(sToolsetPluginDirectory);
		}

		public void UnloadPlugins()
		{
			foreach (INWN2Plugin cPlugin in m_cPlugins)
			{
				cPlugin.Unload(this);
			}
		}

		public void LoadPluginsFromDirectory(string sToolsetPluginDirectory)
		{
			if (!Directory.Exists(sToolsetPluginDirectory))
				return;

			string[] sPluginDLLs = Directory.GetFiles(sToolsetPluginDirectory, "*.dll");

			// The toolset's own public key serves as the reference for the signing check below.
			Assembly assm = Assembly.GetExecutingAssembly();
			AssemblyName assmName = assm.GetName();

			string sErrors = "";

			foreach (string sDLL in sPluginDLLs)
			{
				try
				{
					Assembly cAssm = Assembly.LoadFrom(sDLL);
					AssemblyName pluginName = cAssm.GetName();

					// Under the Obsidian setting, a DLL is skipped without any error unless its
					// public key equals the toolset's byte for byte.
					if ( NWN2ToolsetPreferences.Instance.General.AllowPlugins == PluginSecurityPreference.Obsidian && !IsAssemblySigned(assmName, pluginName) )
					{
						continue;
					}

					// Get exported types for this assembly
					Type[] aryTypes = cAssm.GetExportedTypes();
					ArrayList aryPlugins = new ArrayList();

					foreach (Type tplugin in aryTypes)
					{
						// Types are matched by the interface's simple name. An abstract class
						// passes this test but fails in CreateInstance, and that DLL is then
						// reported as an error.
						if (tplugin.GetInterface(typeof(INWN2Plugin).Name) != null && !tplugin.IsInterface)
						{
							aryPlugins.Add(tplugin);
						}
					}
					// If creating or starting a plugin throws, the plugins already started from
					// the same DLL stay in the collection, and the DLL's name is still added to
					// the error list.
					foreach (Type tplugin in aryPlugins)
					{
						INWN2Plugin plugin = Activator.CreateInstance(tplugin) as INWN2Plugin;
						plugin.Startup(this);
						m_cPlugins.Add(plugin);
					}
				}
				catch (Exception)
				{
					sErrors += "\n\t" + Path.GetFileNameWithoutExtension(sDLL);
				}
			}

			// report errors
			if (sErrors.Length > 0)
			{
				// The splash screen is hidden so it does not cover the message box. It is shown
				// again afterwards, whether or not any errors occurred.
				NWN2SplashScreenForm.Instance.Visible = false;

				MessageBox.Show(
					String.Format(
						RMManager.GetString(this.GetType(), "ERR_SOME_PLUGINS_DID_NOT_LOAD"),
						sErrors),
					RMManager.GetString(this.GetType(), "ERR_SOME_PLUGINS_DID_NOT_LOAD_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			NWN2SplashScreenForm.Instance.Visible = true;
		}

		private bool IsAssemblySigned(AssemblyName nameAssembly, AssemblyName nameRef)
		{
			// The keys match only when their lengths are equal and every byte is equal.
			byte[] theirKey = nameAssembly.GetPublicKey();
			byte[] ourKey = nameRef.GetPublicKey();

			// make sure the key sizes match
			if (theirKey.Length != ourKey.Length) return false;

			// make sure the keys are the same
			for (int i = 0; i < theirKey.Length; ++i)
			{
				if (theirKey[i] != ourKey[i]) return false;
			}

			return true;
		}

		public void LoadPlugins()
		{
			foreach (INWN2Plugin cPlugin in m_cPlugins)
			{
				cPlugin.Load(this);
			}
		}

		public void ShutdownPlugins()
		{
			foreach (INWN2Plugin cPlugin in m_cPlugins)
			{
				cPlugin.Shutdown(this);
			}

			// After the collection is cleared, later LoadPlugins or UnloadPlugins calls find no
			// plugins.
			m_cPlugins.Clear();
		}

		public NWN2PluginCollection Plugins
		{
			get
			{
				return m_cPlugins;
			}
		}

		/// <summary>
		/// gets the user menu for a plugin creating a root menu entry if it doesn't already exist, null if no user menu
		/// </summary>
		public MenuButtonItem GetMenuForPlugin(INWN2Plugin cPlugin)
		{
			// Returns null until RootMenu is set; verify and processor plugins never get a menu.
			if (m_cPluginMenu == null || cPlugin is INWN2VerifyPlugin || cPlugin is INWN2ProcessorPlugin)
				return null;

			// find the menu for this plugin
			foreach (MenuButtonItem cMenu in m_cPluginMenu.Items)
			{
				if (cMenu.Text == cPlugin.MenuName)
				{
					return cMenu;
				}
			}

			// else, add a new menu item for this plugin
			return m_cPluginMenu.Items[m_cPluginMenu.Items.Add(cPlugin.MenuName)];
		}

		public MenuBarItem RootMenu
		{
			get
			{
				return m_cPluginMenu;
			}
			set
			{
				m_cPluginMenu = value;
			}
		}
		#endregion
	}
}
