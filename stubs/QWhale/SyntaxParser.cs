// QWhale.Syntax: working replacement of the QWhale syntax parser pieces used by script assist; a small parser for the C-like script language that lists top-level functions, parameters and variables.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;

namespace QWhale.Syntax
{
	public enum SyntaxOptions { None, CodeCompletion }

	/// <summary>Node types of the script syntax tree (NodeType of nodes and attributes).</summary>
	public static class NwScriptClassProxy
	{
		public enum SyntaxNodeTypes
		{
			Root = 0,
			Declaration = 9,
			VariableNode = 13,
			FunctionNode = 17,
			ParameterList = 20,
			ParameterNode = 21,
			Identifier = 22,
			DotName = 23,
			DotName_FunctionCall = 24,
			MLABString = 25,
			/// <summary>Attribute of a declaration: Name is the quoted source file ("" for the parsed text itself), Position its column and line.</summary>
			SourceFile = 158
		}
	}

	/// <summary>Gives the parser the text of a file named by #include.</summary>
	public interface IIncludeSource
	{
		string GetInclude(string sName);
	}

	public interface ISyntaxAttribute
	{
		string Name { get; }
		int NodeType { get; }
		Point Position { get; }
	}

	public interface ISyntaxNode
	{
		string Name { get; }
		int NodeType { get; }
		List<ISyntaxNode> ChildList { get; }
		int ChildCount { get; }
		bool HasChildren { get; }
		List<ISyntaxAttribute> AttributeList { get; }
		List<ISyntaxAttribute> Attributes { get; }
		bool HasAttributes { get; }
	}

	public class SyntaxAttribute : ISyntaxAttribute
	{
		private string m_sName;
		private int m_iNodeType;
		private Point m_cPosition;

		public SyntaxAttribute(string sName, int iNodeType, Point cPosition)
		{
			m_sName = sName;
			m_iNodeType = iNodeType;
			m_cPosition = cPosition;
		}

		public string Name { get { return m_sName; } }
		public int NodeType { get { return m_iNodeType; } }
		public Point Position { get { return m_cPosition; } }
	}

	public class SyntaxNode : ISyntaxNode
	{
		private string m_sName;
		private int m_iNodeType;
		private List<ISyntaxNode> m_cChildren = new List<ISyntaxNode>();
		private List<ISyntaxAttribute> m_cAttributes = new List<ISyntaxAttribute>();

		public SyntaxNode(string sName, int iNodeType)
		{
			m_sName = sName;
			m_iNodeType = iNodeType;
		}

		public string Name { get { return m_sName; } }
		public int NodeType { get { return m_iNodeType; } }
		public List<ISyntaxNode> ChildList { get { return m_cChildren; } }
		public int ChildCount { get { return m_cChildren.Count; } }
		public bool HasChildren { get { return m_cChildren.Count > 0; } }
		public List<ISyntaxAttribute> AttributeList { get { return m_cAttributes; } }
		public List<ISyntaxAttribute> Attributes { get { return m_cAttributes; } }
		public bool HasAttributes { get { return m_cAttributes.Count > 0; } }
	}

	/// <summary>Result of a parse; readers hold TreeLock while they walk it.</summary>
	public class SyntaxTree
	{
		private readonly Mutex m_cTreeLock = new Mutex();
		private ISyntaxNode m_cRoot = new SyntaxNode("root", (int)NwScriptClassProxy.SyntaxNodeTypes.Root);

		public Mutex TreeLock { get { return m_cTreeLock; } }

		public ISyntaxNode Root
		{
			get { return m_cRoot; }
			internal set { m_cRoot = value; }
		}
	}

	public abstract class SyntaxParser
	{
		private SyntaxTree m_cSyntaxTree = new SyntaxTree();
		private string[] m_aLines = new string[0];
		public SyntaxOptions Options;
		public IIncludeSource IncludeSource;

		public event EventHandler TextReparsed;

		public string[] Lines
		{
			get { return m_aLines; }
			set { m_aLines = value != null ? value : new string[0]; }
		}

		public SyntaxTree SyntaxTree { get { return m_cSyntaxTree; } }

