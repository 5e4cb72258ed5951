/*
 * Forwards toolset notifications about modules, campaigns and resources to the active
 * version-control provider from the preferences. Every forwarder first checks that preferences and
 * an active provider exist. The bool "-ing" hooks return the provider's answer, or true when there
 * is none, and the Bind and Unbind calls return false in that case. m_cPreferences stays null
 * until the static PreferencesChanged event fires; the handler then stores the preferences and
 * deactivates the old provider and activates the new one when it changed. When a module or
 * campaign is loaded or closed, Removed handlers are attached to or detached from its blueprint
 * collections. Those handlers, plus a static rename event, route blueprint removals and resource
 * renames to the provider as well.
 */
using System;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;

using OEIShared.UI;
using OEIShared.IO;
using OEIShared.IO.GFF;

using OEIShared.Utils;
using OEILocalization;

namespace NWN2Toolset.Plugins
{
    /// <summary>
    /// Every call before the first PreferencesChanged event is a no-op, returns true, or returns
    /// false for Bind and Unbind, because m_cPreferences is still null.
    /// </summary>
    public class NWN2VersionControlManager : INWN2VersionControlManager, IDisposable
    {
        // preferences
        private NWN2VersionControlManagerPreferences m_cPreferences = null;

        // plugin providers collection
        private NWN2PluginCollection m_colProviders = new NWN2PluginCollection();

        // constructor
        public NWN2VersionControlManager()
        {
            // Both events are static, so these subscriptions are process-wide rather than tied to
            // a module or campaign.
            NWN2VersionControlManagerPreferences.PreferencesChanged += new EventHandler(this.PreferencesChanged);
            ResourceEntry.StaticResourceNameChanged += new ResourceNameChangedHandler(this.ResourceNameChanged);
        }

        public void Dispose()
        {
            // A new delegate over the same instance and method compares equal to the one added in
            // the constructor, so this removes that subscription.
            NWN2VersionControlManagerPreferences.PreferencesChanged -= new EventHandler(this.PreferencesChanged);
        }

        public NWN2PluginCollection Providers
        {
            get { return m_colProviders; }
        }
        
        public NWN2VersionControlManagerPreferences Preferences
        {
            get { return m_cPreferences; }
        }

        public bool BindModule()
        {
            // Short-circuiting returns false when no provider is active, so binding reports
            // failure, unlike the "-ing" hooks, which default to true.
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null && m_cPreferences.ActiveProvider.BindModule();
        }
        
        public bool BindCampaign()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null && m_cPreferences.ActiveProvider.BindCampaign();
        }
        
