// QWhale.Editor: working replacement of the QWhale SyntaxEdit code editor (text source, lines, selection, undo), built on a WinForms TextBox.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QWhale.Common;
using QWhale.Syntax;

namespace QWhale.Common
{
	public enum UpdateReason { Other, Insert, Delete, Clear }
}

namespace QWhale.Editor
{
	public enum BracesOptions { None, Highlight }

	public enum IndentOptions { None, AutoIndent }

	public enum OutlineOptions { None, DrawLines }

	/// <summary>Look settings kept for the designer: brace, gutter, hyper-text, outlining and spelling options.</summary>
	public class EditBraces { public BracesOptions BracesOptions; }
	public class EditGutter { public bool DrawLineBookmarks; }
	public class EditHyperText { public Color UrlColor; public FontStyle UrlStyle; }
	public class EditOutlining { public OutlineOptions OutlineOptions; }
	public class EditSpelling { public Color SpellColor; }

	/// <summary>
	/// Multi-line code editor. Positions are Points: X is the column and Y the line, both from 0.
	/// The text is re-parsed by the Lexer half a second after the last change.
	/// </summary>
	public class SyntaxEdit : TextBox
	{
		private EditSelection m_cSelection;
		private TextSource m_cSource;
		private EditStrings m_cLines;
		/// <summary>
		/// The parser here only receives the text as lines and re-parses it; the TextBox underneath
		/// draws all text in one colour, unlike the QWhale editor, which colours the text from its
		/// parser's results.
		/// </summary>
		private SyntaxParser m_cLexer = new CsParser();
		private Timer m_cReparseTimer = new Timer();
		private List<KeyValuePair<string, int>> m_cUndo = new List<KeyValuePair<string, int>>();
		private List<KeyValuePair<string, int>> m_cRedo = new List<KeyValuePair<string, int>>();
		private string m_sLastText = "";
		private int m_iLastCaret;
		private DateTime m_dLastEdit = DateTime.MinValue;
		private bool m_bRestoring;
		internal int m_iUpdate;
		/// <summary>
		/// These five settings objects are only held and handed out; nothing in this stub reads
		/// them, so setting them draws no brace highlights, gutter bookmarks, link colours, outline
		/// lines or spelling marks, unlike the QWhale editor, which draws them.
		/// </summary>
		private readonly EditBraces m_cBraces = new EditBraces();
		private readonly EditGutter m_cGutter = new EditGutter();
		private readonly EditHyperText m_cHyperText = new EditHyperText();
		private readonly EditOutlining m_cOutlining = new EditOutlining();
		private readonly EditSpelling m_cSpelling = new EditSpelling();

		public bool SyntaxErrorsHints;
		public bool CodeCompletionEnabled;
		public IndentOptions IndentOptions = IndentOptions.AutoIndent;

		public SyntaxEdit()
		{
			m_cSelection = new EditSelection(this);
			m_cSource = new TextSource(this);
			m_cLines = new EditStrings(this);
			Multiline = true;
			AcceptsTab = true;
			AcceptsReturn = true;
			WordWrap = false;
			HideSelection = false;
			MaxLength = int.MaxValue;
			ScrollBars = ScrollBars.Both;
			Font = new Font(FontFamily.GenericMonospace, 10f);
			m_cReparseTimer.Interval = 500;
			m_cReparseTimer.Tick += delegate { Reparse(); };
		}

		public SyntaxEdit(IContainer cContainer) : this()
		{
			cContainer.Add(this);
		}

		public EditSelection Selection { get { return m_cSelection; } }
		public TextSource Source { get { return m_cSource; } }
		public new EditStrings Lines { get { return m_cLines; } }
		public EditBraces Braces { get { return m_cBraces; } }
		public EditGutter Gutter { get { return m_cGutter; } }
		public EditHyperText HyperText { get { return m_cHyperText; } }
		public EditOutlining Outlining { get { return m_cOutlining; } }
		public EditSpelling Spelling { get { return m_cSpelling; } }

		/// <summary>Parser that builds the syntax tree of the text.</summary>
		public SyntaxParser Lexer
		{
			get { return m_cLexer; }
			set
			{
				m_cLexer = value;
				Reparse();
			}
		}

		/// <summary>Caret position (column, line).</summary>
		public Point Position
		{
			get { return IndexToPoint(SelectionStart); }
			set { MoveTo(value); }
		}

		public void MoveTo(Point cPosition)
		{
			Select(PointToIndex(cPosition), 0);
			ScrollToCaret();
		}

		public void MoveTo(int iColumn, int iLine)
		{
			MoveTo(new Point(iColumn, iLine));
		}

		/// <summary>Remembers a position as a character index for RestorePosition.</summary>
		public int StorePosition(Point cPosition)
		{
			return PointToIndex(cPosition);
		}