		/// <summary>Parses Lines (and the files they include) into a new syntax tree, then raises TextReparsed.</summary>
		public void ReparseText()
		{
			SyntaxNode cRoot = new SyntaxNode("root", (int)NwScriptClassProxy.SyntaxNodeTypes.Root);
			Parse(m_aLines, "", cRoot, new List<string>());
			m_cSyntaxTree.TreeLock.WaitOne();
			m_cSyntaxTree.Root = cRoot;
			m_cSyntaxTree.TreeLock.ReleaseMutex();
			if (TextReparsed != null)
				TextReparsed(this, EventArgs.Empty);
		}

		/// <summary>Adds the declarations of one file to cRoot; sFile is "" for the parsed text itself.</summary>
		protected abstract void Parse(string[] aLines, string sFile, SyntaxNode cRoot, List<string> cIncluded);
	}

	/// <summary>Parser for the C-like script language: top-level functions (with their parameters) and variables.</summary>
	public class CsParser : SyntaxParser
	{
		private class Token
		{
			public string Text;
			public int Line;
			public int Column;
		}

		protected override void Parse(string[] aLines, string sFile, SyntaxNode cRoot, List<string> cIncluded)
		{
			List<string> cIncludes = new List<string>();
			List<Token> cTokens = Tokenize(aLines, cIncludes);
			foreach (string sInclude in cIncludes)
			{
				if (IncludeSource == null || cIncluded.Contains(sInclude.ToLower()))
					continue;
				cIncluded.Add(sInclude.ToLower());
				string sText = IncludeSource.GetInclude(sInclude);
				if (!string.IsNullOrEmpty(sText))
					Parse(sText.Replace("\r", "").Split('\n'), sInclude, cRoot, cIncluded);
			}
			int i = 0;
			while (i < cTokens.Count)
			{
				List<Token> cStatement = new List<Token>();
				int iParens = 0;
				for (; i < cTokens.Count; i++)
				{
					string sToken = cTokens[i].Text;
					iParens += sToken == "(" ? 1 : (sToken == ")" ? -1 : 0);
					if (iParens == 0 && (sToken == ";" || sToken == "{"))
						break;
					cStatement.Add(cTokens[i]);
				}
				bool bBody = i < cTokens.Count && cTokens[i].Text == "{";
				i++;
				if (bBody)
				{
					for (int iDepth = 1; i < cTokens.Count && iDepth > 0; i++)
						iDepth += cTokens[i].Text == "{" ? 1 : (cTokens[i].Text == "}" ? -1 : 0);
				}
				AddDeclaration(cStatement, bBody, sFile, cRoot);
			}
		}

		private static void AddDeclaration(List<Token> cStatement, bool bBody, string sFile, SyntaxNode cRoot)
		{
			int iParen = cStatement.FindIndex(delegate(Token t) { return t.Text == "("; });
			if (iParen >= 2 && IsIdentifier(cStatement[iParen - 1].Text))
			{
				Token cName = cStatement[iParen - 1];
				SyntaxNode cFunction = NewNode(cName.Text, NwScriptClassProxy.SyntaxNodeTypes.FunctionNode, cName, sFile);
				SyntaxNode cParameters = new SyntaxNode("()", (int)NwScriptClassProxy.SyntaxNodeTypes.ParameterList);
				cFunction.ChildList.Add(cParameters);
				foreach (List<Token> cPart in Split(cStatement.GetRange(iParen + 1, Math.Max(0, cStatement.Count - iParen - 2))))
				{
					if (cPart.Count < 2)
						continue;
					Token cParameter = cPart[cPart.Count - 1];
					SyntaxNode cParameterNode = new SyntaxNode(Join(cPart.GetRange(0, cPart.Count - 1)), (int)NwScriptClassProxy.SyntaxNodeTypes.ParameterNode);
					cParameterNode.ChildList.Add(new SyntaxNode(cParameter.Text, (int)NwScriptClassProxy.SyntaxNodeTypes.Identifier));
					cParameters.ChildList.Add(cParameterNode);
				}
				cRoot.ChildList.Add(cFunction);
			}
			else if (iParen < 0 && !bBody && cStatement.Count >= 2)
			{
				NwScriptClassProxy.SyntaxNodeTypes eType = cStatement[0].Text == "const" ? NwScriptClassProxy.SyntaxNodeTypes.VariableNode : NwScriptClassProxy.SyntaxNodeTypes.Declaration;
				foreach (List<Token> cPart in Split(cStatement))
				{
					if (cPart.Count > 0 && IsIdentifier(cPart[cPart.Count - 1].Text))
						cRoot.ChildList.Add(NewNode(cPart[cPart.Count - 1].Text, eType, cPart[cPart.Count - 1], sFile));
				}
			}
		}