        public bool UnbindModule()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null && m_cPreferences.ActiveProvider.UnbindModule();
        }
        
        public bool UnbindCampaign()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null && m_cPreferences.ActiveProvider.UnbindCampaign();
        }

        public bool OnModuleLoading()
        {
            // With no active provider this returns true; otherwise the provider's own bool is
            // returned unchanged.
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnModuleLoading() : true;
        }

        public void OnModuleLoaded()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnModuleLoaded();
            }

            // Listeners are attached after the provider has handled the load, on the main form's
            // current module. A null module is ignored by AddBlueprintListeners.
            AddBlueprintListeners(NWN2ToolsetMainForm.App.Module);
        }

        public bool OnModuleSaving()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnModuleSaving() : true;
        }

        public void OnModuleSaved()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnModuleSaved();
            }
        }

        public bool OnModuleClosing()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnModuleClosing() : true;
        }

        public void OnModuleClosed()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnModuleClosed();
            }

            // Detaching only works on the collections that were hooked, so App.Module must still
            // refer to the module whose load attached them.
            RemoveBlueprintListeners(NWN2ToolsetMainForm.App.Module);
        }

        // no veto for this
        public void OnModuleStartLocationChanged()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnModuleStartLocationChanged();
            }
        }

        public bool OnCampaignLoading()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnCampaignLoading() : true;
        }

        public void OnCampaignLoaded()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnCampaignLoaded();
            }

            // Campaigns use the campaign manager's active campaign as the blueprint set instead of
            // the main form's module.
            AddBlueprintListeners(NWN2CampaignManager.Instance.ActiveCampaign);
        }

        public bool OnCampaignSaving()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnCampaignSaving() : true;
        }

        public void OnCampaignSaved()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnCampaignSaved();
            }
        }

        public bool OnCampaignClosing()
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnCampaignClosing() : true;
        }

        public void OnCampaignClosed()
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnCampaignClosed();
            }

            // As on module close, ActiveCampaign must still be the campaign that OnCampaignLoaded
            // hooked.
            RemoveBlueprintListeners(NWN2CampaignManager.Instance.ActiveCampaign);
        }

        // resource access
        public bool OnResourceLoading(object oResource)
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnResourceLoading(oResource) : true;
        }

        public void OnResourceLoaded(object oResource)
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnResourceLoaded(oResource);
            }
        }

        public bool OnResourceSaving(object oResource)
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnResourceSaving(oResource) : true;
        }

        public OEIMessageBoxResult OnResourceSaved(object oResource, OEIMessageBoxResult globalResult)
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                // The provider may replace the incoming result. Without one, globalResult is
                // returned untouched.
                globalResult = m_cPreferences.ActiveProvider.OnResourceSaved(oResource, globalResult);
            }

            return globalResult;
        }

        public bool OnResourceClosing(object oResource)
        {
            return m_cPreferences != null && m_cPreferences.ActiveProvider != null ? m_cPreferences.ActiveProvider.OnResourceClosing(oResource) : true;
        }

        public void OnResourceClosed(object oResource)
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnResourceClosed(oResource);
            }
        }

        public void OnResourceRemoved(object oResource)
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnResourceRemoved(oResource);
            }
        }

        public void OnResourcePropertiesOpened(object oResource)
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnResourcePropertiesOpened(oResource);
            }
        }

        public void OnResourceRenamed(IResourceEntry cEntry, string sOldName)
        {
            if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
            {
                m_cPreferences.ActiveProvider.OnResourceRenamed(cEntry, sOldName);
            }
        }

        // event handler
        private void PreferencesChanged(object oSender, EventArgs args)
        {
            // flag that we need to fire an activated event on the plugin
            bool bFireActivated = false;

            // if we already have a provider, deactivate it
            if (m_cPreferences != null)
            {
                // This is a reference comparison, so activation cycles only when a different
                // provider object is selected; any other preference change just refreshes
                // m_cPreferences. Example: on the first event m_cPreferences is null, so the else
                // branch sets the flag, nothing is deactivated, and the new provider is activated.
                if (m_cPreferences.ActiveProvider != NWN2ToolsetPreferences.Instance.VersionControl.ActiveProvider)
                {
                    bFireActivated = true;
                }
            }
            else
            {
                bFireActivated = true;
            }

            if (bFireActivated)
            {
                if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
                {
                    try
                    {
                        // Runs on the old provider before m_cPreferences is replaced below,
                        // because after that the old provider is no longer reachable from here.
                        m_cPreferences.ActiveProvider.DeactivateProvider();
                    }
                    catch (Exception ex)
                    {
                        // Shows a modal error box: the provider's DisplayName is formatted into an
                        // RMManager-localized string, and the exception text is appended. The
                        // switch continues after the box closes.
                        MessageBox.Show(string.Format(RMManager.GetString(this.GetType(), "ファクトリー プロバイダー {0} は プリファレンスをロードするときにスローされました。 このプロバイダーの システムは スキップされます。"), m_cPreferences.ActiveProvider.DisplayName) + ex.ToString(),
                            RMManager.GetString(this.GetType(), "プロバイダー エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // Assigned even when nothing changed, so later forwarders always read the current
            // VersionControl preferences.
            m_cPreferences = NWN2ToolsetPreferences.Instance.VersionControl;

            if (bFireActivated)
            {
                if (m_cPreferences != null && m_cPreferences.ActiveProvider != null)
                {
                    try
                    {
                        // If activation throws, the error is reported the same way, but
                        // m_cPreferences keeps the new provider, so later notifications still
                        // reach it.
                        m_cPreferences.ActiveProvider.ActivateProvider();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(RMManager.GetString(this.GetType(), "ファクトリー プロバイダー {0} は プリファレンスをロードするときにスローされました。 このプロバイダーの システムは スキップされます。"), m_cPreferences.ActiveProvider.DisplayName) + ex.ToString(),
                            RMManager.GetString(this.GetType(), "プロバイダー エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
     
        
        private void AddBlueprintListeners(INWN2BlueprintSet cBlueprintSet)
        {
            // A null set is ignored, so loads and closes with no module or campaign do not throw.
            if (cBlueprintSet == null)
            {
                return;
            }

            foreach (NWN2BlueprintCollection cBlueprints in cBlueprintSet.BlueprintCollections)
            {
                // Each call adds another handler to every collection, so hooking the same set
                // twice would report each removal twice.
                cBlueprints.Removed += new OEICollectionWithEvents.ChangeHandler(this.RemoveResource);
            }
        }

        private void RemoveBlueprintListeners(INWN2BlueprintSet cBlueprintSet)
        {
            if (cBlueprintSet == null)
            {
                return;
            }

            foreach (NWN2BlueprintCollection cBlueprints in cBlueprintSet.BlueprintCollections)
            {
                // Relies on delegate equality, as Dispose does, to remove the handler that
                // AddBlueprintListeners added.
                cBlueprints.Removed -= new OEICollectionWithEvents.ChangeHandler(this.RemoveResource);
            }
        }

        private void RemoveResource(OEICollectionWithEvents collection, int index, object value)
        {
            // The collection and index are dropped, and only the removed blueprint object reaches
            // the provider, matching the object argument of the other resource hooks.
            OnResourceRemoved(value);
        }

        private void ResourceNameChanged(IResourceEntry cEntry, string sOldName)
        {
            // Because the event is static, renames of any ResourceEntry arrive here, not only
            // blueprints of the open module or campaign, and each is forwarded with its old name.
            OnResourceRenamed(cEntry, sOldName);
        }
    }
}
