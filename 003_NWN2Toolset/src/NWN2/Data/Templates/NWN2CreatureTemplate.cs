/*
 * Holds every editable property of a creature blueprint in six data blocks: basic object data,
 * creature data, tint, armor accessory set, scale and UV scroll. Public properties read and write
 * straight through to those blocks. Saving and loading visit the six blocks in a fixed order
 * against one GFF struct, and copying from another template replaces each block with a
 * serialization clone and then re-attaches the change handlers. Appearance setters and the tint,
 * UV scroll and armor handlers report through the static AppearanceChanged delegate, and name and
 * classification setters raise ClassificationChanged. Tint colors 2 and 3 are kept in step with
 * the armor set's base tint by handlers that detach the opposite handler while writing. The rest
 * is rules logic backed by a disposable stats core: feats with prerequisites, equipment value and
 * armor class, monk eligibility, and known and memorized spells rebuilt from a starting package.
 */
using System;
using System.Collections.Generic;
using OEIShared.IO;
using OEIShared.IO.GFF;
using System.Drawing;
using Sano.PersonalProjects.ColorPicker.Controls;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Rules;
using OEIShared.IO.TwoDA;

using System.ComponentModel;
using VisualHint.SmartPropertyGrid;
using NWN2Toolset.NWN2.UI;

using Microsoft.DirectX;
using NWN2Game;

// IMPORTANT
// Any public parameter that changes the appearance of the creature needs to fire AppearanceChanged.
// Any public parameter that is shown in the Basics category needs to fire ClassificationChanged.

namespace NWN2Toolset.NWN2.Data.Templates
{
    /// <summary>
    /// The template that stores creature properties.
    /// </summary>
    [System.Serializable()]
    public abstract class NWN2CreatureTemplate : INWN2Template, INWN2Object, INWN2Exportable, INWN2Tintable, INWN2ArmorAccessorySet, INWN2ScalableObject, INWN2ModelPartPrefixer, INWN2UVScrollable, OEIShared.Utils.IRunOnSerializationClone
    {
        /// <summary>
        /// The members take the values 0 to 10 in order, so Count evaluates to 11, one past Race,
        /// and Invalid to 12. Inserting a member before Count shifts both values.
        /// </summary>
        public enum CRComponentType
        {
            ClassLevels,
            ArmorClass,
            Equiptment,
            HitPoints,
            Speed,
            AbilityScores,
            SpecialAbilities,
            Spells,
            SavingThrows,
            Feats,
            Race,

            Count,
            Invalid
        };

        /// <summary>
        /// This is static, so one delegate serves every creature template, and handlers must use
        /// the sender to tell templates apart. Because it is a public field, assigning it outright
        /// drops any handlers already combined into it.
        /// </summary>
        public static EventHandler ClassificationChanged;
        /// <summary>
        /// This is static like ClassificationChanged. It is raised with the kind of change, which
        /// in this class is All, Tint, UVScroll, Appearance or Items, so a listener can decide how
        /// much to rebuild.
        /// </summary>
        public static AppearanceChangedHandler AppearanceChanged;
        /// <summary>
        /// BeginAppearanceUpdate clears this flag and EndAppearanceUpdate sets it again. None of
        /// the setters in this class read it; callers consult it through CanUpdateAppearance.
        /// </summary>
        private bool m_bChangeAppearance = true;
        /// <summary>
        /// This is the backing store for NameChanged. Only the Tag setter raises it, passing the
        /// old and the new tag.
        /// </summary>
        private NWN2Toolset.Data.NameChangedEventHandler m_NameChanged;

        /// <summary>
        /// These six blocks hold all the stored state of the template. Save, load and copy visit
        /// each of them. The basic and creature blocks are internal, so other classes in the
        /// assembly can reach them without going through the properties below.
        /// </summary>
        internal NWN2ObjectTemplateData ObjectOnlyBasicProperties = new NWN2ObjectTemplateData();
        internal NWN2CreatureTemplateData CreatureOnlyProperties = new NWN2CreatureTemplateData();
        /// <summary>
        /// Tint colors 1 to 3 serve as skin, first armor and second armor color. The armor set also
        /// carries its own base tint, which the sync handlers below keep matched to colors 2 and 3.
        /// </summary>
        private NWN2TintableObjectData TintableObjectProperties = new NWN2TintableObjectData();
        private NWN2ArmorAccessorySetData ArmorAccessorySetProperties = new NWN2ArmorAccessorySetData();
        private NWN2ScalableObjectData ScalableObjectProperties = new NWN2ScalableObjectData();
        private NWN2UVScrollableObjectData UVScrollableObjectProperties = new NWN2UVScrollableObjectData();

        /// <summary>
        /// Handlers are wired before any property is touched. A new template then gets a level 1
        /// class entry, a perception range row of 11 and 1 current hit point. Block defaults not
        /// set here come from the data blocks' own constructors.
        /// </summary>
        public NWN2CreatureTemplate()
        {
            InitCtorData();
            NWN2ClassInfo nwn2ClassInfo = new NWN2ClassInfo();
            nwn2ClassInfo.Level = 1;
            PerceptionRange.Row = 11;
            this.CurrentHitPoints = 1;

            Classes.Add(nwn2ClassInfo);
        }

        /// <summary>
        /// This public wrapper lets code other than the constructor attach this template's handlers
        /// to its current blocks. Calling it twice on the same blocks attaches each handler twice,
        /// because += never checks for an existing subscription.
        /// </summary>
        public void InitCtorData()
        {
            RegisterChangeCallbacks();
        }

        #region INWN2Template Members
        [Browsable(false)]
        public NWN2ObjectType ObjectType
        {
            // This is fixed at Creature, and subclasses cannot change it because the property is
            // not virtual.
            get { return NWN2ObjectType.Creature; }
        }

        /// <summary>
        /// Attempts to save every piece of information we have
        /// into a GFFStruct. This should be callable by the descendants that
        /// don't use NWN2CreatureTemplate directly.
        /// </summary>
        public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // The blocks are written in the same order LoadEverythingFromGFFStruct reads them. The
            // basic data gets the "Scripts" label and the blueprint flag, the creature data gets
            // the blueprint flag, and the other four blocks write without either.
            ObjectOnlyBasicProperties.SaveIntoGFFStruct(cStruct, bIsBlueprint, "Scripts");
            CreatureOnlyProperties.SaveIntoGFFStruct(cStruct, bIsBlueprint);
            TintableObjectProperties.SaveIntoGFFStruct(cStruct);
            ArmorAccessorySetProperties.SaveIntoStruct(cStruct);
            ScalableObjectProperties.SaveIntoStruct(cStruct);
            UVScrollableObjectProperties.SaveIntoGFFStruct(cStruct);
        }

        public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // The blocks are read in the save order, and the basic data also receives
            // ResourceType, the "utc" type. ProcessAfterLoad runs last with the same blueprint
            // flag.
            ObjectOnlyBasicProperties.LoadFromGFFStruct(cStruct, bIsBlueprint, ResourceType, "Scripts");
            CreatureOnlyProperties.LoadFromGFFStruct(cStruct, bIsBlueprint);
            TintableObjectProperties.LoadFromGFFStruct(cStruct);
            ArmorAccessorySetProperties.LoadFromStruct(cStruct);
            ScalableObjectProperties.LoadFromStruct(cStruct);
            UVScrollableObjectProperties.LoadFromGFFStruct(cStruct);