		private static SyntaxNode NewNode(string sName, NwScriptClassProxy.SyntaxNodeTypes eType, Token cToken, string sFile)
		{
			SyntaxNode cNode = new SyntaxNode(sName, (int)eType);
			cNode.AttributeList.Add(new SyntaxAttribute("\"" + sFile + "\"", (int)NwScriptClassProxy.SyntaxNodeTypes.SourceFile, new Point(cToken.Column, cToken.Line)));
			return cNode;
		}

		/// <summary>Splits tokens at top-level commas; each part keeps only what stands before an '='.</summary>
		private static List<List<Token>> Split(List<Token> cTokens)
		{
			List<List<Token>> cParts = new List<List<Token>>();
			List<Token> cPart = new List<Token>();
			bool bValue = false;
			int iDepth = 0;
			foreach (Token cToken in cTokens)
			{
				iDepth += cToken.Text == "(" || cToken.Text == "[" ? 1 : (cToken.Text == ")" || cToken.Text == "]" ? -1 : 0);
				if (iDepth == 0 && cToken.Text == ",")
				{
					cParts.Add(cPart);
					cPart = new List<Token>();
					bValue = false;
				}
				else if (iDepth == 0 && cToken.Text == "=")
					bValue = true;
				else if (!bValue)
					cPart.Add(cToken);
			}
			cParts.Add(cPart);
			return cParts;
		}

		private static string Join(List<Token> cTokens)
		{
			return string.Join(" ", cTokens.ConvertAll(delegate(Token t) { return t.Text; }).ToArray());
		}

		private static bool IsIdentifier(string sText)
		{
			return sText.Length > 0 && (char.IsLetter(sText[0]) || sText[0] == '_');
		}

		/// <summary>Splits the lines into tokens, skipping comments and preprocessor lines (whose #include names it collects).</summary>
		private static List<Token> Tokenize(string[] aLines, List<string> cIncludes)
		{
			List<Token> cTokens = new List<Token>();
			bool bComment = false;
			for (int iLine = 0; iLine < aLines.Length; iLine++)
			{
				string sLine = aLines[iLine];
				if (!bComment && sLine.TrimStart().StartsWith("#"))
				{
					Match cMatch = Regex.Match(sLine, "^\\s*#include\\s+\"([^\"]+)\"");
					if (cMatch.Success)
						cIncludes.Add(cMatch.Groups[1].Value);
					continue;
				}
				int i = 0;
				while (i < sLine.Length)
				{
					if (bComment)
					{
						int iEnd = sLine.IndexOf("*/", i);
						bComment = iEnd < 0;
						i = iEnd < 0 ? sLine.Length : iEnd + 2;
						continue;
					}
					char c = sLine[i];
					if (char.IsWhiteSpace(c))
					{
						i++;
						continue;
					}
					if (c == '/' && i + 1 < sLine.Length && sLine[i + 1] == '/')
						break;
					if (c == '/' && i + 1 < sLine.Length && sLine[i + 1] == '*')
					{
						bComment = true;
						i += 2;
						continue;
					}
					int iStart = i;
					if (c == '"')
					{
						for (i++; i < sLine.Length && sLine[i] != '"'; i++)
						{
							if (sLine[i] == '\\')
								i++;
						}
						i = Math.Min(i + 1, sLine.Length);
					}
					else if (char.IsLetterOrDigit(c) || c == '_')
					{
						while (i < sLine.Length && (char.IsLetterOrDigit(sLine[i]) || sLine[i] == '_' || sLine[i] == '.'))
							i++;
					}
					else
						i++;
					Token cToken = new Token();
					cToken.Text = sLine.Substring(iStart, i - iStart);
					cToken.Line = iLine;
					cToken.Column = iStart;
					cTokens.Add(cToken);
				}
			}
			return cTokens;
		}
	}
}
