using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;

using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;

using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared;


namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
//-------------------------------------
// NWN2AppearancePropertyTab
//-------------------------------------
	public class NWN2AppearancePropertyTab : CategoryTabPage
	{
//-------------------------------------
// CONSTRUCTORS
//-------------------------------------
		
		#region Constructor 	

		///<summary>
		///Constructs an Appearance Property Tab.
		///</summary>
		public NWN2AppearancePropertyTab() : base() 
		{
			
		}
		
		#endregion
		
//-------------------------------------
// PROPERTIES
//-------------------------------------

		#region Properties

		/// <summary>
		/// Overrides UITabPage.TabName to return the localized tab name
		/// </summary>
		public override string TabName
		{
			get
			{ 
				// The key is looked up against the runtime type, so a subclass resolves it under
				// its own type.
				return OEILocalization.RMManager.GetString(base.GetType(), "NWN2AppearancePropertyTab");
			}
		}
		
		/// <summary>
		/// Overrides UITabPage.CategoryName to return the 2da Category 
		/// </summary>
		public override string CategoryName
		{
			get
			{
				// The 2DA category this tab lists.
				return "appear";
			}
		}
		#endregion
	}
}
