/*
 * Wraps a native item object in a managed class. Every method forwards through NWN2RulesLibPINVOKE
 * with the stored native pointer and returns the native result, casting enum values and wrapping
 * returned pointers in managed classes. A wrapper either owns its native object, when built by the
 * public constructor, or borrows one, when built internally with cMemoryOwn false. Only owned
 * objects are deleted on disposal. Dispose, whether called directly or from the finalizer,
 * releases the native object at most once and then leaves the wrapper holding a zero pointer, so
 * any later call passes a zero handle to the native side.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
public class CNWItem : IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper; HandleRef keeps the wrapper from being collected
  /// while a native call that uses it is still running.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object on disposal; it is cleared before the
  /// delete so a second Dispose does nothing further.
  /// </summary>
  protected bool swigCMemOwn;
  /// <summary>
  /// Wraps an existing native pointer; pass false to borrow the pointer without taking over its
  /// deletion.
  /// </summary>
  internal CNWItem(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass an item to native calls; a null item becomes a zero handle instead of
  /// throwing.
  /// </summary>
  internal static HandleRef getCPtr(CNWItem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Covers wrappers that were never disposed explicitly by running the same release logic as
  /// Dispose.
  /// </summary>
  ~CNWItem() {
    Dispose();
  }

  public virtual void Dispose() {
    // Deletes only when there is a pointer and it is owned: a wrapper from new CNWItem() deletes
    // its object, while one built with cMemoryOwn false leaves it alone.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWItem(swigCPtr);
    }
    // Zeroing the handle for borrowed objects as well stops later calls from reaching the old
    // native address through this wrapper.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    // Once released there is nothing left for the finalizer to do, so it is taken off the
    // finalization queue.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Creates a fresh native item and takes ownership of it, so Dispose or the finalizer deletes it.
  /// </summary>
  public CNWItem() : this(NWN2RulesLibPINVOKE.new_CNWItem(), true) {
  }

  public CNWItem.BaseItemType GetBaseItemID() {
    // The native int is cast straight to BaseItemType; a value with no matching member, such as
    // 39, still yields an enum value rather than an error.
    NWN2Toolset.NWN2.Rules.CNWItem.BaseItemType ret = (NWN2Toolset.NWN2.Rules.CNWItem.BaseItemType)NWN2RulesLibPINVOKE.CNWItem_GetBaseItemID(swigCPtr);
   return ret;
  }

  public void SetBaseItemID(CNWItem.BaseItemType nBaseItemID) {
    NWN2RulesLibPINVOKE.CNWItem_SetBaseItemID(swigCPtr, (int)nBaseItemID);
  }

  public NWN2_ArmorAccessorySet GetArmorSet() {
    // The returned set is built with ownership false, so disposing it frees nothing; GetTint and
    // GetUVScroll below return wrappers on the same terms.
    NWN2_ArmorAccessorySet ret = new NWN2_ArmorAccessorySet(NWN2RulesLibPINVOKE.CNWItem_GetArmorSet__SWIG_0(swigCPtr), false);
   return ret;
  }

  public int GetArmorRulesType() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_GetArmorRulesType(swigCPtr);
   return ret;
  }

  public void SetArmorRulesType(int nType) {
    NWN2RulesLibPINVOKE.CNWItem_SetArmorRulesType(swigCPtr, nType);
  }

  public SWIGTYPE_p_NWN2_TintSet GetTint() {
    SWIGTYPE_p_NWN2_TintSet ret = new SWIGTYPE_p_NWN2_TintSet(NWN2RulesLibPINVOKE.CNWItem_GetTint(swigCPtr), false);
   return ret;
  }

  public void SetTint(SWIGTYPE_p_NWN2_TintSet cTint) {
    // A null tint reaches the native side as a zero handle via getCPtr.
    NWN2RulesLibPINVOKE.CNWItem_SetTint(swigCPtr, SWIGTYPE_p_NWN2_TintSet.getCPtr(cTint));
    // The native call can record an exception instead of throwing across the boundary, so it is
    // checked and rethrown here and the failure surfaces in managed code right after the call.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_NWN2_UVScrollSet GetUVScroll() {
    SWIGTYPE_p_NWN2_UVScrollSet ret = new SWIGTYPE_p_NWN2_UVScrollSet(NWN2RulesLibPINVOKE.CNWItem_GetUVScroll(swigCPtr), false);
   return ret;
  }

  public void SetUVScroll(SWIGTYPE_p_NWN2_UVScrollSet cUVScroll) {
    NWN2RulesLibPINVOKE.CNWItem_SetUVScroll(swigCPtr, SWIGTYPE_p_NWN2_UVScrollSet.getCPtr(cUVScroll));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// These IsBaseType checks pass the native int result through unchanged rather than converting it
  /// to bool.
  /// </summary>
  public int IsBaseTypeSheild() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_IsBaseTypeSheild(swigCPtr);
   return ret;
  }

  public int IsBaseTypeArmor() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_IsBaseTypeArmor(swigCPtr);
   return ret;
  }

  public int IsBaseTypeWeapon() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_IsBaseTypeWeapon(swigCPtr);
   return ret;
  }

  public int IsBaseTypeValidMonkWeapon() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_IsBaseTypeValidMonkWeapon(swigCPtr);
   return ret;
  }

  public int IsBaseTypeStormlordWeapon() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_IsBaseTypeStormlordWeapon(swigCPtr);
   return ret;
  }

  public int GetArmorClassBonus() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_GetArmorClassBonus(swigCPtr);
   return ret;
  }

  public int GetArmorMaxDexBonus() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_GetArmorMaxDexBonus(swigCPtr);
   return ret;
  }

  public int GetArmorClassCheckPenalty() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_GetArmorClassCheckPenalty(swigCPtr);
   return ret;
  }

  public float GetArmorArcaneFailurePct() {
    float ret = NWN2RulesLibPINVOKE.CNWItem_GetArmorArcaneFailurePct(swigCPtr);
   return ret;
  }

  public float GetArmorWeight() {
    float ret = NWN2RulesLibPINVOKE.CNWItem_GetArmorWeight(swigCPtr);
   return ret;
  }

  public CNWItem.ArmorRank GetArmorRank() {
    // Cast in the same way as GetBaseItemID, so an out-of-range native value still produces an
    // unnamed ArmorRank.
    NWN2Toolset.NWN2.Rules.CNWItem.ArmorRank ret = (NWN2Toolset.NWN2.Rules.CNWItem.ArmorRank)NWN2RulesLibPINVOKE.CNWItem_GetArmorRank(swigCPtr);
   return ret;
  }

  /// <summary>
  /// Wield and weapon type use enums declared on CNWBaseItem, not on this class.
  /// </summary>
  public NWN2Toolset.NWN2.Rules.CNWBaseItem.WeaponWieldType GetWeaponWield() {
    NWN2Toolset.NWN2.Rules.CNWBaseItem.WeaponWieldType ret = (NWN2Toolset.NWN2.Rules.CNWBaseItem.WeaponWieldType)NWN2RulesLibPINVOKE.CNWItem_GetWeaponWield(swigCPtr);
   return ret;
  }

  public NWN2Toolset.NWN2.Rules.CNWBaseItem.WeaponType GetWeaponType() {
    NWN2Toolset.NWN2.Rules.CNWBaseItem.WeaponType ret = (NWN2Toolset.NWN2.Rules.CNWBaseItem.WeaponType)NWN2RulesLibPINVOKE.CNWItem_GetWeaponType(swigCPtr);
   return ret;
  }

  public int GetMaxStackSize() {
    int ret = NWN2RulesLibPINVOKE.CNWItem_GetMaxStackSize(swigCPtr);
   return ret;
  }

  /// <summary>
  /// Property form of a native field: each get and each set is its own native call, so no value is
  /// cached on the managed side.
  /// </summary>
  public int m_nGMaterialType {
    set {
      NWN2RulesLibPINVOKE.CNWItem_m_nGMaterialType_set(swigCPtr, value);
    } 
    get {
      int ret = NWN2RulesLibPINVOKE.CNWItem_m_nGMaterialType_get(swigCPtr);
      return ret;
    } 
  }

  public NWN2Toolset.NWN2.Rules.CNWDmgReduction_InfoList m_dmgReductionList {
    set {
      // Setting passes the list's native pointer; a null list becomes a zero handle.
      NWN2RulesLibPINVOKE.CNWItem_m_dmgReductionList_set(swigCPtr, NWN2Toolset.NWN2.Rules.CNWDmgReduction_InfoList.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.CNWItem_m_dmgReductionList_get(swigCPtr);
      // A zero native pointer maps to null; otherwise each read builds a new non-owning wrapper,
      // so two reads give two different wrapper objects for the same native list.
      NWN2Toolset.NWN2.Rules.CNWDmgReduction_InfoList ret = (cPtr == IntPtr.Zero) ? null : new NWN2Toolset.NWN2.Rules.CNWDmgReduction_InfoList(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Numeric values are passed through int casts in both directions, so each member must keep its
  /// number. The DELETED and PADDING entries hold their places in the sequence.
  /// </summary>
  public enum BaseItemType {
    BIT_SHORTSWORD=0,
    BIT_LONGSWORD=1,
    BIT_BATTLEAXE=2,
    BIT_BASTARDSWORD=3,
    BIT_LIGHTFLAIL=4,
    BIT_WARHAMMER=5,
    BIT_HEAVYCROSSBOW=6,
    BIT_LIGHTCROSSBOW=7,
    BIT_LONGBOW=8,
    BIT_LIGHTMACE=9,
    BIT_HALBERD=10,
    BIT_SHORTBOW=11,
    BIT_DELETED_1=12,
    BIT_GREATSWORD=13,
    BIT_SMALLSHIELD=14,
    BIT_TORCH=15,
    BIT_ARMOR=16,
    BIT_HELMET=17,
    BIT_GREATAXE=18,
    BIT_AMULET=19,
    BIT_ARROW=20,
    BIT_BELT=21,
    BIT_DAGGER=22,
    BIT_DELETED_2=23,
    BIT_MISC_SMALL=24,
    BIT_BOLT=25,
    BIT_BOOTS=26,
    BIT_BULLET=27,
    BIT_CLUB=28,
    BIT_MISC_MEDIUM=29,
    BIT_DELETED_3=30,
    BIT_DART=31,
    BIT_DELETED_4=32,
    BIT_DELETED_5=33,
    BIT_MISC_LARGE=34,
    BIT_DELETED_6=35,
    BIT_GLOVES=36,
    BIT_LIGHTHAMMER=37,
    BIT_HANDAXE=38,
    /// <summary>
    /// No member has the value 39; numbering resumes here at 40.
    /// </summary>
    BIT_KAMA=40,
    BIT_KATANA=41,
    BIT_KUKRI=42,
    BIT_DELETED_7=43,
    BIT_MAGICROD=44,
    BIT_MAGICSTAFF=45,
    BIT_MAGICWAND=46,
    BIT_MORNINGSTAR=47,
    BIT_DELETED_8=48,
    BIT_POTION=49,
    BIT_QUARTERSTAFF=50,
    BIT_RAPIER=51,
    BIT_RING=52,
    BIT_SCIMITAR=53,
    BIT_DELETED_9=54,
    BIT_SCYTHE=55,
    BIT_LARGESHIELD=56,
    BIT_TOWERSHIELD=57,
    BIT_DELETED_10=58,
    BIT_SHURIKEN=59,
    BIT_SICKLE=60,
    BIT_SLING=61,
    BIT_THIEVES_TOOLS=62,
    BIT_THROWINGAXE=63,
    BIT_TRAPKIT=64,
    BIT_KEY=65,
    BIT_LARGE_BOX=66,
    BIT_DELETED_11=67,
    BIT_DELETED_12=68,
    BIT_CREATURE_SLASH=69,
    BIT_CREATURE_PIERCE=70,
    BIT_CREATURE_BLUDGEON=71,
    BIT_CREATURE_SLASHPIERCE=72,
    BIT_CREATURE_HIDE=73,
    BIT_BOOK=74,
    BIT_SPELLSCROLL=75,
    BIT_GOLD=76,
    BIT_GEM=77,
    BIT_BRACERS=78,
    BIT_MISC_THIN=79,
    BIT_CLOAK=80,
    BIT_GRENADE=81,
    BIT_BALOR_SWORD=82,
    BIT_BALOR_FALCHION=83,
    BIT_PADDING_1=84,
    BIT_PADDING_2=85,
    BIT_PADDING_3=86,
    BIT_PADDING_4=87,
    BIT_PADDING_5=88,
    BIT_PADDING_6=89,
    BIT_PADDING_7=90,
    BIT_PADDING_8=91,
    BIT_PADDING_9=92,
    BIT_PADDING_10=93,
    BIT_PADDING_11=94,
    BIT_PADDING_12=95,
    BIT_PADDING_13=96,
    BIT_PADDING_14=97,
    BIT_PADDING_15=98,
    BIT_PADDING_16=99,
    BIT_PADDING_17=100,
    BIT_EMPTY_POTION=101,
    BIT_BLANK_SCROLL=102,
    BIT_BLANK_WAND=103,
    BIT_CRAFTED_POTION=104,
    BIT_CRAFTED_SCROLL=105,
    BIT_CRAFTED_MAGICWAND=106,
    BIT_PADDING_18=107,
    BIT_DWARVEN_WAR_AXE=108,
    BIT_CRAFT_COMP_BASE=109,
    BIT_CRAFT_COMP_SMALL=110,
    BIT_WHIP=111,
    BIT_CRAFT_BASE=112,
    BIT_DELETED_13=113,
    BIT_FALCHION=114,
    BIT_DELETED_14=115,
    BIT_FLAIL=116,
    BIT_DELETED_15=117,
    BIT_DELETED_16=118,
    BIT_SPEAR=119,
    BIT_GREATCLUB=120,
    BIT_DELETED_17=121,
    BIT_DELETED_18=122,
    BIT_DELETED_19=123,
    BIT_TRAINING_CLUB=124,
    BIT_SOFT_BUNDLE=125,
    BIT_WARMACE=126,
    BIT_STEIN=127,
    BIT_DRUM=128,
    BIT_FLUTE=129,
    BIT_INKWELL=130,
    BIT_BAG=131,
    BIT_MANDOLIN=132,
    BIT_PAN=133,
    BIT_POT=134,
    BIT_RAKE=135,
    BIT_SHOVEL=136,
    BIT_SMITHY_HAMMER=137,
    BIT_SPOON=138,
    BIT_BOTTLE=139,
    BIT_CGIANT_SWORD=140,
    BIT_CGIANT_AXE=141,
    BIT_ALLUSESWORD=142,
    BIT_MISC_STACK=143,
    /// <summary>
    /// One past the last listed type, BIT_MISC_STACK at 143.
    /// </summary>
    NUM_BASE_TYPES=144,
    /// <summary>
    /// Lies outside the counted range, above NUM_BASE_TYPES.
    /// </summary>
    BIT_INVALID=255 
  }

  /// <summary>
  /// Members take implicit values 0 to 4, and MAX_ARMOR_RANK equals the number of ranks before it,
  /// four.
  /// </summary>
  public enum ArmorRank {
    ARMOR_NONE,
    ARMOR_LIGHT,
    ARMOR_MEDIUM,
    ARMOR_HEAVY,
    MAX_ARMOR_RANK 
  }

}

}
