using System;
using System.Windows.Forms;
using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset
{
	// The start: the splash, then the main window, as the toolset's own classes expect it.
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			NWN2SplashScreenForm.Instance.Show();
			NWN2ToolsetMainForm cForm = new NWN2ToolsetMainForm();
			NWN2ToolsetMainForm.App = cForm;
			cForm.StartupWindow();
			Application.Run(cForm);
		}
	}
}
