/*
 * Edits a single creature template through a property tab: names, tag, subrace, appearance,
 * gender, challenge rating, alignment, four class rows, starting package and conversation
 * interruptibility. Assigning SelectedObjects is the entry point: it unhooks the change handlers,
 * builds the lookup lists once through InitializeTab, then either loads the template into the
 * controls with UpdateTabContents or blanks them with InvalidateTab, and finally rehooks the
 * handlers. Once hooked, each handler checks ControlIsValidForProcessing and writes its control's
 * value straight into the template returned by getSelectedTemplate; class edits then reload the
 * whole tab. classesArray is the shared table that pairs each class row with its combo box and
 * level box, and every class loop goes through it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.IO.TwoDA;
using OEIShared.IO;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.Views;




namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
    public partial class NWN2CreatureBasics : UserControl, INWN2PropertyPage
    {
        /// <summary>
        /// Row index into the first dimension of classesArray: row 0 holds the class combo boxes,
        /// row 1 the level boxes. Count equals 2, which matches the array's first dimension.
        /// </summary>
        enum ClassColumns
        {
            Class = 0,
            Level,

            Count
        } ;

        /// <summary>
        /// Grid hosting this page; UpdateClass reassigns its selection after a class edit.
        /// </summary>
        private NWN2PropertyGrid owninggrid;
        /// <summary>
        /// The current selection; the tab acts only when it holds exactly one NWN2CreatureTemplate.
        /// </summary>
        private object[] objects;
        private bool _bIsTabVisible;
        private bool dontsave;
        /// <summary>
        /// Set only at the end of a fully successful InitializeTab. While false, every handler is
        /// ignored and InitializeTab is retried on the next update.
        /// </summary>
        private bool initializedtab;
        /// <summary>
        /// A [2, 4] table: column i is class row i, with its ComboBox in row Class and its
        /// NumericUpDown in row Level. It is filled once by inithandlepipe.
        /// </summary>
        private object[,] classesArray;
        /// <summary>
        /// Backing value for ReadOnly; its setter also switches the control groups on or off.
        /// </summary>
        private bool isreadonly;

        public NWN2CreatureBasics()
        {
            InitializeComponent();

           
            
        }


        /// <summary>
        /// Disposes the designer's component container along with the control itself.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();

                
            }
            base.Dispose( disposing );
        }


        #region INWN2PropertyPage Members

        #region INWN2PropertyPage Members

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
                return owninggrid;
            }
            set
            {
                owninggrid = value;
            }
        }

        public void StringRefsUpdated()
        {
        }

        /// <summary>
        /// Selection setter that drives every reload of the tab.
        /// </summary>
        [Browsable( false )]
        public object[] SelectedObjects
        {
            get
            {
                return objects;
            }
            set
            {
                try
                {
                    // Unhooking first means the programmatic control updates below do not flow
                    // back into the template through the change handlers.
                    UnhookEvents(); 
                    // Array Equals is reference equality, so any newly assigned array counts as a
                    // change, even one with the same contents. On the very first assignment
                    // objects is still null, so no blanking happens.
                    bool changedSelection = ( objects != null && !this.objects.Equals( value ) );
                    objects = value;

                    if( changedSelection )
                    {
                        InvalidateTab();
                    }

                    
                   
                    // Loads the controls if the tab is visible, and otherwise only marks whether
                    // the page applies.
                    ConditionalUpdateTab();
                }
                finally
                {
                    // In finally so the handlers come back even if loading throws. HookEvents runs
                    // only after UnhookEvents, so each subscription is attached once.
                    HookEvents();
                }
            }
        }

        /// <summary>
        /// Edits are written into the template as they happen, so this page never reports pending
        /// changes and ignores assignments.
        /// </summary>
        public bool NeedsSaving
        {
            get
            {
                return false;
            }
            set
            {
            }
        }



        public bool IsTabVisible
        {
            get
            {
                return _bIsTabVisible;
            }
            set
            {
                _bIsTabVisible = value;
            }
        }

        /// <summary>
        /// Disables or enables all control groups together; see EnableControls.
        /// </summary>
        [Browsable( false )]
        public bool ReadOnly
        {
            get
            {
                return isreadonly;
            }

            set
            {
                isreadonly = value;
                EnableControls( !isreadonly );
            }

        }

        public void ShutdownGraphics()
        {
        }

        #endregion


        #endregion

        /// <summary>
        /// Subscribes the change handlers. It must list exactly the same subscriptions as
        /// UnhookEvents, or a handler gets attached twice and writes twice. Button and check box
        /// clicks are wired permanently in InitializeComponent instead.
        /// </summary>
        private void HookEvents()
        {
            startpkgcmbbox.SelectedIndexChanged += new EventHandler( startpkgcmbbox_SelectedIndexChanged );

            classcmbbox3.SelectedIndexChanged += new EventHandler( UpdateClass );
            classcmbbox0.SelectedIndexChanged += new EventHandler( UpdateClass );

            // Each level box reacts both to value changes and to losing focus, so the class write
            // also runs again when the user leaves the box.
            classnumbox0.ValueChanged += new EventHandler( UpdateClass_LvlChanged );
            classnumbox0.Leave += new EventHandler( UpdateClass_LvlChanged );

            classnumbox1.ValueChanged += new EventHandler( UpdateClass_LvlChanged );
            classnumbox1.Leave += new EventHandler( UpdateClass_LvlChanged );

            classnumbox2.ValueChanged += new EventHandler( UpdateClass_LvlChanged );
            classnumbox2.Leave += new EventHandler( UpdateClass_LvlChanged );

            classnumbox3.ValueChanged += new EventHandler( UpdateClass_LvlChanged );
            classnumbox3.Leave += new EventHandler( UpdateClass_LvlChanged );

            classcmbbox1.SelectedIndexChanged += new EventHandler( UpdateClass );
            classcmbbox2.SelectedIndexChanged += new EventHandler( UpdateClass );

            // ValueChanged only refreshes the number label, while Scroll, which comes from user
            // dragging, is the event that writes the alignment to the template.
            lawfulSlider.ValueChanged += new System.EventHandler( this.lawfulSlider_ValueChanged );
            lawfulSlider.Scroll += new System.EventHandler( this.lawfulSlider_Scroll );
            goodSlider.ValueChanged += new EventHandler( goodSlider_ValueChanged );
            goodSlider.Scroll += new EventHandler( goodSlider_Scroll );

            cbvalueud.ValueChanged += new System.EventHandler( this.cbvalueud_ValueChanged );

            tagtxtbox.TextChanged += new EventHandler( tagtxtbox_TextChanged );

            gendercmbbox.SelectedIndexChanged += new EventHandler( gendercmbbox_SelectedIndexChanged );

            
            typecmbbox.SelectedIndexChanged += new EventHandler( typecmbbox_SelectedIndexChanged );
            racecmbbox.SelectedIndexChanged += new EventHandler( racecmbbox_SelectedIndexChanged );

            fnametxtbox.TextChanged += new EventHandler( fnametxtbox_TextChanged );
            lnametxtbox.TextChanged += new EventHandler( lnametxtbox_TextChanged );

            

        }

        /// <summary>
        /// Removing a handler that is not attached does nothing, so calling this before the first
        /// HookEvents is harmless.
        /// </summary>
        private void UnhookEvents()
        {
            startpkgcmbbox.SelectedIndexChanged -= new EventHandler( startpkgcmbbox_SelectedIndexChanged );

            classcmbbox3.SelectedIndexChanged -= new EventHandler( UpdateClass );
            classcmbbox0.SelectedIndexChanged -= new EventHandler( UpdateClass );

            classnumbox0.ValueChanged -= new EventHandler( UpdateClass_LvlChanged );
            classnumbox0.Leave -= new EventHandler( UpdateClass_LvlChanged );

            classnumbox1.ValueChanged -= new EventHandler( UpdateClass_LvlChanged );
            classnumbox1.Leave -= new EventHandler( UpdateClass_LvlChanged );

            classnumbox2.ValueChanged -= new EventHandler( UpdateClass_LvlChanged );
            classnumbox2.Leave -= new EventHandler( UpdateClass_LvlChanged );

            classnumbox3.ValueChanged -= new EventHandler( UpdateClass_LvlChanged );
            classnumbox3.Leave -= new EventHandler( UpdateClass_LvlChanged );

            classcmbbox1.SelectedIndexChanged -= new EventHandler( UpdateClass );
            classcmbbox2.SelectedIndexChanged -= new EventHandler( UpdateClass );

            lawfulSlider.ValueChanged -= new System.EventHandler( this.lawfulSlider_ValueChanged );
            lawfulSlider.Scroll -= new System.EventHandler( this.lawfulSlider_Scroll );

            goodSlider.ValueChanged -= new EventHandler( goodSlider_ValueChanged );
            goodSlider.Scroll -= new EventHandler( goodSlider_Scroll );


            

            cbvalueud.ValueChanged -= new System.EventHandler( this.cbvalueud_ValueChanged );

            tagtxtbox.TextChanged -= new EventHandler( tagtxtbox_TextChanged );

            gendercmbbox.SelectedIndexChanged -= new EventHandler( gendercmbbox_SelectedIndexChanged );

            typecmbbox.SelectedIndexChanged -= new EventHandler( typecmbbox_SelectedIndexChanged );
            racecmbbox.SelectedIndexChanged -= new EventHandler( racecmbbox_SelectedIndexChanged );

            fnametxtbox.TextChanged -= new EventHandler( fnametxtbox_TextChanged );
            lnametxtbox.TextChanged -= new EventHandler( lnametxtbox_TextChanged );

        }

        /// <summary>
        /// Builds the lookup lists if needed, then decides whether the page applies. With a single
        /// creature template selected it loads the controls, but only while the control is visible.
        /// Otherwise the controls are blanked.
        /// </summary>
        private void ConditionalUpdateTab()
        {
            if(!initializedtab)
            {
                InitializeTab();
            }

            if(initializedtab)
            {
                if(SelectedObjects != null && SelectedObjects.Length == 1 && SelectedObjects[0] is NWN2CreatureTemplate)
                {
                    IsTabVisible = true;
                    // When hidden, loading waits for NWN2ObjectBasics_VisibleChanged to call this
                    // method again.
                    if(this.Visible)
                    {
                        UpdateTabContents(SelectedObjects[0] as NWN2CreatureTemplate);
                    }
                }
                else
                {
                    IsTabVisible = false;
                    InvalidateTab();
                }
            }

           
            // we still turn the changes off if we need to
            EnableControls ( IsTabVisible );
        }

         /// <summary>
         /// Clears and disables each editor so no values from an earlier template stay on screen.
         /// It gives up silently if the lookup lists cannot be built.
         /// </summary>
         private void InvalidateTab()
        {

            if(!initializedtab)
            {
                InitializeTab();
            }

            if ( !initializedtab )
            {
                return;
            }

            fnametxtbox.Enabled = false;
            fnametxtbox.Text = "";

            lnametxtbox.Enabled = false;
            lnametxtbox.Text = "";

            tagtxtbox.Enabled = false;
            tagtxtbox.Text = "";
            showaccessbtn.Enabled = false;

            racetxtbox.Enabled = false;
            racetxtbox.Text = "";

            racecmbbox.Enabled = false;
            racecmbbox.SelectedIndex = -1;
            racecmbbox.Text = "";

            typecmbbox.Enabled = false;
            typecmbbox.SelectedIndex = -1;
            typecmbbox.Text = "";

            gendercmbbox.Enabled = false;
            gendercmbbox.SelectedIndex = -1;
            gendercmbbox.Text = "";


            cbvalueud.Enabled = false;
            cbvalueud.Value = 0;

            lawfulSlider.Enabled = false;
            lawfulSlider.Value = 0;
    

            goodSlider.Enabled = false;
            goodSlider.Value = 0;


            // Class rows go back to no selection at level 1, the same state InitializeTab leaves
            // them in.
            for(int i=0; i<4; i++)
            {
                ((ComboBox)classesArray[(int)ClassColumns.Class, i]).Enabled = false;
                ((ComboBox)classesArray[(int)ClassColumns.Class, i]).SelectedIndex = -1;
                ((ComboBox)classesArray[(int)ClassColumns.Class, i]).Text = "";

                ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Enabled = false;
                ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Value = 1;
            }


            classaddlvlbtn.Enabled = false;
            classremovelvlbtn.Enabled = false;

            startpkgcmbbox.Enabled = false;

            dialogcmbbox.Enabled = false;
            dialogcmbbox.SelectedIndex = -1;
            dialogcmbbox.Text = "";

            dialogeditbtn.Enabled = false;

            interruptableCB.Enabled = false;
            interruptableCB.Checked = false;
        }

        
        /// <summary>
        /// Copies the template into the controls, section by section. It returns early without
        /// changes if the template, its stats core or the rulebook is missing. dontsave is raised
        /// for the duration and cleared in finally.
        /// </summary>
        private void UpdateTabContents(NWN2CreatureTemplate BP)
        {
            try
            {
                dontsave = true;
                if(BP == null)
                    return;

                // The stats core is disposable, so the using block scopes it to this refresh.
                using(NWN2_CreatureStatsCore stats2da = BP.GetStatsCore())
                {
                    CNWRules rulebook = NWN2RulesMgr.GetRules();

                    if(stats2da == null || rulebook == null)
                        return;

                    //
                    // First Name
                    //

                    fnametxtbox.Text = BP.FirstName[BWLanguages.CurrentLanguage];
                    fnametxtbox.Enabled = true;


                    //
                    // Last Name
                    //

                    lnametxtbox.Text = BP.LastName[BWLanguages.CurrentLanguage];
                    lnametxtbox.Enabled = true;

                    //
                    // Tag
                    //

                    tagtxtbox.Text = BP.Tag;
                    tagtxtbox.Enabled = true;

                    //
                    // Race
                    //

                    using(CNWSubRace race = rulebook.GetSubRace(BP.Subrace.RowWORD))
                    {
                        if(race != null)
                        {
                            // Race is derived from the subrace and is written back into the
                            // template here, so a merely displayed template can still have its
                            // Race row changed.
                            BP.Race.Row = race.GetBaseRace();
                        }
                    }
                    racetxtbox.Text = BP.Race.ToString();

                    //
                    // Sub Race
                    //

                    racecmbbox.SelectedItem = BP.Subrace;
                    racecmbbox.Enabled = true;

                    //
                    // Type
                    //

                    typecmbbox.SelectedItem = BP.AppearanceType;
                    typecmbbox.Enabled = true;

                    //
                    // Gender
                    //

                    gendercmbbox.SelectedItem = BP.Gender2DA;
                    gendercmbbox.Enabled = true;

                    //
                    // Challenge Rating
                    //

                    if((decimal)BP.ChallengeRating > cbvalueud.Maximum)
                    {
                        // The designer sets the maximum to 0, so the first nonzero rating raises
                        // it. For example, a rating of 3.5 gives a maximum of 5003.5, which leaves
                        // room for the user to go up before the maximum is raised again.
                        cbvalueud.Maximum = (decimal)BP.ChallengeRating + 5000;
                    }

                    cbvalueud.Enabled = true;
                    cbvalueud.Value = (decimal)BP.ChallengeRating;
      

                    //
                    // Lawful
                    //

                    if(BP.LawfulChaotic < lawfulSlider.Minimum)
                    {
                        // Template values outside the 0–100 slider range are clamped for display
                        // only. For example, 120 shows as 100, and the template keeps 120 until
                        // the user scrolls.
                        lawfulSlider.Value = lawfulSlider.Minimum;
                    }
                    else if(BP.LawfulChaotic > lawfulSlider.Maximum)
                    {
                        lawfulSlider.Value = lawfulSlider.Maximum;
                    }
                    else
                    {
                        lawfulSlider.Value = (int)BP.LawfulChaotic;
                    }
                    lawfulSlider.Enabled = true;

                    //
                    // Good
                    //

                    if(BP.GoodEvil < goodSlider.Minimum)
                    {
                        goodSlider.Value = goodSlider.Minimum;
                    }
                    else if(BP.GoodEvil > goodSlider.Maximum)
                    {
                        goodSlider.Value = goodSlider.Maximum;
                    }
                    else
                    {
                        goodSlider.Value = (int)BP.GoodEvil;
                    }
                    goodSlider.Enabled = true;

                    //
                    // Classes
                    //

                    for(int i=0; i<4; i++)
                    {
                        // Rows up to the template's class count show and enable that class. Later
                        // rows are disabled and reset, so two classes leave rows 2 and 3 empty at
                        // level 1.
                        if(i < BP.Classes.Count)
                        {
                            ComboBox cbox = ((ComboBox)classesArray[(int)ClassColumns.Class, i]);
                            // Matches the class by display text. If there is no match the index is
                            // -1, which leaves the combo box with no selection.
                            cbox.SelectedIndex = givearraypos(cbox, BP.Classes[i].Class);
                            ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Minimum = 0;
                            ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Value = (decimal)(BP.Classes[i].Level);


                            ((ComboBox)classesArray[(int)ClassColumns.Class, i]).Enabled = true;
                            ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Enabled = true;
                        }
                        else
                        {
                            ((ComboBox)classesArray[(int)ClassColumns.Class, i]).Enabled = false;
                            ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Enabled = false;
                            ((ComboBox)classesArray[(int)ClassColumns.Class, i]).SelectedIndex = -1;
                            ((ComboBox)classesArray[(int)ClassColumns.Class, i]).Text = "";
                            ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]).Value = 1;
                        }

                    }

                    // Rebuilt on every refresh because the packages offered depend on the classes
                    // just loaded.
                    setupStartPkgCmbBox(BP);
                    
                    classaddlvlbtn.Enabled = true;
                    classremovelvlbtn.Enabled = true;
                    startpkgcmbbox.Enabled = true;

                   

                    //
                    // Conversation Tab
                    //

                    interruptableCB.Checked = BP.ConversationInterruptible;                     
                    interruptableCB.Enabled = true;

                    // No Dialog value
                    dialogcmbbox.Enabled = false;
                    // The conversation list is always shown empty and disabled, whatever the
                    // template holds.
                    dialogcmbbox.SelectedIndex = -1;
                    dialogcmbbox.Text = "";

                    dialogeditbtn.Enabled = false;
                    dialogcmbbox.Items.Clear();

                }

            }
            finally
            {

                dontsave = false;
               
                
            }

        }

        /// <summary>
        /// Linear search comparing ToString text. It returns the first matching position, or -1
        /// when no item matches or the box is empty.
        /// </summary>
        private int givearraypos( ComboBox cbox, object valueentry )
        {
            for(int i = 0; i < cbox.Items.Count; i++)
            {
                if(cbox.Items[i].ToString() == valueentry.ToString())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Lists only the class packages whose class the creature already has. Each entry is a
        /// TwoDAReference built from the template's own StartingPackage table and column, using the
        /// package index i as its row.
        /// </summary>
        private void setupStartPkgCmbBox( NWN2CreatureTemplate BP )
        {


            using(NWN2_CreatureStatsCore blueprintstats = BP.GetStatsCore())
            {
                CNWRules rulebook = NWN2RulesMgr.GetRules();
                startpkgcmbbox.Items.Clear();

                // add the ones they have
                for(int i = 0; i < rulebook.GetNumClassPackages(); i++)
                {
                    using(NWN2_ClassPackage package = rulebook.GetClassPackage(i))
                    {
                        // GetHasClass returns a rules-library flag, so the result is compared
                        // against NWN2RulesLib.TRUE rather than used as a bool.
                        if(null != package && NWN2RulesLib.TRUE == blueprintstats.GetHasClass(package.GetClassID()))
                        {
                            TwoDAReference reference = new TwoDAReference( BP.StartingPackage.TwoDAName, BP.StartingPackage.ColumnName, true, i);
                            startpkgcmbbox.Items.Add(reference);
                        }
                    }
                }

                

                // Contains depends on TwoDAReference equality between the new entries and the
                // template's stored reference.
                if(startpkgcmbbox.Items.Contains(BP.StartingPackage))
                {
                    startpkgcmbbox.Enabled = true;
                    startpkgcmbbox.SelectedItem = BP.StartingPackage;
                }
                else if(startpkgcmbbox.Items.Count > 0)
                {
                    // When the template's package is not among the offered ones, the first entry
                    // is selected. If the change handlers are hooked at this point, that selection
                    // passes through startpkgcmbbox_SelectedIndexChanged and can write this entry
                    // into StartingPackage.
                    startpkgcmbbox.Enabled = true;
                    startpkgcmbbox.SelectedIndex = 0;
                }
                else
                {
                    startpkgcmbbox.Enabled = false;
                }

            }


        }


        /// <summary>
        /// Works at group level, so every child control follows its group's Enabled state
        /// regardless of its own setting.
        /// </summary>
        private void EnableControls( bool enable )
        {
           
            alignmentGroup.Enabled = enable;
            appearanceGroup.Enabled = enable;
            conversationgb.Enabled = enable;
            classesgroupBox.Enabled = enable;
            appearancebtn.Enabled = enable;
        }

		// Generic way of getting the selected creature template we're working on
       private NWN2CreatureTemplate getSelectedTemplate()
        {
            if(SelectedObjects != null && SelectedObjects.Length == 1 && SelectedObjects[0] is NWN2CreatureTemplate)
            {
                return SelectedObjects[0] as NWN2CreatureTemplate;
            }
            
            return null;
        }

    
        /// <summary>
        /// Writes the class and level into slot Index of the template's class list, then reloads
        /// every control. An Index at or beyond the class count is ignored, so disabled rows cannot
        /// create classes.
        /// </summary>
        private void updateClass( int Index, int NewClass,  int NewLvl )
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
            if(BP == null)
            {
                return;
            }

            CNWRules rulebook = NWN2RulesMgr.GetRules(); 
            using(NWN2_CreatureStatsCore stats2da = BP.GetStatsCore())
            {
                if(Index < BP.Classes.Count)
                {
                    BP.Classes[Index].Class.Row = NewClass;
                    // NewLvl comes from a level box limited to at most 30, so the short cast keeps
                    // the value.
                    BP.Classes[Index].Level = (short)NewLvl;

                    // Update it all after each class change
                    UpdateTabContents(BP);

                }
            }

            

        }

        /// <summary>
        /// Adds the lowest-numbered class the creature does not yet hold, at level 1. It does
        /// nothing once the class count reaches NWN2RulesLib.CNUMMULTICLASS.
        /// </summary>
        private void classaddlvlbtn_Click( object sender, EventArgs e )
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
            if(BP == null)
                return;


            if(BP.Classes.Count >= NWN2RulesLib.CNUMMULTICLASS )
            {
                // They are at their max classes
                return;
            }


            using(NWN2_CreatureStatsCore stats2da = BP.GetStatsCore())
            {

                CNWRules rulebook = NWN2RulesMgr.GetRules();

                for(byte ClassNum = 0; ClassNum < rulebook.GetNumClasses(); ClassNum++)
                {

                    // be sure to check if they have the class they are trying to add
                    if(255 == stats2da.GetClassIndex(ClassNum))
                    {
                        // Update the class we added
                        NWN2ClassInfo ci = new NWN2ClassInfo();// blank class, ready for placement
                        ci.Class.Row = ClassNum;
                        ci.Level = 1;
                        BP.Classes.Add( ci ); // new Class, 1st level

                        // Update it all after each class change
                        UpdateTabContents(BP);
                        break;
                    }
                }

            }
        }

       

       	/// <summary>
       	/// Drops the last class entry by passing its position, Count - 1, to Classes.Remove. A
       	/// template is never reduced below one class.
       	/// </summary>
       	private void classremovelvlbtn_Click( object sender, EventArgs e )
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
            if(BP == null)
                return;

            if(BP.Classes.Count > 1)
            {
                BP.Classes.Remove(BP.Classes.Count - 1);
                // Update it all after each class change
                UpdateTabContents(BP);
            }
        }
		
		private void setDialogue( bool Interruptable )
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
            if (BP != null)
            {
                BP.ConversationInterruptible = Interruptable;
            }
        }

        

        /// <summary>
        /// Replacing the subrace also re-derives Race from the subrace's base race and updates the
        /// read-only race text.
        /// </summary>
        private void SetNewSubRace(TwoDAReference NewSubRace)
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
            if (BP != null && NewSubRace != null)
            {
                BP.Subrace = NewSubRace;

                CNWSubRace race = NWN2RulesMgr.GetRules().GetSubRace(BP.Subrace.RowWORD);
                if (race != null)
                {
                    BP.Race.Row = race.GetBaseRace();
                    racetxtbox.Text = BP.Race.ToString();
                }

            }
        }      

        private void SetNewAppearance(TwoDAReference NewApp)
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
            if (BP != null && NewApp != null)
            {
                BP.AppearanceType = NewApp;
            }
        }

        /// <summary>
        /// The gender row number is cast directly to CreatureGender, so the 2DA row order must
        /// match the enum values.
        /// </summary>
        private void SetNewGender( TwoDAReference NewGen )
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();

            if (BP != null && NewGen != null)
            {
                BP.Gender = (CreatureGender)NewGen.Row;
            }
        }

        /// <summary>
        /// Only the current language's entry of the localized name changes; other languages keep
        /// their text.
        /// </summary>
        private void SetFirstName(string newName)
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();

            if (BP != null && newName != null)
            {
                BP.FirstName[BWLanguages.CurrentLanguage] = newName;
            }
        }

        private void SetLastName(string newName)
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();

            if (BP != null && newName != null)
            {
                BP.LastName[BWLanguages.CurrentLanguage] = newName;
            }
        }


        private void SetCR(float CR)
        {
            NWN2CreatureTemplate BP = getSelectedTemplate();
        }
        

        /// <summary>
        /// Builds the class row table once. Row 0 pairs classcmbbox0 with classnumbox3, row 1 pairs
        /// classcmbbox3 with classnumbox0, row 2 pairs classcmbbox1 with classnumbox1, and row 3
        /// pairs classcmbbox2 with classnumbox2. Every class loop follows this pairing, not the
        /// control names.
        /// </summary>
        private void inithandlepipe()
        {
            if(classesArray == null)
            {
                classesArray = new object[2, 4];
                classesArray[0, 0] = classcmbbox0;
                classesArray[1, 0] = classnumbox3;

                classesArray[0, 1] = classcmbbox3;
                classesArray[1, 1] = classnumbox0;
                
                classesArray[0, 2] = classcmbbox1;
                classesArray[1, 2] = classnumbox1;
                
                classesArray[0, 3] = classcmbbox2;
                classesArray[1, 3] = classnumbox2;
 
            }


        }

        /// <summary>
        /// Fills the lookup combo boxes and sets the slider and level ranges. Any failed fill
        /// returns before initializedtab is set, so the whole setup runs again on the next update.
        /// </summary>
        private void InitializeTab()
        {   
            // Without the 2DA and resource managers nothing can be filled, so the tab stays
            // uninitialized.
            if(TwoDAManager.Instance == null)
                return;

            if(ResourceManager.Instance == null)
                return;

            inithandlepipe();

                
            // Fills racecmbbox from a 2DA file and column. A failed fill aborts initialization at
            // this point.
            if(
                !FillComboBoxFrom2DA( 
                racecmbbox, 
                Demeanor.StringEncryptor.ᐁ("ᓛᓊᓌᓒᓊᓕᓜᓞᓋᓝᓢᓙᓎᓜ"),
                Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"),
                true
                )
            )
            return;

            racecmbbox.SelectedItem = -1;


            if(
                !FillComboBoxFrom2DA( 
                typecmbbox,
                Demeanor.StringEncryptor.ᐁ("ᓊᓙᓙᓎᓊᓛᓊᓗᓌᓎ"),
                Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒲᒷᒰᓈᒻᒮᒯ"),
                true
                )
            )
            return;
            
            typecmbbox.SelectedItem = -1;


            if(
                !FillComboBoxFrom2DA( 
                gendercmbbox,
                Demeanor.StringEncryptor.ᐁ("ᓐᓎᓗᓍᓎᓛ"),
                Demeanor.StringEncryptor.ᐁ("ᒷᒪᒶᒮ"),
                true
                )
            )
            return;

            
            gendercmbbox.SelectedItem = -1;


            // Fixes the alignment range at 0–100, which the clamping in UpdateTabContents and the
            // byte casts in the Scroll handlers rely on.
            lawfulSlider.SetRange(0, 100);
            goodSlider.SetRange(0, 100);

            for(int i=0; i<4; i++)
            {
                ComboBox cbox = ((ComboBox)classesArray[(int)ClassColumns.Class, i]);
                cbox.Enabled = false;

                // Every class combo box gets its own copy of the "classesn2da" NAME list, and a
                // failure on any row aborts initialization.
                if(
                    !FillComboBoxFrom2DA( 
                    cbox,
                    "classesn2da",
                    "NAME",
                    true

                    )
                )
                return;


                cbox.SelectedItem = 0;
                 
                
                NumericUpDown numbox = ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]);
                numbox.Enabled = false;
                // Level range 1–30 replaces the designer's 0–20. UpdateTabContents later lowers
                // the minimum to 0 for rows it loads.
                numbox.Minimum = 1;
                numbox.Maximum = 30;
                numbox.Value = 1;
            }

            classaddlvlbtn.Enabled = false;
            classremovelvlbtn.Enabled = false;
            startpkgcmbbox.Enabled = false;

            initializedtab = true;
            
        }

        /// <summary>
        /// Puts one TwoDAReference per 2DA row into the box, skipping rows whose text is empty, so
        /// item positions need not equal row numbers. It returns false when a manager, the file or
        /// the column is missing.
        /// </summary>
        private bool FillComboBoxFrom2DA( 
                ComboBox combobox, 
                string strtfilename, 
                string columnname, 
                bool byID  
                )
        {
            if(TwoDAManager.Instance == null)
                return false;

            if(ResourceManager.Instance == null)
                return false;

            combobox.BeginUpdate();
            // Items are cleared before the file lookup, so a failed fill leaves the box empty.
            combobox.Items.Clear();

            TwoDAFile twoda = TwoDAManager.Instance.Get(strtfilename);
            if(twoda == null)
            {
                return false;
            }
            if(twoda.Columns[columnname] == null)
            {
                return false;
            }
            for(int i = 0; i < twoda.RowCount; i++)
            {
                TwoDAReference reference = new TwoDAReference(strtfilename, columnname, byID, i);
                if(reference.ToString().Length > 0)
                {
                    combobox.Items.Add(reference);
                }
            }
            combobox.EndUpdate();
            return true;
        }

        private void NWN2CreatureBasics_Load( object sender, EventArgs e )
        {
            if( OEIShared.Utils.CommonUtils.DesignMode )
            {
                
            }
        }

        /// <summary>
        /// Refreshes the tab each time it becomes visible and enabled, which completes a load that
        /// ConditionalUpdateTab deferred while the tab was hidden.
        /// </summary>
        void NWN2ObjectBasics_VisibleChanged( object sender, EventArgs e )
        {
            if(OEIShared.Utils.CommonUtils.DesignMode)
            {
                return;
            }

            if(!Visible)
            {
                return;
            }

            if(Enabled)
            {
                ConditionalUpdateTab();
            }
        }

        void interruptableCB_Click( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            // Checking sender and Enabled together makes clicks on a blanked, disabled tab do
            // nothing.
            if(sender == interruptableCB && interruptableCB.Enabled)
            {
                setDialogue( interruptableCB.Checked );
            }

        }

        void racecmbbox_SelectedIndexChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == racecmbbox && racecmbbox.Enabled)
            {
                SetNewSubRace(racecmbbox.SelectedItem as TwoDAReference);
            }
        }

        void typecmbbox_SelectedIndexChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == typecmbbox && typecmbbox.Enabled)
            {
                SetNewAppearance(typecmbbox.SelectedItem as TwoDAReference);
            }
        }

        void gendercmbbox_SelectedIndexChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == gendercmbbox && gendercmbbox.Enabled)
            {
                SetNewGender(gendercmbbox.SelectedItem as TwoDAReference);
            }
        }

        void fnametxtbox_TextChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == fnametxtbox && fnametxtbox.Enabled)
            {
                SetFirstName(fnametxtbox.Text);
            }
        }

        void lnametxtbox_TextChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == lnametxtbox && lnametxtbox.Enabled)
            {
                SetLastName(lnametxtbox.Text);
            }
        }

        void tagtxtbox_TextChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == tagtxtbox && tagtxtbox.Enabled)
            {
                if(getSelectedTemplate() != null)
                {
                    getSelectedTemplate().Tag = tagtxtbox.Text;
                }
            }

        }

        /// <summary>
        /// After a Yes confirmation, resets the template from its package. The main property grid
        /// is then given the same selection again whatever the answer, so every page reloads.
        /// </summary>
        void clearfeatsbtn_Click( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == clearfeatsbtn && clearfeatsbtn.Enabled)
            {
                NWN2CreatureTemplate BP = getSelectedTemplate();
                if(BP != null)
                {
                    string MessageStr  = RMManager.GetString( this.GetType(), "resAskTabRemoveListsCreature");
                    string CaptionStr = RMManager.GetString( this.GetType(), "resAskTabRemoveListsTitle");
                    // Button2 as the default makes No the choice on Enter.
                    DialogResult res = MessageBox.Show( this, MessageStr, CaptionStr, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 );

                    if(res == DialogResult.Yes)
                    {
                        BP.ResetFromPackage();
                    }
                    // Reload the property grid
                    NWN2ToolsetMainForm.App.DefaultPropertyGrid.SelectedObjects = this.SelectedObjects;
                }
            }
        }

        /// <summary>
        /// After a Yes confirmation, replaces every class with the subrace's favored class at level
        /// 1. It does nothing when the subrace is unknown or its favored class is not valid in the
        /// rules.
        /// </summary>
        void resetfrompackagebtn_Click( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender != resetfrompackagebtn || !resetfrompackagebtn.Enabled)
            {
                return;
            }

            NWN2CreatureTemplate blueprint = getSelectedTemplate();
            if(blueprint == null)
            {
                return;
            }


            string MessageStr = RMManager.GetString(this.GetType(), "resAskTabRemoveClassesCreature");
            string CaptionStr = RMManager.GetString(this.GetType(), "resAskTabRemoveListsTitle");

            DialogResult res = MessageBox.Show(this, MessageStr, CaptionStr, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

            if(res != DialogResult.Yes)
            {
                return;
            }

            using(CNWSubRace stats = NWN2RulesMgr.GetRules().GetSubRace(blueprint.Subrace.RowWORD))
            {

                if(null == stats)
                {
                    return;
                }

                if(NWN2RulesMgr.GetRules().GetIsClassValid(stats.GetFavoredClass()) == NWN2RulesLib.TRUE)
                {
                    blueprint.Classes.Clear();                                  // blank the classes

                    NWN2ClassInfo ci = new NWN2ClassInfo();
                    ci.Level = 1;

                    ci.Class.RowByte = stats.GetFavoredClass(); // first class is their favored class

                    blueprint.Classes.Add(ci); // new Class, 1st level

                    // Update it all after each class change
                    ConditionalUpdateTab();

                }
            }
        }


        /// <summary>
        /// Stores the chosen package reference in the template. Non-reference items and an empty
        /// selection are ignored.
        /// </summary>
        void startpkgcmbbox_SelectedIndexChanged( object sender, EventArgs e )
        {
           
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            if(sender == startpkgcmbbox && startpkgcmbbox.Enabled)
            {
                NWN2CreatureTemplate blueprint = getSelectedTemplate();
                if(blueprint != null)
                {
                    object item = startpkgcmbbox.SelectedItem;

                    if ( item != null ) 
                    {
                        TwoDAReference refVal = item as TwoDAReference;
                        if ( refVal != null )
                        {
                            // Update the starting package
                            blueprint.StartingPackage = refVal;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Finds the row whose level box raised the event and writes that row's class and level. A
        /// row with no class selected writes nothing.
        /// </summary>
        void UpdateClass_LvlChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            for(int i = 0; i < 4; i++)
            {
                ComboBox cbox = ((ComboBox)classesArray[(int)ClassColumns.Class, i]);
                NumericUpDown numud = ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]);

                if(sender == numud && numud.Enabled && cbox.Enabled)
                {
                    TwoDAReference refVal = cbox.SelectedItem as TwoDAReference;
                    if(refVal != null)
                    {
                        updateClass(i, refVal.Row, (int)numud.Value);
                    }
                    break;
                }
            }
      
        }

        /// <summary>
        /// Same write as UpdateClass_LvlChanged but keyed on the class combo box. It has no
        /// ControlIsValidForProcessing check of its own, and it reassigns the owning grid's
        /// selection to itself even when no row matched.
        /// </summary>
        void UpdateClass( object sender, EventArgs e )
        {
            for(int i = 0; i < 4; i++)
            {
                ComboBox cbox = ((ComboBox)classesArray[(int)ClassColumns.Class, i]);
                NumericUpDown numud = ((NumericUpDown)classesArray[(int)ClassColumns.Level, i]);

                if(sender == cbox && numud.Enabled && cbox.Enabled)
                {
                    TwoDAReference refVal = cbox.SelectedItem as TwoDAReference;
                    if(refVal != null)
                    {
                        updateClass(i, refVal.Row, (int)numud.Value );
                    }
                    break;
                }
            }

            if(owninggrid != null)
            {
                owninggrid.SelectedObjects = owninggrid.SelectedObjects;
            }
        }


        /// <summary>
        /// Single gate for every editing handler: edits are ignored in design mode, before
        /// initialization, and while the control is hidden or disabled.
        /// </summary>
        private bool ControlIsValidForProcessing()
        {
            if(CommonUtils.DesignMode)
                return false;
            if(!initializedtab)
                return false;
            if(!this.Visible)
                return false;
            if(!this.Enabled)
                return false;

            return true;
        }

        /// <summary>
        /// Scroll fires only for user input, so the template is written only when the user moves
        /// the slider. The 0–100 range fits in the byte.
        /// </summary>
        void goodSlider_Scroll( object sender, EventArgs e )
        {
            getSelectedTemplate().GoodEvil = (byte)goodSlider.Value;
            goodVal.Text = goodSlider.Value.ToString();
        }

        void lawfulSlider_Scroll( object sender, EventArgs e )
        {
            getSelectedTemplate().LawfulChaotic = (byte)lawfulSlider.Value;
            lawfulVal.Text = lawfulSlider.Value.ToString();
        }

        /// <summary>
        /// Also fires for programmatic changes, so the number label follows values loaded from the
        /// template without writing them back.
        /// </summary>
        void goodSlider_ValueChanged( object sender, EventArgs e )
        {
            goodVal.Text = goodSlider.Value.ToString();
        }

        void lawfulSlider_ValueChanged( object sender, EventArgs e )
        {
            lawfulVal.Text = lawfulSlider.Value.ToString();
        }

        void cbvalueud_ValueChanged( object sender, EventArgs e )
        {
            if(!ControlIsValidForProcessing())
            {
                return;
            }

            NWN2CreatureTemplate BP = getSelectedTemplate();
            if(BP == null)
                return;

            // The decimal from the box, kept to two places, is narrowed to float for storage.
            BP.ChallengeRating = (float)cbvalueud.Value; 
        }

        /// <summary>
        /// Opens the appearance wizard modally on the selected template, then reloads the tab to
        /// show whatever the wizard changed.
        /// </summary>
        private void appearancebtn_Click( object sender, EventArgs e )
        {
            NWN2Toolset.NWN2.Wizards.NWN2AppearanceWizard wizard =
                new NWN2Toolset.NWN2.Wizards.NWN2AppearanceWizard(getSelectedTemplate());

            wizard.ShowDialog(NWN2ToolsetMainForm.App);

            UpdateTabContents(getSelectedTemplate());
        }

       
    }
}