            ProcessAfterLoad(bIsBlueprint);
        }

        [Browsable(false)]
        public NWN2Toolset.Data.NameChangedEventHandler NameChanged
        {
            get { return this.m_NameChanged; }
            set { this.m_NameChanged = value; }
        }

        /// <summary>
        /// This method copies all data members this class possesses from cTemplate, assuming cTemplate is also a NWN2CreatureTemplate
        /// </summary>
        /// <param name="cTemplate"></param>
        public void CopyFromTemplate(INWN2Template cTemplate)
        {
            // A template of any other class, or null, fails the as-cast and reaches the exception
            // below, so a mismatch leaves this template unchanged.
            NWN2CreatureTemplate cCreatureTemplate = cTemplate as NWN2CreatureTemplate;

            if (cCreatureTemplate == null)
                throw new Exception("NWN2CreatureTemplate::CopyFromTemplate - Cannot copy data from different template type.");

            // Each block is replaced by the object SerializationClone returns for the source's
            // block, so this template no longer refers to the blocks it held before.
            this.ObjectOnlyBasicProperties = (NWN2ObjectTemplateData)OEIShared.Utils.CommonUtils.SerializationClone(cCreatureTemplate.ObjectOnlyBasicProperties);
            this.CreatureOnlyProperties = (NWN2CreatureTemplateData)OEIShared.Utils.CommonUtils.SerializationClone(cCreatureTemplate.CreatureOnlyProperties);
            this.TintableObjectProperties = (NWN2TintableObjectData)OEIShared.Utils.CommonUtils.SerializationClone(cCreatureTemplate.TintableObjectProperties);
            this.ArmorAccessorySetProperties = (NWN2ArmorAccessorySetData)OEIShared.Utils.CommonUtils.SerializationClone(cCreatureTemplate.ArmorAccessorySetProperties);
            this.ScalableObjectProperties = (NWN2ScalableObjectData)OEIShared.Utils.CommonUtils.SerializationClone(cCreatureTemplate.ScalableObjectProperties);
            this.UVScrollableObjectProperties = (NWN2UVScrollableObjectData)OEIShared.Utils.CommonUtils.SerializationClone(cCreatureTemplate.UVScrollableObjectProperties);
            // The handlers attached earlier sit on the replaced block objects. Re-registering puts
            // this template's handlers on the tint sets, UV scroll and armor set it now holds;
            // without it, edits to them would raise no AppearanceChanged from this template.
            this.RegisterChangeCallbacks();
        }
        #endregion

        // Object props

        public void BeginAppearanceUpdate()
        {
            // This only flips the flag and queues nothing. Setters keep raising events while it is
            // off, so batching depends on callers checking CanUpdateAppearance.
            this.m_bChangeAppearance = false;
        }

        public void EndAppearanceUpdate()
        {
            // Updates are re-enabled and a single All change is raised to cover whatever was
            // edited since BeginAppearanceUpdate, even if nothing was.
            this.m_bChangeAppearance = true;
            if (AppearanceChanged != null)
                AppearanceChanged(this, AppearanceChangeType.All);
        }

        public bool CanUpdateAppearance()
        {
            // This reports false only between BeginAppearanceUpdate and EndAppearanceUpdate; a new
            // template starts with true.
            return this.m_bChangeAppearance;
        }

        [Browsable(false)]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [RefreshProperties(RefreshProperties.All)]
        public OEIExoLocString LocalizedName
        {
            // LocalizedName and FirstName share one field, so both properties show and edit the
            // same localized string.
            get { return this.CreatureOnlyProperties.FirstName; }
            set
            {
                CreatureOnlyProperties.FirstName = value;

                if (ClassificationChanged != null)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public ushort ResourceType
        {
            // The type is looked up from the "utc" extension on every read and is not cached.
            get { return BWResourceTypes.GetResourceType("utc"); }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        public NWN2ScriptVarTable Variables
        {
            // Script variables live in the basic object data block, so they travel with that block
            // through save, load and copy.
            get { return this.ObjectOnlyBasicProperties.Variables; }
            set { this.ObjectOnlyBasicProperties.Variables = value; }
        }

        public ResourceEntryCollection GetResourcesToExport()
        {
            // A new, empty collection is returned, so export lists nothing extra for a creature.
            // GetResourcesToVersionControl passes on the same empty result.
            ResourceEntryCollection rec = new ResourceEntryCollection();

            return rec;
        }

        public ResourceEntryCollection GetResourcesToVersionControl()
        {
            return GetResourcesToExport();
        }

        public ResourceEntryCollection GetResourceDependencies()
        {
            ResourceEntryCollection rec = new ResourceEntryCollection();
            // Dependencies are only what NWN2TemplateUtils.GetBasicDependencies reports for this
            // template, merged into a fresh collection.
            rec.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

            return rec;
        }

        [Browsable(false)]
        public string VersionControlName
        {
            // Name returns Tag, so version control keys creature templates by their tag.
            get { return this.Name; }
        }

        // Tintable
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Tint)]
        [Browsable(false)]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public OEITintSet Tint
        {
            get { return this.TintableObjectProperties.Tint; }
            set
            {
                // The old tint set is unsubscribed before the swap so its later edits no longer
                // drive this template. The new set, if not null, gets Tint_TintChanged instead.
                if (this.TintableObjectProperties.Tint != null)
                    this.TintableObjectProperties.Tint.TintChanged -= new EventHandler(Tint_TintChanged);

                this.TintableObjectProperties.Tint = value;

                if (this.TintableObjectProperties.Tint != null)
                    this.TintableObjectProperties.Tint.TintChanged += new EventHandler(Tint_TintChanged);
                // This is raised before the armor base tint is synced, so listeners see the new
                // Tint while BaseTint still holds the previous colors 2 and 3.
                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);

                // Changed is detached while colors 2 and 3 are copied into the armor set's base
                // tint. Any change notice the armor set raises during the copy therefore cannot
                // route back through ArmorAccessorySetProperties_Changed into TintArmor1 and
                // TintArmor2.
                this.ArmorAccessorySetProperties.Changed -= new EventHandler<AppearanceChangeEventArgs>(ArmorAccessorySetProperties_Changed);
                this.ArmorAccessorySetProperties.BaseTint.Color2 = this.TintableObjectProperties.Tint.Color2;
                this.ArmorAccessorySetProperties.BaseTint.Color3 = this.TintableObjectProperties.Tint.Color3;
                this.ArmorAccessorySetProperties.Changed += new EventHandler<AppearanceChangeEventArgs>(ArmorAccessorySetProperties_Changed);
            }
        }

        /// <summary>
        /// This runs for edits to Tint and, through RegisterChangeCallbacks, for edits to HeadTint
        /// and HairTint. A head or hair color change therefore also re-copies Tint colors 2 and 3
        /// into the armor base tint.
        /// </summary>
        void Tint_TintChanged(object sender, EventArgs e)
        {
            if (AppearanceChanged != null)
                AppearanceChanged(this, AppearanceChangeType.Tint);

            // The base tint's own handler is detached during the copy, so writing Color2 and
            // Color3 cannot call ArmorAccessorySetProperties_BaseTint_TintChanged and write the
            // same colors back. The += afterwards leaves that handler attached even if it was not
            // attached before.
            this.ArmorAccessorySetProperties.BaseTint.TintChanged -= new EventHandler(ArmorAccessorySetProperties_BaseTint_TintChanged);
            this.ArmorAccessorySetProperties.BaseTint.Color2 = this.TintableObjectProperties.Tint.Color2;
            this.ArmorAccessorySetProperties.BaseTint.Color3 = this.TintableObjectProperties.Tint.Color3;
            this.ArmorAccessorySetProperties.BaseTint.TintChanged += new EventHandler(ArmorAccessorySetProperties_BaseTint_TintChanged);
        }

        // Armor Accessory

        public void CopyArmorFrom(INWN2ArmorAccessorySet cSet)
        {
            // This delegates entirely to the armor set. Whether an appearance notice follows
            // depends on what the set raises through its Changed delegate.
            this.ArmorAccessorySetProperties.CopyArmorFrom(cSet);
        }

        // ArmorAccessory 
        [Browsable(false)]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Chest")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public INWN2ArmorPieceWithAccessories Chest
        {
            // The armor pieces and their Has flags forward to the armor set and raise nothing from
            // here. Any appearance notice for them has to come through the set's Changed delegate,
            // which ArmorAccessorySetProperties_Changed handles.
            get { return this.ArmorAccessorySetProperties.Chest; }
            set { this.ArmorAccessorySetProperties.Chest = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasHelm")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public bool HasHelm
        {
            get { return this.ArmorAccessorySetProperties.HasHelm; }
            set { this.ArmorAccessorySetProperties.HasHelm = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Helm")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public INWN2ArmorPiece Helm
        {
            get { return this.ArmorAccessorySetProperties.Helm; }
            set { this.ArmorAccessorySetProperties.Helm = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasBoots")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public bool HasBoots
        {
            get { return this.ArmorAccessorySetProperties.HasBoots; }
            set { this.ArmorAccessorySetProperties.HasBoots = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Boots")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public INWN2ArmorPiece Boots
        {
            get { return this.ArmorAccessorySetProperties.Boots; }
            set { this.ArmorAccessorySetProperties.Boots = value; }
        }
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasGloves")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public bool HasGloves
        {
            get { return this.ArmorAccessorySetProperties.HasGloves; }
            set { this.ArmorAccessorySetProperties.HasGloves = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Gloves")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public INWN2ArmorPiece Gloves
        {
            get { return this.ArmorAccessorySetProperties.Gloves; }
            set { this.ArmorAccessorySetProperties.Gloves = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasBelt")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public bool HasBelt
        {
            get { return this.ArmorAccessorySetProperties.HasBelt; }
            set { this.ArmorAccessorySetProperties.HasBelt = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Belt")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public INWN2ArmorPiece Belt
        {
            get { return this.ArmorAccessorySetProperties.Belt; }
            set { this.ArmorAccessorySetProperties.Belt = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasCloak")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public bool HasCloak
        {
            get { return this.ArmorAccessorySetProperties.HasCloak; }
            set { this.ArmorAccessorySetProperties.HasCloak = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Cloak")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
        public INWN2ArmorPiece Cloak
        {
            get { return this.ArmorAccessorySetProperties.Cloak; }
            set { this.ArmorAccessorySetProperties.Cloak = value; }
        }

        // accessories to functions.  Should never save.
        [Browsable(false)]
        public OEITintSet BaseTint
        {
            // This is a read-only view of the armor set's base tint. The sync handlers keep its
            // colors 2 and 3 matched to Tint colors 2 and 3.
            get { return this.ArmorAccessorySetProperties.BaseTint; }
        }

        [Browsable(false)]
        public EventHandler<AppearanceChangeEventArgs> Changed
        {
            // Assigning replaces the armor set's whole delegate. That includes the
            // ArmorAccessorySetProperties_Changed subscription added by RegisterChangeCallbacks,
            // unless the new value already contains it.
            get { return this.ArmorAccessorySetProperties.Changed; }
            set { this.ArmorAccessorySetProperties.Changed = value; }
        }

        void ArmorAccessorySetProperties_Changed(object sender, AppearanceChangeEventArgs e)
        {
            // Tint changes are not forwarded as they come. They go through the base tint sync,
            // whose TintArmor1 and TintArmor2 writes each raise AppearanceChanged with Tint, so a
            // listener sees two Tint events. Every other change type is passed on unchanged, with
            // this template as sender.
            if (e.ChangeType == AppearanceChangeType.Tint)
            {
                ArmorAccessorySetProperties_BaseTint_TintChanged(sender, e);
            }
            else
            {
                if (AppearanceChanged != null)
                    AppearanceChanged(this, e.ChangeType);
            }
        }

        void ArmorAccessorySetProperties_BaseTint_TintChanged(object sender, EventArgs e)
        {
            // Tint_TintChanged is detached first, so the TintArmor writes below cannot trigger a
            // copy back into the base tint through Tint's own change notice. Each TintArmor setter
            // also detaches this handler while it rewrites the base tint, so neither direction can
            // recurse into the other.
            if (this.TintableObjectProperties.Tint != null)
                this.TintableObjectProperties.Tint.TintChanged -= new EventHandler(Tint_TintChanged);

            this.TintArmor1 = this.ArmorAccessorySetProperties.BaseTint.Color2;
            this.TintArmor2 = this.ArmorAccessorySetProperties.BaseTint.Color3;

            // The handler is reattached only when a tint set exists, which matches the guarded
            // detach above.
            if (this.TintableObjectProperties.Tint != null)
                this.TintableObjectProperties.Tint.TintChanged += new EventHandler(Tint_TintChanged);
        }

        // Model part
        public string GetModelPartPrefix(string sUserString)
        {
            // The column named by sUserString is read from the appearance 2DA at the
            // AppearanceType row, and every '?' becomes 'F' for a female creature and 'M' for any
            // other gender. For example, a cell of "P_?_X" gives "P_F_X" for a female creature.
            TwoDAFile ff = TwoDAManager.Instance.Get("appearance");
            string sPrefix = ff[sUserString][AppearanceType.Row];
            sPrefix = sPrefix.Replace('?', (Gender ==  CreatureGender.Female ? 'F' : 'M')); //Will set the proper gender pieces

            return sPrefix;
        }

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_UVScroll")]
        public OEIUVScrollSet UVScroll
        {
            get { return this.UVScrollableObjectProperties.UVScroll; }
            set
            {
                // This uses the same swap pattern as Tint: unsubscribe the old scroll set,
                // subscribe the new one if not null, then announce a UVScroll change.
                if (this.UVScrollableObjectProperties.UVScroll != null)
                    this.UVScrollableObjectProperties.UVScroll.UVScrollChanged -= new EventHandler(UVScroll_UVScrollChanged);

                this.UVScrollableObjectProperties.UVScroll = value;

                if (this.UVScrollableObjectProperties.UVScroll != null)
                    this.UVScrollableObjectProperties.UVScroll.UVScrollChanged += new EventHandler(UVScroll_UVScrollChanged);
                if (AppearanceChanged != null)
                       AppearanceChanged(this, AppearanceChangeType.UVScroll);
            }
        }

        void UVScroll_UVScrollChanged(object sender, EventArgs e)
        {
            // Any change inside the current scroll set is forwarded as a UVScroll appearance
            // change with this template as sender.
            if (AppearanceChanged != null)
                AppearanceChanged(this, AppearanceChangeType.UVScroll);
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Classes")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public NWN2ClassInfoCollection Classes
        {
            // The spell methods index this collection by class slot, and level indices run below
            // CNWSPELL_NUM_LEVELS. Each entry's KnownSpells and MemorizedSpells must therefore
            // have that many level slots.
            get { return this.CreatureOnlyProperties.Classes; }
            set { this.CreatureOnlyProperties.Classes = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Gender")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public CreatureGender Gender
        {
            get { return this.CreatureOnlyProperties.Gender; }
            set
            {
                // This raises All rather than Appearance because GetModelPartPrefix and
                // AccessoryPrefix both substitute a gender letter, so any gendered model part can
                // change.
                this.CreatureOnlyProperties.Gender = value;

                if (AppearanceChanged != null)
                   AppearanceChanged(this, AppearanceChangeType.All);
            }
        }

        [Browsable(false)]
        public TwoDAReference Gender2DA
        {
            // This is read-only here and comes straight from the creature data.
            get { return this.CreatureOnlyProperties.Gender2DA; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Race")]
        [ReadOnly(true)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public TwoDAReference Race
        {
            // The grid shows this as read-only. Besides this setter, the Subrace setter overwrites
            // Race.Row with the sub-race's base race.
            get { return this.CreatureOnlyProperties.Race; }
            set { this.CreatureOnlyProperties.Race = value; }
        }
        
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_SubRace")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public TwoDAReference Subrace
        {
            get
            {
                return this.CreatureOnlyProperties.Subrace;
            }
            set
            {
                // The sub-race is stored first, then the rules are asked for that row. When the
                // rules find it, only Race.Row is overwritten with its base race, so choosing a
                // sub-race also moves the race. An unknown row leaves Race as it was.
                this.CreatureOnlyProperties.Subrace = value;

                CNWSubRace cnwsd = NWN2RulesMgr.GetRules().GetSubRace(this.CreatureOnlyProperties.Subrace.RowWORD);
                if (cnwsd != null)
                {
                    this.CreatureOnlyProperties.Race.Row = cnwsd.GetBaseRace();
                }
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_ChallengeRating")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public float ChallengeRating
        {
            get { return this.CreatureOnlyProperties.ChallengeRating; }
            set 
            {
                // A negative value is dropped silently and the old rating stays; for example,
                // setting -1 on a rating of 2.5 leaves 2.5. Zero is accepted.
                if(value >= 0.0f)
                    this.CreatureOnlyProperties.ChallengeRating = value; 
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_DesignerXPMod")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public float DesignerXPMod
        {
            get { return this.CreatureOnlyProperties.DesignerXPMod; }
            // The value is stored as given, without range checks or events.
            set { this.CreatureOnlyProperties.DesignerXPMod = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_StartingPackage")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public TwoDAReference StartingPackage
        {
            get { return this.CreatureOnlyProperties.StartingPackage; }
            set { this.CreatureOnlyProperties.StartingPackage = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Templates")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public TwoDAReferenceCollection Templates
        {
            get { return this.CreatureOnlyProperties.Templates; }
            set { this.CreatureOnlyProperties.Templates = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_BaseHitPoints")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public short BaseHitPoints
        {
            // Base, current and charsheet hit points are stored independently, and none is derived
            // from the others here. MaxHitPoints, by contrast, is computed by the stats core.
            get { return this.CreatureOnlyProperties.BaseHitPoints; }
            set { this.CreatureOnlyProperties.BaseHitPoints = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_CurrentHitPoints")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public short CurrentHitPoints
        {
            get { return this.CreatureOnlyProperties.CurrentHitPoints; }
            set { this.CreatureOnlyProperties.CurrentHitPoints = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_CharsheetHitPoints")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public short CharsheetHitPoints
        {
            get { return this.CreatureOnlyProperties.CharsheetHitPoints; }
            set { this.CreatureOnlyProperties.CharsheetHitPoints = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_MaxHitPoints")]
        [ReadOnly(true)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public int MaxHitPoints
        {
            get
            {
                // The value is computed on every read from the core that GetStatsCore returns, and
                // the using block disposes that core as GetStatsCore requires. Nothing is stored,
                // and the grid marks the property read-only.
                using (NWN2_CreatureStatsCore core = this.GetStatsCore())
                {
                    return core.GetMaxHitPoints(1);
                }
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_NaturalAC")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public byte NaturalAC
        {
            // Natural armor is a byte, so values range from 0 to 255.
            get { return this.CreatureOnlyProperties.NaturalAC; }
            set { this.CreatureOnlyProperties.NaturalAC = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_DmgReductions")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public NWN2DmgReductionCollection DmgReductions
        {
            get { return this.CreatureOnlyProperties.DmgReductions; }
            set { this.CreatureOnlyProperties.DmgReductions = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Feats")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public TwoDAReferenceCollection Feats
        {
            // AddFeat, RemoveFeat, HasFeat and AddGrantedFeats all work on this collection, and
            // the last three match entries by 2DA row.
            get { return this.CreatureOnlyProperties.Feats; }
            set { this.CreatureOnlyProperties.Feats = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Skills")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [Browsable(false)]
        public NWN2SkillCollection Skills
        {
            // ResetFromPackage rewrites each entry's Rank from the stats core and uses the entry's
            // Skill row as the skill ID.
            get { return this.CreatureOnlyProperties.Skills; }
            set { this.CreatureOnlyProperties.Skills = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_SpecialAbilities")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [Browsable(false)]
        public NWN2SpecialAbilityCollection SpecialAbilities
        {
            // GetHasSpecialAbility uses each entry's Tag as a "counted" marker, and
            // ClearSpecialAbilityTags resets it.
            get { return this.CreatureOnlyProperties.SpecialAbilities; }
            set { this.CreatureOnlyProperties.SpecialAbilities = value; }
        }

        public byte GetAttribute(ATTRIBUTE eAttribute)
        {
            // The six attributes map to their properties, and any other value returns 0 rather
            // than throwing. Convert.ToByte cannot fail here, because each property reads a byte
            // field.
            switch (eAttribute)
            {
                case ATTRIBUTE.STRENGTH: return Convert.ToByte(this.Strength);
                case ATTRIBUTE.DEXTERITY: return Convert.ToByte(this.Dexterity);
                case ATTRIBUTE.CONSTITUTION: return Convert.ToByte(this.Constitution);
                case ATTRIBUTE.INTELLIGENCE: return Convert.ToByte(this.Intelligence);
                case ATTRIBUTE.WISDOM: return Convert.ToByte(this.Wisdom);
                case ATTRIBUTE.CHARISMA: return Convert.ToByte(this.Charisma);

                default: return 0;
            }
        }

        public void SetAttribute(ATTRIBUTE eAttribute, byte uValue)
        {
            // Any attribute not listed is ignored and leaves every score unchanged.
            switch (eAttribute)
            {
                case ATTRIBUTE.STRENGTH: this.Strength = uValue; break;
                case ATTRIBUTE.DEXTERITY: this.Dexterity = uValue; break;
                case ATTRIBUTE.CONSTITUTION: this.Constitution = uValue; break;
                case ATTRIBUTE.INTELLIGENCE: this.Intelligence = uValue; break;
                case ATTRIBUTE.WISDOM: this.Wisdom = uValue; break;
                case ATTRIBUTE.CHARISMA: this.Charisma = uValue; break;
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Strength")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [PropertyValidator(typeof(VisualHint.SmartPropertyGrid.PropertyValidatorMinMax), 0, 200)]
        [PropertyFeel("trackbaredit")]
        public int Strength
        {
            // The score is stored as a byte. The grid validator limits input to 0 to 200, but from
            // code Convert.ToByte throws OverflowException for any value outside 0 to 255. The
            // five attributes below follow the same rule.
            get { return Convert.ToInt32(this.CreatureOnlyProperties.Strength); }
            set { this.CreatureOnlyProperties.Strength = Convert.ToByte(value); }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Dexterity")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [PropertyValidator(typeof(VisualHint.SmartPropertyGrid.PropertyValidatorMinMax), 0, 200)]
        [PropertyFeel("trackbaredit")]
        public int Dexterity
        {
            get { return Convert.ToInt32( this.CreatureOnlyProperties.Dexterity); }
            set { this.CreatureOnlyProperties.Dexterity = Convert.ToByte(value); }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Constitution")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [PropertyValidator(typeof(VisualHint.SmartPropertyGrid.PropertyValidatorMinMax), 0, 200)]
        [PropertyFeel("trackbaredit")]
        public int Constitution
        {
            get { return Convert.ToInt32(this.CreatureOnlyProperties.Constitution); }
            set { this.CreatureOnlyProperties.Constitution = Convert.ToByte(value); }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Intelligence")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [PropertyValidator(typeof(VisualHint.SmartPropertyGrid.PropertyValidatorMinMax), 0, 200)]
        [PropertyFeel("trackbaredit")]
        public int Intelligence
        {
            get { return Convert.ToInt32( this.CreatureOnlyProperties.Intelligence); }
            set { this.CreatureOnlyProperties.Intelligence = Convert.ToByte(value); }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Wisdom")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [PropertyValidator(typeof(VisualHint.SmartPropertyGrid.PropertyValidatorMinMax), 0, 200)]
        [PropertyFeel("trackbaredit")]
        public int Wisdom
        {
            get { return Convert.ToInt32( this.CreatureOnlyProperties.Wisdom); }
            set { this.CreatureOnlyProperties.Wisdom = Convert.ToByte(value); }
        }
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Charisma")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        [PropertyValidator(typeof(VisualHint.SmartPropertyGrid.PropertyValidatorMinMax), 0, 200)]
        [PropertyFeel("trackbaredit")]
        public int Charisma
        {
            get { return Convert.ToInt32( this.CreatureOnlyProperties.Charisma); }
            set { this.CreatureOnlyProperties.Charisma = Convert.ToByte(value); }
        }

        // Saving throws
        public short GetSavingThrowBonus(SAVING_THROW SavingThrow)
        {
            // Fortitude, reflex and will map to their properties, and any other saving throw
            // returns 0.
            switch (SavingThrow)
            {
                case SAVING_THROW.SAVING_THROW_FORTITUDE: return this.FortitudeSaveBonus;
                case SAVING_THROW.SAVING_THROW_REFLEX: return this.ReflexSaveBonus;
                case SAVING_THROW.SAVING_THROW_WILL: return this.WillSaveBonus;
            }

            return 0;
        }

        public void SetSavingThrowBonus(SAVING_THROW SavingThrow, short nValue)
        {
            // Any saving throw other than the three listed is ignored.
            switch (SavingThrow)
            {
                case SAVING_THROW.SAVING_THROW_FORTITUDE: this.FortitudeSaveBonus = nValue; break;
                case SAVING_THROW.SAVING_THROW_REFLEX: this.ReflexSaveBonus = nValue; break;
                case SAVING_THROW.SAVING_THROW_WILL: this.WillSaveBonus = nValue; break;
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_FortitudeSaveBonus")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public short FortitudeSaveBonus
        {
            // The three save bonuses are signed shorts, so negative bonuses can be stored.
            get { return this.CreatureOnlyProperties.FortitudeSaveBonus; }
            set { this.CreatureOnlyProperties.FortitudeSaveBonus = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_ReflexSaveBonus")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public short ReflexSaveBonus
        {
            get { return this.CreatureOnlyProperties.ReflexSaveBonus; }
            set { this.CreatureOnlyProperties.ReflexSaveBonus = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_WillSaveBonus")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public short WillSaveBonus
        {
            get { return this.CreatureOnlyProperties.WillSaveBonus; }
            set { this.CreatureOnlyProperties.WillSaveBonus = value; }
        }


        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Deity")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public string Deity
        {
            get { return this.CreatureOnlyProperties.Deity; }
            set { this.CreatureOnlyProperties.Deity = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_FamiliarType")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public TwoDAReference FamiliarType
        {
            get { return this.CreatureOnlyProperties.FamiliarType; }
            set { this.CreatureOnlyProperties.FamiliarType = value; }
        }


        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_FamiliarName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public string FamiliarName
        {
            get { return this.CreatureOnlyProperties.FamiliarName; }
            set { this.CreatureOnlyProperties.FamiliarName = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AnimalCompanionType")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public TwoDAReference AnimalCompanionType
        {
            get { return this.CreatureOnlyProperties.AnimalCompanionType; }
            set { this.CreatureOnlyProperties.AnimalCompanionType = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AnimalCompanionName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Character Sheet")]
        public string AnimalCompanionName
        {
            get { return this.CreatureOnlyProperties.AnimalCompanionName; }
            set { this.CreatureOnlyProperties.AnimalCompanionName = value; }
        }

        // Alignment
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_GoodEvil")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Alignment")]
        [Browsable(false)]
        public byte GoodEvil
        {
            // Both alignment axes are bytes hidden from the grid and stored as given, without
            // range checks.
            get { return this.CreatureOnlyProperties.GoodEvil; }
            set { this.CreatureOnlyProperties.GoodEvil = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_LawfulChaotic")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Alignment")]
        [Browsable(false)]
        public byte LawfulChaotic
        {
            get { return this.CreatureOnlyProperties.LawfulChaotic; }
            set { this.CreatureOnlyProperties.LawfulChaotic = value; }
        }
        
        // Better appearance settings
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AppearanceType")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public TwoDAReference AppearanceType
        {
            // This raises Appearance because GetModelPartPrefix, AccessoryPrefix and
            // LookupCreatureSize all read the appearance 2DA at this row.
            get { return this.CreatureOnlyProperties.AppearanceType; }
            set
            {
                this.CreatureOnlyProperties.AppearanceType = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [Editor(typeof(PartSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PartSelector("", "", "NWN2_Model_Head", true, "({0})({1})(?'VariantNumber'[0-9]+)", "{0}{1}{2:00}")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AppearanceHead")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public byte AppearanceHead
        {
            // Head and hair are variant numbers. The PartSelector attributes tell the grid editor
            // how to format and parse model names for them.
            get { return this.CreatureOnlyProperties.AppearanceHead; }
            set
            {
                this.CreatureOnlyProperties.AppearanceHead = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [Editor(typeof(PartSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PartSelector("", "", "NWN2_Model_Hair", true, "({0})({1})(?'VariantNumber'[0-9]+)", "{0}{1}{2:00}")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AppearanceHair")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public byte AppearanceHair
        {
            get { return this.CreatureOnlyProperties.AppearanceHair; }
            set
            {
                this.CreatureOnlyProperties.AppearanceHair = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AppearanceFacialHair")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public bool AppearanceFacialHair
        {
            // This is stored as a byte, and any nonzero value reads as true. Writes store exactly
            // 1 or 0, so a stored 2 reads as true and becomes 1 if written back.
            get { return !(this.CreatureOnlyProperties.AppearanceFacialHair == 0); }
            set
            {
                this.CreatureOnlyProperties.AppearanceFacialHair = (byte)(value ? 1 : 0);

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AppearanceSEF")]
        [ResourceEntry("SEF")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public IResourceEntry AppearanceSEF
        {
            // An SEF resource reference; replacing it raises Appearance.
            get { return this.CreatureOnlyProperties.AppearanceSEF; }
            set
            {
                this.CreatureOnlyProperties.AppearanceSEF = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Tail")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public TwoDAReference Tail
        {
            get { return this.CreatureOnlyProperties.Tail; }
            set
            {
                this.CreatureOnlyProperties.Tail = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Wings")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public TwoDAReference Wings
        {
            get { return this.CreatureOnlyProperties.Wings; }
            set
            {
                this.CreatureOnlyProperties.Wings = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintSkin")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintSkin
        {
            // The skin color is read from Tint color 1 only but written to both Tint and the head
            // tint, which keeps head skin matched to body skin.
            get { return this.TintableObjectProperties.Tint.Color1; }
            set
            {
                this.TintableObjectProperties.Tint.Color1 = value;
                this.CreatureOnlyProperties.HeadTint.Color1 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintArmor1")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintArmor1
        {
            // Tint color 2 is the first armor color. After the change is announced, the value is
            // copied into the armor base tint with
            // ArmorAccessorySetProperties_BaseTint_TintChanged detached, so that handler cannot
            // call back into this setter.
            get { return this.TintableObjectProperties.Tint.Color2; }
            set
            {
                this.TintableObjectProperties.Tint.Color2 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);

                this.ArmorAccessorySetProperties.BaseTint.TintChanged -= new EventHandler(ArmorAccessorySetProperties_BaseTint_TintChanged);
                this.ArmorAccessorySetProperties.BaseTint.Color2 = this.TintableObjectProperties.Tint.Color2;
                this.ArmorAccessorySetProperties.BaseTint.TintChanged += new EventHandler(ArmorAccessorySetProperties_BaseTint_TintChanged);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintArmor2")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintArmor2
        {
            // This works like TintArmor1, but for Tint color 3, the second armor color.
            get { return this.TintableObjectProperties.Tint.Color3; }
            set
            {
                this.TintableObjectProperties.Tint.Color3 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);

                this.ArmorAccessorySetProperties.BaseTint.TintChanged -= new EventHandler(ArmorAccessorySetProperties_BaseTint_TintChanged);
                this.ArmorAccessorySetProperties.BaseTint.Color3 = this.TintableObjectProperties.Tint.Color3;
                this.ArmorAccessorySetProperties.BaseTint.TintChanged += new EventHandler(ArmorAccessorySetProperties_BaseTint_TintChanged);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintHairAccessory")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintHairAccessory
        {
            // In the hair tint, color 1 is the hair accessory and colors 2 and 3 are the two hair
            // colors. Eyes and facial hair use head tint colors 2 and 3, and head tint color 1 is
            // written by TintSkin.
            get { return this.CreatureOnlyProperties.HairTint.Color1; }
            set
            {
                this.CreatureOnlyProperties.HairTint.Color1 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintHair1")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintHair1
        {
            get { return this.CreatureOnlyProperties.HairTint.Color2; }
            set
            {
                this.CreatureOnlyProperties.HairTint.Color2 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintHair2")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintHair2
        {
            get { return this.CreatureOnlyProperties.HairTint.Color3; }
            set
            {
                this.CreatureOnlyProperties.HairTint.Color3 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintEyes")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintEyes
        {
            get { return this.CreatureOnlyProperties.HeadTint.Color2; }
            set
            {
                this.CreatureOnlyProperties.HeadTint.Color2 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintFacialHair")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [Editor(typeof(ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TintFacialHair
        {
            get { return this.CreatureOnlyProperties.HeadTint.Color3; }
            set
            {
                this.CreatureOnlyProperties.HeadTint.Color3 = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Tint);
            }
        }

        [NWN2ExportableProperty(NWN2ExportablePropertyType.Tint)]
        [Browsable(false)]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_TintHead")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public OEITintSet TintHead
        {
            // Replacing the whole head tint set raises Appearance, whereas editing a single color
            // through the setters above raises Tint.
            get { return this.CreatureOnlyProperties.HeadTint; }
            set
            {
                this.CreatureOnlyProperties.HeadTint = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [NWN2ExportableProperty(NWN2ExportablePropertyType.Tint)]
        [Browsable(false)]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AnimalCompanionName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public OEITintSet TintHair
        {
            // Replacing the whole hair tint set raises Appearance, in the same way as TintHead.
            get { return this.CreatureOnlyProperties.HairTint; }
            set
            {
                this.CreatureOnlyProperties.HairTint = value;

                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }        
        
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Generic_Scale")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [TypeConverter(typeof(Vector3TypeConverter))]
        public Vector3 Scale
        {
            get { return this.ScalableObjectProperties.Scale; }
            set
            {
                // All three components must be strictly positive. A vector such as (1, 0, 1) is
                // ignored without any event, and the old scale remains.
                if (value.X > 0 && value.Y > 0 && value.Z > 0)
                {
                    this.ScalableObjectProperties.Scale = value;
                    if (AppearanceChanged != null)
                        AppearanceChanged(this, AppearanceChangeType.Appearance);
                }
            }
        }

        [Browsable(false)]
        public string AccessoryPrefix
        {
            get 
            {
                // An empty string is returned when the appearance 2DA or its FNPREFIX column is
                // missing. Otherwise the cell at the AppearanceType row is returned with every '?'
                // replaced by 'M' for a male creature and 'F' for any other gender.
                TwoDAFile kFile = TwoDAManager.Instance.Get("appearance");
                if (kFile == null)
                {
                    return string.Empty;
                }
                TwoDAColumn kColumn = kFile["FNPREFIX"];
                if (kColumn != null)
                {
                    return kColumn[this.AppearanceType.Row].Replace('?', (Gender == CreatureGender.Male ? 'M' : 'F'));
                }
                return string.Empty;
            }
        }
 
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_BodyBag")]
        public TwoDAReference BodyBag
        {
            get { return this.CreatureOnlyProperties.BodyBag; }
            set { this.CreatureOnlyProperties.BodyBag = value; }
        }

        [ResourceEntry("TGA")]
        [Editor(typeof(OEIShared.Utils.ResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_CustomPortrait")]
        public IResourceEntry CustomPortrait
        {
            get { return this.CreatureOnlyProperties.CustomPortrait; }
            set { this.CreatureOnlyProperties.CustomPortrait = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_NeverDrawHelmet")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public bool NeverDrawHelmet
        {
            get { return this.CreatureOnlyProperties.NeverDrawHelmet; }
            set { this.CreatureOnlyProperties.NeverDrawHelmet = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_NeverShowArmor")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public bool NeverShowArmor
        {
            get { return this.CreatureOnlyProperties.NeverShowArmor; }
            set
            {
                // Changing this flag raises Appearance so views rebuild the armor display.
                this.CreatureOnlyProperties.NeverShowArmor = value;
                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }


        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_CastsShadow")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public NWN2_SHADOW_CAST CastsShadow
        {
            // Both shadow settings live in the creature data's shadow fields and raise Appearance.
            get { return this.CreatureOnlyProperties.m_bCastsShadow; }
            set
            {
                this.CreatureOnlyProperties.m_bCastsShadow = value;
                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_ReceivesShadows")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public NWN2_SHADOW_RECEIVE ReceivesShadows
        {
            get { return this.CreatureOnlyProperties.m_bReceivesShadow; }
            set
            {
                this.CreatureOnlyProperties.m_bReceivesShadow = value;
                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnPhysicalAttacked")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnPhysicalAttacked
        {
            // Each script hook below is an NSS resource reference stored in the creature data and
            // marked as an exportable script property. None of them raises an event.
            get { return this.CreatureOnlyProperties.OnPhysicalAttacked; }
            set { this.CreatureOnlyProperties.OnPhysicalAttacked = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnDamaged")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnDamaged
        {
            get { return this.CreatureOnlyProperties.OnDamaged; }
            set { this.CreatureOnlyProperties.OnDamaged = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnDeath")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnDeath
        {
            get { return this.CreatureOnlyProperties.OnDeath; }
            set { this.CreatureOnlyProperties.OnDeath = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnConversation")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnConversation
        {
            get { return this.CreatureOnlyProperties.OnConversation; }
            set { this.CreatureOnlyProperties.OnConversation = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnInventoryDisturbed")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnInventoryDisturbed
        {
            get { return this.CreatureOnlyProperties.OnInventoryDisturbed; }
            set { this.CreatureOnlyProperties.OnInventoryDisturbed = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnEndCombatRound")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnEndCombatRound
        {
            get { return this.CreatureOnlyProperties.OnEndCombatRound; }
            set { this.CreatureOnlyProperties.OnEndCombatRound = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnHeartbeat")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnHeartbeat
        {
            get { return this.CreatureOnlyProperties.OnHeartbeat; }
            set { this.CreatureOnlyProperties.OnHeartbeat = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnBlocked")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnBlocked
        {
            get { return this.CreatureOnlyProperties.OnBlocked; }
            set { this.CreatureOnlyProperties.OnBlocked = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnPerception")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnPerception
        {
            get { return this.CreatureOnlyProperties.OnPerception; }
            set { this.CreatureOnlyProperties.OnPerception = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnRested")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnRested
        {
            get { return this.CreatureOnlyProperties.OnRested; }
            set { this.CreatureOnlyProperties.OnRested = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnSpawnIn")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnSpawnIn
        {
            get { return this.CreatureOnlyProperties.OnSpawnIn; }
            set { this.CreatureOnlyProperties.OnSpawnIn = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnSpellCastAt")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnSpellCastAt
        {
            get { return this.CreatureOnlyProperties.OnSpellCastAt; }
            set { this.CreatureOnlyProperties.OnSpellCastAt = value; }
        }

        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnUserDefined")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
        public IResourceEntry OnUserDefined
        {
            get { return this.CreatureOnlyProperties.OnUserDefined; }
            set { this.CreatureOnlyProperties.OnUserDefined = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Plot")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool Plot
        {
            get { return this.CreatureOnlyProperties.Plot; }
            set { this.CreatureOnlyProperties.Plot = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Immortal")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool Immortal
        {
            get { return this.CreatureOnlyProperties.Immortal; }
            set { this.CreatureOnlyProperties.Immortal = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_SpiritOverride")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool SpiritOverride
        {
            get { return this.CreatureOnlyProperties.IsSpirit; }
            set { this.CreatureOnlyProperties.IsSpirit = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_SoundSetFile")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public TwoDAReference SoundSetFile
        {
            get { return this.CreatureOnlyProperties.SoundSetFile; }
            set { this.CreatureOnlyProperties.SoundSetFile = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_ScriptHidden")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool ScriptHidden
        {
            get { return this.CreatureOnlyProperties.ScriptHidden; }
            set
            {
                // This is the only Behavior flag that raises an event; it raises Appearance so
                // views redraw.
                this.CreatureOnlyProperties.ScriptHidden = value;
                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Appearance);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_EquippedItems")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        [Browsable(false)]
        public NWN2EquipmentSlotCollection EquippedItems 
        { 
            get { return this.CreatureOnlyProperties.EquippedItems;}
            set 
            { 
                // Replacing the whole collection raises both Items and ClassificationChanged.
                // Edits made inside the existing collection raise neither from here.
                this.CreatureOnlyProperties.EquippedItems = value;
                if (AppearanceChanged != null)
                    AppearanceChanged(this, AppearanceChangeType.Items);
                if (ClassificationChanged != null)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_DisableAIWhileHidden")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool DisableAIWhileHidden
        {
            get { return this.CreatureOnlyProperties.DisableAIWhileHidden; }
            set { this.CreatureOnlyProperties.DisableAIWhileHidden = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_LootableCorpse")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool LootableCorpse
        {
            get { return this.CreatureOnlyProperties.LootableCorpse; }
            set { this.CreatureOnlyProperties.LootableCorpse = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_NoPermanentDeath")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool NoPermanentDeath
        {
            get { return this.CreatureOnlyProperties.NoPermanentDeath; }
            set { this.CreatureOnlyProperties.NoPermanentDeath = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_DecayTime")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public uint DecayTime
        {
            get { return this.CreatureOnlyProperties.DecayTime; }
            set { this.CreatureOnlyProperties.DecayTime = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Destroyable")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool Decays
        {
            // Some property names differ from their stored fields: Decays reads Destroyable,
            // SelectableWhenDead reads DeadSelectable, Resurrectable reads Raisable, and
            // SpiritOverride reads IsSpirit.
            get { return this.CreatureOnlyProperties.Destroyable; }
            set { this.CreatureOnlyProperties.Destroyable = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_DeadSelectable")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool SelectableWhenDead
        {
            get { return this.CreatureOnlyProperties.DeadSelectable; }
            set { this.CreatureOnlyProperties.DeadSelectable = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Raisable")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool Resurrectable
        {
            get { return this.CreatureOnlyProperties.Raisable; }
            set { this.CreatureOnlyProperties.Raisable = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_BumpState")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public CreatureBumpState BumpState
        {
            // The value is read and written directly on the creature data's bump state field.
            get { return (CreatureOnlyProperties.m_eBumpState); }
            set { CreatureOnlyProperties.m_eBumpState = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_PerceptionRange")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public TwoDAReference PerceptionRange
        {
            // The constructor sets this reference's Row to 11 on every new template.
            get { return this.CreatureOnlyProperties.PerceptionRange; }
            set { this.CreatureOnlyProperties.PerceptionRange = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_AlwaysPerceivable")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool AlwaysPerceivable
        {
            get { return this.CreatureOnlyProperties.AlwaysPerceivable; }
            set { this.CreatureOnlyProperties.AlwaysPerceivable = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Disarmable")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool Disarmable
        {
            get { return this.CreatureOnlyProperties.Disarmable; }
            set { this.CreatureOnlyProperties.Disarmable = value; }
        }
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Conversation")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool ConversationInterruptible
        {
            get { return this.CreatureOnlyProperties.ConversationInterruptible; }
            set { this.CreatureOnlyProperties.ConversationInterruptible = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_CanTalkToNonPlayerOwnedCreatures")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool CanTalkToNonPlayerOwnedCreatures
        {
            get { return this.CreatureOnlyProperties.CanTalkToNonPlayerOwnedCreatures; }
            set { this.CreatureOnlyProperties.CanTalkToNonPlayerOwnedCreatures = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_WalkRate")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public TwoDAReference WalkRate
        {
            get { return this.CreatureOnlyProperties.WalkRate; }
            set { this.CreatureOnlyProperties.WalkRate = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_FirstName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [RefreshProperties(RefreshProperties.All)]
        public OEIExoLocString FirstName
        {
            get { return this.CreatureOnlyProperties.FirstName; }
            set
            {
                // FirstName and LocalizedName share one field, so this setter and the
                // LocalizedName setter both raise ClassificationChanged for the same change.
                this.CreatureOnlyProperties.FirstName = value;

                if (ClassificationChanged != null)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_LastName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [RefreshProperties(RefreshProperties.All)]
        public OEIExoLocString LastName
        {
            get { return this.CreatureOnlyProperties.LastName; }
            set
            {
                this.CreatureOnlyProperties.LastName = value;

                if (ClassificationChanged != null)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public string Tag
        {
            get { return this.ObjectOnlyBasicProperties.Tag; }
            set
            {
                // The old tag is captured before the write so NameChanged receives both values.
                // NameChanged fires before ClassificationChanged, and both fire even if the tag
                // did not change.
                string sOldTag = this.ObjectOnlyBasicProperties.Tag;
                this.ObjectOnlyBasicProperties.Tag = value;

                if (this.NameChanged != null)
                    this.NameChanged(this, new NWN2Toolset.Data.NameChangedEventArgs(this, sOldTag, value));
                if (ClassificationChanged != null)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_ConjureSoundTag")]
        public string ConjureSoundTag
        {
            get { return this.CreatureOnlyProperties.ConjureSoundTag; }
            set { this.CreatureOnlyProperties.ConjureSoundTag = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Name")]
        [Browsable(false)]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public string Name
        {
            // There is no separate name field; Name always equals Tag, and VersionControlName
            // follows it.
            get { return this.ObjectOnlyBasicProperties.Tag; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_OnUserDefined")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [Editor(typeof(NWN2FactionUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(NWN2FactionTypeConverter))]
        public ushort FactionID
        {
            get { return this.CreatureOnlyProperties.FactionID; }
            set { this.CreatureOnlyProperties.FactionID = value; }
        }

        [ResourceEntry("DLG")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2CreatureTemplate_Conversation")]
        public IResourceEntry Conversation
        {
            // A DLG resource reference; it is edited with the script resource editor and raises no
            // event.
            get { return this.CreatureOnlyProperties.Conversation; }
            set { this.CreatureOnlyProperties.Conversation = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public OEIExoLocString LocalizedDescription
        {
            // The description is kept in the basic object data, unlike the names, and its setter
            // raises no event.
            get { return this.ObjectOnlyBasicProperties.LocalizedDescription; }
            set { this.ObjectOnlyBasicProperties.LocalizedDescription = value; }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public string Classification
        {
            get { return this.ObjectOnlyBasicProperties.Classification; }
            set
            {
                // Classification is stored in the basic object data, and any write raises
                // ClassificationChanged.
                this.ObjectOnlyBasicProperties.Classification = value;

                if (ClassificationChanged != null)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        #region Data function - cannot be really changed
        /// <summary>
        /// This subscribes ArmorAccessory_Changed to one part's Changed delegate, and a null part
        /// is skipped. OnArmorPartRemove undoes it with -=, which does nothing if the handler was
        /// never attached.
        /// </summary>
        void OnArmorAccessoryPartChange(NWN2ArmorAccessory oArmorPart)
        {
            if(oArmorPart != null)
                oArmorPart.Changed += new EventHandler<AppearanceChangeEventArgs>(ArmorAccessory_Changed);
        }

        void OnArmorPartRemove(NWN2ArmorAccessory oArmorPart)
        {
            if(oArmorPart != null)
                oArmorPart.Changed -= new EventHandler<AppearanceChangeEventArgs>(ArmorAccessory_Changed);
        }

        /// <summary>
        /// Any change inside a subscribed part, whatever its change type, is reported as
        /// Appearance.
        /// </summary>
        void ArmorAccessory_Changed(object sender,AppearanceChangeEventArgs e)
        {
            if (AppearanceChanged != null)
                AppearanceChanged(this, AppearanceChangeType.Appearance);
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// The result is the position of the lowest set bit among the low 18 bits. For example, a
        /// slot value of 8 (binary 1000) shifts three times and gives 3. When none of those bits is
        /// set, as with 0, the loop stops at 18 and 0 is returned, which is the same index as slot
        /// value 1.
        /// </summary>
        public static int ConvertEquipmentSlotToIndex(InventorySlot eSlot)
        {
            int iSlotValue = (int)eSlot;
            int iIndex = 0;
            while((iSlotValue & 0x01) == 0 && iIndex < 18)
            {                
                iSlotValue >>= 1;
                ++iIndex;
            }

            if (iIndex >=  18 )
                return 0;
            return iIndex;
        }

        /// <summary>
        /// This is the inverse for single-bit slots: index 3 gives 1 &lt;&lt; 3 = 8. Any index of
        /// 18 or more throws.
        /// </summary>
        public static InventorySlot ConvertIndexToEquipmentSlot(int iIndex)
        {
            if (iIndex >= 18)
                throw new Exception("NWN2CreatureTemplate.ConvertIndexToEquipmentSlots - There are only 18 equipment slots when using ResRef defined values for slot names.");
            return (InventorySlot)(1 << iIndex);
        }
        #endregion

        #region Private functions
        private void RegisterChangeCallbacks()
        {
            // Tint, head tint and hair tint all share Tint_TintChanged, so an edit to any of them
            // raises a Tint change and re-syncs the armor base tint. Every object dereferenced
            // here must be non-null when this runs.
            this.TintableObjectProperties.Tint.TintChanged += new EventHandler(Tint_TintChanged);
            this.CreatureOnlyProperties.HeadTint.TintChanged += new EventHandler(Tint_TintChanged);
            this.CreatureOnlyProperties.HairTint.TintChanged += new EventHandler(Tint_TintChanged);
            this.UVScrollableObjectProperties.UVScroll.UVScrollChanged += new EventHandler(UVScroll_UVScrollChanged);
            this.ArmorAccessorySetProperties.Changed += new EventHandler<AppearanceChangeEventArgs>(ArmorAccessorySetProperties_Changed);
        } 
        #endregion

        #region Stat handling (stuff in common with NWN2GameCreature)
        /// <summary>Get a core, and it must be disposed</summary>
        public NWN2_CreatureStatsCore GetStatsCore()
        {
            // Every caller in this class wraps the returned core in a using block.
            return this.CreatureOnlyProperties.GetStatsCore();
        }

        /// <summary>
        /// Get the creature size, must be one of the values of the "size" column of "creaturesize.2da" 
        /// </summary>
        public int LookupCreatureSize()
        {
            // The size starts at medium and is returned unchanged when the appearance 2DA or the
            // column named by TWODA_APPEARANCE_RACIALTYPE is missing. Otherwise the cell at the
            // AppearanceType row is parsed as an invariant-culture integer, and int.Parse throws
            // FormatException when that cell is not numeric.
            int kSize = NWN2RulesLib.NWCREATURE_SIZE_MEDIUM;
            TwoDAFile kFile = TwoDAManager.Instance.Get("appearance");
            if (kFile == null)
            {
                return kSize;
            }

            TwoDAColumn kColumn = kFile[NWN2RulesLib.TWODA_APPEARANCE_RACIALTYPE];
            if (kColumn != null)
            {
                kSize = int.Parse(kColumn[this.AppearanceType.Row], System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            return kSize;
        }

        /// <summary>Calculate total value of all items in the inventory</summary>
        public uint CalcTotalInventoryValueGP()
        {
            // Equipment indices run from 0 to EquippedItems.Count - 1, each turned into its
            // one-bit slot, and the Cost of every resolved item is added. Empty slots and items
            // that GetItemTemplateAtSlot cannot resolve add nothing. Because
            // ConvertIndexToEquipmentSlot throws at 18, the collection's count must stay at or
            // below 18.
            uint totalValue = 0;

            for (int i = 0; i < this.EquippedItems.Count; ++i)
            {
                InventorySlot kSlot = ConvertIndexToEquipmentSlot(i);
                NWN2ItemTemplate kItemTemplate = this.GetItemTemplateAtSlot(kSlot);
                if (kItemTemplate != null)
                {
                    totalValue = totalValue + kItemTemplate.Cost;
                }
            }
            return totalValue;
        }

        /// <summary>
        /// The result is true only when the stats core reports a monk class, no armor-type item
        /// sits in the chest slot, and each equipped hand item is a valid monk weapon. Empty slots
        /// pass their checks, so a monk with nothing equipped qualifies. Returning from inside the
        /// using block still disposes the core.
        /// </summary>
        public bool CanUseMonkAttacks()
        {
            using (NWN2_CreatureStatsCore core = this.GetStatsCore())
            {
                // Verify that we have monk levels
                if (core.GetHasClass(CNWClass.CCLASS_MONK) == NWN2RulesLib.FALSE)
                    return false;

                NWN2ItemTemplate kWeaponRight = this.GetItemTemplateAtSlot(InventorySlot.RIGHT);
                // Each hand's weapon is read from its own slot.
                NWN2ItemTemplate kWeaponLeft = this.GetItemTemplateAtSlot(InventorySlot.LeftHand);
                NWN2ItemTemplate kChestArmor = this.GetItemTemplateAtSlot(InventorySlot.CHEST);

                // Verify if we have body armor
                if (kChestArmor != null && kChestArmor.IsBaseTypeArmor())
                    return false;

                // Check left weapon
                if (kWeaponLeft != null && kWeaponLeft.GetCNWItem().IsBaseTypeValidMonkWeapon() == NWN2RulesLib.FALSE)
                    return false;

                // Check right weapon
                if (kWeaponRight != null && kWeaponRight.GetCNWItem().IsBaseTypeValidMonkWeapon() == NWN2RulesLib.FALSE)
                    return false;
            }

            return true;
        }

        public NWN2ItemTemplate GetItemTemplateAtSlot(InventorySlot eSlot)
        {
            // Null is returned for an empty slot, a missing or invalid item, or a ResRef that does
            // not resolve to an item blueprint. A blueprint entry resolves by ResRef to the object
            // held by the global blueprint manager. An instance entry returns its own item
            // template.
            NWN2ItemTemplate cItemTemplate = null;
            NWN2EquipmentSlot eqSlot = this.EquippedItems[eSlot];
            if (eqSlot != null && eqSlot.Item != null && eqSlot.Item.ValidItem)
            {
                // there are two possibilities, it can be a blueprint or an instance
                if (eqSlot.Item is NWN2BlueprintInventoryItem)
                {
                    NWN2BlueprintInventoryItem kBPInstance = eqSlot.Item as NWN2BlueprintInventoryItem;
                    if (kBPInstance != null)
                    {
                        INWN2Blueprint cItemBlueprint = null;
                        // A null lookup result or a blueprint that is not an item blueprint leaves
                        // the result null.
                        cItemBlueprint = NWN2.Data.Blueprints.NWN2GlobalBlueprintManager.Instance.Items[kBPInstance.Item.ResRef];
                        if (cItemBlueprint != null && cItemBlueprint is NWN2ItemBlueprint)
                        {
                            cItemTemplate = cItemBlueprint as NWN2ItemBlueprint;
                        }
                    }
                }
                else if (eqSlot.Item is NWN2InstanceInventoryItem)
                {
                    NWN2InstanceInventoryItem kInstInstance = eqSlot.Item as NWN2InstanceInventoryItem;
                    if (kInstInstance != null)
                    {
                        // all we need to do is grab the item template...
                        cItemTemplate = kInstInstance.Item;
                    }
                }
            }

            return cItemTemplate;
        }

        public int CalculateEquipmentACModifiers()
        {
            // This walks the same index range as CalcTotalInventoryValueGP, so the same limit of
            // 18 applies. It sums CalculateACModifiers over every resolved item and always passes
            // bIsArmor as true.
            int iTotal = this.EquippedItems.Count;
            int iRetVal = 0;
            for (int i = 0; i < iTotal; ++i)
            {
                InventorySlot kSlot = ConvertIndexToEquipmentSlot(i);
                NWN2ItemTemplate cItemTemplate = this.GetItemTemplateAtSlot(kSlot);

                if (cItemTemplate != null)
                {
                    bool bIsShield = false;
                    bool bIsArmor = true;
                    if (cItemTemplate.IsBaseTypeShield() || kSlot == InventorySlot.CHEST)
                        bIsShield = true;
                    iRetVal += cItemTemplate.CalculateACModifiers(bIsShield, bIsArmor);
                }
            }

            return iRetVal;
        }

        public void AddFeat(ushort nFeatID, bool bAddPrereqs)
        {
            // A reference to the feat's row is built and appended only when Feats does not already
            // contain it. With bAddPrereqs set, each prerequisite the rules accept as valid is
            // added the same way, recursively. If feat A requires B and B requires C, one call
            // adds A, B and C, and a feat already present still has its prerequisites walked.
            TwoDAReference refFeat = new TwoDAReference("feat", "label", true, nFeatID);
            if (refFeat == null) return;

            if (!this.Feats.Contains(refFeat))
                this.Feats.Add(refFeat);

            if (bAddPrereqs)
            {
                CNWRules rules = NWN2RulesMgr.GetRules();
                // The feat object is disposed by the using block. The recursive calls run inside
                // it, so each nesting level holds its own feat object until it returns.
                using (CNWFeat cFeat = rules.GetFeat(nFeatID))
                {
                    if (cFeat != null)
                    {
                        // First prereq
                        if (rules.GetIsFeatValid(cFeat.GetFirstPrereqFeat()) == NWN2RulesLib.TRUE)
                        {
                            this.AddFeat(cFeat.GetFirstPrereqFeat(), true);
                        }
                        // Second prereq
                        if (rules.GetIsFeatValid(cFeat.GetSecondPrereqFeat()) == NWN2RulesLib.TRUE)
                        {
                            this.AddFeat(cFeat.GetSecondPrereqFeat(), true);
                        }
                    }
                }
            }
        }

        public void RemoveFeat(ushort nFeatID)
        {
            // Matching indexes are gathered in a first loop so the collection is not modified
            // while the scan loop runs.
            List<int> itemsToRemove = new List<int>();
            for (int i = 0; i < this.Feats.Count; ++i)
            {
                TwoDAReference kReference = this.Feats[i];
                if (kReference.Row == nFeatID)
                {
                    itemsToRemove.Add(i);
                }
            }

            foreach (int index in itemsToRemove)
            {
                this.Feats.RemoveAt(index);
            }
        }

        public bool HasFeat(ushort nFeatID)
        {
            // Entries are compared by 2DA row only, so any reference to the same feat row counts
            // as held.
            for (int i = 0; i < this.Feats.Count; ++i)
            {
                TwoDAReference kReference = this.Feats[i];
                if (kReference.Row == nFeatID)
                {
                    return true;
                }
            }
            return false;
        }

        public void AddGrantedFeats(bool bGrantRace, bool bGrantClass)
        {
            // Every feat ID the rules know is scanned, and null, invalid and already-held feats
            // are skipped. A feat the sub-race grants at first level is added when bGrantRace is
            // set. Otherwise, with bGrantClass, it is added for each class whose level reaches the
            // level at which that class grants it. The race branch takes precedence, so such a
            // feat skips the class check.
            using (NWN2_CreatureStatsCore cCore = this.GetStatsCore())
            {
                CNWRules rules = NWN2RulesMgr.GetRules();
                using (CNWSubRace cSubRace = rules.GetSubRace(cCore.GetSubRace()))
                {
                    // This is never changed, so every granted feat also pulls in its valid
                    // prerequisites. Feats added that way are later skipped by the HasFeat check.
                    bool bFeatValid = true;
                    ushort iNumFeats = rules.GetNumFeats();
                    for (ushort iFeat = 0; iFeat < iNumFeats; ++iFeat)
                    {
                        using (CNWFeat cFeat = rules.GetFeat(iFeat))
                        {
                            if (cFeat == null)
                                continue;

                            if (cFeat.GetIsValidFeat() == NWN2RulesLib.FALSE)
                                continue;

                            if (this.HasFeat(iFeat))
                                continue;

                            if (bGrantRace && cSubRace != null && cSubRace.IsFirstLevelGrantedFeat(iFeat) == NWN2RulesLib.TRUE)
                            {
                                this.AddFeat(iFeat, bFeatValid);
                            }
                            else if (bGrantClass)
                            {
                                for (byte i = 0; i < cCore.GetNumClasses(); ++i)
                                {
                                    using (CNWClass cClass = rules.GetClass(cCore.GetClass(i)))
                                    {
                                        if (cClass == null)
                                            continue;

                                        byte grantedLevel = cClass.GetLevelGranted(iFeat);

                                        // When a class's current level is at or above its granted
                                        // level, the feat is added. If a second class also
                                        // qualifies, AddFeat's Contains check keeps the feat from
                                        // being listed twice.
                                        if (cCore.GetClassLevel(i) >= grantedLevel)
                                        {
                                            this.AddFeat(iFeat, bFeatValid);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void GetHasSpell(int nMultiClass, int nSpellLevel, int nSpellID, out bool bKnown, out int nMemorizations)
        {
            // The outputs are reset first, so an out-of-range class slot or spell level reports
            // the spell as unknown with 0 memorizations.
            bKnown = false;
            nMemorizations = 0;

            if (nMultiClass >= this.Classes.Count || nSpellLevel >= NWN2RulesLib.CNWSPELL_NUM_LEVELS)
                return;

            // Known is set by the first matching known entry, while memorizations count every
            // matching memorized entry; a spell memorized twice gives 2.
            foreach (NWN2SpellInfo cSpellInfo in this.Classes[nMultiClass].KnownSpells[nSpellLevel])
            {
                if (cSpellInfo.Spell.Row == nSpellID)
                {
                    bKnown = true;
                    break;
                }
            }

            foreach (NWN2SpellInfo cSpellInfo in this.Classes[nMultiClass].MemorizedSpells[nSpellLevel])
            {
                if (cSpellInfo.Spell.Row == nSpellID)
                {
                    nMemorizations++;
                }
            }
        }

        public void ClearSpecialAbilityTags()
        {
            // This resets the Tag marker that GetHasSpecialAbility uses to remember which entries
            // it has already returned or counted. Call it before a series of GetHasSpecialAbility
            // calls.
            for (int i = 0; i < this.SpecialAbilities.Count; ++i)
            {
                this.SpecialAbilities[i].Tag = null;
            }
        }

        public NWN2SpecialAbilityInfo GetHasSpecialAbility(int SpellRow, out int nMemorizations)
        {
            // The count starts at 1 even when no entry matches and null is returned. The first
            // untagged entry for SpellRow becomes the result and is tagged, and later untagged
            // entries with the same SpellFlags and CasterLevel are counted and tagged too. With
            // three entries where the first two share flags and caster level and the third
            // differs, the first call returns the first entry with 2, and the next returns the
            // third with 1.
            nMemorizations = 1;
            NWN2SpecialAbilityInfo pkReturnInfo = null;
            foreach (NWN2SpecialAbilityInfo cSpellInfo in this.SpecialAbilities)
            {
                if (cSpellInfo.Spell.Row == SpellRow)
                {
                    if (pkReturnInfo == null && cSpellInfo.Tag == null)
                    {
                        pkReturnInfo = cSpellInfo;
                        pkReturnInfo.Tag = true;
                    }
                    else if (pkReturnInfo != null && cSpellInfo.Tag == null && cSpellInfo.SpellFlags == pkReturnInfo.SpellFlags &&
                        cSpellInfo.CasterLevel == pkReturnInfo.CasterLevel)
                    {
                        nMemorizations++;
                        cSpellInfo.Tag = true;
                    }
                }
            }

            return pkReturnInfo;
        }

        public NWN2SpellInfo GetSpell(int nSpellRow)
        {
            // Only known spells are searched, class by class and level by level, and the first
            // entry with the row is returned. Memorized lists are not consulted.
            for (int i = 0; i < this.Classes.Count; ++i)
            {
                for (int j = 0; j < this.Classes[i].KnownSpells.Length; ++j)
                {
                    foreach (NWN2SpellInfo cSpellInfo in this.Classes[i].KnownSpells[j])
                    {
                        if (cSpellInfo.Spell.Row == nSpellRow)
                            return cSpellInfo;
                    }
                }
            }

            return null;
        }

        public List<NWN2SpellInfo> GetSpells(int nSpellRow)
        {
            // Every known entry with that row is collected across all classes and levels. The same
            // spell under different metamagic, or in two classes, therefore yields several
            // entries.
            List<NWN2SpellInfo> kSpells = new List<NWN2SpellInfo>();

            for (int i = 0; i < this.Classes.Count; ++i)
            {
                for (int j = 0; j < this.Classes[i].KnownSpells.Length; ++j)
                {
                    foreach (NWN2SpellInfo cSpellInfo in this.Classes[i].KnownSpells[j])
                    {
                        if (cSpellInfo.Spell.Row == nSpellRow)
                            kSpells.Add(cSpellInfo);
                    }
                }
            }

            return kSpells;
        }

        public void AddSpell(int nMultiClass, int nSpellLevel, uint nSpellID, bool bAddToKnown, bool bAddToMemorized)
        {
            // Nothing changes for a class slot past the end of Classes, a level at or above
            // CNWSPELL_NUM_LEVELS, or a spell the rules reject.
            CNWRules rules = NWN2RulesMgr.GetRules();
            if (nMultiClass >= this.Classes.Count || nSpellLevel >= NWN2RulesLib.CNWSPELL_NUM_LEVELS || rules.GetIsSpellValid(nSpellID) == NWN2RulesLib.FALSE)
                return;

            // One new NWN2SpellInfo is created, and when both flags are set the same object goes
            // into both lists.
            NWN2SpellInfo cInfo = new NWN2SpellInfo();
            cInfo.Spell = new TwoDAReference("spells", "name", true, (int)nSpellID);

            // The known list skips the spell when Contains finds an equal entry. The memorized
            // list always appends, so repeated calls memorize the spell again each time.
            if (bAddToKnown && !this.Classes[nMultiClass].KnownSpells[nSpellLevel].Contains(cInfo))
                this.Classes[nMultiClass].KnownSpells[nSpellLevel].Add(cInfo);
            if (bAddToMemorized)
                this.Classes[nMultiClass].MemorizedSpells[nSpellLevel].Add(cInfo);
        }

        public void AddSpell(int nMultiClass, int nSpellLevel, NWN2SpellInfo cSpellInfo, int nMemorizations)
        {
            // A level of 255 is treated as having no level and is skipped.
            if (255 == nSpellLevel) return;

            // CreatureHasSpell searches every class, so a spell with the same metamagic and flags
            // known by another class is not added to this one.
            if (!this.CreatureHasSpell(cSpellInfo))
            {
                this.Classes[nMultiClass].KnownSpells[nSpellLevel].Add(cSpellInfo);
            }

            // The same cSpellInfo object is appended nMemorizations times, and zero or a negative
            // count memorizes nothing.
            for (int i = 0; i < nMemorizations; i++)
            {
                this.Classes[nMultiClass].MemorizedSpells[nSpellLevel].Add(cSpellInfo);
            }
        }

        public bool CreatureHasSpell(NWN2SpellInfo cSpell)
        {
            // Candidates are found by spell row, and a match then also requires equal Metamagic
            // and SpellFlags. Only known spells are checked.
            List<NWN2SpellInfo> kSpells = this.GetSpells(cSpell.Spell.Row);

            for (int i = 0; i < kSpells.Count; ++i)
            {
                if (kSpells[i].Metamagic == cSpell.Metamagic && kSpells[i].SpellFlags == cSpell.SpellFlags)
                    return true;
            }
            return false;
        }

        public void ClearSpells()
        {
            // Every known and memorized list of every class is emptied, but the classes and their
            // level slots stay.
            foreach (NWN2ClassInfo cClass in this.Classes)
            {
                foreach (NWN2SpellCollection collection in cClass.KnownSpells)
                {
                    collection.Clear();
                }
                foreach (NWN2SpellCollection collection in cClass.MemorizedSpells)
                {
                    collection.Clear();
                }
            }
        }

        public void ResetFromPackage()
        {
            // Attributes, feats, skills and spells are rebuilt from the starting package through
            // the stats core. The final spell reset passes 255, which ResetSpellsFromPackage
            // treats as every class.
            CNWRules rules = NWN2RulesMgr.GetRules();
            using (NWN2_CreatureStatsCore cCore = this.GetStatsCore())
            {
                using (NWN2_ClassPackage cPackage = rules.GetClassPackage(cCore.GetStartingPackage()))
                {
                    // reset attributes
                    cCore.ResetFromStartingPackage();

                    // reset feats
                    this.Feats.Clear();
                    // Feats are refilled from the core's own feat list with bAddPrereqs false, so
                    // only that list is restored and no prerequisites are added.
                    for (ushort i = 0; i < cCore.GetNumberFeats(); ++i)
                    {
                        ushort nFeatID = cCore.GetFeat(i);
                        this.AddFeat(nFeatID, false);
                    }

                    // reset skills
                    for (byte i = 0; i < this.Skills.Count; ++i)
                    {
                        // Each skill entry takes the core's rank for the skill row it refers to.
                        byte nSkillID = this.Skills[i].Skill.RowByte;
                        sbyte nSkillRanks = cCore.GetSkillRank(nSkillID);
                        this.Skills[i].Rank = (byte)nSkillRanks;
                    }

                    // reset spells
                    this.ResetSpellsFromPackage(255);
                }
            }
        }

        public void ResetSpellsFromPackage(byte nForMulticlass)
        {
            // nForMulticlass selects one class slot, or byte.MaxValue (255) for all of them. In
            // the first pass the core resets its spells, then for each selected class every
            // level's known and memorized lists are cleared and the core's known spells are copied
            // into known only.
            CNWRules rules = NWN2RulesMgr.GetRules();
            using (NWN2_CreatureStatsCore core = this.GetStatsCore())
            {
                core.ResetSpellsFromStartingPackage();
                for (byte i = 0; i < core.GetNumClasses(); ++i)
                {
                    if (nForMulticlass != byte.MaxValue && nForMulticlass != i)
                        continue;

                    for (byte j = 0; j < NWN2RulesLib.CNWSPELL_NUM_LEVELS; ++j)
                    {
                        this.Classes[i].KnownSpells[j].Clear();
                        this.Classes[i].MemorizedSpells[j].Clear();

                        ushort nNumSpells = core.GetNumberKnownSpells(i, j);
                        for (byte k = 0; k < nNumSpells; ++k)
                        {
                            uint nSpellID = core.GetKnownSpell(i, j, k);
                            this.AddSpell((int)i, (int)j, nSpellID, true, false);
                        }
                    }
                }

                // The second pass fills memorized slots, but only within the first CNUMMULTICLASS
                // slots and only for the class selection made above.
                for (byte idxClass = 0; idxClass < core.GetNumClasses() && idxClass < NWN2RulesLib.CNUMMULTICLASS; ++idxClass)
                {
                    if (nForMulticlass != byte.MaxValue && nForMulticlass != idxClass)
                        continue;

                    using (CNWClass cClass = rules.GetClass(core.GetClass(idxClass)))
                    {
                        // Only classes that are spell casters and memorize their spells continue
                        // on to the preference list.
                        if (cClass.IsSpellCasterClass() != NWN2RulesLib.TRUE || cClass.GetHasMemorizedSpells() != NWN2RulesLib.TRUE)
                            continue;

                        // The spell preferences come from the class's preferred package. A class
                        // with no package, no spell preference 2DA or no label column is skipped.
                        using (NWN2_ClassPackage cStartPackage = rules.GetClassPackage(core.GetPreferredPackageForClass(core.GetClass(idxClass))))
                        {
                            if (cStartPackage == null)
                                continue;

                            TwoDAFile rad = TwoDAManager.Instance.Get(cStartPackage.GetSpellPref2DA());
                            if (rad == null)
                                continue;

                            TwoDAColumn col = rad[NWN2RulesLib.TWODA_SPELLKNOWN_LABEL];
                            if (col == null)
                                continue;
                            
                            // for each spell level, we check to see if we have some spells left to add, then we get the next one on the list until we run out
                            for (byte i = 0; i < NWN2RulesLib.SPELL_NUMBER_OF_LEVELS; ++i)
                            {
                                // The target is the class's maximum spells per day at this level
                                // for its current class level. The do loop keeps making passes
                                // over the source while the last pass added something and the
                                // target is not yet met.
                                int numSpellsNeeded = core.CalcMaxSpellsPerDayAtLevel(core.GetClass(idxClass), core.GetClassLevel(idxClass), i);
                                int spellsAdded = 0;

                                // we have to loop until we get the needed spells
                                bool added;
                                do
                                {
                                    added = false;

                                    // all spells, need to iterate through all spells
                                    if (cClass.GetHasAllSpellsKnown() == NWN2RulesLib.TRUE)
                                    {
                                        // For classes that know all spells, the 2DA column is read
                                        // from the top, each cell parsed as a spell ID. Only
                                        // spells whose level for this class equals the current
                                        // level are added, to both known and memorized, until the
                                        // target is met. Each extra do pass rescans from the top.
                                        for (int idxSpell = 0; spellsAdded < numSpellsNeeded && idxSpell < col.Count; ++idxSpell)
                                        {
                                            uint nSpellID = uint.MaxValue;
                                            try
                                            {
                                                nSpellID = uint.Parse(col[idxSpell], System.Globalization.NumberFormatInfo.InvariantInfo);
                                            }
                                            catch (Exception)
                                            {
                                                // A cell that does not parse leaves nSpellID at
                                                // uint.MaxValue. That entry is added only if
                                                // GetSpell returns a spell at the right level for
                                                // it.
                                                System.Console.WriteLine("Bad struct name");
                                            }
                                            CNWSpell cSpell = rules.GetSpell(nSpellID);
                                            if (cSpell != null && cSpell.GetSpellLevel((byte)cClass.GetClassID()) == i)
                                            {
                                                this.AddSpell((int)idxClass, (int)i, nSpellID, true, true);
                                                spellsAdded++;
                                                added = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the core's known spells for this level are
                                        // added in order to both lists. With 2 known spells and a
                                        // target of 4, the first pass adds both and the second
                                        // adds both again, giving 4 memorized entries. With no
                                        // known spells or a target of 0, nothing is added and the
                                        // do loop ends after one pass.
                                        int iPrefOption = core.GetNumberKnownSpells(idxClass, (byte)i);
                                        byte spellCount = 0;
                                        while (spellsAdded < numSpellsNeeded && spellCount < iPrefOption)
                                        {
                                            uint nSpellID = core.GetKnownSpell(idxClass, i, spellCount);
                                            this.AddSpell((int)idxClass, (int)i, nSpellID, true, true);
                                            spellsAdded++;

                                            spellCount++;
                                            added = true;
                                        }
                                    }
                                }
                                while (added && spellsAdded < numSpellsNeeded);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The body is empty and the method is not virtual, so the call at the end of
        /// LoadEverythingFromGFFStruct does nothing.
        /// </summary>
        public void ProcessAfterLoad(bool bIsBlueprint)
        {
        }
        #endregion
    }
}
