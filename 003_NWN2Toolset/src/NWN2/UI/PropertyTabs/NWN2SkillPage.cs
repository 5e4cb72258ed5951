/*
 * Provides a Skills tab for the property grid that shows a selected creature template's skills in
 * an NWN2SkillCollectionEditControl. Outside design mode, OnLoad docks and adds the control, sets
 * m_bLoaded and runs the first refresh. After that, each SelectedObjects assignment refreshes at
 * once. ControlsUpdate gives the control the skills of the last NWN2CreatureTemplate in the
 * selection, and hides both the tab and the control when the selection has none.
 */
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;
using OEIShared.Utils;
using System.Windows.Forms;
using System.ComponentModel;
using Demeanor;


namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	///<summary>
	///NWN2SkillPage
	///
	///Description:	This is the Skills property tab for when a creature
	///				is selected
	///</summary>
	class NWN2SkillPage : System.Windows.Forms.UserControl, INWN2PropertyPage
	{
		private bool m_bLoaded;
		private bool m_readOnly;
		private NWN2PropertyGrid mo_owningGrid;
		private object[] m_selectedObjects;
		private bool mb_Pageneeded;
		/// <summary>
		/// Created with the page but only added to Controls in OnLoad.
		/// </summary>
		private NWN2SkillCollectionEditControl mo_skillCollection = new NWN2SkillCollectionEditControl();

		public NWN2SkillPage()
		{
		    InitializeComponent();
		}

		#region INWN2PropertyPage interface
		public void PageGotFocus()
		{
		
		}

		public void PageLostFocus()
		{

		}

		public NWN2PropertyGrid OwningPropertyGrid
		{
			get
			{
				return mo_owningGrid;
			}

			set
			{
				mo_owningGrid = value;
			}
		}

        public void StringRefsUpdated()
        {
            // Passes the string refresh on so the skill control relabels itself.
            mo_skillCollection.UpdateControlText();
        }
		#endregion

        public object[]SelectedObjects
        {
            get
            {
                return m_selectedObjects;
            }
            set
            {
                if( m_selectedObjects != null )
                {
                    m_selectedObjects.Equals(  value );
                }

                m_selectedObjects = value;

                // Before load the selection is only stored; OnLoad applies it.
                if( m_bLoaded )
                {
                    ControlsUpdate();
                }
            }
        }


        public bool IsTabVisible
        {
            get
            {
                return mb_Pageneeded;
            }

            set
            {
                mb_Pageneeded = value;
            }
        }

        public bool NeedsSaving
        {
            get
            {
                // Reports no pending changes; the setter ignores its value.
                return false;
            }

            set
            {
                
            }
        }

        [ Browsable( false ) ]
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }

            set
            {
                m_readOnly = value;
                SetEnableState( !m_readOnly );
            }
        }

        public void ShutdownGraphics()
        {
        }

        private void SetEnableState( bool bState )
        {
          // Read-only disables the skill tree rather than hiding it.
          mo_skillCollection.SetTreeEnableState( bState );
        }

        private void ControlsUpdate()
        {
            // Cleared first so that a selection with no creature leaves no old skills behind.
            mo_skillCollection.Skills = null;
            
            if( m_selectedObjects == null )
            {
                return;
            }

            // With several creatures selected, each one overwrites the one before, so the last
            // creature's skills are shown.
            foreach( object o in m_selectedObjects )
            {
                NWN2CreatureTemplate oNCT = o as NWN2CreatureTemplate;

                if( oNCT != null )
                {
                    mo_skillCollection.Skills = oNCT.Skills;
                }
            }

            if( mo_skillCollection.Skills == null )
            {
                IsTabVisible = false;
                mo_skillCollection.Visible = false;
                mo_skillCollection.Hide();
                return;
            }

            IsTabVisible = true;
            mo_skillCollection.Visible = true;
            mo_skillCollection.Show();
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2SkillPage));

            this.SuspendLayout();
            resources.ApplyResources(this, StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
            this.Name = StringEncryptor.ᐁ("ᒷᓀᒷᒛᒼᓔᓒᓕᓕᒹᓊᓐᓎ");
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
		
		}

		private void OnLoad( object sender, System.EventArgs e )
		{
			if( !CommonUtils.DesignMode )
			{
				// Docking is set before the control is added, so it fills the page from its first
				// layout.
				mo_skillCollection.Dock = DockStyle.Fill;

			    this.Controls.Add(mo_skillCollection);

                m_bLoaded = true;
                ControlsUpdate();
			}
		}
        #endregion
	}
}
