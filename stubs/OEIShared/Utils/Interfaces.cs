// OEIShared.Utils interfaces (IStubEditable, IScriptCompiler, previewers), OEIXmlReader, XmlUtils, OEIExceptionLogger: working replacement of the maker's shared library
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using OEIShared.IO;
using OEIShared.IO.TwoDA;

namespace OEIShared.Utils
{
	// An object whose data loads on demand; while unloaded a light stub stands in the property grid.
	public interface IStubEditable
	{
		bool Loaded { get; }
		object PropertyGridObject { get; }
		void Demand();
		void Release();
	}

	public interface IScriptCompiler
	{
		bool GenerateDebugInfo { get; set; }
		string CompileFile(string sName, string sDirectory);
		NWN2ScriptParameterCollection GetParametersForScript(string sName, string sDirectory);
	}

	public interface IResourcePreviewer
	{
		UserControl PreviewControl { get; }
		IResourceEntry PreviewTarget { set; }
	}

	public interface I2DAPreviewer
	{
		TwoDAReference PreviewTarget { set; }
	}

	public static class OEIExceptions
	{
		public const string ExpectedPick = "A pick result was expected.";
	}

	// Appends exceptions to a log file in the user's local application data folder.
	public class OEIExceptionLogger
	{
		private static OEIExceptionLogger s_cInstance = new OEIExceptionLogger();
		private string m_sLogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OEIExceptions.log");

		public static OEIExceptionLogger Instance
		{
			get { return s_cInstance; }
		}

		public string LogFile
		{
			get { return m_sLogFile; }
		}

		public void ResetLogFile()
		{
			lock (this)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(m_sLogFile));
				File.WriteAllText(m_sLogFile, string.Empty);
			}
		}

		public static void LogException(Exception cException)
		{
			lock (s_cInstance)
			{
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(s_cInstance.m_sLogFile));
					File.AppendAllText(s_cInstance.m_sLogFile, DateTime.Now.ToString("u") + " " + cException + Environment.NewLine);
				}
				catch (IOException)
				{
					Console.Error.WriteLine(cException);
				}
			}
		}
	}

	// Values written as child elements <name>value</name>, invariant culture.
	public static class XmlUtils
	{
		public static void WriteValue(XmlDocument cDocument, XmlElement cParent, string sName, object oValue)
		{
			XmlElement cElement = cDocument.CreateElement(sName);
			cElement.InnerText = Convert.ToString(oValue, CultureInfo.InvariantCulture);
			cParent.AppendChild(cElement);
		}

		public static void WriteColor(XmlDocument cDocument, XmlElement cParent, string sName, Color cColor)
		{
			WriteValue(cDocument, cParent, sName, cColor.ToArgb().ToString("X8"));
		}
	}

	// Reads the child elements of the current group; EnterGroup steps into a child element and ExitGroup back out.
	public class OEIXmlReader
	{
		private XmlDocument m_cDocument;
		private XmlNode m_cCurrent;
		private Stack<XmlNode> m_cGroups = new Stack<XmlNode>();

		public OEIXmlReader(XmlDocument cDocument, XmlElement cRoot)
		{
			m_cDocument = cDocument;
			m_cCurrent = cRoot;
		}

		public XmlNode CurrentNode
		{
			get { return m_cCurrent; }
		}

		public bool EnterGroup(string sName)
		{
			XmlNode cChild = m_cCurrent == null ? null : m_cCurrent.SelectSingleNode(sName);
			if (cChild == null && m_cCurrent != null && m_cCurrent.Name == sName)
				cChild = m_cCurrent;
			if (cChild == null)
				return false;
			m_cGroups.Push(m_cCurrent);
			m_cCurrent = cChild;
			return true;
		}

		public void ExitGroup()
		{
			if (m_cGroups.Count > 0)
				m_cCurrent = m_cGroups.Pop();
		}

		public string ReadString(string sName)
		{
			XmlNode cNode = m_cCurrent == null ? null : m_cCurrent.SelectSingleNode(sName);
			return cNode == null ? string.Empty : cNode.InnerText;
		}

		public float ReadFloat(string sName)
		{
			float fValue;
			float.TryParse(ReadString(sName), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
			return fValue;
		}

		public Color ReadColor(string sName)
		{
			int iArgb;
			if (int.TryParse(ReadString(sName), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iArgb))
				return Color.FromArgb(iArgb);
			return Color.Empty;
		}
	}
}
