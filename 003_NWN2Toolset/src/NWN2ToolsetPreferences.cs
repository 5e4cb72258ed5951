/*
 * Holds the toolset's user preferences in one shared object made up of several groups: general,
 * window, conversation, journal, script, graphics, property grid and version control. It moves
 * them between memory and XML files under the local application data folder. Startup reads the
 * files when that folder exists and then raises each group's static changed event, while version
 * control and plugin preferences are read by separate public calls. Shutdown writes every group
 * back, Delete removes the files and the Reset methods replace values in memory. A failed load
 * rewrites or deletes the bad file, and most save errors are swallowed so preference problems do
 * not stop the toolset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Crownwood.DotNetMagic.Docking;
using NWN2Toolset.Plugins;
using OEIShared.Utils;
using Demeanor;

namespace NWN2Toolset
{
	/// <summary>
	/// Only one shared object is meant to exist: the constructor is protected and callers reach the
	/// object through Instance. Each group lives in its own field and its own file.
	/// </summary>
	[Serializable]
	public class NWN2ToolsetPreferences
	{
		/// <summary>
		/// Read by Shutdown. When true, the window layout and window state files for the current UI
		/// culture are deleted instead of saved, so the next start uses default window placement.
		/// </summary>
		[NonSerialized]
		static public bool ClearWindowPreferencesOnExit = false;

		/// <summary>
		/// Created when the type is first used, so Instance is never null unless a caller assigns
		/// null through its setter.
		/// </summary>
		[NonSerialized]
		static private NWN2ToolsetPreferences _instance = new NWN2ToolsetPreferences();

		/// <summary>
		/// Each group starts with default values, so the getters return usable objects even when no
		/// file exists or a load fails before assignment. A successful load replaces the object
		/// rather than filling in the existing one.
		/// </summary>
		private NWN2ToolsetGeneralPreferences	_GeneralPreferences = new NWN2ToolsetGeneralPreferences();
		private NWN2ToolsetWindowPreferences	_WindowPreferences = new NWN2ToolsetWindowPreferences();
		private NWN2ToolsetConversationPreferences	_ConversationPreferences = new NWN2ToolsetConversationPreferences();
		private NWN2ToolsetJournalPreferences		_JournalPreferences = new NWN2ToolsetJournalPreferences();
		private NWN2ToolsetScriptPreferences		_ScriptPreferences = new NWN2ToolsetScriptPreferences();
		private NWN2ToolsetGraphicsPreferences		_GraphicsPreferences = new NWN2ToolsetGraphicsPreferences();
		private NWN2ToolsetPropertyGridPreferences	_PropertyGridPreferences = new NWN2ToolsetPropertyGridPreferences();
		private NWN2VersionControlManagerPreferences	_VersionControlPreferences = new NWN2VersionControlManagerPreferences();

		/// <summary>
		/// Protected so that other code goes through Instance instead of creating separate,
		/// unsynchronised copies.
		/// </summary>
		protected NWN2ToolsetPreferences()
		{
		}

		/// <summary>
		/// Call once the main form and docking manager exist, because the window load applies
		/// bounds to NWN2ToolsetMainForm.App. Version control and plugin preferences are not read
		/// here; LoadVersionControlPreferences and LoadPluginPreferences must be called separately.
		/// </summary>
		public void Startup(DockingManager cDockingManager)
		{
			// On a first run the folder is missing, so nothing is read and every group keeps its
			// defaults.
			if(Directory.Exists(AppFolder))
			{
				//load the main window state
				LoadWindowPreferences(cDockingManager);
				//load any serialized preferences
				LoadGeneralPreferences();
				LoadConversationPreferences();
				LoadJournalPreferences();
				LoadScriptPreferences();
				LoadGraphicsPreferences();
				LoadPropertyGridPreferences();
			}
			// The events are raised whether or not anything was loaded, so subscribed views always
			// receive the starting values. Here the sender is this whole object, while Apply
			// passes the individual group instead.
			if(NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged != null)
			{
				NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged(this, EventArgs.Empty);
			}
			if(NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged != null)
			{
				NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged(this, EventArgs.Empty);
			}
			if(NWN2ToolsetJournalPreferences.JournalViewerPreferencesChanged != null)
			{
				NWN2ToolsetJournalPreferences.JournalViewerPreferencesChanged(this, EventArgs.Empty);
			}
			if(NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged != null)
			{
				NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged(this, EventArgs.Empty);
			}
			if(NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
			{
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(this, EventArgs.Empty);
			}
			if(NWN2ToolsetPropertyGridPreferences.PreferencesChanged != null)
			{
				NWN2ToolsetPropertyGridPreferences.PreferencesChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Loads the docking layout first and then the main window size, position and state, both
		/// from a folder chosen by UI culture. If the window file cannot be read, it is immediately
		/// rewritten from the form's current state.
		/// </summary>
		private void LoadWindowPreferences(DockingManager cDockingManager)
		{
			String cPreferencesPath = AppFolder;
			//set the language specific preferences to the proper path
			if(Thread.CurrentThread.CurrentUICulture.Name != StringEncryptor.ᐁ("ᓎᓗᒖᒾᒼ"))
			{
				cPreferencesPath = Path.Combine( cPreferencesPath, Thread.CurrentThread.CurrentUICulture.Name );
			}
			
			// Load window preferences
			//NOTE:  I have to load this parallel to the Serialize/Deserialize stuff because it messes with the NWN2ToolsetWindowPreferences
			//		operation.  The Close event gets called when you do the Deserialize, so the values are regenerated and
			//		no longer the same as the loaded file.
			String cXMLPreferencesPath = Path.Combine(cPreferencesPath, StringEncryptor.ᐁ("ᓀᓒᓗᓍᓘᓠᒬᓘᓗᓏᓒᓐᒗᓡᓖᓕ"));
			// A missing or unreadable layout file leaves the docking manager's current layout in
			// place; load errors are ignored.
			if(File.Exists(cXMLPreferencesPath)) {
				try {
					cDockingManager.LoadConfigFromFile(cXMLPreferencesPath);
				}
				catch (Exception) {}
			}
			// Load other window stuff
			String cNWN2ToolsetWindowPreferencesPath = Path.Combine(cPreferencesPath, StringEncryptor.ᐁ("ᒪᓙᓙᓀᓒᓗᓍᓘᓠᒗᓡᓖᓕ"));
			FileStream cFile = null;
			if(File.Exists(cNWN2ToolsetWindowPreferencesPath))
			{
				try
				{
					XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetWindowPreferences));
					cFile = new FileStream(cNWN2ToolsetWindowPreferencesPath, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader pReader = new XmlTextReader(cFile);
					// With no resolver, the reader does not fetch external DTDs or entities
					// referenced by the file.
					pReader.XmlResolver = null;
					// CanDeserialize checks that the root element matches the type. If it does
					// not, the existing default object is kept and is still applied to the form
					// below.
					if(cSerializer.CanDeserialize(pReader))
					{
						_WindowPreferences = cSerializer.Deserialize(pReader) as NWN2ToolsetWindowPreferences;
					}
					// The stream is closed before the form is changed, so the file is released
					// even if applying the bounds throws.
					cFile.Close();

					// SetBounds then applies the saved position together with the size.
					NWN2ToolsetMainForm.App.Size = _WindowPreferences.WindowSize;
					NWN2ToolsetMainForm.App.SetBounds(_WindowPreferences.WindowPosition.X, _WindowPreferences.WindowPosition.Y, _WindowPreferences.WindowSize.Width, _WindowPreferences.WindowSize.Height);
					// A saved Minimized state is never restored, so the form keeps its current
					// state instead of starting minimized.
					if(_WindowPreferences.FormState != FormWindowState.Minimized)
					{
						NWN2ToolsetMainForm.App.WindowState = _WindowPreferences.FormState;
					}
				}
				catch (Exception)
				{
					// Any failure, whether in reading or in applying the bounds, closes the stream
					// and replaces the file with the current window state; errors in that save are
					// ignored.
					if(cFile != null) cFile.Close();
					// there was an error, overwrite the bad file
					try
					{
						SaveWindowPreferences(cDockingManager);
					}
					catch (Exception)
					{}
				}
			}
		}

		/// <summary>
		/// Same pattern as every XML group: if the file exists, read it with a resolver-free
		/// XmlTextReader and replace the field only when the root matches. On any exception, close
		/// the stream and overwrite the file with the current in-memory values.
		/// </summary>
		private void LoadGeneralPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			FileStream		fs		= null;
			if (File.Exists(path)) {
				try {
					XmlSerializer	ser		= new XmlSerializer(typeof(NWN2ToolsetGeneralPreferences));
					fs		= new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader	reader	= new XmlTextReader(fs);
					reader.XmlResolver = null;
					if (ser.CanDeserialize(reader))
						_GeneralPreferences = ser.Deserialize(reader) as NWN2ToolsetGeneralPreferences;
					fs.Close();
				}
				catch (Exception)
				{
					if (fs != null) fs.Close();
					// there was an error, overwrite the bad file
					try { SaveGeneralPreferences(); } catch (Exception) {}
				}
			}
		}

		/// <summary>
		/// Same read pattern as LoadGeneralPreferences, followed by RunAfterDeserialize on the
		/// resulting object.
		/// </summary>
		private void LoadConversationPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			FileStream		fs		= null;
			if (File.Exists(path)) {
				try {
					XmlSerializer	ser		= new XmlSerializer(typeof(NWN2ToolsetConversationPreferences));
					fs		= new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader	reader	= new XmlTextReader(fs);
					reader.XmlResolver = null;
					if (ser.CanDeserialize(reader))
						_ConversationPreferences = ser.Deserialize(reader) as NWN2ToolsetConversationPreferences;
					fs.Close();
					// Runs after the stream is closed and also runs on the default object when
					// CanDeserialize was false. Because it sits inside the try, an exception here
					// also causes the file to be rewritten.
					_ConversationPreferences.RunAfterDeserialize();
				}
				catch (Exception)
				{
					if (fs != null) fs.Close();
					// there was an error, overwrite the bad file
					try { SaveConversationPreferences(); } catch (Exception) {}
				}
			}
		}

		/// <summary>
		/// Same read pattern as LoadConversationPreferences, including the RunAfterDeserialize step
		/// for the journal group.
		/// </summary>
		private void LoadJournalPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			FileStream		fs		= null;
			if (File.Exists(path)) {
				try {
					XmlSerializer	ser		= new XmlSerializer(typeof(NWN2ToolsetJournalPreferences));
					fs		= new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader	reader	= new XmlTextReader(fs);
					reader.XmlResolver = null;
					if (ser.CanDeserialize(reader))
						_JournalPreferences = ser.Deserialize(reader) as NWN2ToolsetJournalPreferences;
					fs.Close();
					_JournalPreferences.RunAfterDeserialize();
				}
				catch (Exception)
				{
					if (fs != null) fs.Close();
					// there was an error, overwrite the bad file
					try { SaveJournalPreferences(); } catch (Exception) {}
				}
			}
		}

		/// <summary>
		/// Same read pattern as LoadConversationPreferences, including the RunAfterDeserialize step
		/// for the script group.
		/// </summary>
		private void LoadScriptPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			FileStream		fs		= null;
			if (File.Exists(path)) {
				try {
					XmlSerializer	ser		= new XmlSerializer(typeof(NWN2ToolsetScriptPreferences));
					fs		= new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader	reader	= new XmlTextReader(fs);
					reader.XmlResolver = null;
					if (ser.CanDeserialize(reader))
						_ScriptPreferences = ser.Deserialize(reader) as NWN2ToolsetScriptPreferences;
					fs.Close();
					_ScriptPreferences.RunAfterDeserialize();
				}
				catch (Exception)
				{
					if (fs != null) fs.Close();
					// there was an error, overwrite the bad file
					try { SaveScriptPreferences(); } catch (Exception) {}
				}
			}
		}

		/// <summary>
		/// Same read pattern as LoadGeneralPreferences, with no post-load step.
		/// </summary>
		private void LoadGraphicsPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			FileStream		fs		= null;
			if (File.Exists(path)) {
				try {
					XmlSerializer	ser		= new XmlSerializer(typeof(NWN2ToolsetGraphicsPreferences));
					fs		= new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader	reader	= new XmlTextReader(fs);
					reader.XmlResolver = null;
					if (ser.CanDeserialize(reader))
						_GraphicsPreferences = ser.Deserialize(reader) as NWN2ToolsetGraphicsPreferences;
					fs.Close();
				}
				catch (Exception)
				{
					if (fs != null) fs.Close();
					// there was an error, overwrite the bad file
					try { SaveGraphicsPreferences(); } catch (Exception) {}
				}
			}
		}

		/// <summary>
		/// Same read pattern as LoadGeneralPreferences, with no post-load step.
		/// </summary>
		private void LoadPropertyGridPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			FileStream		fs		= null;
			if (File.Exists(path)) {
				try {
					XmlSerializer	ser		= new XmlSerializer(typeof(NWN2ToolsetPropertyGridPreferences));
					fs		= new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader	reader	= new XmlTextReader(fs);
					reader.XmlResolver = null;
					if (ser.CanDeserialize(reader))
						_PropertyGridPreferences = ser.Deserialize(reader) as NWN2ToolsetPropertyGridPreferences;
					fs.Close();
				}
				catch (Exception)
				{
					if (fs != null) fs.Close();
					// there was an error, overwrite the bad file
					try { SavePropertyGridPreferences(); } catch (Exception) {}
				}
			}
		}

		/// <summary>
		/// Unlike the other groups, this one is filled in place by OEIUnserialize on the existing
		/// object rather than replaced through XmlSerializer. A failure is reported to the user
		/// with the exception text and the file is then rewritten from current values. The changed
		/// event fires in all cases, with the version control group as sender.
		/// </summary>
		public void LoadVersionControlPreferences() {
			String path = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒿᓎᓛᓜᓒᓘᓗᒬᓘᓗᓝᓛᓘᓕᒗᓡᓖᓕ"));
			if (File.Exists(path)) {
				try {
					_VersionControlPreferences.OEIUnserialize(path);
				}
				catch (Exception e) {
					MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒵᓘᓊᓍᒿᓎᓛᓜᓒᓘᓗᒬᓘᓗᓝᓛᓘᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")) + e.ToString(),
									  OEILocalization.RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
									  MessageBoxButtons.OK, MessageBoxIcon.Error);
					try { SaveVersionControlPreferences(); } catch (Exception) { }
				}
			}

			if (NWN2VersionControlManagerPreferences.PreferencesChanged != null)
			{
				NWN2VersionControlManagerPreferences.PreferencesChanged(VersionControl, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Each plugin has its own file in PluginsFolder, named after plugin.Name plus a fixed
		/// suffix. The plugin's existing Preferences object is required, because its runtime type
		/// selects the serializer. On a failed read the file is deleted rather than rewritten, so
		/// the plugin keeps its current preferences.
		/// </summary>
		public static void LoadPluginPreferences(INWN2Plugin cPlugin)
		{
			String cPluginFilePath = Path.Combine(PluginsFolder, cPlugin.Name + StringEncryptor.ᐁ("ᒗᓡᓖᓕ"));
			FileStream cFile = null;
			if(File.Exists(cPluginFilePath) && cPlugin.Preferences != null)
			{
				try
				{
					XmlSerializer cSerializer = new XmlSerializer(cPlugin.Preferences.GetType());
					cFile = new FileStream(cPluginFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlTextReader pReader = new XmlTextReader(cFile);
					pReader.XmlResolver = null;
					if(cSerializer.CanDeserialize(pReader))
					{
						cPlugin.Preferences = cSerializer.Deserialize(pReader);
					}
					cFile.Close();
				}
				catch (Exception)
				{
					if(cFile != null) cFile.Close();
					// there was an error, destroy the bad file
					try
					{
						File.Delete(cPluginFilePath);
					}
					catch (Exception)
					{}
				}
			}
		}

		/// <summary>
		/// Applies the static overload to every plugin the host currently reports.
		/// </summary>
		public void LoadPluginPreferences()
		{
			foreach(INWN2Plugin plugin in NWN2ToolsetMainForm.PluginHost.Plugins)
			{
				LoadPluginPreferences(plugin);
			}
		}

		/// <summary>
		/// Writes every group in a fixed order. Each save handles its own errors except for
		/// directory creation, so one failed group does not skip the others.
		/// </summary>
		public void Shutdown(DockingManager cDockingManager)
		{
			if(!ClearWindowPreferencesOnExit)
				SaveWindowPreferences(cDockingManager);
			else
				DestroyWindowPreferencesFiles();
			
			SaveGeneralPreferences();
			
			SavePluginPreferences();
			SaveConversationPreferences();
			SaveJournalPreferences();
			SaveScriptPreferences();
			SaveGraphicsPreferences();
			SavePropertyGridPreferences();
			SaveVersionControlPreferences();
		}

		/// <summary>
		/// Uses the same culture subfolder rule as LoadWindowPreferences, so layout and window
		/// state are saved per UI culture. The folder is created if needed before the docking
		/// manager writes its layout.
		/// </summary>
		private void SaveWindowPreferences(DockingManager cDockingManager)
		{
			String cPreferencesPath = AppFolder;
			//set the language specific preferences to the proper path
			if(Thread.CurrentThread.CurrentUICulture.Name != StringEncryptor.ᐁ("ᓎᓗᒖᒾᒼ"))
			{
				cPreferencesPath = Path.Combine( cPreferencesPath, Thread.CurrentThread.CurrentUICulture.Name );
			}
			if(!Directory.Exists(cPreferencesPath))
			{
				Directory.CreateDirectory(cPreferencesPath);
			}

			cDockingManager.SaveConfigToFile( Path.Combine(cPreferencesPath, StringEncryptor.ᐁ("ᓀᓒᓗᓍᓘᓠᒬᓘᓗᓏᓒᓐᒗᓡᓖᓕ")) );

			String cNWN2ToolsetWindowPreferencesPath = Path.Combine(cPreferencesPath, StringEncryptor.ᐁ("ᒪᓙᓙᓀᓒᓗᓍᓘᓠᒗᓡᓖᓕ"));
			try
			{
				// The state is read first because it decides below which size source is used.
				_WindowPreferences.FormState = NWN2ToolsetMainForm.App.WindowState;
				// When maximized or minimized, Size is not the normal size, so RestoreBounds is stored instead.
				// Reopening then unmaximizes to the size the user last chose.
				if(_WindowPreferences.FormState == FormWindowState.Normal)
				{
					_WindowPreferences.WindowSize = NWN2ToolsetMainForm.App.Size;
				}
				else
				{
					_WindowPreferences.WindowSize = new Size(NWN2ToolsetMainForm.App.RestoreBounds.Width, NWN2ToolsetMainForm.App.RestoreBounds.Height);
				}
				// RestoreBounds supplies the position in every state, so a window closed while
				// maximized reopens at its normal location.
				_WindowPreferences.WindowPosition = new Point(NWN2ToolsetMainForm.App.RestoreBounds.X, NWN2ToolsetMainForm.App.RestoreBounds.Y);

				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetWindowPreferences));
				// FileMode.Create truncates an existing file, so a shorter document leaves no
				// trailing data from the old one.
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetWindowPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _WindowPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Creates AppFolder when it is missing, then writes the group with XmlSerializer to the
		/// same file name that LoadGeneralPreferences and DestroyGeneralPreferencesFiles use.
		/// Serialization errors are swallowed.
		/// </summary>
		private void SaveGeneralPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cNWN2ToolsetGeneralPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			try
			{
				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetGeneralPreferences));
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetGeneralPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _GeneralPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Same save pattern as SaveGeneralPreferences for the conversation group.
		/// </summary>
		private void SaveConversationPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cNWN2ToolsetConversationPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			try
			{
				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetConversationPreferences));
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetConversationPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _ConversationPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Same save pattern as SaveGeneralPreferences for the journal group.
		/// </summary>
		private void SaveJournalPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cNWN2ToolsetJournalPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			try
			{
				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetJournalPreferences));
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetJournalPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _JournalPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Same save pattern as SaveGeneralPreferences for the script group.
		/// </summary>
		private void SaveScriptPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cNWN2ToolsetScriptPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			try
			{
				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetScriptPreferences));
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetScriptPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _ScriptPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Same save pattern as SaveGeneralPreferences for the graphics group.
		/// </summary>
		private void SaveGraphicsPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cNWN2ToolsetGraphicsPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			try
			{
				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetGraphicsPreferences));
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetGraphicsPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _GraphicsPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Same save pattern as SaveGeneralPreferences for the property grid group.
		/// </summary>
		private void SavePropertyGridPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cNWN2ToolsetPropertyGridPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
			try
			{
				XmlSerializer cSerializer = new XmlSerializer(typeof(NWN2ToolsetPropertyGridPreferences));
				FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(cNWN2ToolsetPropertyGridPreferencesPath, FileMode.Create, FileAccess.Write, FileShare.None);
				cSerializer.Serialize(cFile, _PropertyGridPreferences);
				cFile.Close();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Writes through the group's own OEISerialize rather than XmlSerializer. A failure is
		/// shown to the user in a message box instead of being silently ignored.
		/// </summary>
		private void SaveVersionControlPreferences()
		{
			if(!Directory.Exists(AppFolder))
			{
				Directory.CreateDirectory(AppFolder);
			}

			String cVersionControlPreferencesPath = Path.Combine(AppFolder, StringEncryptor.ᐁ("ᒿᓎᓛᓜᓒᓘᓗᒬᓘᓗᓝᓛᓘᓕᒗᓡᓖᓕ"));
			try
			{
				_VersionControlPreferences.OEISerialize(cVersionControlPreferencesPath);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString(),
								OEILocalization.RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
								MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Plugins with null Preferences are skipped. The serializer is built from each object's
		/// runtime type, matching how LoadPluginPreferences reads the file back. A failure for one
		/// plugin does not stop the others.
		/// </summary>
		private void SavePluginPreferences()
		{
			if(!Directory.Exists(PluginsFolder))
			{
				Directory.CreateDirectory(PluginsFolder);
			}
			foreach(INWN2Plugin plugin in NWN2ToolsetMainForm.PluginHost.Plugins)
			{
				String pPluginFilePath = Path.Combine(PluginsFolder, plugin.Name + StringEncryptor.ᐁ("ᒗᓡᓖᓕ"));
				if(plugin.Preferences != null)
				{
					try
					{
						XmlSerializer cSerializer = new XmlSerializer(plugin.Preferences.GetType());
						FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(pPluginFilePath, FileMode.Create, FileAccess.Write, FileShare.None);
						cSerializer.Serialize(cFile, plugin.Preferences);
						cFile.Close();
					}
					catch (Exception)
					{}
				}
			}
		}

		/// <summary>
		/// Removes the files for all eight groups but leaves in-memory values unchanged, so a later
		/// Shutdown writes them out again. Plugin files in PluginsFolder are not touched.
		/// </summary>
		public void Delete()
		{
			if(Directory.Exists(AppFolder))
			{
				DestroyWindowPreferencesFiles();
				DestroyGeneralPreferencesFiles();
				DestroyConversationPreferencesFiles();
				DestroyJournalPreferencesFiles();
				DestroyScriptPreferencesFiles();
				DestroyGraphicsPreferencesFiles();
				DestroyPropertyGridPreferencesFiles();
				DestroyVersionControlPreferencesFiles();
			}
		}

		/// <summary>
		/// The name may include a culture subfolder and is resolved under AppFolder. A missing file
		/// is skipped and delete errors are ignored.
		/// </summary>
		private void DestroyFileInAppFolder(String cFileName)
		{
			String cXMLFilePath = Path.Combine(AppFolder, cFileName);
			if(File.Exists(cXMLFilePath))
			{
				try
				{
					File.Delete(cXMLFilePath);
				}
				catch (Exception)
				{}
			}
		}

		/// <summary>
		/// For the compared culture the folder stays empty, and Path.Combine with an empty first
		/// part returns just the file name, so the files are deleted from the AppFolder root. For
		/// "fr-FR" they are deleted from AppFolder\fr-FR.
		/// </summary>
		private void DestroyWindowPreferencesFiles()
		{
			String cCultureFolder = String.Empty;
			if(Thread.CurrentThread.CurrentUICulture.Name != StringEncryptor.ᐁ("ᓎᓗᒖᒾᒼ"))
			{
				cCultureFolder = Thread.CurrentThread.CurrentUICulture.Name;
			}
			DestroyFileInAppFolder(Path.Combine(cCultureFolder, StringEncryptor.ᐁ("ᓀᓒᓗᓍᓘᓠᒬᓘᓗᓏᓒᓐᒗᓡᓖᓕ")));
			DestroyFileInAppFolder(Path.Combine(cCultureFolder, StringEncryptor.ᐁ("ᒪᓙᓙᓀᓒᓗᓍᓘᓠᒗᓡᓖᓕ")));
		}

		private void DestroyGeneralPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
		}

		private void DestroyConversationPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
		}

		private void DestroyJournalPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
		}

		private void DestroyScriptPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
		}

		private void DestroyGraphicsPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
		}

		private void DestroyPropertyGridPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᒗᓡᓖᓕ"));
		}

		private void DestroyVersionControlPreferencesFiles()
		{
			DestroyFileInAppFolder(StringEncryptor.ᐁ("ᒿᓎᓛᓜᓒᓘᓗᒬᓘᓗᓝᓛᓘᓕᒗᓡᓖᓕ"));
		}

		private void DestroyPluginPrefrencesFiles()
		{
			String pPluginFilePath;
			foreach(INWN2Plugin plugin in NWN2ToolsetMainForm.PluginHost.Plugins)
			{
				pPluginFilePath = Path.Combine(PluginsFolder, plugin.Name + StringEncryptor.ᐁ("ᒗᓡᓖᓕ"));
				if(File.Exists(pPluginFilePath))
				{
					try
					{
						File.Delete(pPluginFilePath);
					}
					catch (Exception)
					{}
				}
			}
		}

		/// <summary>
		/// The Reset methods only swap in fresh defaults. They raise no events and write no files;
		/// call Apply to notify views, and Shutdown persists the new values.
		/// </summary>
		public void ResetGeneralPreferences()
		{
			_GeneralPreferences = new NWN2ToolsetGeneralPreferences();
		}

		public void ResetWindowPreferences()
		{
			_WindowPreferences = new NWN2ToolsetWindowPreferences();
		}

		public void ResetConversationPreferences()
		{
			_ConversationPreferences = new NWN2ToolsetConversationPreferences();
		}

		public void ResetJournalPreferences()
		{
			_JournalPreferences = new NWN2ToolsetJournalPreferences();
		}

		public void ResetScriptPreferences()
		{
			_ScriptPreferences = new NWN2ToolsetScriptPreferences();
		}

		public void ResetGraphicsPreferences()
		{
			_GraphicsPreferences = new NWN2ToolsetGraphicsPreferences();
		}

		public void ResetPropertyGridPreferences()
		{
			_PropertyGridPreferences = new NWN2ToolsetPropertyGridPreferences();
		}

		public void ResetVersionControlPreferences()
        {
            _VersionControlPreferences = new NWN2VersionControlManagerPreferences();
        }

        /// <summary>
        /// Tells every subscribed view to re-read its group, passing that group as the sender.
        /// Unlike Startup, this also raises the version control event.
        /// </summary>
        public void Apply()
        {
            if (NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged != null)
            {
                NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged(General, EventArgs.Empty);
            }
            if (NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged != null)
			{
				NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged(Conversation, EventArgs.Empty);
			}
			if(NWN2ToolsetJournalPreferences.JournalViewerPreferencesChanged != null)
			{
				NWN2ToolsetJournalPreferences.JournalViewerPreferencesChanged(Journal, EventArgs.Empty);
			}
			if(NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged != null)
			{
				NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged(Script, EventArgs.Empty);
			}
			if(NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
			{
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(Graphics, EventArgs.Empty);
			}
			if(NWN2ToolsetPropertyGridPreferences.PreferencesChanged != null)
			{
				NWN2ToolsetPropertyGridPreferences.PreferencesChanged(PropertyGrid, EventArgs.Empty);
			}
			if(NWN2VersionControlManagerPreferences.PreferencesChanged != null)
			{
				NWN2VersionControlManagerPreferences.PreferencesChanged(VersionControl, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Runs the same post-load step that LoadConversationPreferences, LoadJournalPreferences
		/// and LoadScriptPreferences perform, for the three groups that need it.
		/// </summary>
		public void RunAfterDeserialization()
		{
			Script.RunAfterDeserialize();
			Journal.RunAfterDeserialize();
			Conversation.RunAfterDeserialize();
		}

		/// <summary>
		/// Recomputed on every access from the local application data folder plus a fixed relative
		/// name. All group files except the culture-specific window files sit directly here.
		/// </summary>
		public static String AppFolder
		{
			get
			{
				return Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringEncryptor.ᐁ("ᒷᓀᒷᒛᒉᒽᓘᓘᓕᓜᓎᓝ"));
			}
		}

		/// <summary>
		/// A separate folder from AppFolder, also under local application data, holding one file
		/// per plugin.
		/// </summary>
		public static String PluginsFolder
		{
			get
			{
				return Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringEncryptor.ᐁ("ᒷᓀᒷᒛᒉᒽᓘᓘᓕᓜᓎᓝᓅᒹᓕᓞᓐᓒᓗᓜ"));
			}
		}

		/// <summary>
		/// Returns the live object, so changes made through it take effect in memory and are
		/// written at Shutdown.
		/// </summary>
		public NWN2ToolsetGeneralPreferences General
		{
			get
			{
				return _GeneralPreferences;
			}
		}

		public NWN2ToolsetWindowPreferences Windows
		{
			get
			{
				return _WindowPreferences;
			}
		}

		public NWN2ToolsetConversationPreferences Conversation
		{
			get
			{
				return _ConversationPreferences;
			}
		}
        
		public NWN2ToolsetJournalPreferences Journal
		{
			get
			{
				return _JournalPreferences;
			}
		}

		public NWN2ToolsetScriptPreferences Script
		{
			get
			{
				return _ScriptPreferences;
			}
		}

		/// <summary>
		/// The only group with a setter; assigning replaces the object that SaveGraphicsPreferences
		/// writes and Apply passes as sender.
		/// </summary>
		public NWN2ToolsetGraphicsPreferences Graphics
		{
			get
			{
				return _GraphicsPreferences;
			}
			set
			{
				_GraphicsPreferences = value;
			}
		 }

        public NWN2ToolsetPropertyGridPreferences PropertyGrid
        {
        get
        {
            return _PropertyGridPreferences;
        }
    }
    
    public NWN2VersionControlManagerPreferences VersionControl
    {
      get
      {
          return _VersionControlPreferences;
      }
    }
	
		/// <summary>
		/// The setter replaces the shared object; code that stored the old reference keeps using
		/// it.
		/// </summary>
		public static NWN2ToolsetPreferences Instance
		{
			get { return NWN2ToolsetPreferences._instance; }
			set { NWN2ToolsetPreferences._instance = value; }
		}
	}
}
