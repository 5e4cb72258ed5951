// OEIShared.CodeEditor.CodeEditor: working replacement of the maker's shared library (script editor settings kept in the user's settings files)
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using QWhale.Editor;

namespace OEIShared.CodeEditor
{
	// Settings live in <LocalApplicationData>/<SettingsDirectory>/: the global file holds the font and tabs,
	// the syntax file the editing aids. A missing file is written with the defaults.
	public class CodeEditor
	{
		public static string SettingsDirectory = "CodeEditor";
		public static string GlobalSettingsFile = "GlobalSettings.xml";
		public static string SyntaxSettingsFile = "SyntaxSettings.xml";

		private static CodeEditor s_cInstance;

		public string FontName = "Courier New";
		public float FontSize = 10f;
		public int TabSize = 4;
		public bool UseSpaces;
		public bool HighlightBraces = true;
		public bool AutoIndent = true;
		public bool Outlining = true;

		public CodeEditor()
		{
			s_cInstance = this;
			XmlElement cGlobal = Load(GlobalSettingsFile);
			if (cGlobal != null)
			{
				FontName = Read(cGlobal, "FontName", FontName);
				FontSize = float.Parse(Read(cGlobal, "FontSize", FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
				TabSize = int.Parse(Read(cGlobal, "TabSize", TabSize.ToString()));
				UseSpaces = bool.Parse(Read(cGlobal, "UseSpaces", UseSpaces.ToString()));
			}
			XmlElement cSyntax = Load(SyntaxSettingsFile);
			if (cSyntax != null)
			{
				HighlightBraces = bool.Parse(Read(cSyntax, "HighlightBraces", HighlightBraces.ToString()));
				AutoIndent = bool.Parse(Read(cSyntax, "AutoIndent", AutoIndent.ToString()));
				Outlining = bool.Parse(Read(cSyntax, "Outlining", Outlining.ToString()));
			}
			Save();
		}

		public static CodeEditor Instance
		{
			get { return s_cInstance; }
		}

		private static string PathOf(string sFile)
		{
			return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SettingsDirectory), sFile);
		}

		private static XmlElement Load(string sFile)
		{
			string sPath = PathOf(sFile);
			if (!File.Exists(sPath))
				return null;
			XmlDocument cDocument = new XmlDocument();
			try
			{
				cDocument.Load(sPath);
			}
			catch (XmlException)
			{
				return null;
			}
			return cDocument.DocumentElement;
		}

		private static string Read(XmlElement cRoot, string sName, string sDefault)
		{
			XmlNode cNode = cRoot.SelectSingleNode(sName);
			return cNode == null ? sDefault : cNode.InnerText;
		}

		public void Save()
		{
			Write(GlobalSettingsFile, "FontName", FontName, "FontSize", FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture), "TabSize", TabSize.ToString(), "UseSpaces", UseSpaces.ToString());
			Write(SyntaxSettingsFile, "HighlightBraces", HighlightBraces.ToString(), "AutoIndent", AutoIndent.ToString(), "Outlining", Outlining.ToString());
		}

		private static void Write(string sFile, params string[] aNamesAndValues)
		{
			XmlDocument cDocument = new XmlDocument();
			XmlElement cRoot = cDocument.CreateElement("Settings");
			cDocument.AppendChild(cRoot);
			for (int i = 0; i + 1 < aNamesAndValues.Length; i += 2)
			{
				XmlElement cElement = cDocument.CreateElement(aNamesAndValues[i]);
				cElement.InnerText = aNamesAndValues[i + 1];
				cRoot.AppendChild(cElement);
			}
			string sPath = PathOf(sFile);
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			cDocument.Save(sPath);
		}

		// Applies the settings to a script editor.
		public void PrepareCsEditor(SyntaxEdit cEditor)
		{
			cEditor.Font = new Font(FontName, FontSize);
			cEditor.Lines.TabSize = TabSize;
			cEditor.Lines.UseSpaces = UseSpaces;
			cEditor.Braces.BracesOptions = HighlightBraces ? BracesOptions.Highlight : BracesOptions.None;
			cEditor.IndentOptions = AutoIndent ? IndentOptions.AutoIndent : IndentOptions.None;
			cEditor.Outlining.OutlineOptions = Outlining ? OutlineOptions.DrawLines : OutlineOptions.None;
		}
	}
}
