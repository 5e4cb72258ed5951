// OEIShared.UI.SEFGroupTreeControl/AnimationToolbar: working replacement of the maker's shared library (effect tree and animation tool bar)
using System;
using System.Collections;
using System.Windows.Forms;
using OEIShared.Effects;

namespace OEIShared.UI
{
	// Shows effect groups with their events; the selected group or event is the Selection.
	public class SEFGroupTreeControl : UserControl
	{
		private TreeView m_cTree = new TreeView();
		private SEFGroupCollection m_cGroups;

		public event EventHandler SelectionChanged;

		public SEFGroupTreeControl()
		{
			m_cTree.Dock = DockStyle.Fill;
			m_cTree.HideSelection = false;
			m_cTree.AfterSelect += delegate
			{
				if (SelectionChanged != null)
					SelectionChanged(this, EventArgs.Empty);
			};
			Controls.Add(m_cTree);
		}

		public SEFGroupCollection Groups
		{
			get { return m_cGroups; }
			set
			{
				m_cGroups = value;
				RefreshTreeList();
			}
		}

		public object[] Selection
		{
			get { return m_cTree.SelectedNode == null ? new object[0] : new object[] { m_cTree.SelectedNode.Tag }; }
		}

		// Rebuilds the tree from the groups, keeping the selected object selected.
		public void RefreshTreeList()
		{
			object oSelected = m_cTree.SelectedNode == null ? null : m_cTree.SelectedNode.Tag;
			m_cTree.BeginUpdate();
			m_cTree.Nodes.Clear();
			if (m_cGroups != null)
			{
				foreach (SEFGroup cGroup in m_cGroups)
				{
					TreeNode cGroupNode = m_cTree.Nodes.Add(cGroup.ToString());
					cGroupNode.Tag = cGroup;
					foreach (SEFEvent cEvent in cGroup.Events)
					{
						TreeNode cEventNode = cGroupNode.Nodes.Add(cEvent.ToString());
						cEventNode.Tag = cEvent;
						if (cEvent == oSelected)
							m_cTree.SelectedNode = cEventNode;
					}
					if (cGroup == oSelected)
						m_cTree.SelectedNode = cGroupNode;
					cGroupNode.Expand();
				}
			}
			m_cTree.EndUpdate();
		}
	}

	// Play and stop buttons for the animations of the selected display objects.
	public class AnimationToolbar : TD.SandBar.ToolBar
	{
		private TD.SandBar.ButtonItem m_cPlay = new TD.SandBar.ButtonItem();
		private TD.SandBar.ButtonItem m_cStop = new TD.SandBar.ButtonItem();
		private ICollection m_cSelection;
		private bool m_bLoop;
		private bool m_bPlaying;

		public event EventHandler PlayingChanged;

		public AnimationToolbar()
		{
			m_cPlay.Text = "Play";
			m_cStop.Text = "Stop";
			m_cPlay.Activate += delegate { SetPlaying(true); };
			m_cStop.Activate += delegate { SetPlaying(false); };
			Items.AddRange(new TD.SandBar.ToolbarItemBase[] { m_cPlay, m_cStop });
		}

		public bool Loop { get { return m_bLoop; } set { m_bLoop = value; } }
		public bool Playing { get { return m_bPlaying; } }

		// The display objects whose animations the bar plays.
		public ICollection Selection
		{
			get { return m_cSelection; }
			set { m_cSelection = value; }
		}

		private void SetPlaying(bool bPlaying)
		{
			m_bPlaying = bPlaying && m_cSelection != null && m_cSelection.Count > 0;
			m_cPlay.Enabled = !m_bPlaying;
			m_cStop.Enabled = m_bPlaying;
			if (PlayingChanged != null)
				PlayingChanged(this, EventArgs.Empty);
		}
	}
}