		public void RestorePosition(int iIndex)
		{
			Select(Math.Min(iIndex, TextLength), 0);
			ScrollToCaret();
		}

		/// <summary>Text position under a point of the control.</summary>
		public Point ScreenToText(Point cPoint)
		{
			return IndexToPoint(GetCharIndexFromPosition(cPoint));
		}

		internal int PointToIndex(Point cPosition)
		{
			string sText = Text;
			int iStart = 0;
			for (int iLine = 0; iLine < cPosition.Y; iLine++)
			{
				int iBreak = sText.IndexOf('\n', iStart);
				if (iBreak < 0)
					return sText.Length;
				iStart = iBreak + 1;
			}
			int iEnd = sText.IndexOf('\n', iStart);
			if (iEnd < 0)
				iEnd = sText.Length;
			else if (iEnd > iStart && sText[iEnd - 1] == '\r')
				iEnd--;
			return iStart + Math.Min(Math.Max(0, cPosition.X), iEnd - iStart);
		}

		internal Point IndexToPoint(int iIndex)
		{
			string sText = Text;
			int iLine = 0;
			int iStart = 0;
			for (int i = sText.IndexOf('\n'); i >= 0 && i < iIndex; i = sText.IndexOf('\n', i + 1))
			{
				iLine++;
				iStart = i + 1;
			}
			return new Point(iIndex - iStart, iLine);
		}

		internal void Reparse()
		{
			m_cReparseTimer.Stop();
			if (m_cLexer != null)
			{
				m_cLexer.Lines = Text.Replace("\r", "").Split('\n');
				m_cLexer.ReparseText();
			}
		}

		internal void ClearUndo()
		{
			m_cUndo.Clear();
			m_cRedo.Clear();
			m_sLastText = Text;
			m_iLastCaret = SelectionStart;
			m_dLastEdit = DateTime.MinValue;
		}

		/// <summary>Saves the text as one undo step (edits in a quick run share one step).</summary>
		internal void PushUndo()
		{
			m_cUndo.Add(new KeyValuePair<string, int>(m_sLastText, m_iLastCaret));
			if (m_cUndo.Count > 100)
				m_cUndo.RemoveAt(0);
			m_cRedo.Clear();
		}

		internal bool CanUndo() { return m_cUndo.Count > 0; }

		internal bool CanRedo() { return m_cRedo.Count > 0; }

