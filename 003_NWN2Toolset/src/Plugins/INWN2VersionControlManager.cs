/*
 * Version control manager contract that holds the provider plugin collection and the preferences,
 * and exposes bind and unbind calls plus hooks for modules, campaigns and resources. Most hooks
 * come in pairs: a bool-returning Loading, Saving or Closing call and a void Loaded, Saved or
 * Closed counterpart.
 */
namespace NWN2Toolset.Plugins
{
	public interface INWN2VersionControlManager
	{
		NWN2PluginCollection Providers
		{
			get;
		}

		NWN2VersionControlManagerPreferences Preferences
		{
			get;
		}

		/// <summary>
		/// Each bind and unbind call reports its outcome as a bool.
		/// </summary>
		bool BindModule();

		bool BindCampaign();

		bool UnbindModule();

		bool UnbindCampaign();



		bool OnModuleLoading();

		void OnModuleLoaded();



		bool OnModuleSaving();

		void OnModuleSaved();



		bool OnModuleClosing();

		void OnModuleClosed();

		void OnModuleStartLocationChanged();

		

		bool OnCampaignLoading();
		void OnCampaignLoaded();



		bool OnCampaignSaving();

		void OnCampaignSaved();


		bool OnCampaignClosing();

		void OnCampaignClosed();



		bool OnResourceLoading( object oResource );

		void OnResourceLoaded( object oResource );



		bool OnResourceSaving( object oResource );

		/// <summary>
		/// Unlike the other void "-ed" hooks, this one takes a message box result and returns one.
		/// </summary>
		OEIShared.UI.OEIMessageBoxResult OnResourceSaved( object oResource, OEIShared.UI.OEIMessageBoxResult globalResult );



		bool OnResourceClosing( object oResource );

		void OnResourceClosed( object oResource );



		void OnResourceRemoved( object oResource );

		/// <summary>
		/// Receives the renamed resource entry together with its name before the rename.
		/// </summary>
		void OnResourceRenamed( OEIShared.IO.IResourceEntry cEntry, string sOldName );

		void OnResourcePropertiesOpened( object oResource );
	}
}
