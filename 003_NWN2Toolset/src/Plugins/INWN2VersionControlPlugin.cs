/*
 * Version control provider plugin contract that adds ActivateProvider and DeactivateProvider to
 * the base plugin. It carries the same bind, unbind and lifecycle hook set as the version control
 * manager interface.
 */
namespace NWN2Toolset.Plugins
{
	public interface INWN2VersionControlPlugin : INWN2Plugin
	{
		/// <summary>
		/// Activation and deactivation each report their outcome as a bool.
		/// </summary>
		bool ActivateProvider();

		bool DeactivateProvider();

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
		/// Takes and returns a message box result, unlike the other void "-ed" hooks.
		/// </summary>
		OEIShared.UI.OEIMessageBoxResult OnResourceSaved( object oResource, OEIShared.UI.OEIMessageBoxResult globalResult );



		bool OnResourceClosing( object oResource );

		void OnResourceClosed( object oResource );



		void OnResourceRemoved( object oResource );

		void OnResourceRenamed( OEIShared.IO.IResourceEntry cEntry, string sOldName );

		void OnResourcePropertiesOpened( object oResource );
	}
}
