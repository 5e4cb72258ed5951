// OEIShared.Utils.CommonUtils: working replacement of the maker's shared library (deep copy, file and stream helpers, focus and clipboard helpers)
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace OEIShared.Utils
{
	public interface IRunOnSerializationClone
	{
		void InitCtorData();
	}

	public static partial class CommonUtils
	{
		private static Control s_cInvokeControl;

		public static bool DesignMode
		{
			get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
		}

		// The control through which other threads reach the user interface thread.
		public static Control InvokeControl
		{
			get { return s_cInvokeControl; }
			set { s_cInvokeControl = value; }
		}

		// Deep copy through binary serialization; every IRunOnSerializationClone in the copy then runs InitCtorData.
		public static object SerializationClone(object oSource)
		{
			if (oSource == null)
				return null;
			object oClone;
			using (MemoryStream cStream = new MemoryStream())
			{
				BinaryFormatter cFormatter = new BinaryFormatter();
				cFormatter.Serialize(cStream, oSource);
				cStream.Position = 0;
				oClone = cFormatter.Deserialize(cStream);
			}
			RunOnClone(oClone, new Hashtable(new ReferenceComparer()));
			return oClone;
		}

		private class ReferenceComparer : IEqualityComparer
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		private static void RunOnClone(object oObject, Hashtable cVisited)
		{
			if (oObject == null || cVisited.ContainsKey(oObject))
				return;
			Type cType = oObject.GetType();
			if (cType.IsPrimitive || cType.IsEnum || oObject is string || oObject is Delegate || oObject is Pointer || oObject is MemberInfo)
				return;
			cVisited[oObject] = true;
			Array aArray = oObject as Array;
			if (aArray != null)
			{
				if (!cType.GetElementType().IsPrimitive)
				{
					foreach (object oItem in aArray)
						RunOnClone(oItem, cVisited);
				}
				return;
			}
			for (Type cLevel = cType; cLevel != null; cLevel = cLevel.BaseType)
			{
				foreach (FieldInfo cField in cLevel.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!cField.FieldType.IsPrimitive)
						RunOnClone(cField.GetValue(oObject), cVisited);
				}
			}
			if (oObject is IRunOnSerializationClone)
				((IRunOnSerializationClone)oObject).InitCtorData();
		}

		// Compares the readable public properties of two objects; the names of those that differ are added to cDifferences.
		public static bool ReflectionPropertyEquals(object oFirst, object oSecond, ref ArrayList cDifferences)
		{
			return PropertiesEqual(oFirst, oSecond, cDifferences == null ? (cDifferences = new ArrayList()) : cDifferences, 0);
		}

		private static bool PropertiesEqual(object oFirst, object oSecond, ArrayList cDifferences, int iDepth)
		{
			if (oFirst == null || oSecond == null)
				return oFirst == oSecond;
			bool bEqual = true;
			foreach (PropertyInfo cProperty in oFirst.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!cProperty.CanRead || cProperty.GetIndexParameters().Length > 0 || !cProperty.DeclaringType.IsInstanceOfType(oSecond))
					continue;
				object oA, oB;
				try
				{
					oA = cProperty.GetValue(oFirst, null);
					oB = cProperty.GetValue(oSecond, null);
				}
				catch (TargetInvocationException)
				{
					continue;
				}
				if (!ValuesEqual(oA, oB, iDepth))
				{
					if (cDifferences != null)
						cDifferences.Add(cProperty.Name);
					bEqual = false;
				}
			}
			return bEqual;
		}

		// Equal by Equals, item by item for collections, else (a few levels deep) property by property for objects of one type.
		private static bool ValuesEqual(object oA, object oB, int iDepth)
		{
			if (oA == null || oB == null)
				return oA == oB;
			if (oA.Equals(oB))
				return true;
			ICollection cA = oA as ICollection, cB = oB as ICollection;
			if (cA != null && cB != null)
			{
				if (cA.Count != cB.Count)
					return false;
				IEnumerator eA = cA.GetEnumerator(), eB = cB.GetEnumerator();
				while (eA.MoveNext() && eB.MoveNext())
				{
					if (!ValuesEqual(eA.Current, eB.Current, iDepth + 1))
						return false;
				}
				return true;
			}
			Type cType = oA.GetType();
			if (iDepth >= 3 || cType != oB.GetType() || cType.IsValueType || oA is string)
				return false;
			return PropertiesEqual(oA, oB, null, iDepth + 1);
		}

		// Opens a file for writing even where an existing file is read-only.
		public static FileStream CreateWriteStreamOverwriteReadOnly(string sFile, FileMode eMode, FileAccess eAccess, FileShare eShare)
		{
			if (File.Exists(sFile) && (File.GetAttributes(sFile) & FileAttributes.ReadOnly) != 0)
				File.SetAttributes(sFile, File.GetAttributes(sFile) & ~FileAttributes.ReadOnly);
			string sDir = Path.GetDirectoryName(sFile);
			if (!string.IsNullOrEmpty(sDir) && !Directory.Exists(sDir))
				Directory.CreateDirectory(sDir);
			return new FileStream(sFile, eMode, eAccess, eShare);
		}

		public static void WriteStreamToFile(Stream cStream, string sFile)
		{
			using (FileStream cFile = CreateWriteStreamOverwriteReadOnly(sFile, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				if (cStream.CanSeek)
					cStream.Position = 0;
				cStream.CopyTo(cFile);
			}
		}

		// Deletes a directory, clearing read-only flags first.
		public static void DeleteDirectory(string sDirectory, bool bRecursive)
		{
			if (!Directory.Exists(sDirectory))
				return;
			if (bRecursive)
			{
				foreach (string sFile in Directory.GetFiles(sDirectory, "*", SearchOption.AllDirectories))
					File.SetAttributes(sFile, FileAttributes.Normal);
			}
			Directory.Delete(sDirectory, bRecursive);
		}

		public static string StripIllegalPathChars(string sName)
		{
			if (sName == null)
				return null;
			StringBuilder sbResult = new StringBuilder(sName.Length);
			char[] aIllegal = Path.GetInvalidFileNameChars();
			foreach (char c in sName)
			{
				if (Array.IndexOf(aIllegal, c) < 0)
					sbResult.Append(c);
			}
			return sbResult.ToString();
		}

		public static bool ImplementsInterface(Type cType, Type cInterface)
		{
			return cType != null && cInterface.IsAssignableFrom(cType);
		}

		// True when the collection holds items and every one is of the type.
		public static bool IsCollectionOfType(ICollection cItems, Type cType)
		{
			if (cItems == null || cItems.Count == 0)
				return false;
			foreach (object oItem in cItems)
			{
				if (!cType.IsInstanceOfType(oItem))
					return false;
			}
			return true;
		}

		public static int ParseValueFromDecOrHex(string sValue)
		{
			sValue = sValue.Trim();
			if (sValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return Convert.ToInt32(sValue.Substring(2), 16);
			return int.Parse(sValue);
		}

		public static bool TryParseValueFromDecOrHex(string sValue, out uint nValue)
		{
			nValue = 0;
			if (sValue == null)
				return false;
			sValue = sValue.Trim();
			if (sValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return uint.TryParse(sValue.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out nValue);
			return uint.TryParse(sValue, out nValue);
		}

		// Comments in dialogue text stand in braces: bStrip removes them; otherwise the braces are replaced by
		// sOpen/sClose where given. bTrim trims the result.
		public static string ProcessDialogueComments(string sText, string sOpen, string sClose, bool bStrip, bool bTrim)
		{
			if (sText == null)
				return string.Empty;
			string sResult = Regex.Replace(sText, @"\{([^}]*)\}", delegate(Match cMatch)
			{
				if (bStrip)
					return string.Empty;
				return (sOpen ?? "{") + cMatch.Groups[1].Value + (sClose ?? "}");
			});
			return bTrim ? sResult.Trim() : sResult;
		}

		// Counts words separated by white space; tokens in angle brackets count only when bCountTokens is set.
		public static int GetWordCount(string sText, bool bCountTokens)
		{
			if (string.IsNullOrEmpty(sText))
				return 0;
			if (!bCountTokens)
				sText = Regex.Replace(sText, @"<[^>]*>", " ");
			return sText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
		}

		// Files a module's players need: everything but script sources and script debug files (and compiled scripts when bServerOnlyScripts).
		public static bool IsClientRequiredResource(string sFileName, bool bServerOnlyScripts)
		{
			string sExt = Path.GetExtension(sFileName).ToLowerInvariant();
			if (sExt == ".nss" || sExt == ".ndb")
				return false;
			if (bServerOnlyScripts && sExt == ".ncs")
				return false;
			return true;
		}

		// A string written as a 32-bit length followed by that many bytes.
		public static string ReadPascalIntString(BinaryReader cReader)
		{
			int iLength = cReader.ReadInt32();
			return Encoding.UTF8.GetString(cReader.ReadBytes(iLength));
		}

		public static Microsoft.DirectX.Vector3 ReadVector3(BinaryReader cReader)
		{
			float x = cReader.ReadSingle();
			float y = cReader.ReadSingle();
			float z = cReader.ReadSingle();
			return new Microsoft.DirectX.Vector3(x, y, z);
		}

		// One menu item per file of the directory matching the pattern, named by the file name without extension.
		public static MenuItem[] CreateMenuItemsForFiles(string sPattern, string sDirectory)
		{
			if (string.IsNullOrEmpty(sDirectory) || !Directory.Exists(sDirectory))
				return new MenuItem[0];
			string[] aFiles = Directory.GetFiles(sDirectory, sPattern);
			Array.Sort(aFiles, StringComparer.OrdinalIgnoreCase);
			MenuItem[] aItems = new MenuItem[aFiles.Length];
			for (int i = 0; i < aFiles.Length; i++)
			{
				aItems[i] = new MenuItem(Path.GetFileNameWithoutExtension(aFiles[i]));
				aItems[i].Tag = aFiles[i];
			}
			return aItems;
		}

		// Follows the focus from cStart down through the focused children; gives the first control of one of the types.
		public static bool DoesFocusChainContainTypes(Control cStart, out Control cFound, params Type[] aTypes)
		{
			for (Control c = cStart; c != null; c = FocusedChild(c))
			{
				foreach (Type cType in aTypes)
				{
					if (cType.IsInstanceOfType(c))
					{
						cFound = c;
						return true;
					}
				}
			}
			cFound = null;
			return false;
		}

		private static Control FocusedChild(Control c)
		{
			ContainerControl cContainer = c as ContainerControl;
			if (cContainer != null && cContainer.ActiveControl != null && cContainer.ActiveControl != c)
				return cContainer.ActiveControl;
			foreach (Control cChild in c.Controls)
			{
				if (cChild.ContainsFocus)
					return cChild;
			}
			return null;
		}

		private static TextBoxBase FocusedTextBox(Control cStart)
		{
			Control cFound;
			if (DoesFocusChainContainTypes(cStart, out cFound, typeof(TextBoxBase)))
				return (TextBoxBase)cFound;
			return null;
		}

		// The default clipboard handlers serve a focused text box; they return false when none has the focus.
		public static bool HandleDefaultCanCut(Control cStart, out bool bCanCut)
		{
			TextBoxBase cText = FocusedTextBox(cStart);
			bCanCut = cText != null && !cText.ReadOnly && cText.SelectionLength > 0;
			return cText != null;
		}

		public static bool HandleDefaultCanPaste(Control cStart, out bool bCanPaste)
		{
			TextBoxBase cText = FocusedTextBox(cStart);
			bCanPaste = cText != null && !cText.ReadOnly && Clipboard.ContainsText();
			return cText != null;
		}

		public static bool HandleDefaultCut(Control cStart)
		{
			TextBoxBase cText = FocusedTextBox(cStart);
			if (cText != null)
				cText.Cut();
			return cText != null;
		}

		public static bool HandleDefaultCopy(Control cStart)
		{
			TextBoxBase cText = FocusedTextBox(cStart);
			if (cText != null)
				cText.Copy();
			return cText != null;
		}

		public static bool HandleDefaultPaste(Control cStart)
		{
			TextBoxBase cText = FocusedTextBox(cStart);
			if (cText != null)
				cText.Paste();
			return cText != null;
		}
	}
}
