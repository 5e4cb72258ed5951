using System;
using System.Text;
using NWN2Toolset.Plugins;
using NWN2Toolset;
using OEILocalization;
using TD.SandBar;

namespace VFXEditorPlugin
{
    /// <summary>
    /// Toolset plugin that adds a menu entry opening the visual effects editor.
    /// </summary>
    public class VFXEditorPlugin : INWN2Plugin
    {
        /// <summary>
        /// Our menu.
        /// </summary>
        private MenuButtonItem m_cMenu;

        /// <summary>
        /// Standard default constructor.
        /// </summary>
        public VFXEditorPlugin()
        {
        }

        #region INWN2Plugin Members

        /// <summary>
        /// Saves and restores our preferences.
        /// </summary>
        public object Preferences
        {
            get
            {
                // No preferences are kept, so there is nothing to save and null is returned.
                return null;
            }
            // Assigned values are discarded because there is nothing to restore.
            set
            {
            }
        }

        /// <summary>
        /// Our menu item.
        /// </summary>
        public TD.SandBar.MenuButtonItem PluginMenuItem
        {
            get
            {
                return m_cMenu;
            }
        }

        /// <summary>
        /// User-facing version of the name of our plugin.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // The name is looked up in the resources tied to this plugin type, so it follows
                // the toolset's language.
                return RMManager.Instance[GetType()].GetString("PluginName");
            }
        }

        /// <summary>
        /// Called when the plugin is unloaded; no cleanup is done here.
        /// </summary>
        public void Unload(NWN2Toolset.Plugins.INWN2PluginHost cHost)
        {
        }

        /// <summary>
        /// Called on toolset shutdown.
        /// </summary>
        /// <param name="cHost">Reference to the toolset.</param>
        public void Shutdown(NWN2Toolset.Plugins.INWN2PluginHost cHost)
        {
        }

        public string Name
        {
            get
            {
                // Unlike DisplayName and MenuName, this name is fixed and not localized.
                return "NWN2 Visual Effects Editor Plugin";
            }
        }

        /// <summary>
        /// User-facing version of the name of our plugin.
        /// </summary>
        public string MenuName
        {
            get
            {
                return RMManager.Instance[GetType()].GetString("MenuName");
            }
        }

        /// <summary>
        /// Called on toolset startup.
        /// </summary>
        /// <param name="cHost">Reference to the toolset.</param>
        public void Startup(NWN2Toolset.Plugins.INWN2PluginHost cHost)
        {
            // The host owns the menu item; it stays null until Startup runs, so PluginMenuItem
            // returns null before then.
            m_cMenu = cHost.GetMenuForPlugin(this);
            // Every Activate opens a new non-modal window, so selecting the menu twice gives two
            // independent editors.
            m_cMenu.Activate += new EventHandler(HandleOpenVFXEditor);
        }

        /// <summary>
        /// Called on file load.
        /// </summary>
        /// <param name="cHost">Reference to the toolset.</param>
        public void Load(NWN2Toolset.Plugins.INWN2PluginHost cHost)
        {
        }

        /// <summary>
        /// User wants the plugin loaded, do stuff.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void HandleOpenVFXEditor(object sender, EventArgs e)
        {
            VFXEditorForm form = new VFXEditorForm();
            form.Show();
        }
        #endregion
    }
}
