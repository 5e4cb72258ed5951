using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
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

		/// <summary>
		/// Runs the calling test again, alone, in a process of its own (so with a toolset of its own) and asserts that it
		/// passed there; false in that process, where the test's body runs. For tests of the start or the exit of the toolset.
		/// </summary>
		public static bool RanInOwnProcess(object oTest, [CallerMemberName] string sTest = null)
		{
			if (Environment.GetEnvironmentVariable("NWN2_TEST_OWN_PROCESS") != null)
			{
				return false;
			}
			ProcessStartInfo cStart = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" -parallel none -noappdomain -method {2}.{3}",
				Assembly.GetEntryAssembly().Location, typeof(ToolsetFixture).Assembly.Location, oTest.GetType().FullName, sTest));
			cStart.UseShellExecute = false;
			cStart.RedirectStandardOutput = true;
			cStart.EnvironmentVariables["NWN2_TEST_OWN_PROCESS"] = "1";
			using (Process cProcess = Process.Start(cStart))
			{
				Assert.Contains("Total: 1, Errors: 0, Failed: 0", cProcess.StandardOutput.ReadToEnd());
			}
			return true;
		}

		/// <summary>Saves the module as a directory (the viewers save with it) and opens that directory again.</summary>
		public void SaveAndReopen()
		{
			string sName = "j3" + Guid.NewGuid().ToString("N");
			using (new MessageBoxAnswer(DialogResult.Yes))
			{
				App.SaveModule(sName, NWN2Toolset.NWN2.IO.ModuleLocationType.Directory, false);
			}
			Assert.True(App.CloseModule(true));
			OEIShared.UI.ThreadedProgressDialog cDialog = new OEIShared.UI.ThreadedProgressDialog();
			cDialog.WorkerThread = new ThreadedOpenHelper(App, sName, NWN2Toolset.NWN2.IO.ModuleLocationType.Directory).Go;
			cDialog.ShowDialog();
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

	/// <summary>Answers every message box shown on the test's thread while it lives (they are modal) with one button.</summary>
	internal sealed class MessageBoxAnswer : IDisposable
	{
		private readonly System.Windows.Forms.Timer m_cTimer = new System.Windows.Forms.Timer();

		public MessageBoxAnswer(DialogResult eAnswer)
		{
			m_cTimer.Interval = 50;
			m_cTimer.Tick += delegate
			{
				foreach (Form cForm in Application.OpenForms)
				{
					if (cForm.Modal && !cForm.InvokeRequired && cForm.GetType().Name == "MessageBoxForm")
					{
						cForm.DialogResult = eAnswer;
						return;
					}
				}
			};
			m_cTimer.Start();
		}

		public void Dispose()
		{
			m_cTimer.Dispose();
		}
	}
}
