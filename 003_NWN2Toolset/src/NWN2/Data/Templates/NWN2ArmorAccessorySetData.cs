/*
 * Models an armor set as a chest piece with accessories plus five optional pieces (helm, boots,
 * gloves, belt, cloak), each paired with a presence flag. LoadFromStruct reads the chest from the
 * given GFF struct itself and every other piece from a nested struct under its own key.
 * SaveIntoStruct writes the same layout back, but emits a nested struct only for pieces whose flag
 * is set. Change notifications from each child piece are forwarded through ChildModelChanged to
 * the single Changed delegate, and replacing a piece through its property moves that subscription
 * to the new piece and raises a change of type All.
 */
using System;
using System.Xml.Serialization;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using Demeanor;


namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable]
    public class NWN2ArmorAccessorySetData : INWN2ArmorAccessorySet, IRunOnSerializationClone
    {
        #region Member Variables
        /// <summary>
        /// The flags are kept apart from the piece objects: a piece exists even while its flag is
        /// false, and the flag only decides whether SaveIntoStruct writes it out.
        /// </summary>
        private bool mHasHelm = false;
        private bool mHasBoots = false;
        private bool mHasGloves = false;
        private bool mHasBelt = false;
        private bool mHasCloak = false;

        /// <summary>
        /// Every piece is created up front, so the getters and the load, save and copy methods find
        /// a non-null object unless a setter assigns null.
        /// </summary>
        private INWN2ArmorPieceWithAccessories mArmorChest = new NWN2ArmorPieceWithAccessoriesData(true);
        private INWN2ArmorPiece mArmorHelm = new NWN2ArmorPieceData(false);
        private INWN2ArmorPiece mArmorBoots = new NWN2ArmorPieceData(true);
        private INWN2ArmorPiece mArmorGloves = new NWN2ArmorPieceData(true);
        private INWN2ArmorPiece mArmorBelt = new NWN2ArmorPieceData(false);
        private INWN2ArmorPiece mArmorCloak = new NWN2ArmorPieceData(false);

        private OEITintSet mBaseTint = new OEITintSet(); // base tint 

        /// <summary>
        /// Because this field is NonSerialized, a copy made by serialization starts with no
        /// listeners until Changed is assigned again.
        /// </summary>
        [NonSerialized]
        private System.EventHandler<Data.Templates.AppearanceChangeEventArgs> mAppearanceChangeRouter;
        #endregion

        #region Public functions

        public NWN2ArmorAccessorySetData()
        {
            // Subscribes this set to the six default pieces so their changes reach Changed.
            InitCtorData();
        }

        /// <summary>
        /// Each call adds another handler with +=, so calling it twice on the same pieces makes
        /// every child change forward twice.
        /// </summary>
        public void InitCtorData()
        {
            mArmorChest.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged);
            mArmorHelm.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged);
            mArmorBoots.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged); 
            mArmorGloves.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged); 
            mArmorBelt.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged); 
            mArmorCloak.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged);
        }

        /// <summary>
        /// The chest reads from the root struct, so its fields sit beside the nested piece structs
        /// rather than under a key of their own.
        /// </summary>
        public void LoadFromStruct(GFFStruct cStruct)
        {
            mArmorChest.LoadFromStruct(cStruct);

            // The flag is true exactly when the key is present, which mirrors SaveIntoStruct
            // writing the key only for flagged pieces.
            mHasHelm = (cStruct.Contains(StringEncryptor.ᐁ("ᒱᓎᓕᓖ")));
            // The piece is loaded even when the key is absent, from whatever GetStructSafe returns
            // for a missing key.
            mArmorHelm.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒱᓎᓕᓖ")));

            mHasBoots = (cStruct.Contains(StringEncryptor.ᐁ("ᒫᓘᓘᓝᓜ")));
            mArmorBoots.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒫᓘᓘᓝᓜ")));

            mHasGloves = (cStruct.Contains(StringEncryptor.ᐁ("ᒰᓕᓘᓟᓎᓜ")));
            mArmorGloves.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒰᓕᓘᓟᓎᓜ")));

            mHasBelt = (cStruct.Contains(StringEncryptor.ᐁ("ᒫᓎᓕᓝ")));
            mArmorBelt.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒫᓎᓕᓝ")));

            mHasCloak = (cStruct.Contains(StringEncryptor.ᐁ("ᒬᓕᓘᓊᓔ")));
            mArmorCloak.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒬᓕᓘᓊᓔ")));
        }

        /// <summary>
        /// For example, with only HasHelm true the root struct gets the chest's fields plus one
        /// struct field under the helm key, and reloading it sets every other flag to false.
        /// </summary>
        public void SaveIntoStruct(GFFStruct cStruct)
        {
            // the root of the armor that we are setting up
            mArmorChest.SaveIntoStruct(cStruct);

            if (HasHelm)
            {
                // A fresh struct per piece keeps each piece's fields apart from the chest's root
                // fields.
                GFFStruct helmStruct = new GFFStruct(); 
                mArmorHelm.SaveIntoStruct(helmStruct);
                cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒱᓎᓕᓖ"), helmStruct));
            }

            if (HasBoots)
            {
                GFFStruct bootsStruct = new GFFStruct(); 
                mArmorBoots.SaveIntoStruct(bootsStruct);
                cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒫᓘᓘᓝᓜ"), bootsStruct));
            }

            if (HasGloves)
            {
                GFFStruct glovesStruct = new GFFStruct(); 
                mArmorGloves.SaveIntoStruct(glovesStruct);
                cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒰᓕᓘᓟᓎᓜ"), glovesStruct));
            }

            if (HasBelt)
            {
                GFFStruct beltStruct = new GFFStruct(); 
                mArmorBelt.SaveIntoStruct(beltStruct);
                cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒫᓎᓕᓝ"), beltStruct));
            }
            
            if (HasCloak)
            {
                GFFStruct cloakStruct = new GFFStruct(); 
                mArmorCloak.SaveIntoStruct(cloakStruct);
                cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒬᓕᓘᓊᓔ"), cloakStruct));
            }
        }

        /// <summary>
        /// Copies the flags and then lets each existing piece copy from its counterpart, so the
        /// piece objects and their subscriptions stay in place.
        /// </summary>
        public void CopyArmorFrom(INWN2ArmorAccessorySet cSet)
        {
            mHasHelm = cSet.HasHelm;
            mHasBoots = cSet.HasBoots;
            mHasGloves = cSet.HasGloves;
            mHasBelt = cSet.HasBelt;
            mHasCloak = cSet.HasCloak;

            mArmorChest.CopyArmorFrom(cSet.Chest);
            mArmorHelm.CopyArmorFrom(cSet.Helm);
            mArmorBoots.CopyArmorFrom(cSet.Boots); 
            mArmorGloves.CopyArmorFrom(cSet.Gloves); 
            mArmorBelt.CopyArmorFrom(cSet.Belt);
            mArmorCloak.CopyArmorFrom(cSet.Cloak);
        }

        #endregion

        #region Public Properties

        #region INWN2ArmorAccessorySet interface
        public INWN2ArmorPieceWithAccessories Chest 
        {
            get { return mArmorChest; }
            // Detaching before the swap stops the old piece from forwarding into this set. The
            // value must be non-null, because AttachChildCallbacks reads its Changed member.
            set 
            {
                DetachChildCallbacks( mArmorChest );
                mArmorChest = value;
                AttachChildCallbacks( mArmorChest );

                // Here the set itself is the sender, while changes forwarded from a piece carry
                // that piece as sender.
                if ( Changed != null )
                        Changed( this, new Data.Templates.AppearanceChangeEventArgs(Data.Templates.AppearanceChangeType.All) );
            }
        }

        /// <summary>
        /// Setting a flag raises no Changed notification, unlike replacing the piece.
        /// </summary>
        public bool HasHelm
        {
            get { return mHasHelm; }
            set { mHasHelm = value; }
        }

        public INWN2ArmorPiece Helm
        {
            get { return mArmorHelm; }
            set 
            {
                DetachChildCallbacks( mArmorHelm );
                mArmorHelm = value;
                AttachChildCallbacks( mArmorHelm );

                if ( Changed != null )
                        Changed( this, new Data.Templates.AppearanceChangeEventArgs(Data.Templates.AppearanceChangeType.All) );
            }
        }

        public bool HasBoots
        {
            get { return mHasBoots; }
            set { mHasBoots = value; }
        }

        public INWN2ArmorPiece Boots
        {
            get { return mArmorBoots; }
            set 
            {
                DetachChildCallbacks( mArmorBoots );
                mArmorBoots = value;
                AttachChildCallbacks( mArmorBoots );

                if ( Changed != null )
                        Changed( this, new Data.Templates.AppearanceChangeEventArgs(Data.Templates.AppearanceChangeType.All) );
            }
        }

        public bool HasGloves
        {
            get { return mHasGloves; }
            set { mHasGloves = value; }
        }

        public INWN2ArmorPiece Gloves
        {
            get { return mArmorGloves; }
            set 
            {
                DetachChildCallbacks( mArmorGloves );
                mArmorGloves = value;
                AttachChildCallbacks( mArmorGloves );

                if ( Changed != null )
                        Changed( this, new Data.Templates.AppearanceChangeEventArgs(Data.Templates.AppearanceChangeType.All) );
            }
        }

        public bool HasBelt
        {
            get { return mHasBelt; }
            set { mHasBelt = value; }
        }

        public INWN2ArmorPiece Belt
        {
            get { return mArmorBelt; }
            set 
            {
                DetachChildCallbacks( mArmorBelt );
                mArmorBelt = value;
                AttachChildCallbacks( mArmorBelt );

                if ( Changed != null )
                        Changed( this, new Data.Templates.AppearanceChangeEventArgs(Data.Templates.AppearanceChangeType.All) );
            }
        }

        public bool HasCloak
        {
            get { return mHasCloak; }
            set { mHasCloak = value; }
        }

        public INWN2ArmorPiece Cloak
        {
            get { return mArmorCloak; }
            set 
            {
                DetachChildCallbacks( mArmorCloak );
                mArmorCloak = value;
                AttachChildCallbacks( mArmorCloak );

                if ( Changed != null )
                        Changed( this, new Data.Templates.AppearanceChangeEventArgs(Data.Templates.AppearanceChangeType.All) );
            }
        }

        /// <summary>
        /// This is a property over a plain delegate, not an event, so assigning it replaces every
        /// existing listener, and += reads, combines and writes it back.
        /// </summary>
        public EventHandler<Data.Templates.AppearanceChangeEventArgs> Changed
        {
            get { return mAppearanceChangeRouter; }
            set { mAppearanceChangeRouter = value; }
        }

        #endregion
        #endregion

        #region Helper Methods

        void AttachChildCallbacks(INWN2ArmorPiece val)
        {
            val.Changed += new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged);
        }

        void DetachChildCallbacks(INWN2ArmorPiece val)
        {
            // Removing a freshly built delegate works because delegate equality compares target
            // and method, so it matches the one added in AttachChildCallbacks.
            val.Changed -= new EventHandler<Data.Templates.AppearanceChangeEventArgs>(ChildModelChanged);
        }

        /// <summary>
        /// Forwards the child's sender and arguments unchanged, and does nothing when no listener
        /// is set.
        /// </summary>
        void ChildModelChanged(object sender, Data.Templates.AppearanceChangeEventArgs e)
        {
            if ( mAppearanceChangeRouter != null )
                mAppearanceChangeRouter( sender, e );
        }

        #endregion

        #region INWN2ArmorSet Interface
        /// <summary>
        /// BaseTint has no setter, and none of LoadFromStruct, SaveIntoStruct or CopyArmorFrom
        /// touches it, so callers change the tint through the returned object.
        /// </summary>
        public OEITintSet BaseTint
        {
            get { return mBaseTint; }
        }
        #endregion
    }
}
