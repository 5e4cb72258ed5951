using System;
using System.IO;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.UI;
using Xunit;

namespace NWN2Toolset.Tests
{
	/// <summary>
	/// Starts the toolset once, the way Program.Main does: the splash, the form, App, StartupWindow.
	/// build.sh runs the tests in the toolset's output folder, so tools/ and the install folder are found.
	/// </summary>
	public class ToolsetFixture
	{
		public ToolsetFixture()
		{
			NWN2SplashScreenForm.Instance.Show();
			NWN2ToolsetMainForm cForm = new NWN2ToolsetMainForm();
			NWN2ToolsetMainForm.App = cForm;
			cForm.StartupWindow();
			Application.DoEvents();
		}

		public NWN2ToolsetMainForm App
		{
			get { return NWN2ToolsetMainForm.App; }
		}

		/// <summary>A fresh folder under the temporary folder, for files a test writes.</summary>
		public static string NewFolder()
		{
			string sFolder = Path.Combine(Path.GetTempPath(), "nwn2tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sFolder);
			return sFolder;
		}
	}

	[CollectionDefinition("Toolset")]
	public class ToolsetCollection : ICollectionFixture<ToolsetFixture>
	{
	}
}
