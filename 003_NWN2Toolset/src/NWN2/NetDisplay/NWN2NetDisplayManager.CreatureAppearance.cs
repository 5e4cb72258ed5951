/*
 * Rebuilds the visible parts of a creature in the display. Equipped hand items become hooked,
 * scaled attachment models, the animation stance follows from what the hands hold, and wing effect
 * (SEF) objects track the creature's position. Model, tint and UV-scroll slot arrays are also
 * filled for armor pieces, chest accessories and skeletal wings. The hand-item code first tears
 * down old attachments from both the owning scene and the manager's Objects list, then adds new
 * ones to both and registers them in cNDM.Attachments. The wing code shares m_TemplatesMap between
 * adding, removing and the PositionChanged handler, and removal must unsubscribe what adding
 * subscribed. The slot-array methods write into caller-supplied arrays at fixed or mapped indices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.DirectX;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.MDB;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using OEIShared.IO.TwoDA;

using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;

using ManagedElectron;
using NWN2Game;
using NWN2_GameModelEnums;
using NWN2Toolset.NWN2.Rules;


namespace NWN2Toolset.NWN2.NetDisplay
{
    public partial class NWN2NetDisplayManager : SynchronousNetDisplayManager, IDisposable
    {
        /// <summary>
        /// Replaces the creature's hand and shield attachments with fresh models for the items now
        /// in the right and left hand slots, then reapplies the animation stance. Calling it
        /// repeatedly does not stack models, because every previous attachment in those three slots
        /// is removed first.
        /// </summary>
        public void UpdateAppearanceForCreatureInventory(NWN2CreatureInstance cInstance, NetDisplayModel cNDM)
        {
            // Each old attachment is removed from two places, its own scene and this manager's
            // Objects list, each under its collection's SyncRoot lock, mirroring how the new
            // models are added below.
            foreach (AttachmentObjectMatrixTuple tuple in cNDM.Attachments[(int)NWN2_Attach.Attach_rhand])
            {
                lock (((OEICollectionWithEvents)tuple.AttachmentObject.Scene.Objects).SyncRoot)
                {
                    tuple.AttachmentObject.Scene.Objects.Remove(tuple.AttachmentObject);
                }
                lock (((OEICollectionWithEvents)Objects).SyncRoot)
                {
                    Objects.Remove(tuple.AttachmentObject);
                }
            }
            foreach (AttachmentObjectMatrixTuple tuple in cNDM.Attachments[(int)NWN2_Attach.Attach_lhand])
            {
                lock (((OEICollectionWithEvents)tuple.AttachmentObject.Scene.Objects).SyncRoot)
                {
                    tuple.AttachmentObject.Scene.Objects.Remove(tuple.AttachmentObject);
                }
                lock (((OEICollectionWithEvents)Objects).SyncRoot)
                {
                    Objects.Remove(tuple.AttachmentObject);
                }
            }
            // The shield slot is cleared as well, because a right-hand item with the shield wield
            // type is attached there rather than to the right hand.
            foreach (AttachmentObjectMatrixTuple tuple in cNDM.Attachments[(int)NWN2_Attach.Attach_lshield])
            {
                lock (((OEICollectionWithEvents)tuple.AttachmentObject.Scene.Objects).SyncRoot)
                {
                    tuple.AttachmentObject.Scene.Objects.Remove(tuple.AttachmentObject);
                }
                lock (((OEICollectionWithEvents)Objects).SyncRoot)
                {
                    Objects.Remove(tuple.AttachmentObject);
                }
            }
            // The lists are cleared only after all three loops, so no collection is changed while
            // it is being enumerated.
            cNDM.Attachments[(int)NWN2_Attach.Attach_rhand].Clear();
            cNDM.Attachments[(int)NWN2_Attach.Attach_lhand].Clear();
            cNDM.Attachments[(int)NWN2_Attach.Attach_lshield].Clear();

            // The 'as' cast yields null when a slot holds something other than an
            // NWN2InstanceInventoryItem, and that case is then treated as an empty hand.
            NWN2InstanceInventoryItem equippedRightHand = cInstance.EquippedItems[InventorySlot.RightHand].Item as NWN2InstanceInventoryItem;
            NWN2InstanceInventoryItem equippedLeftHand = cInstance.EquippedItems[InventorySlot.LeftHand].Item as NWN2InstanceInventoryItem;

            TwoDAFile AppearanceFile = TwoDAManager.Instance.Get("appearance");
            TwoDAColumn AppearanceColWeaponHandOffsetLeft = AppearanceFile["weaphandtargetleft"];
            TwoDAColumn AppearanceColWeaponHandOffsetRight = AppearanceFile["weaphandtargetright"];

            // The scale divisor defaults to 1 when the appearance 2DA lacks the column. On a
            // failed parse, TryParse writes 0 into the out value, so it is reset to 1 to avoid
            // dividing by that 0.
            float fscaleleft = 1f;
            float fscaleright = 1f;
            if (AppearanceColWeaponHandOffsetLeft != null && !float.TryParse(AppearanceColWeaponHandOffsetLeft[cInstance.AppearanceType.Row], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out fscaleleft))
                fscaleleft = 1f;
            if (AppearanceColWeaponHandOffsetRight != null && !float.TryParse(AppearanceColWeaponHandOffsetRight[cInstance.AppearanceType.Row], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out fscaleright))
                fscaleright = 1f;

            // Hand models are scaled by the creature's scale divided by the per-appearance
            // divisor; for example, creature scale (1,1,1) with a right-hand value of 1.25 gives
            // (0.8,0.8,0.8) for the right-hand model.
            Vector3 modelscaleleft = cInstance.Scale * (1f / fscaleleft);
            Vector3 modelscaleright = cInstance.Scale * (1f / fscaleright);

            NWN2ItemInstance rightItemInstance = null;
            NWN2ItemInstance leftItemInstance = null;

            TwoDAFile ItemsFile = TwoDAManager.Instance.Get("baseitems");
            TwoDAColumn ItemsColWeaponType = ItemsFile["weapontype"];

            // Both the inventory wrapper and its inner item must exist; an entry without an item
            // adds no model.
            if (equippedRightHand != null && equippedRightHand.Item != null)
            {
                rightItemInstance = equippedRightHand.Item;
                // The item instance inherits the creature's shadow flags, so the held weapon
                // shadows the same way as its holder.
                rightItemInstance.CastsShadow = cInstance.CastsShadow;
                rightItemInstance.ReceivesShadows = cInstance.ReceivesShadows;
                NetDisplayModel righthandnew = new NetDisplayModel();
                // Each attachment gets a fresh display ID and records the creature's ID in
                // HookedToID, with the item instance kept as its Tag.
                righthandnew.ID = NetDisplayManager.Instance.NextObjectID;
                righthandnew.HookedToID = cNDM.ID;
                righthandnew.Tag = equippedRightHand.Item;
                // The new model is registered in the creature's scene and in this manager's
                // Objects list, the same two places the teardown loops remove from.
                lock (((OEICollectionWithEvents)cNDM.Scene.Objects).SyncRoot)
                {
                    cNDM.Scene.Objects.Add(righthandnew);
                }
                lock (((OEICollectionWithEvents)Objects).SyncRoot)
                {
                    Objects.Add(righthandnew);
                }

                // The item's own appearance is built on the model only after it has been added to
                // both collections.
                this.UpdateAppearanceForItem(rightItemInstance, righthandnew, true);

                NWN2_Attach attachment = NWN2_Attach.Attach_rhand;
                int nwieldType = 0;
                // A missing or unparsable weapontype leaves nwieldType at 0, which is then cast to
                // WeaponWieldType as is.
                int.TryParse(ItemsColWeaponType[rightItemInstance.BaseItem.Row], System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out nwieldType);
                CNWBaseItem.WeaponWieldType wType = (CNWBaseItem.WeaponWieldType)nwieldType;
                // A right-hand item whose base item has the shield wield type goes to the
                // left-shield attachment point instead of the right hand.
                if (wType == CNWBaseItem.WeaponWieldType.WWT_SHIELD_WEAPON)
                {
                    attachment = NWN2_Attach.Attach_lshield;
                }

                // Attached with an identity offset; the scale is set after the tuple is stored.
                cNDM.Attachments[(int)attachment].Add(new AttachmentObjectMatrixTuple(righthandnew, RHMatrix.Identity));
                righthandnew.Scale = modelscaleright;
            }

            // The left hand has no wield-type check and always uses the left-hand attachment
            // point.
            if (equippedLeftHand != null && equippedLeftHand.Item != null)
            {
                leftItemInstance = equippedLeftHand.Item;
                leftItemInstance.CastsShadow = cInstance.CastsShadow;
                leftItemInstance.ReceivesShadows = cInstance.ReceivesShadows;
                NetDisplayModel lefthandnew = new NetDisplayModel();
                lefthandnew.ID = NetDisplayManager.Instance.NextObjectID;
                lefthandnew.Tag = equippedLeftHand.Item;
                lefthandnew.HookedToID = cNDM.ID;
                lock (((OEICollectionWithEvents)cNDM.Scene.Objects).SyncRoot)
                {
                    cNDM.Scene.Objects.Add(lefthandnew);
                }
                lock (((OEICollectionWithEvents)Objects).SyncRoot)
                {
                    Objects.Add(lefthandnew);
                }
                this.UpdateAppearanceForItem(leftItemInstance, lefthandnew, true);
                cNDM.Attachments[(int)NWN2_Attach.Attach_lhand].Add(new AttachmentObjectMatrixTuple(lefthandnew, RHMatrix.Identity));
                lefthandnew.Scale = modelscaleleft;
            }

            // The stance is derived from the same equipped slots and applied to a collection
            // wrapping only the creature model.
            SetAnimationStance(new NetDisplayObjectCollection(cNDM), CalculateStanceType(cInstance));
        }

        /// <summary>
        /// Chooses an animation stance from the equipped hand items. The right hand decides
        /// whenever it holds an item, and the left hand is read only when the right is empty. With
        /// both hands empty the result is Stance_Unarmed. The initial Stance_H1 is overwritten on
        /// every path.
        /// </summary>
        private NWN2_AnimationStance CalculateStanceType(NWN2CreatureInstance cInstance)
        {

            NWN2InstanceInventoryItem equippedRightHand = cInstance.EquippedItems[InventorySlot.RightHand].Item as NWN2InstanceInventoryItem;
            NWN2InstanceInventoryItem equippedLeftHand = cInstance.EquippedItems[InventorySlot.LeftHand].Item as NWN2InstanceInventoryItem;

            NWN2ItemInstance rightItemInstance = null;
            NWN2ItemInstance leftItemInstance = null;

            if (equippedRightHand != null && equippedRightHand.Item != null)
            {
                rightItemInstance = equippedRightHand.Item;
            }

            if (equippedLeftHand != null && equippedLeftHand.Item != null)
            {
                leftItemInstance = equippedLeftHand.Item;
            }

            TwoDAFile ItemsFile = TwoDAManager.Instance.Get("baseitems");
            TwoDAColumn ItemsColWeaponType = ItemsFile["weapontype"];

            NWN2_AnimationStance stance = NWN2_AnimationStance.Stance_H1;
            if (rightItemInstance != null || leftItemInstance != null)
            {
                // A right-hand item with the shield wield type gives Stance_H1S, and any other
                // right-hand item gives Stance_H2. This holds whatever the left hand holds.
                if (rightItemInstance!=null)
                {
                    int nwieldType = 0;
                    int.TryParse(ItemsColWeaponType[rightItemInstance.BaseItem.Row], System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out nwieldType);
                    CNWBaseItem.WeaponWieldType wType = (CNWBaseItem.WeaponWieldType)nwieldType;
                    if (wType == CNWBaseItem.WeaponWieldType.WWT_SHIELD_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_H1S;
                    }
                    else
                    {
                        stance = NWN2_AnimationStance.Stance_H2;
                    }
                }
                else if (leftItemInstance != null)
                {
                    // With only a left-hand item, the wield type picks the stance. Sling and
                    // thrown both map to Stance_Thrown, pole and two-bladed both to
                    // Stance_Special, spear to Stance_Dagger, and every unlisted type (including 0
                    // from a failed parse) to Stance_H1.
                    int nLeftWieldType = 0;
                    int.TryParse(ItemsColWeaponType[leftItemInstance.BaseItem.Row], System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out nLeftWieldType);
                    CNWBaseItem.WeaponWieldType wType = (CNWBaseItem.WeaponWieldType)nLeftWieldType;
                    if (wType == CNWBaseItem.WeaponWieldType.WWT_BOW_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_Bow;
                    }
                    else if (wType == CNWBaseItem.WeaponWieldType.WWT_XBOW_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_XBow;
                    }
                    else if (wType == CNWBaseItem.WeaponWieldType.WWT_SLING_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_Thrown;
                    }
                    else if (wType == CNWBaseItem.WeaponWieldType.WWT_POLE_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_Special;
                    }
                    else if (wType == CNWBaseItem.WeaponWieldType.WWT_SPEAR_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_Dagger;
                    }
                    else if (wType == CNWBaseItem.WeaponWieldType.WWT_THROWN_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_Thrown;
                    }
                    else if (wType == CNWBaseItem.WeaponWieldType.WWT_TWO_BLADED_WEAPON)
                    {
                        stance = NWN2_AnimationStance.Stance_Special;
                    }
                    else
                    {
                        stance = NWN2_AnimationStance.Stance_H1;
                    }
                }
            }
            else
            {
                stance = NWN2_AnimationStance.Stance_Unarmed;
            }
            return stance;
        }

        /// <summary>
        /// Removal runs before adding, so a refresh leaves one wing set and one PositionChanged
        /// subscription rather than stacking them.
        /// </summary>
        private void UpdateWingsAppearance(NWN2CreatureInstance cInstance, NetDisplayModel cNDM)
        {
            NWN2CreatureInstance instanceforappearancetype = cInstance;

            RemoveWingsAppearance(instanceforappearancetype, cNDM);
            AddWingsAppearance(instanceforappearancetype, cNDM);
        }

        /// <summary>
        /// Tears down the wing objects recorded for this creature model; a null model or a creature
        /// with no map entry is left untouched.
        /// </summary>
        private void RemoveWingsAppearance(NWN2CreatureInstance cInstance, NetDisplayModel cNDM)
        {
            if (cNDM == null) return;

            // The wing collection is taken out of m_TemplatesMap before its objects are removed, so the
            // position handler cannot move objects that are being torn down.
            if (!m_TemplatesMap.ContainsKey(cNDM.ID)) return;
            NetDisplayObjectCollection WingReferences = m_TemplatesMap[cNDM.ID];
            m_TemplatesMap.Remove(cNDM.ID);

            foreach (NetDisplayObject ndo in WingReferences)
            {
                // RemoveObject is called for every wing object that was recorded for the creature
                // in AddWingsAppearance.
                RemoveObject(ndo);
            }

            // Unsubscribing with a new delegate instance works because C# delegates compare equal
            // by target and method, matching the handler added in AddWingsAppearance.
            cNDM.PositionChanged -= new PositionChangedHandler(OffsetWingsForMyCreature);
        }

        /// <summary>
        /// Creates a wing SEF for the creature when it has an appearance SEF that is neither null
        /// nor a MissingResourceEntry. The SEF is loaded, attached at the origin, made to follow
        /// the creature's moves, and recorded in m_TemplatesMap for later removal.
        /// </summary>
        private void AddWingsAppearance(NWN2CreatureInstance cInstance, NetDisplayModel cNDM)
        {
            if ((cNDM == null) || (cInstance == null) || (cInstance.AppearanceSEF == null) || (cInstance.AppearanceSEF is MissingResourceEntry)) return;
            // The SEF gets a fresh ID and is put in both the manager's Objects list and the
            // creature's scene before LoadWings fills it.
            NetDisplaySEF wings = new NetDisplaySEF();
            wings.ID = NetDisplayManager.Instance.NextObjectID;

            lock (((OEICollectionWithEvents)Objects).SyncRoot)
            {
                Objects.Add(wings);
            }
            lock (((OEICollectionWithEvents)cNDM.Scene.Objects).SyncRoot)
            {
                cNDM.Scene.Objects.Add(wings);
            }

            LoadWings(cInstance.AppearanceSEF, wings, cNDM);
            AttachObject(wings, cNDM, NWN2_Attach.Attach_Origin, RHMatrix.Identity);

            // Without this subscription the wings would stay where they were created when the
            // creature moves; RemoveWingsAppearance undoes it.
            cNDM.PositionChanged += new PositionChangedHandler(OffsetWingsForMyCreature);

            // m_TemplatesMap maps a creature display ID to its wing objects, created on first use so later
            // removal can find every wing tied to that creature.
            NetDisplayObjectCollection ndoc;
            // If an entry already exists for this creature, the new SEF is appended to it rather
            // than replacing it.
            if (m_TemplatesMap.ContainsKey(cNDM.ID))
            {
                ndoc = m_TemplatesMap[cNDM.ID];
            }
            else
            {
                ndoc = new NetDisplayObjectCollection();
                m_TemplatesMap.Add(cNDM.ID, ndoc);
            }
            ndoc.Add(wings);


        }

        /// <summary>
        /// Handles a creature model's position change by copying its position onto each recorded
        /// wing SEF and moving it there with ChangeTo. Senders that are not NetDisplayModel,
        /// creatures without wings, and non-SEF entries are ignored.
        /// </summary>
        private void OffsetWingsForMyCreature(object sender, PositionChangedEventArgs e)
        {
            NetDisplayModel cNDM = sender as NetDisplayModel;
            if (cNDM == null)
            {
                return;
            }

            if (!m_TemplatesMap.ContainsKey(cNDM.ID)) return;
            NetDisplayObjectCollection WingReferences = m_TemplatesMap[cNDM.ID];

            foreach (NetDisplayObject ndo in WingReferences)
            {
                NetDisplaySEF cSEF = ndo as NetDisplaySEF;
                if (cSEF != null)
                {
                    cSEF.Position = cNDM.Position;
                    MoveObjects(new NetDisplayObjectCollection(cSEF), ChangeType.ChangeTo, false, cSEF.Position);
                }
            }
        }

        /// <summary>
        /// Returns the MODEL column of the wings 2DA at the given row; an out-of-range row is not
        /// checked here.
        /// </summary>
        private string GetWingSetName(int nWingSetRow)
        {
            TwoDAFile file = TwoDAManager.Instance.Get("wings");
            return file["MODEL"][nWingSetRow];
        }

        /// <summary>
        /// Resolves an MDB name through a fallback chain and stores the chosen name in both ref
        /// outputs. The type number is zero-padded to two digits. For example, prefix P, base W,
        /// access A and type 3 try P_WA03, then P_W, then P. The last resort is P_plA01, which is
        /// used without checking that it exists.
        /// </summary>
        private void UpdateChestNSlots(string prefix, int appearanceRow, string access, int type, ref string name, ref string file)
        {
            string baseName = GetWingSetName(appearanceRow);
            name = prefix + "_" + baseName + access + type.ToString("00");
            if (ResourceManager.Instance.Exists(name, BWResourceTypes.GetResourceType("MDB")))
            {
                file = name;
                return;
            }
            else
            {
                name = prefix + "_" + baseName;
                if (ResourceManager.Instance.Exists(name, BWResourceTypes.GetResourceType("MDB")))
                {
                    file = name;
                    return;
                }
                else
                {
                    name = prefix;
                    if (ResourceManager.Instance.Exists(name, BWResourceTypes.GetResourceType("MDB")))
                    {
                        file = name;
                        return;
                    }
                    else
                    {
                        name = prefix + "_pl" + access + "01";
                        file = name;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// For chest, legs and l_legs it opens the header of charaprefix_part01 with helm and skin
        /// type filters. When a part name is found, the matching body slot gets a skinned model
        /// slot plus the creature's tint and UV scroll. The two local arrays are parallel: index i
        /// pairs a part name with its slot, so chest goes to CHEST, legs to PELVIS and l_legs to
        /// LEGL.
        /// </summary>
        private void UpdateArmorVariations(NWN2CreatureInstance cInstance, NetDisplayModelSlot[] ppModelsIn, OEITintSet[] ppTintsInout, OEIUVScrollSet[] ppUVScrollsInout, string charaprefix)
        {
            String[] recognisedBodyParts = new string[3] { "chest", "legs", "l_legs" };
            NWN2_GameModelEnums.NWN2_BodyPieceSlot[] recognisedBodySlots = new NWN2_GameModelEnums.NWN2_BodyPieceSlot[3] {
                                                                                    NWN2_GameModelEnums.NWN2_BodyPieceSlot.BodyPieceSlot_CHEST,
                                                                                    NWN2_GameModelEnums.NWN2_BodyPieceSlot.BodyPieceSlot_PELVIS,
                                                                                    NWN2_GameModelEnums.NWN2_BodyPieceSlot.BodyPieceSlot_LEGL};


            for (int i = 0; i < recognisedBodyParts.Length; i++)
            {
                string bodypart = recognisedBodyParts[i];
                // The using block disposes the MDB file after its header has been read on each
                // pass.
                using (MDBFile mdb = new MDBFile(new OEIResRef(charaprefix + "_" + bodypart + "01")
                                                            , MDBFileLoadFlags.HeaderOnly
                                                            , FourCC.HelmType
                                                            , FourCC.SkinType
                                                ))
                {
                    string name = mdb.GetPartName(bodypart, 1);
                    // When GetPartName returns null, the slot and its tint and scroll entries keep
                    // whatever the caller put there.
                    if (name != null)
                    {
                        ppModelsIn[(int)recognisedBodySlots[i]] = new NetDisplayModelSlot(name,
                                                                                          name,
                                                                                          NWN2_AnimatableSlot.Slot_Body
                                                                                        , ModelPacketType.PACKET_TYPE_SKINNED
                                                                                        , NWN2_Attach.Attach_Origin
                                                                                          );
                        ppTintsInout[(int)recognisedBodySlots[i]] = cInstance.Tint;
                        ppUVScrollsInout[(int)recognisedBodySlots[i]] = cInstance.UVScroll;
                    }
                }
            }
        }

        /// <summary>
        /// Builds n_&lt;prefix&gt;_&lt;accessory&gt;&lt;index&gt; with no padding on the index; for
        /// example prefix P, accessory X and index 7 give n_P_X7, and index 12 gives n_P_X12.
        /// </summary>
        private string MDBRootPartNameForAccessory(string accessoryName, string prefix, int index)
        {
            string partname = "n";
            partname = partname + "_" + prefix + "_";
            partname += accessoryName;
            partname += index.ToString();
            return partname;
        }

        /// <summary>
        /// Returns the built part name only when the MDB header, loaded with the rigid type filter,
        /// has a packet under that exact name; otherwise it returns an empty string.
        /// </summary>
        private string GetRigidPartTagNameFromAccessoryModel(string accessoryname, string prefix, int index)
        {
            string partname = MDBRootPartNameForAccessory(accessoryname, prefix, index);

            using (MDBFile mdb = new MDBFile(new OEIResRef(partname)
                                                                , MDBFileLoadFlags.HeaderOnly
                                                                , FourCC.RigidType
                                                    ))
            {
                if (mdb.Packets.Count > 0)
                {
                    // Find a Rigid part that matches our accessory name
                    if (mdb.Packets.Contains(partname))
                        return partname;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills model, tint and scroll slots for chest accessories. A creature with an empty
        /// accessory prefix gets nothing. The accessory set comes from the equipped armor item,
        /// unless there is none or NeverShowArmor is set, in which case it comes from the creature
        /// itself. Only the Chest part's accessories are read here, and the skeleton array is not
        /// written.
        /// </summary>
        private void UpdateAccessory(NWN2InstanceInventoryItem itemCheck, 
            NWN2CreatureInstance cInstance, 
            NetDisplaySkeletonSlot[] ppSkeletonsInOut, 
            NetDisplayModelSlot[] ppModelsInOut, 
            OEITintSet[] ppTintsInOut, 
            OEIUVScrollSet[] ppUVScrollsInOut)
        {
            if (cInstance.AccessoryPrefix == string.Empty)
                return;

            INWN2ArmorAccessorySet itemToUse;
            if ((itemCheck != null) && (itemCheck.Item != null) && !cInstance.NeverShowArmor)
            {
                itemToUse = itemCheck.Item;
            }
            else
            {
                itemToUse = cInstance;
            }

            // Chest accessories
            foreach (NWN2ArmorAccessory chestAccessory in itemToUse.Chest.AllArmorAccessories)
            {
                // An accessory value of 0 is skipped and leaves its slot unchanged.
                if (chestAccessory.Accessory != 0)
                {
                    // Shin and foot-armor accessories are drawn only when the creature has no
                    // boots and the boots slot holds nothing valid. All other accessories are
                    // always drawn.
                    bool bootsAccessory =
                      (chestAccessory.AccessoryType == NWN2_CreatureAccessory.Accessory_Shin_L)
                    || (chestAccessory.AccessoryType == NWN2_CreatureAccessory.Accessory_Shin_R)
                    || (chestAccessory.AccessoryType == NWN2_CreatureAccessory.Accessory_Lshin_L)
                    || (chestAccessory.AccessoryType == NWN2_CreatureAccessory.Accessory_Lshin_R)
                    || (chestAccessory.AccessoryType == NWN2_CreatureAccessory.Accessory_Foot_Armor_L)
                    || (chestAccessory.AccessoryType == NWN2_CreatureAccessory.Accessory_Foot_Armor_R);

                    NWN2InventoryItem feetArmor = cInstance.EquippedItems[InventorySlot.Boots].Item;

                    if ((!bootsAccessory) || ((!cInstance.HasBoots) && ((feetArmor == null) || (!feetArmor.ValidItem))))
                    {
                        // The name can be empty when no matching rigid packet exists, and the slot
                        // is still written with that empty name.
                        string accessoryName = GetRigidPartTagNameFromAccessoryModel(NWN2GameGlobals.g_pcAccessoryNames[(int)(chestAccessory.AccessoryType)], cInstance.AccessoryPrefix, (int)chestAccessory.Accessory);
                        // The accessory type indexes three global tables: the name used to build
                        // the part, the model slot index, and the attachment bone.
                        int slotIndex = (int)(NWN2GameGlobals.g_cAccessoryIndexToModelSlotMapping[(int)(chestAccessory.AccessoryType)]);
                        ppModelsInOut[slotIndex] = new NetDisplayModelSlot(
                            accessoryName,
                            accessoryName,
                            NWN2_GameModelEnums.NWN2_AnimatableSlot.Slot_Body,
                            NWN2_GameModelEnums.ModelPacketType.PACKET_TYPE_RIGID,
                            NWN2GameGlobals.g_pcAccessoryAttachmentBones[(int)(chestAccessory.AccessoryType)]);

                        ppTintsInOut[slotIndex] = chestAccessory.Tint;
                        ppUVScrollsInOut[slotIndex] = chestAccessory.Scroll;
                    }
                }
            }
        }

        /// <summary>
        /// Writes fixed slots for the creature's wings row: skeleton slot 2 from the SKELETON and
        /// UIOrder columns, and model slot 5 when MODEL is not empty. Tint and UV-scroll index 5
        /// always get the creature's values, even when no model is set.
        /// </summary>
        private void UpdateSkeletalWingsAppearance(NWN2CreatureInstance cInstance, NetDisplaySkeletonSlot[] ppSkeletonsInout, NetDisplayModelSlot[] ppModelsInout, OEITintSet[] ppTintsInout, OEIUVScrollSet[] ppUVScrollsInOut)
        {
            TwoDAFile file = TwoDAManager.Instance.Get("wings");
            TwoDAColumn collR = file["SKELETON"];
            TwoDAColumn collM = file["MODEL"];
            TwoDAColumn collO = file["UIOrder"];

            ppSkeletonsInout[2] = new NetDisplaySkeletonSlot(
                collR[cInstance.Wings.Row],
                false, 
                collO[cInstance.Wings.Row],
                (byte)1,
                string.Empty,
                string.Empty);
            if (collM[cInstance.Wings.Row] != string.Empty)
            {
                using (MDBFile mdb = new MDBFile(new OEIResRef(collM[cInstance.Wings.Row]), MDBFileLoadFlags.HeaderOnly))
                {

                    // The model slot uses the first named packet in the MDB, falling back to the
                    // model name itself when the file has no named packets.
                    MDBNamedPacket firstnamed = null;
                    if (mdb.Packets.Count > 0)
                    {
                        foreach (MDBPacket packet in mdb.Packets)
                        {
                            firstnamed = packet as MDBNamedPacket;
                            if (firstnamed != null)
                            {
                                break;
                            }
                        }
                    }

                    if (firstnamed != null)
                    {
                        ppModelsInout[5] = new NetDisplayModelSlot(
                        collM[cInstance.Wings.Row],
                        firstnamed.Name,
                        NWN2_AnimatableSlot.Slot_Other,
                        ModelPacketType.PACKET_TYPE_SKINNED,
                        NWN2_Attach.Attach_Origin);
                    }
                    else
                    {
                        ppModelsInout[5] = new NetDisplayModelSlot(
                            collM[cInstance.Wings.Row],
                            collM[cInstance.Wings.Row],
                            NWN2_AnimatableSlot.Slot_Other,
                            ModelPacketType.PACKET_TYPE_SKINNED,
                            NWN2_Attach.Attach_Origin);
                    }
                }
            }

            ppTintsInout[5] = cInstance.Tint;
            ppUVScrollsInOut[5] = cInstance.UVScroll;
        }
    }
}
