/*
 * User control that lists the modules found in the "modules" folder under the resource base
 * directory, in two list groups. Files ending in .mod go in the File group by name, and
 * sub-folders holding a module.ifo go in the Directory group. The list fills once on Load, outside
 * design mode, and callers can rebuild it with RefreshModuleList. GetSelectedModules reports the
 * selected rows as two parallel lists, taking each row's location kind from its group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using OEIShared.IO;
using OEIShared.Utils;

using NWN2Toolset.NWN2.IO;

namespace NWN2Toolset.NWN2.UI
{
    public class NWN2ModuleListControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private bool m_bLoaded = false;
        private bool m_bDoneFirstPopulate = false;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ModuleListControl));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.FullRowSelect = true;
            this.listView1.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listView1.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listView1.Groups1")))});
            this.listView1.HideSelection = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // NWN2ModuleListControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Name = "NWN2ModuleListControl";
            this.Load += new System.EventHandler(this.NWN2ModuleListControl_Load);
            this.ResumeLayout(false);
        }

        public NWN2ModuleListControl()
        {
            InitializeComponent();
        }

        private void NWN2ModuleListControl_Load(object sender, EventArgs e)
        {
            m_bLoaded = true;
            // Skips the scan in the designer, and also when RefreshModuleList already ran before
            // Load, so a refresh done earlier is not repeated.
            if (!CommonUtils.DesignMode && !m_bDoneFirstPopulate)
            {
                RefreshModuleList();
            }
        }

        public void RefreshModuleList()
        {
            try
            {
                listView1.BeginUpdate();
                listView1.Items.Clear();
                // Items are cleared before the scan, so if GetFiles or GetDirectories throws, the
                // list stays partly filled or empty. The finally block still ends the update, and
                // the first-populate flag stays false.
                string[] files = Directory.GetFiles(Path.Combine(ResourceManager.Instance.BaseDirectory, "modules"), "*.mod");
                foreach (string file in files)
                {
                    var item = new ListViewItem(Path.GetFileName(file), listView1.Groups["File"]);
                    listView1.Items.Add(item);
                }
                string[] directories = Directory.GetDirectories(Path.Combine(ResourceManager.Instance.BaseDirectory, "modules"));
                foreach (string dir in directories)
                {
                    // Only sub-folders that contain a module.ifo file count as modules; any other
                    // folder is left out.
                    if (System.IO.File.Exists(Path.Combine(dir, "module.ifo")))
                    {
                        // Directory rows show the full path from GetDirectories, while File rows
                        // show only the file name.
                        var item = new ListViewItem(dir, listView1.Groups["Directory"]);
                        listView1.Items.Add(item);
                    }
                }
                // Set only after both scans finish, so Load can tell whether the list has been
                // filled.
                m_bDoneFirstPopulate = true;
            }
            finally
            {
                listView1.EndUpdate();
            }
        }

        public void GetSelectedModules(out List<string> cNames, out List<ModuleLocationType> cLocations)
        {
            cNames = new List<string>();
            cLocations = new List<ModuleLocationType>();
            foreach (ListViewItem item in listView1.SelectedItems)
            {
                // Both lists grow in step, so index i in cNames and in cLocations describe the
                // same row. Any row outside the File group is reported as Directory.
                cNames.Add(item.SubItems[0].Text);
                if (item.Group == listView1.Groups["File"])
                {
                    cLocations.Add(ModuleLocationType.File);
                }
                else
                {
                    cLocations.Add(ModuleLocationType.Directory);
                }
            }
        }
    }
}
