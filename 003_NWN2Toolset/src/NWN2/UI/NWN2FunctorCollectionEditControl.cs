using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.NetDisplay;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Control with no child controls of its own; it only applies its resources.
	/// </summary>
	public class NWN2FunctorCollectionEditControl : UserControl
	{

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NWN2FunctorCollectionEditControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2FunctorCollectionEditControl));
			this.SuspendLayout();
			// 
			// NWN2FunctorCollectionEditControl
			// 
			this.Name = "NWN2FunctorCollectionEditControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion
	}
}
