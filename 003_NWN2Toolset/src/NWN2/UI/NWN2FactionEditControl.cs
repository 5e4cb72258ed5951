/*
 * Lists the current module's factions, loaded once in the constructor, and lets a caller get or
 * set the selection by numeric faction ID. Each list item shows a faction name and keeps its ID in
 * Tag. SelectedFaction matches against those tags, and FactionSelected is raised when the user
 * activates an item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data.Factions;

namespace NWN2Toolset.NWN2.UI
{
    public class NWN2FactionEditControl : UserControl
    {
        private ListView m_oFactionList;

        private System.ComponentModel.Container components = null;

        public NWN2FactionEditControl()
        {
            InitializeComponent();

            // The factions are read from the application's loaded module at construction, so a
            // module must be available when the control is created.
            NWN2FactionCollection oFactionData = NWN2ToolsetMainForm.App.Module.FactionData.Factions;

            try
            {
                // BeginUpdate suspends redraw while items are added, and the finally block resumes
                // it even if enumeration throws.
                m_oFactionList.BeginUpdate();



                foreach (NWN2Faction oFaction in oFactionData)
                {
                    //don't add the first faction, it should not be used
                    if (oFaction.ID == 0)
                        continue;

                    ListViewItem oItem = new ListViewItem(oFaction.Name);

                    // SelectedFaction matches this ID and returns it.
                    oItem.Tag = oFaction.ID;

                    m_oFactionList.Items.Add(oItem);
                }
            }
            finally
            {
                m_oFactionList.EndUpdate();
            }

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2FactionEditControl));
            this.m_oFactionList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // m_oFactionList
            // 
            resources.ApplyResources(this.m_oFactionList, "m_oFactionList");
            this.m_oFactionList.MultiSelect = false;
            this.m_oFactionList.Name = "m_oFactionList";
            this.m_oFactionList.UseCompatibleStateImageBehavior = false;
            this.m_oFactionList.View = System.Windows.Forms.View.List;
            this.m_oFactionList.ItemActivate += new System.EventHandler(this.m_oFactionList_ItemActivate);
            // 
            // NWN2FactionEditControl
            // 
            this.Controls.Add(this.m_oFactionList);
            this.Name = "NWN2FactionEditControl";
            this.ResumeLayout(false);
        }

        public event EventHandler FactionSelected;

        /// <summary>
        /// The setter deselects items until it reaches the first one whose tag equals the value,
        /// selects it and stops. An ID that is not listed, such as the skipped 0, leaves every item
        /// deselected. The getter returns 0 when nothing is selected, so 0 stands for no selection.
        /// </summary>
        public UInt32 SelectedFaction
        {
            set
            {
                foreach (ListViewItem oItem in m_oFactionList.Items)
                {
                    if ((UInt32)oItem.Tag == value)
                    {
                        oItem.Selected = true;
                        return;
                    }
                    else
                    {
                        oItem.Selected = false;
                    }
                }
            }
            get
            {
                if (m_oFactionList.SelectedItems.Count == 0)
                    return (0);

                return (Convert.ToUInt32(m_oFactionList.SelectedItems[0].Tag));
            }
        }

        /// <summary>
        /// Raised with empty arguments; handlers read SelectedFaction to learn which faction was
        /// activated.
        /// </summary>
        void m_oFactionList_ItemActivate(object sender, EventArgs e)
        {
            if (FactionSelected != null)
            {
                FactionSelected(this, EventArgs.Empty);
            }
        }
    }
}
