/*
 * Exposes one native base item's properties to managed code by passing the wrapped native pointer
 * to NWN2RulesLibPINVOKE in each getter. Items from CNWBaseItemArray.GetBaseItem are not owned, so
 * their native memory stays with the array; only the public constructor creates an owned object
 * that Dispose deletes. Integer results for wield type, weapon type, category, sound and
 * ammunition are cast directly into the nested enums, so those enums' numeric values must match
 * the native ones. Whether a returned CResRef or CExoString is owned differs by method, and that
 * decides whether disposing it frees native memory.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWBaseItem : IDisposable {
  /// <summary>
  /// Native pointer for this item. It is wrapped in HandleRef so the wrapper stays reachable during
  /// each native call, and Dispose resets it to zero.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper created the native object. Dispose checks it before deleting
  /// anything.
  /// </summary>
  protected bool swigCMemOwn;

  internal CNWBaseItem(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass this item to native calls. A null argument becomes a zero pointer
  /// instead of throwing.
  /// </summary>
  internal static HandleRef getCPtr(CNWBaseItem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer reuses Dispose, and the ownership check there keeps a non-owned item from being
  /// deleted.
  /// </summary>
  ~CNWBaseItem() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // Clearing the flag before the delete means a second Dispose, explicit or from the
      // finalizer, skips deletion.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWBaseItem(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    // After disposal the finalizer has nothing left to do, so it is suppressed.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Static native data shared by all items. The returned wrapper does not own it, and a null
  /// native pointer yields null.
  /// </summary>
  public static SWIGTYPE_p_signed_char m_PartResRefChunk {
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.CNWBaseItem_m_PartResRefChunk_get();
      SWIGTYPE_p_signed_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_signed_char(cPtr, false);
      return ret;
    } 
  }

  public static SWIGTYPE_p_p_signed_char m_sCharFeatStrs {
    set {
      // A null value is passed as a zero pointer through getCPtr.
      NWN2RulesLibPINVOKE.CNWBaseItem_m_sCharFeatStrs_set(SWIGTYPE_p_p_signed_char.getCPtr(value)); 
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.CNWBaseItem_m_sCharFeatStrs_get();
      SWIGTYPE_p_p_signed_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_signed_char(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Allocates a fresh native item owned by this wrapper, unlike the items obtained from
  /// CNWBaseItemArray.
  /// </summary>
  public CNWBaseItem() : this(NWN2RulesLibPINVOKE.new_CNWBaseItem(), true) {
  }

  /// <summary>
  /// Returns the raw uint from the native item. GetNameText makes a separate native call to get the
  /// text.
  /// </summary>
  public uint GetName() {
    uint ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetName(swigCPtr);
    return ret;
  }

  public CExoString GetNameText() {
    // Wrapped with ownership true, so the returned CExoString is a native object that its wrapper
    // deletes when disposed.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWBaseItem_GetNameText(swigCPtr), true);
    return ret;
  }

  public byte GetInvSlotWidth() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetInvSlotWidth(swigCPtr);
    return ret;
  }

  public byte GetInvSlotHeight() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetInvSlotHeight(swigCPtr);
    return ret;
  }

  public int CanEquip() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_CanEquip(swigCPtr);
    return ret;
  }

  public int CanEquipToSlot(SWIGTYPE_p_InventorySlot nSlot) {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_CanEquipToSlot(swigCPtr, SWIGTYPE_p_InventorySlot.getCPtr(nSlot));
    // A native failure during the call is stored as a pending exception and rethrown here, so the
    // result is not returned in that case.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_InventorySlot GetDefaultEquipSlot() {
    // The slot comes back as an owned opaque wrapper, and disposing it frees its native memory.
    SWIGTYPE_p_InventorySlot ret = new SWIGTYPE_p_InventorySlot(NWN2RulesLibPINVOKE.CNWBaseItem_GetDefaultEquipSlot(swigCPtr), true); 
    return ret;
  }

  public uint GetEquipableSlots() {
    uint ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetEquipableSlots(swigCPtr);
    return ret;
  }

  public int CanRotateIcon() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_CanRotateIcon(swigCPtr);
    return ret;
  }

  public SWIGTYPE_p_NWN2_ItemModelType GetModelType() {
    SWIGTYPE_p_NWN2_ItemModelType ret = new SWIGTYPE_p_NWN2_ItemModelType(NWN2RulesLibPINVOKE.CNWBaseItem_GetModelType(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Values 0, 1 and 2 in declaration order. GetAnimatiedWeaponType casts the native int without a
  /// range check, so any other number comes back as an unnamed enum value.
  /// </summary>
  public enum ItemAnimatedWeaponType {
    ANIMATEDWEAPONTYPE_NONE,
    ANIMATEDWEAPONTYPE_PLAYER,
    ANIMATEDWEAPONTYPE_CREATURE
  }

  public ItemAnimatedWeaponType GetAnimatiedWeaponType() {
    ItemAnimatedWeaponType ret = (ItemAnimatedWeaponType)NWN2RulesLibPINVOKE.CNWBaseItem_GetAnimatiedWeaponType(swigCPtr);
    return ret;
  }

  public CResRef GetModelResRef(byte nPart, short nModelNumber, sbyte nGender) {
    // This overload takes a gender and calls the _0 native entry. The two-argument overload below
    // calls _1 and leaves gender to the native side. Both overloads return owned CResRef wrappers.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWBaseItem_GetModelResRef__SWIG_0(swigCPtr, nPart, nModelNumber, nGender), true);
    return ret;
  }

  public CResRef GetModelResRef(byte nPart, short nModelNumber) {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWBaseItem_GetModelResRef__SWIG_1(swigCPtr, nPart, nModelNumber), true);
    return ret;
  }

  public void GetModelPacketName(byte nPart, short nModelNumber, string sPacketName, sbyte nGender) {
    NWN2RulesLibPINVOKE.CNWBaseItem_GetModelPacketName__SWIG_0(swigCPtr, nPart, nModelNumber, sPacketName, nGender);
  }

  public void GetModelPacketName(byte nPart, short nModelNumber, string sPacketName) {
    NWN2RulesLibPINVOKE.CNWBaseItem_GetModelPacketName__SWIG_1(swigCPtr, nPart, nModelNumber, sPacketName);
  }

  /// <summary>
  /// Non-owned pointer into native data, or null when the native side returns none.
  /// </summary>
  public SWIGTYPE_p_signed_char GetItemClassResRefChunk() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWBaseItem_GetItemClassResRefChunk(swigCPtr);
    SWIGTYPE_p_signed_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_signed_char(cPtr, false);
    return ret;
  }

  public int GetGenderSpecific() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetGenderSpecific(swigCPtr);
    return ret;
  }

  public int GetPartEnvMap(byte nPart) {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetPartEnvMap(swigCPtr, nPart);
    return ret;
  }

  public CResRef GetDefaultModelResRef() {
    // Uses ownership false, unlike GetModelResRef and GetIconResRef: the CResRef points at memory
    // the native side keeps, so disposing it frees nothing.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWBaseItem_GetDefaultModelResRef(swigCPtr), false);
    return ret;
  }

  public CResRef GetDefaultIconResRef() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWBaseItem_GetDefaultIconResRef(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Icon lookups use the same overload split as GetModelResRef (_0 with gender, _1 without) and
  /// return owned wrappers.
  /// </summary>
  public CResRef GetIconResRef(byte nPart, short nModelNumber, sbyte nGender) {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWBaseItem_GetIconResRef__SWIG_0(swigCPtr, nPart, nModelNumber, nGender), true);
    return ret;
  }

  public CResRef GetIconResRef(byte nPart, short nModelNumber) {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWBaseItem_GetIconResRef__SWIG_1(swigCPtr, nPart, nModelNumber), true);
    return ret;
  }

  public int IsContainer() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_IsContainer(swigCPtr);
    return ret;
  }

  /// <summary>
  /// WWT_NON_WEAPON is 1 and WWT_POLE_WEAPON is 1 + 3 = 4. Each following name is one higher: BOW
  /// 5, XBOW 6, SHIELD 7, TWO_BLADED 8, CREATURE 9, SLING 10, THROWN 11, SPEAR 12, BARD_INSTRUMENT
  /// 13. Native values 2 and 3 have no name here, but they still cast through GetWeaponWield as
  /// unnamed values.
  /// </summary>
  public enum WeaponWieldType {
    WWT_NON_WEAPON = 1,
    WWT_POLE_WEAPON = WWT_NON_WEAPON + 3,
    WWT_BOW_WEAPON,
    WWT_XBOW_WEAPON,
    WWT_SHIELD_WEAPON,
    WWT_TWO_BLADED_WEAPON,
    WWT_CREATURE_WEAPON,
    WWT_SLING_WEAPON,
    WWT_THROWN_WEAPON,
    WWT_SPEAR_WEAPON,
    WWT_BARD_INSTRUMENT
  }

  public WeaponWieldType GetWeaponWield() {
    WeaponWieldType ret = (WeaponWieldType)NWN2RulesLibPINVOKE.CNWBaseItem_GetWeaponWield(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Numbered 0 to 4. GetWeaponType casts the native int directly into this enum.
  /// </summary>
  public enum WeaponType {
    WT_NONE,
    WT_PIERCING,
    WT_BLUDGEONING,
    WT_SLASHING,
    WT_PIERCING_AND_SLASHING
  }

  public WeaponType GetWeaponType() {
    WeaponType ret = (WeaponType)NWN2RulesLibPINVOKE.CNWBaseItem_GetWeaponType(swigCPtr);
    return ret;
  }

  public byte GetWeaponSize() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetWeaponSize(swigCPtr);
    return ret;
  }

  public int GetWeaponRanged() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetWeaponRanged(swigCPtr);
    return ret;
  }

  public byte GetRangedAmmoType() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetRangedAmmoType(swigCPtr);
    return ret;
  }

  public float GetPreferredAttackDist() {
    float ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetPreferredAttackDist(swigCPtr);
    return ret;
  }

  public uint GetMinRange() {
    uint ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetMinRange(swigCPtr);
    return ret;
  }

  public uint GetMaxRange() {
    uint ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetMaxRange(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Dice count and die size are read by separate calls. For a weapon with 2 dice of 6, this
  /// returns 2 and GetDieToRoll returns 6.
  /// </summary>
  public byte GetNumDice() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetNumDice(swigCPtr);
    return ret;
  }

  public byte GetDieToRoll() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetDieToRoll(swigCPtr);
    return ret;
  }

  public byte GetCriticalThreatRange() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetCriticalThreatRange(swigCPtr);
    return ret;
  }

  public byte GetCriticalHitMult() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetCriticalHitMult(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Numbered from 0 (CATEGORY_NONE) to 20 (CATEGORY_COUNT). __CATEGORY_UNUSED takes 18 so that
  /// CATEGORY_HEALERS stays at 19. GetCategory casts the native int straight into this enum, so
  /// removing or reordering a name would shift every later value.
  /// </summary>
  public enum ItemCategory {
    CATEGORY_NONE,
    CATEGORY_MELEE,
    CATEGORY_RANGED,
    CATEGORY_SHIELD,
    CATEGORY_ARMOR,
    CATEGORY_HELMET,
    CATEGORY_AMMO,
    CATEGORY_THROWN,
    CATEGORY_STAVES,
    CATEGORY_POTION,
    CATEGORY_SCROLL,
    CATEGORY_THIEVE,
    CATEGORY_MISC,
    CATEGORY_WANDS,
    CATEGORY_RODS,
    CATEGORY_TRAPS,
    CATEGORY_MISC_UNEQ,
    CATEGORY_CONTAINER,
    __CATEGORY_UNUSED,
    CATEGORY_HEALERS,
    CATEGORY_COUNT
  }

  public ItemCategory GetCategory() {
    ItemCategory ret = (ItemCategory)NWN2RulesLibPINVOKE.CNWBaseItem_GetCategory(swigCPtr);
    return ret;
  }

  public float GetBaseCost() {
    float ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetBaseCost(swigCPtr);
    return ret;
  }

  public ushort GetStackSize() {
    ushort ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetStackSize(swigCPtr);
    return ret;
  }

  public float GetCostMultiplier() {
    float ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetCostMultiplier(swigCPtr);
    return ret;
  }

  public uint GetDescription() {
    uint ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetDescription(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Numbered from 0 (IST_ARMOR) to 9 (IST_GENERIC). The native int is cast directly into this
  /// enum.
  /// </summary>
  public enum InventorySoundType {
    IST_ARMOR,
    IST_SHIELD,
    IST_WOODMELEEWEAPON,
    IST_METALMELEEWEAPON,
    IST_RANGEDWEAPON,
    IST_AMMO,
    IST_POTION,
    IST_PAPER,
    IST_TREASURE,
    IST_GENERIC
  }

  public InventorySoundType GetInventorySoundType() {
    InventorySoundType ret = (InventorySoundType)NWN2RulesLibPINVOKE.CNWBaseItem_GetInventorySoundType(swigCPtr);
    return ret;
  }

  public byte GetMaxProperties() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetMaxProperties(swigCPtr);
    return ret;
  }

  public byte GetMinProperties() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetMinProperties(swigCPtr);
    return ret;
  }

  public byte GetPropColumn() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetPropColumn(swigCPtr);
    return ret;
  }

  public byte GetStorePanel() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetStorePanel(swigCPtr);
    return ret;
  }

  public byte GetStorePanelSort() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetStorePanelSort(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Nothing here checks the index against GetRequiredFeatCount. With a count of 2, the meaningful
  /// indexes are 0 and 1.
  /// </summary>
  public ushort GetRequiredFeat(byte nReqFeatIndex) {
    ushort ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetRequiredFeat(swigCPtr, nReqFeatIndex);
    return ret;
  }

  public ushort GetRequiredFeatCount() {
    ushort ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetRequiredFeatCount(swigCPtr);
    return ret;
  }

  public byte GetACEnchantmentType() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetACEnchantmentType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The result is a signed byte, so unlike most getters here it can hold a negative value.
  /// </summary>
  public sbyte GetArmorCheckPenalty() {
    sbyte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetArmorCheckPenalty(swigCPtr);
    return ret;
  }

  public uint GetStatsString() {
    uint ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetStatsString(swigCPtr);
    return ret;
  }

  public byte GetStartingCharges() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetStartingCharges(swigCPtr);
    return ret;
  }

  public byte GetRotateOnGround() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetRotateOnGround(swigCPtr);
    return ret;
  }

  public byte GetWeight() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetWeight(swigCPtr);
    return ret;
  }

  public int GetWeaponMaterialType() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetWeaponMaterialType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Numbered from 0 (AT_NONE) to 6 (AT_THROWINGAXE). GetAmmunitionType casts without a range
  /// check.
  /// </summary>
  public enum AmmunitionType {
    AT_NONE,
    AT_ARROW,
    AT_BOLT,
    AT_BULLET,
    AT_DART,
    AT_SHURIKEN,
    AT_THROWINGAXE
  }

  public AmmunitionType GetAmmunitionType() {
    AmmunitionType ret = (AmmunitionType)NWN2RulesLibPINVOKE.CNWBaseItem_GetAmmunitionType(swigCPtr);
    return ret;
  }

  public byte GetQBBehaviourType() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetQBBehaviourType(swigCPtr);
    return ret;
  }

  public byte GetArcaneSpellFailure() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetArcaneSpellFailure(swigCPtr);
    return ret;
  }

  public byte GetPercentageSlashL() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetPercentageSlashL(swigCPtr);
    return ret;
  }

  public byte GetPercentageSlashR() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetPercentageSlashR(swigCPtr);
    return ret;
  }

  public byte GetPercentageSlashS() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetPercentageSlashS(swigCPtr);
    return ret;
  }

  public byte GetILRStackSize() {
    byte ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetILRStackSize(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Numbered from 0 (CHARFEAT_IMPROVED_CRITICAL) to 10 (CHARFEAT_POWER_CRITICAL), with
  /// CHARFEAT_MAX at 11 as the count. GetCharFeat takes a plain int, so callers convert first; for
  /// example, (int)CharacterFeats.CHARFEAT_WEAPON_FOCUS passes 1.
  /// </summary>
  public enum CharacterFeats {
    CHARFEAT_IMPROVED_CRITICAL,
    CHARFEAT_WEAPON_FOCUS,
    CHARFEAT_WEAPON_SPECIALIZATION,
    CHARFEAT_EPIC_DEVASTATING_CRITICAL,
    CHARFEAT_EPIC_WEAPON_FOCUS,
    CHARFEAT_EPIC_WEAPON_SPECIALIZATION,
    CHARFEAT_EPIC_OVERWHELMING_CRITICAL,
    CHARFEAT_EPIC_WEAPON_OF_CHOICE,
    CHARFEAT_GREATER_WEAPON_FOCUS,
    CHARFEAT_GREATER_WEAPON_SPECIALIZATION,
    CHARFEAT_POWER_CRITICAL,
    CHARFEAT_MAX
  }

  public ushort GetCharFeat(int nCharFeat) {
    // The index reaches the native call unchecked, so values outside 0 to 10 are not rejected
    // here.
    ushort ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetCharFeat(swigCPtr, nCharFeat);
    return ret;
  }

  public int GetGMaterialType() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_GetGMaterialType(swigCPtr);
    return ret;
  }

  public int SortOrder() {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItem_SortOrder(swigCPtr);
    return ret;
  }

}

}
