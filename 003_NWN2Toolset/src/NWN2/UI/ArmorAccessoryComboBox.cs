/*
 * Lets the user pick the model number of one armor accessory from a drop-down that lists only
 * numbers for which a matching model resource exists. Setting Creature or Accessory rebuilds the
 * list, but only after the control's Load event has run. Before that, the setters just store the
 * values, and Load does the first rebuild. A rebuild builds a model-name pattern from the
 * creature's appearance row, its gender and the accessory type. It then scans mdb resources for
 * names matching that pattern and lists their sorted numbers after a fixed 0 entry. Picking an
 * item writes the number back into Accessory and raises AccessoryChanged, while a rebuild never
 * raises it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data;
using OEIShared.IO.TwoDA;
using OEIShared.IO;
using OEIShared.Utils;
using NWN2Toolset.NWN2.UI;
using NWN2Game;
namespace NWN2Toolset.NWN2.UI
{
    public class ArmorAccessoryComboBox : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox m_CmbNumbers;
        /// <summary>
        /// Backing delegate for AccessoryChanged. It is invoked only when the user picks an item,
        /// never when the list is rebuilt.
        /// </summary>
        private EventHandler m_AccessoryChanged;
        /// <summary>
        /// False until Load runs, so property setters assigned before the control is loaded do not
        /// rebuild the list. Load then does that rebuild once.
        /// </summary>
        private bool m_bInitialized = false;
#pragma warning disable 169
        private static Regex rxAccessoryNumber = new Regex(@"_([\d]{2,3})\.mdb");
#pragma warning restore 169
        private NWN2ArmorAccessory m_Accessory;
        private NWN2CreatureTemplate m_Creature;
        /// <summary>
        /// Set for the whole of RefreshControl, so clearing, refilling and selecting items there
        /// neither writes back into Accessory nor raises AccessoryChanged.
        /// </summary>
        private bool m_suspendEvents = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArmorAccessoryComboBox));
            this.m_CmbNumbers = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_CmbNumbers
            // 
            resources.ApplyResources(this.m_CmbNumbers, "m_CmbNumbers");
            this.m_CmbNumbers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CmbNumbers.FormattingEnabled = true;
            this.m_CmbNumbers.MinimumSize = new System.Drawing.Size(80, 0);
            this.m_CmbNumbers.Name = "m_CmbNumbers";
            this.m_CmbNumbers.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexUIChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_CmbNumbers);
            this.Name = "ArmorAccessoryComboBox";
            this.Load += new EventHandler(ArmorAccessoryComboBox_Load);
            this.ResumeLayout(false);
        }
        public ArmorAccessoryComboBox()
        {
            InitializeComponent();
        }
        private void OnSelectedIndexUIChanged(object sender, EventArgs e)
        {
            if (m_suspendEvents || CommonUtils.DesignMode) { return; }
            try
            {
                // Items are boxed bytes, so this reads back the chosen number. Any exception in
                // this block is swallowed, which leaves Accessory unchanged and raises no event.
                byte nSelected = Convert.ToByte(m_CmbNumbers.SelectedItem);
                if (Accessory != null) { Accessory.Accessory = nSelected; }
                if (m_AccessoryChanged != null) { m_AccessoryChanged(this, EventArgs.Empty); }
            }
            catch (System.Exception)
            {
            }
        }
        private void ArmorAccessoryComboBox_Load(object sender, System.EventArgs e)
        {
            m_bInitialized = true;
            if (!CommonUtils.DesignMode) { RefreshControl(); }
        }
        private void RefreshControl()
        {
            try
            {
                // The fixed 0 item is added before the null checks, so 0 is listed even when there
                // is no creature or accessory. An early return still reaches the finally block,
                // which ends the update and clears the suspend flag.
                m_suspendEvents = true;
                m_CmbNumbers.BeginUpdate();
                m_CmbNumbers.Items.Clear();
                m_CmbNumbers.Items.Add((byte)0);
                if (Creature == null || Accessory == null) { return; }
                // Selecting 0 here keeps it selected if the scan below finds no matches or returns
                // early.
                if (Accessory.Accessory == 0) { m_CmbNumbers.SelectedIndex = 0; }
                TwoDAFile d = TwoDAManager.Instance.Get("appearance");
                TwoDAColumn modelNameColumn = d["ModelName"];
                string strModelName = modelNameColumn[Creature.AppearanceType.Row];
                if (strModelName == string.Empty) { return; }
                // Any '?' in the model name becomes F for a female creature and M for any other
                // gender.
                strModelName = strModelName.Replace('?', Creature.Gender == CreatureGender.Female ? 'F' : 'M');
                string accessoryName = NWN2GameGlobals.g_pcAccessoryNames[(int)Accessory.AccessoryType];
                // Example: a model name "AM" and accessory name "B" give a pattern matching
                // "mAM_B_07.mdb" in any letter case, with "07" captured as number.
                Regex rxNumbers = new Regex("m" + strModelName + "_" + accessoryName + @"_(?<number>[\d]{2,3})\.mdb", RegexOptions.IgnoreCase);
                OEIShared.Utils.OEIGenericCollectionWithEvents<IResourceEntry> allResources = ResourceManager.Instance.FindEntriesByRegex(rxNumbers, BWResourceTypes.GetResourceType("mdb"));
                List<Byte> intList = new List<Byte>();
                foreach (IResourceEntry entry in allResources)
                {
                    Match m = rxNumbers.Match(entry.ResRef.Value);
                    if (m.Success)
                    {
                        Byte val = 0;
                        // A three-digit number above 255 does not fit in a byte, so it fails to
                        // parse and is skipped.
                        if (Byte.TryParse(m.Groups["number"].Value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out val))
                        {
                            intList.Add(val);
                        }
                    }
                }
                intList.Sort();
                object[] numberItems = new object[intList.Count];
                for (int i = 0; i < intList.Count; i++) { numberItems[i] = intList[i]; }
                m_CmbNumbers.Items.AddRange(numberItems);
                // Shifting the list by one lines its indices up with the combo items, whose first
                // entry is the fixed 0. Example: found numbers 3 and 1 give items 0, 1, 3, and an
                // Accessory value of 3 selects index 2. A value that is not found leaves the
                // selection unchanged.
                intList.Insert(0, 0);
                if (Accessory != null && intList.Contains(Accessory.Accessory)) { m_CmbNumbers.SelectedIndex = intList.IndexOf(Accessory.Accessory); }
            }
            finally
            {
                m_CmbNumbers.EndUpdate();
                m_suspendEvents = false;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NWN2CreatureTemplate Creature
        {
            get { return m_Creature; }
            set
            {
                if (CommonUtils.DesignMode) { return; }
                m_Creature = value;
                // Design-mode assignments are ignored. At runtime the list rebuilds only once Load
                // has run.
                if (m_bInitialized) { RefreshControl(); }
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NWN2ArmorAccessory Accessory
        {
            get { return m_Accessory; }
            set
            {
                if (CommonUtils.DesignMode) { return; }
                m_Accessory = value;
                if (m_bInitialized) { RefreshControl(); }
            }
        }
        public event EventHandler AccessoryChanged
        {
            add { m_AccessoryChanged += value; }
            remove { m_AccessoryChanged -= value; }
        }
    }
}