		internal void Undo(bool bRedo)
		{
			List<KeyValuePair<string, int>> cFrom = bRedo ? m_cRedo : m_cUndo;
			if (cFrom.Count == 0)
				return;
			(bRedo ? m_cUndo : m_cRedo).Add(new KeyValuePair<string, int>(Text, SelectionStart));
			KeyValuePair<string, int> cState = cFrom[cFrom.Count - 1];
			cFrom.RemoveAt(cFrom.Count - 1);
			m_bRestoring = true;
			Text = cState.Key;
			Select(Math.Min(cState.Value, TextLength), 0);
			ScrollToCaret();
			Modified = true;
			m_bRestoring = false;
			m_dLastEdit = DateTime.MinValue;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!m_bRestoring && m_iUpdate == 0)
			{
				if ((DateTime.Now - m_dLastEdit).TotalMilliseconds > 700)
					PushUndo();
				m_dLastEdit = DateTime.Now;
				Modified = true;
			}
			m_sLastText = Text;
			m_iLastCaret = SelectionStart;
			base.OnTextChanged(e);
			m_cReparseTimer.Stop();
			m_cReparseTimer.Start();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || ReadOnly)
				return;
			if (e.KeyChar == '\t' && m_cLines.UseSpaces)
			{
				SelectedText = new string(' ', m_cLines.TabSize);
				e.Handled = true;
			}
			else if (e.KeyChar == '\r' && IndentOptions == IndentOptions.AutoIndent)
			{
				string sLine = m_cSelection.LineText(Position.Y);
				SelectedText = "\r\n" + sLine.Substring(0, sLine.Length - sLine.TrimStart(' ', '\t').Length);
				e.Handled = true;
			}
		}

		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
				m_cReparseTimer.Dispose();
			base.Dispose(bDisposing);
		}
	}

	public class EditStrings
	{
		private SyntaxEdit m_cEdit;
		public bool UseSpaces;
		public int TabSize = 4;

		internal EditStrings(SyntaxEdit cEdit)
		{
			m_cEdit = cEdit;
		}

		public string[] ToStringArray()
		{
			return m_cEdit.Text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
		}
	}

	public class EditSelection
	{
		private SyntaxEdit m_cEdit;
		public Color InActiveBackColor = SystemColors.Highlight;
		public Color InActiveForeColor = SystemColors.HighlightText;

		internal EditSelection(SyntaxEdit cEdit)
		{
			m_cEdit = cEdit;
		}

		public string SelectedText { get { return m_cEdit.SelectedText; } }

		public int SelectionStart
		{
			get { return m_cEdit.SelectionStart; }
			set { m_cEdit.SelectionStart = value; }
		}

		public int SelectionLength
		{
			get { return m_cEdit.SelectionLength; }
			set { m_cEdit.SelectionLength = value; }
		}

		/// <summary>Removes the selection (the text stays).</summary>
		public void Clear()
		{
			m_cEdit.SelectionLength = 0;
		}

		/// <summary>Deletes the selected text.</summary>
		public void Delete()
		{
			if (m_cEdit.SelectionLength > 0)
				m_cEdit.SelectedText = "";
		}

		public void SelectAll()
		{
			m_cEdit.SelectAll();
		}

		/// <summary>Selects the identifier under the caret.</summary>
		public void SelectWord()
		{
			string sText = m_cEdit.Text;
			int iStart = Math.Min(m_cEdit.SelectionStart, sText.Length);
			int iEnd = iStart;
			while (iStart > 0 && (char.IsLetterOrDigit(sText[iStart - 1]) || sText[iStart - 1] == '_'))
				iStart--;
			while (iEnd < sText.Length && (char.IsLetterOrDigit(sText[iEnd]) || sText[iEnd] == '_'))
				iEnd++;
			m_cEdit.Select(iStart, iEnd - iStart);
		}

		/// <summary>Selects the caret's line.</summary>
		public void SelectLine()
		{
			int iLine = m_cEdit.Position.Y;
			int iStart = m_cEdit.PointToIndex(new Point(0, iLine));
			m_cEdit.Select(iStart, LineText(iLine).Length);
			m_cEdit.ScrollToCaret();
		}

		internal string LineText(int iLine)
		{
			int iStart = m_cEdit.PointToIndex(new Point(0, iLine));
			return m_cEdit.Text.Substring(iStart, m_cEdit.PointToIndex(new Point(int.MaxValue, iLine)) - iStart);
		}

		public bool CanCut() { return m_cEdit.SelectionLength > 0 && !m_cEdit.ReadOnly; }
		public bool CanCopy() { return m_cEdit.SelectionLength > 0; }
		public bool CanPaste() { return !m_cEdit.ReadOnly && Clipboard.ContainsText(); }
		public void Cut() { m_cEdit.Cut(); }
		public void Copy() { m_cEdit.Copy(); }
		public void Paste() { m_cEdit.Paste(); }
	}

	/// <summary>The editor's text with caret-based editing and undo.</summary>
	public class TextSource
	{
		private SyntaxEdit m_cEdit;

		internal TextSource(SyntaxEdit cEdit)
		{
			m_cEdit = cEdit;
		}

		/// <summary>Whole text; setting it loads a new text (line breaks become CR LF) and clears undo and Modified.</summary>
		public string Text
		{
			get { return m_cEdit.Text; }
			set
			{
				m_cEdit.Text = Regex.Replace(value != null ? value : "", "\r?\n", "\r\n");
				m_cEdit.ClearUndo();
				m_cEdit.Modified = false;
			}
		}

		public bool ReadOnly
		{
			get { return m_cEdit.ReadOnly; }
			set { m_cEdit.ReadOnly = value; }
		}

		/// <summary>Starts a group of changes that undo as one step.</summary>
		public void BeginUpdate(UpdateReason eReason)
		{
			if (m_cEdit.m_iUpdate++ == 0)
				m_cEdit.PushUndo();
		}

		public void EndUpdate()
		{
			if (m_cEdit.m_iUpdate > 0)
				m_cEdit.m_iUpdate--;
		}

		/// <summary>Inserts text at the caret and moves the caret after it.</summary>
		public void Insert(string sText)
		{
			m_cEdit.SelectionLength = 0;
			m_cEdit.SelectedText = sText;
		}

		public void InsertFromFile(string sFileName)
		{
			Insert(Regex.Replace(File.ReadAllText(sFileName), "\r?\n", "\r\n"));
		}

		/// <summary>Deletes iCount characters from the caret on.</summary>
		public void DeleteRight(int iCount)
		{
			m_cEdit.Select(m_cEdit.SelectionStart, Math.Min(iCount, m_cEdit.TextLength - m_cEdit.SelectionStart));
			m_cEdit.SelectedText = "";
		}

		public void MoveTo(Point cPosition)
		{
			m_cEdit.MoveTo(cPosition);
		}

		public void MoveToLine(int iLine)
		{
			m_cEdit.MoveTo(new Point(0, iLine));
		}

		public bool CanUndo() { return m_cEdit.CanUndo(); }
		public bool CanRedo() { return m_cEdit.CanRedo(); }
		public void Undo() { m_cEdit.Undo(false); }
		public void Redo() { m_cEdit.Undo(true); }
	}
}
