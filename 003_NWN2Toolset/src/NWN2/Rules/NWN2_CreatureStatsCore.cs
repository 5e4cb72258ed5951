/*
 * Wraps a native creature-statistics object so managed code can read and change it. Each instance
 * method besides Dispose passes swigCPtr and its arguments to a matching static entry point on
 * NWN2RulesLibPINVOKE and returns that call's result. Along the way it casts enums to or from int,
 * turns object arguments into handles with getCPtr, and wraps any returned native pointer in a
 * managed object, with IntPtr.Zero becoming null. The managed side keeps only the handle and an
 * ownership flag, so every value read comes from the native object at the moment of the call. Some
 * calls also check SWIGPendingException afterwards, so a failure recorded on the native side is
 * raised here as a managed exception.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Implements IDisposable because the native object is not managed memory. An owning instance
/// should be disposed explicitly; otherwise the finalizer frees the native object at an
/// unpredictable time.
/// </summary>
public class NWN2_CreatureStatsCore : IDisposable {
  /// <summary>
  /// Pairs this wrapper with the native pointer. HandleRef keeps the wrapper reachable until a
  /// P/Invoke call that receives it returns, so the finalizer cannot free the native object during
  /// a call. Dispose resets it to IntPtr.Zero, and later calls then pass a zero pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper is responsible for deleting the native object. Dispose reads it
  /// and clears it. It is protected, so subclasses can inspect the same flag.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer. Pass cMemoryOwn true only if this wrapper should delete the
  /// object on Dispose. With false, the native object must outlive the wrapper, and disposing the
  /// wrapper leaves it alone.
  /// </summary>
  internal NWN2_CreatureStatsCore(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Converts a wrapper into the handle the native entry points expect. Passing null yields
  /// HandleRef(null, IntPtr.Zero), so a null argument reaches native code as a zero pointer rather
  /// than throwing here.
  /// </summary>
  internal static HandleRef getCPtr(NWN2_CreatureStatsCore obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose calls GC.SuppressFinalize. It reuses
  /// Dispose, so finalization and explicit disposal share one path.
  /// </summary>
  ~NWN2_CreatureStatsCore() {
    Dispose();
  }

  /// <summary>
  /// Virtual so derived wrappers can release their own resources. It can be called more than once.
  /// The first call on an owning wrapper deletes the native object. Later calls, and any call on a
  /// non-owning wrapper, only reset the handle.
  /// </summary>
  public virtual void Dispose() {
    // Both conditions are needed. A zero handle means there is nothing to delete, or it was
    // already deleted, and a non-owning wrapper must never delete memory that something else
    // holds.
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // The flag is cleared before the delete call. If Dispose is entered again, for example from
      // a derived override, it then skips the delete and cannot free the object twice.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_CreatureStatsCore(swigCPtr);
    }
    // The handle is cleared even for non-owning wrappers, so this wrapper stops referring to
    // native memory once it is disposed.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    // After explicit disposal the finalizer has nothing left to do. Suppressing it avoids a second
    // Dispose call and the cost of finalization.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Creates a fresh native object through new_NWN2_CreatureStatsCore and passes true for
  /// ownership, so this wrapper must be disposed, or finalized, to free it.
  /// </summary>
  public NWN2_CreatureStatsCore() : this(NWN2RulesLibPINVOKE.new_NWN2_CreatureStatsCore(), true) {
  }

  /// <summary>
  /// nMultiClass is a byte slot index, not a class id. Compare GetClassIndex, which maps a class id
  /// to such an index. The method is virtual, so a derived wrapper may replace the lookup.
  /// </summary>
  public virtual NWN2_CreatureStatsCore_ClassInfo GetCoreClassInfo(byte nMultiClass) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCoreClassInfo__SWIG_0(swigCPtr, nMultiClass);
    // A zero pointer becomes null, so callers must check the result. The returned wrapper is built
    // with ownership false, the same flag this class's constructor uses to decide whether Dispose
    // deletes anything.
    return (cPtr == IntPtr.Zero) ? null : new NWN2_CreatureStatsCore_ClassInfo(cPtr, false);
  }

  /// <summary>
  /// nValue is an int here, while SetBaseAttribute takes a byte. The native side receives the int
  /// unchanged, and no range check happens in managed code.
  /// </summary>
  public void SetAllBaseAttributes(int nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetAllBaseAttributes(swigCPtr, nValue);
  }

  /// <summary>
  /// Virtual, so a derived wrapper can change how the attribute is obtained. The byte return type
  /// limits the result to 0 through 255.
  /// </summary>
  public virtual byte GetAttribute(ATTRIBUTE eAttribute) {
    // The ATTRIBUTE enum crosses the boundary as its underlying int. Native code therefore must
    // agree with this enum's numbering.
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAttribute(swigCPtr, (int)eAttribute);
  }

  /// <summary>
  /// Returns an int rather than a byte, so the racial adjustment can be negative.
  /// </summary>
  public int GetAttributeRaceAdj(ATTRIBUTE eAttribute) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAttributeRaceAdj(swigCPtr, (int)eAttribute);
  }

  /// <summary>
  /// Kept separate from GetAttribute and GetBaseAttribute, each of which calls its own native entry
  /// point. Which one a caller needs depends on the native definitions, not on anything in this
  /// wrapper.
  /// </summary>
  public byte GetPersistantAttribute(ATTRIBUTE eAttribute) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPersistantAttribute(swigCPtr, (int)eAttribute);
  }

  /// <summary>
  /// uValue is a byte, so the compiler rejects values outside 0 through 255 unless the caller casts
  /// explicitly. A cast such as (byte)300 wraps to 44.
  /// </summary>
  public void SetBaseAttribute(ATTRIBUTE eAttribute, byte uValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetBaseAttribute(swigCPtr, (int)eAttribute, uValue);
  }

  public byte GetBaseAttribute(ATTRIBUTE eAttribute) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBaseAttribute(swigCPtr, (int)eAttribute);
  }

  /// <summary>
  /// Returns an int, so negative modifiers come back intact; the attribute scores themselves are
  /// bytes.
  /// </summary>
  public int GetAttributeModifier(ATTRIBUTE eAttribute) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAttributeModifier(swigCPtr, (int)eAttribute);
  }

  /// <summary>
  /// nBonus is passed to native code along with the attribute. The wrapper does not add it to
  /// anything itself.
  /// </summary>
  public int GetAttributeModifierWithBonus(ATTRIBUTE eAttribute, int nBonus) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAttributeModifierWithBonus(swigCPtr, (int)eAttribute, nBonus);
  }

  /// <summary>
  /// The sbyte result limits this modifier to the range -128 through 127. The related feat modifier
  /// below returns a full int.
  /// </summary>
  public sbyte GetSavingThrowAbilityMod(SAVING_THROW eSave) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSavingThrowAbilityMod(swigCPtr, (int)eSave);
  }

  /// <summary>
  /// SAVING_THROW is cast to int, as in GetSavingThrowAbilityMod. The sbyte result has the same
  /// -128 through 127 range.
  /// </summary>
  public sbyte CalcSavingThrowClassLevelMod(SAVING_THROW eSavingThrow) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcSavingThrowClassLevelMod(swigCPtr, (int)eSavingThrow);
  }

  public int CalcSavingThrowFeatMod(SAVING_THROW eSavingThrow) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcSavingThrowFeatMod(swigCPtr, (int)eSavingThrow);
  }

  /// <summary>
  /// Takes no arguments; everything comes from the native object's current classes and levels.
  /// </summary>
  public int CalcMaxHitpointsFromHitDice() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxHitpointsFromHitDice(swigCPtr);
  }

  /// <summary>
  /// A separate entry point from CalcMaxHitpointsFromHitDice, with its own result. The wrapper does
  /// not derive one value from the other.
  /// </summary>
  public int CalcHalfHitpointsFromHitDice() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcHalfHitpointsFromHitDice(swigCPtr);
  }

  public int CalcHitPointModsFromStats() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcHitPointModsFromStats(swigCPtr);
  }

  /// <summary>
  /// The int flag bIncludeToughness is forwarded unchanged. Managed code never converts it to bool,
  /// so any nonzero value reaches native code as given.
  /// </summary>
  public int CalcHitPointModsFromFeats(int bIncludeToughness) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcHitPointModsFromFeats(swigCPtr, bIncludeToughness);
  }

  /// <summary>
  /// Both arguments are bytes: a multiclass slot and a default class, forwarded in that order.
  /// </summary>
  public byte GetHitDie(byte nMultiClass, byte nDefaultClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetHitDie(swigCPtr, nMultiClass, nDefaultClass);
  }

  /// <summary>
  /// Uses the same int flag convention as CalcHitPointModsFromFeats. The two values may differ
  /// depending on that flag.
  /// </summary>
  public int GetMaxHitPoints(int bIncludeToughness) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetMaxHitPoints(swigCPtr, bIncludeToughness);
  }

  /// <summary>
  /// Race and subrace ids are ushort values, 0 through 65535, which is wider than the byte class
  /// ids used elsewhere in this class.
  /// </summary>
  public void SetRace(ushort uValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetRace(swigCPtr, uValue);
  }

  public void SetSubRace(ushort uValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSubRace(swigCPtr, uValue);
  }

  /// <summary>
  /// The light modifier is a signed byte. GetLightModifier returns the same type.
  /// </summary>
  public void SetLightModifier(sbyte nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetLightModifier(swigCPtr, nValue);
  }

  /// <summary>
  /// Takes an int, while IsSpirit also returns an int; neither side is converted to bool in managed
  /// code.
  /// </summary>
  public void SetSpiritOverride(int bValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSpiritOverride(swigCPtr, bValue);
  }

  public ushort GetRace() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetRace(swigCPtr);
  }

  public ushort GetSubRace() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSubRace(swigCPtr);
  }

  /// <summary>
  /// Returns an int index, distinct from the ushort id returned by GetSubRace. The two calls should
  /// not be used interchangeably.
  /// </summary>
  public int GetSubRaceIndex() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSubRaceIndex(swigCPtr);
  }

  /// <summary>
  /// Returns null when native code yields a zero pointer. The CNWSubRace wrapper is created with
  /// ownership false, so disposing it does not go through an owning path.
  /// </summary>
  public CNWSubRace GetSubRacePtr() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSubRacePtr(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new CNWSubRace(cPtr, false);
  }

  /// <summary>
  /// Same null and ownership handling as GetSubRacePtr. GetBaseRacePtr has the same shape but calls
  /// a different native entry point.
  /// </summary>
  public CNWRace GetRacePtr() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetRacePtr(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new CNWRace(cPtr, false);
  }

  public CNWRace GetBaseRacePtr() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBaseRacePtr(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new CNWRace(cPtr, false);
  }

  /// <summary>
  /// Unlike GetDeity, this wraps the returned string with ownership true, so the caller's
  /// CExoString wrapper is responsible for the native string and should be disposed.
  /// </summary>
  public CExoString GetRaceString() {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetRaceString(swigCPtr), true);
  }

  public sbyte GetLightModifier() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLightModifier(swigCPtr);
  }

  public int IsSpirit() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_IsSpirit(swigCPtr);
  }

  /// <summary>
  /// The byte count bounds the nMultiClass slot indexes that make sense for GetClass, GetClassLevel
  /// and related calls.
  /// </summary>
  public byte GetNumClasses() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumClasses(swigCPtr);
  }

  /// <summary>
  /// Only sets the count; filling slots is done separately with SetClass and SetClassLevel.
  /// </summary>
  public void SetNumClasses(byte nNum) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetNumClasses(swigCPtr, nNum);
  }

  /// <summary>
  /// Two overloads map to separate native entry points. The parameterless one omits
  /// bUseNegativeLevels entirely, and its behavior is whatever that native entry point does.
  /// </summary>
  public byte GetLevel(int bUseNegativeLevels) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLevel__SWIG_0(swigCPtr, bUseNegativeLevels);
  }

  public byte GetLevel() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLevel__SWIG_1(swigCPtr);
  }

  /// <summary>
  /// Follows the same overload pattern as GetLevel, with one native function per arity.
  /// </summary>
  public byte GetEffectiveLevel(int bUseNegativeLevels) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetEffectiveLevel__SWIG_0(swigCPtr, bUseNegativeLevels);
  }

  public byte GetEffectiveLevel() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetEffectiveLevel__SWIG_1(swigCPtr);
  }

  /// <summary>
  /// Returns the class id stored in slot nMultiClass. GetClassIndex performs the reverse lookup.
  /// </summary>
  public byte GetClass(byte nMultiClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClass(swigCPtr, nMultiClass);
  }

  /// <summary>
  /// The one-argument overload calls a different native entry point than the two-argument one, so
  /// it is not a managed forwarding with a default flag.
  /// </summary>
  public byte GetClassLevel(byte nMultiClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassLevel__SWIG_0(swigCPtr, nMultiClass);
  }

  public byte GetClassLevel(byte nMultiClass, int bUseNegativeLevels) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassLevel__SWIG_1(swigCPtr, nMultiClass, bUseNegativeLevels);
  }

  /// <summary>
  /// Writes one slot's class id; SetClassLevel writes that slot's level. Both index by the same
  /// byte slot.
  /// </summary>
  public void SetClass(byte nMultiClass, byte nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetClass(swigCPtr, nMultiClass, nValue);
  }

  public void SetClassLevel(byte nMultiClass, byte nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetClassLevel(swigCPtr, nMultiClass, nValue);
  }

  /// <summary>
  /// Maps a class id back to a slot index, as a byte. GetHasClass answers the related yes/no
  /// question as an int.
  /// </summary>
  public byte GetClassIndex(byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassIndex(swigCPtr, nClass);
  }

  public int GetHasClass(byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetHasClass(swigCPtr, nClass);
  }

  /// <summary>
  /// The separator is a single sbyte, so a C# char must be cast. For example, (sbyte)',' passes 44.
  /// Characters above 127 do not fit.
  /// </summary>
  public CExoString GetClassesString(sbyte cSeparatorChar) {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassesString(swigCPtr, cSeparatorChar), true);
  }

  /// <summary>
  /// bWithLevel is a real bool here, marshalled by P/Invoke, unlike the int flags used by most
  /// methods. The result is an owned CExoString.
  /// </summary>
  public CExoString GetClassString(byte nMultiClass, bool bWithLevel) {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassString(swigCPtr, nMultiClass, bWithLevel), true);
  }

  /// <summary>
  /// Acts on all classes at once; SetClassNegativeLevels sets one slot at a time.
  /// </summary>
  public void ResetNegativeLevels() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ResetNegativeLevels(swigCPtr);
  }

  public byte GetClassNegativeLevels(byte nMultiClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassNegativeLevels(swigCPtr, nMultiClass);
  }

  public void SetClassNegativeLevels(byte nMultiClass, byte nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetClassNegativeLevels(swigCPtr, nMultiClass, nValue);
  }

  /// <summary>
  /// Clears classes natively. Use SetNumClasses, SetClass and SetClassLevel to rebuild them
  /// afterwards.
  /// </summary>
  public void ClearClasses() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearClasses(swigCPtr);
  }

  public byte GetEffectiveImprovedUncannyDodgeLevels() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetEffectiveImprovedUncannyDodgeLevels(swigCPtr);
  }

  /// <summary>
  /// These four lookups are split by argument kind: the ...ByIndex pair takes a multiclass slot
  /// index, and the ...ById pair takes a class id. Each returns a byte.
  /// </summary>
  public byte GetPrcCasterIndexByIndex(byte nMulticlassIdx) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPrcCasterIndexByIndex(swigCPtr, nMulticlassIdx);
  }

  public byte GetPrcCasterIdByIndex(byte nMulticlassIdx) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPrcCasterIdByIndex(swigCPtr, nMulticlassIdx);
  }

  public byte GetPrcCasterIndexById(byte nClassId) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPrcCasterIndexById(swigCPtr, nClassId);
  }

  public byte GetPrcCasterIdById(byte nClassId) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPrcCasterIdById(swigCPtr, nClassId);
  }

  /// <summary>
  /// The deity row table is passed as a C2DA handle, and the remaining criteria as plain ints.
  /// tSwitch is forwarded unchanged, like the others.
  /// </summary>
  public NWN2_CreatureStatsCore.DEITY_AVAIL CanChooseDeity(int tSwitch, C2DA pDeityTable, int nRow, int nGE, int nLC, int nClass, int nSubRace, int nGender) {
    // The int result is cast straight to DEITY_AVAIL: 0 is LEGAL_CHOICE, 1 is
    // LEGAL_TO_BE_BUT_NOT_CHOOSE and 2 is ILLEGAL_CHOICE. A C# enum cast does not validate, so any
    // other int would produce an unnamed enum value.
    return (NWN2_CreatureStatsCore.DEITY_AVAIL)NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CanChooseDeity(swigCPtr, tSwitch, C2DA.getCPtr(pDeityTable), nRow, nGE, nLC, nClass, nSubRace, nGender);
  }

  /// <summary>
  /// Argument order here is class, level, feat. IsGrantedDeityFavoredWeaponFeat takes feat, class,
  /// level, so callers must not swap them positionally.
  /// </summary>
  public void GrantDeityFavoredWeaponFeats(byte nClass, int nLevel, ushort nFeatId) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GrantDeityFavoredWeaponFeats(swigCPtr, nClass, nLevel, nFeatId);
  }

  public int IsGrantedDeityFavoredWeaponFeat(ushort nFeatId, byte nClass, int nLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_IsGrantedDeityFavoredWeaponFeat(swigCPtr, nFeatId, nClass, nLevel);
  }

  /// <summary>
  /// bForDamage is an int flag forwarded as given; the result is an int count.
  /// </summary>
  public int GetSneakAttackDice(int bForDamage) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSneakAttackDice(swigCPtr, bForDamage);
  }

  /// <summary>
  /// The CNWClass argument is converted with CNWClass.getCPtr before the call, and the int result
  /// is returned unchanged.
  /// </summary>
  public int ClassPrereqsMet(CNWClass pClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassPrereqsMet(swigCPtr, CNWClass.getCPtr(pClass));
  }

  public void ClearFeats() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearFeats(swigCPtr);
  }

  public ushort GetHighestLevelOfFeat(ushort nFeat) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetHighestLevelOfFeat(swigCPtr, nFeat);
  }

  /// <summary>
  /// Static and takes no instance handle, so it can be used without a creature object, for example
  /// as a sort comparison over feat ids.
  /// </summary>
  public static int CompareFeatIDs(ushort nFeat1, ushort nFeat2) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CompareFeatIDs(nFeat1, nFeat2);
  }

  /// <summary>
  /// Static like CompareFeatIDs, but it calls a separate native entry point, so the two comparisons
  /// need not order feats the same way.
  /// </summary>
  public static int CompareFeatIDNames(ushort nFeat1, ushort nFeat2) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CompareFeatIDNames(nFeat1, nFeat2);
  }

  /// <summary>
  /// Virtual, so a derived wrapper can intercept additions. Bonus feats use the separate
  /// AddBonusFeat and RemoveBonusFeat calls.
  /// </summary>
  public virtual void AddFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddFeat(swigCPtr, nFeat);
  }

  public void RemoveFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_RemoveFeat(swigCPtr, nFeat);
  }

  /// <summary>
  /// Three HasFeat overloads each map to their own native entry point. The shorter ones drop
  /// bCheckCombatStyle, and then bCheckBonus, rather than supplying managed defaults.
  /// </summary>
  public virtual int HasFeat(ushort nFeat, int bCheckBonus, int bCheckCombatStyle) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_HasFeat__SWIG_0(swigCPtr, nFeat, bCheckBonus, bCheckCombatStyle);
  }

  public virtual int HasFeat(ushort nFeat, int bCheckBonus) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_HasFeat__SWIG_1(swigCPtr, nFeat, bCheckBonus);
  }

  public virtual int HasFeat(ushort nFeat) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_HasFeat__SWIG_2(swigCPtr, nFeat);
  }

  /// <summary>
  /// Index-based access goes with GetNumberFeats and GetIsFeatIndexValid. Indexes are ushort, so a
  /// loop counter should use the same type or be cast.
  /// </summary>
  public ushort GetFeat(ushort nIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeat(swigCPtr, nIndex);
  }

  public ushort GetNumberFeats() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumberFeats(swigCPtr);
  }

  public int GetIsFeatIndexValid(ushort nIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsFeatIndexValid(swigCPtr, nIndex);
  }

  public int GetFeatCount(int bCheckBonus) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeatCount(swigCPtr, bCheckBonus);
  }

  /// <summary>
  /// Returns an int checksum computed natively over the feats; nothing is cached on the managed
  /// side.
  /// </summary>
  public int CalcFeatChecksum() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcFeatChecksum(swigCPtr);
  }

  /// <summary>
  /// Bonus feats are addressed by their own index space, through GetBonusFeat and
  /// GetNumberBonusFeats, separate from GetFeat.
  /// </summary>
  public void AddBonusFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddBonusFeat(swigCPtr, nFeat);
  }

  public void RemoveBonusFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_RemoveBonusFeat(swigCPtr, nFeat);
  }

  public int HasBonusFeat(ushort nFeat) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_HasBonusFeat(swigCPtr, nFeat);
  }

  public ushort GetBonusFeat(ushort nIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBonusFeat(swigCPtr, nIndex);
  }

  public ushort GetNumberBonusFeats() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumberBonusFeats(swigCPtr);
  }

  public int GetIsBonusFeatIndexValid(ushort nIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsBonusFeatIndexValid(swigCPtr, nIndex);
  }

  /// <summary>
  /// Exposes the native sorted list only as an opaque pointer wrapper with ownership false. Null is
  /// returned when native code yields zero.
  /// </summary>
  public SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t GetFeatsArray() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeatsArray(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t(cPtr, false);
  }

  public SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t GetBonusFeatsArray() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBonusFeatsArray(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t(cPtr, false);
  }

  /// <summary>
  /// The caller supplies the destination array as an opaque wrapper. The FEAT_CATEGORY enum is cast
  /// to int, and nFilterFlags is passed through as a raw int.
  /// </summary>
  public void GetMatchingFeats(SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t cFeats, int bIncludeBonus, FEAT_CATEGORY eFilterCategory, int nFilterFlags) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetMatchingFeats(swigCPtr, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(cFeats), bIncludeBonus, (int)eFilterCategory, nFilterFlags);
  }

  public int CanAccessToggleMode(int nToggleMode) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CanAccessToggleMode(swigCPtr, nToggleMode);
  }

  public byte GetLevelOfFeatSourceClass(ushort nFeatID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLevelOfFeatSourceClass(swigCPtr, nFeatID);
  }

  public byte GetFeatSourceClass(ushort nFeat) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeatSourceClass(swigCPtr, nFeat);
  }

  /// <summary>
  /// Returns a float, the only timing-type value among the feat queries.
  /// </summary>
  public float GetFeatCooldownTime(ushort nFeat) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeatCooldownTime(swigCPtr, nFeat);
  }

  /// <summary>
  /// Virtual, unlike CalcBaseAttackBonus further down, which calls a different native entry point
  /// and cannot be overridden.
  /// </summary>
  public virtual int GetBaseAttackBonus() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBaseAttackBonus(swigCPtr);
  }

  /// <summary>
  /// A byte value with a matching setter. Both just cross the boundary and keep no managed copy.
  /// </summary>
  public byte GetOverrideBABMinimum() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetOverrideBABMinimum(swigCPtr);
  }

  public void SetOverrideBABMinimum(byte nBABMinimum) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetOverrideBABMinimum(swigCPtr, nBABMinimum);
  }

  /// <summary>
  /// nAttackIndex selects an attack, and bUseMonkTables is an int flag. Both are forwarded as
  /// given.
  /// </summary>
  public int GetCoreModifiedAttackValue(int nAttackIndex, int bUseMonkTables) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCoreModifiedAttackValue(swigCPtr, nAttackIndex, bUseMonkTables);
  }

  public int GetNumberBonusFlurryAttacksPerRound() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumberBonusFlurryAttacksPerRound(swigCPtr);
  }

  public byte CalcBaseAttacksPerRound() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcBaseAttacksPerRound(swigCPtr);
  }

  public byte CalcAttacksPerRound(int bUseMonkTables) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcAttacksPerRound(swigCPtr, bUseMonkTables);
  }

  /// <summary>
  /// This call returns the dice count and GetCoreUnarmedDamageDie returns the die value. Both take
  /// the same creature-size and monk-table arguments.
  /// </summary>
  public byte GetCoreUnarmedDamageDice(int nCreatureSize, int bUseMonkTables) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCoreUnarmedDamageDice(swigCPtr, nCreatureSize, bUseMonkTables);
  }

  public byte GetCoreUnarmedDamageDie(int nCreatureSize, int bUseMonkTables) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCoreUnarmedDamageDie(swigCPtr, nCreatureSize, bUseMonkTables);
  }

  /// <summary>
  /// The target is another NWN2_CreatureStatsCore, converted with this class's getCPtr, so a null
  /// target reaches native code as a zero pointer.
  /// </summary>
  public int GetPowerAtkDmgModifier(NWN2_CreatureStatsCore pTgtCreatureStats, int bIsImproved, int bIs2HndWpn) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPowerAtkDmgModifier(swigCPtr, getCPtr(pTgtCreatureStats), bIsImproved, bIs2HndWpn);
  }

  public int CalcBaseAttackBonus() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcBaseAttackBonus(swigCPtr);
  }

  /// <summary>
  /// Item arguments go through CNWItem.getCPtr. nCreatureSize is a plain int with no managed
  /// validation.
  /// </summary>
  public int CalcMeleeAttackStatMod(CNWItem pItem, int bTouchAttack, int nCreatureSize) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMeleeAttackStatMod(swigCPtr, CNWItem.getCPtr(pItem), bTouchAttack, nCreatureSize);
  }

  /// <summary>
  /// dwAreaFlags is a uint bit field passed untouched. Primary and offhand items are passed as
  /// separate handles, with bForOffhand selecting which hand the modifier is for.
  /// </summary>
  public int CalcMeleeAttackFeatMod(CNWItem pPrimaryItem, CNWItem pOffhandItem, int bForOffhand, int bTouchAttack, uint dwAreaFlags) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMeleeAttackFeatMod(swigCPtr, CNWItem.getCPtr(pPrimaryItem), CNWItem.getCPtr(pOffhandItem), bForOffhand, bTouchAttack, dwAreaFlags);
  }

  public int CalcMeleeAttackTwoWeaponMod(CNWItem pPrimaryItem, CNWItem pOffhandItem, int bForOffhand, int nCreatureSize) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMeleeAttackTwoWeaponMod(swigCPtr, CNWItem.getCPtr(pPrimaryItem), CNWItem.getCPtr(pOffhandItem), bForOffhand, nCreatureSize);
  }

  public int CalcRangedAttackStatMod(int bTouchAttack) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcRangedAttackStatMod(swigCPtr, bTouchAttack);
  }

  public int CalcRangedAttackFeatMod(CNWItem pItem, int bTouchAttack) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcRangedAttackFeatMod(swigCPtr, CNWItem.getCPtr(pItem), bTouchAttack);
  }

  public int CalcRangedAttackClassRaceMod(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcRangedAttackClassRaceMod(swigCPtr, CNWItem.getCPtr(pItem));
  }

  /// <summary>
  /// Both the weapon and the creature size are inputs; the int result comes straight from native
  /// code.
  /// </summary>
  public int CalcRelativeWeaponSize(CNWItem pItem, int nCreatureSize) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcRelativeWeaponSize(swigCPtr, CNWItem.getCPtr(pItem), nCreatureSize);
  }

  public int GetAttackBonusFromNaturalLeader() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAttackBonusFromNaturalLeader(swigCPtr);
  }

  /// <summary>
  /// These setters and getters move plain int bonuses. GetSaveBonusFromSpellKnowledge and its
  /// setter follow the same pattern.
  /// </summary>
  public void SetAttackBonusFromNaturalLeader(int nBonus) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetAttackBonusFromNaturalLeader(swigCPtr, nBonus);
  }

  public int GetSaveBonusFromSpellKnowledge() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSaveBonusFromSpellKnowledge(swigCPtr);
  }

  public void SetSaveBonusFromSpellKnowledge(int nBonus) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSaveBonusFromSpellKnowledge(swigCPtr, nBonus);
  }

  /// <summary>
  /// This and the weapon-feat queries below share one shape: take a CNWItem, convert it with
  /// CNWItem.getCPtr, and return the native int.
  /// </summary>
  public int GetWeaponFinesse(CNWItem pItem, int nCreatureSize) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetWeaponFinesse(swigCPtr, CNWItem.getCPtr(pItem), nCreatureSize);
  }

  public int GetWeaponFocus(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetWeaponFocus(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetWeaponSpecialization(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetWeaponSpecialization(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetWeaponImprovedCritical(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetWeaponImprovedCritical(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetEpicWeaponFocus(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetEpicWeaponFocus(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetEpicWeaponSpecialization(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetEpicWeaponSpecialization(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetEpicWeaponOverwhelmingCritical(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetEpicWeaponOverwhelmingCritical(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetCodeOfConduct(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCodeOfConduct(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetGreaterWeaponFocus(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetGreaterWeaponFocus(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetGreaterWeaponSpecialization(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetGreaterWeaponSpecialization(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetWeaponPowerCritical(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetWeaponPowerCritical(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetIsWeaponOfChoice(CNWItem pItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsWeaponOfChoice(swigCPtr, CNWItem.getCPtr(pItem));
  }

  public int GetACDodgeModFromFeats() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetACDodgeModFromFeats(swigCPtr);
  }

  /// <summary>
  /// Combat styles are ushort ids. Get, Set and Clear each act on the native set directly.
  /// </summary>
  public int GetIsCombatStyleActive(ushort nCombatStyle) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsCombatStyleActive(swigCPtr, nCombatStyle);
  }

  public void SetCombatStyleActive(ushort nCombatStyle) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetCombatStyleActive(swigCPtr, nCombatStyle);
  }

  public void SetCombatStyleInactive(ushort nCombatStyle) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetCombatStyleInactive(swigCPtr, nCombatStyle);
  }

  public void ClearActiveCombatStyles() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearActiveCombatStyles(swigCPtr);
  }

  /// <summary>
  /// Count and index access, GetActiveCombatStyle with an int index, can be combined into a loop.
  /// GetActiveCombatStyles fills a native array instead.
  /// </summary>
  public int GetActiveCombatStyleCount() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetActiveCombatStyleCount(swigCPtr);
  }

  public ushort GetActiveCombatStyle(int nIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetActiveCombatStyle(swigCPtr, nIndex);
  }

  /// <summary>
  /// The destination array is a blittable dynamic array owned by the caller.
  /// </summary>
  public void GetActiveCombatStyles(SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t cList) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetActiveCombatStyles(swigCPtr, SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t.getCPtr(cList));
    // After the native call returns, a pending exception is checked and rethrown here, so a
    // native-side failure appears to the caller as a managed exception.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Skill points are ushort, so values stay within 0 through 65535 on the managed side.
  /// </summary>
  public ushort GetSkillPointsRemaining() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSkillPointsRemaining(swigCPtr);
  }

  public void SetSkillPointsRemaining(ushort nPoints) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSkillPointsRemaining(swigCPtr, nPoints);
  }

  /// <summary>
  /// Returns a ushort computed natively. The wrapper does not add nPoints itself.
  /// </summary>
  public ushort IncrementSkillPointsRemaining(ushort nPoints) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_IncrementSkillPointsRemaining(swigCPtr, nPoints);
  }

  public ushort DecrementSkillPointsRemaining(ushort nPoints) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_DecrementSkillPointsRemaining(swigCPtr, nPoints);
  }

  /// <summary>
  /// Virtual, so subclasses may extend clearing. The per-skill ClearSkillRank is not virtual.
  /// </summary>
  public virtual void ClearSkills() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearSkills(swigCPtr);
  }

  /// <summary>
  /// Ranks are sbyte, limited to -128 through 127. SetSkillAlteringRank uses the same type.
  /// </summary>
  public void SetSkillRank(ushort nSkill, sbyte nRank) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSkillRank(swigCPtr, nSkill, nRank);
  }

  public sbyte GetSkillRank(ushort nSkill) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSkillRank(swigCPtr, nSkill);
  }

  public void ClearSkillRank(ushort nSkill) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearSkillRank(swigCPtr, nSkill);
  }

  /// <summary>
  /// Takes a class id and a skill id, in that order; GetSkillPointCost takes them in the same
  /// order.
  /// </summary>
  public int IsSkillClassSkill(byte nClass, ushort nSkill) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_IsSkillClassSkill(swigCPtr, nClass, nSkill);
  }

  /// <summary>
  /// bIsBlind is an int flag, forwarded unchanged.
  /// </summary>
  public int CalcSkillStatMod(ushort nSkill, int bIsBlind) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcSkillStatMod(swigCPtr, nSkill, bIsBlind);
  }

  /// <summary>
  /// dwAreaFlags is the same uint area bit field used by CalcMeleeAttackFeatMod.
  /// </summary>
  public int CalcSkillFeatMod(ushort nSkill, uint dwAreaFlags) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcSkillFeatMod(swigCPtr, nSkill, dwAreaFlags);
  }

  /// <summary>
  /// This call takes the skill as a byte, while the other skill calls take a ushort. Skill ids
  /// above 255 must not be cast down to reach it.
  /// </summary>
  public int GetCanUseSkill(byte nSkill) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCanUseSkill(swigCPtr, nSkill);
  }

  /// <summary>
  /// Altering ranks have their own virtual getter and setter, kept apart from SetSkillRank and
  /// GetSkillRank.
  /// </summary>
  public virtual sbyte GetSkillAlteringRank(ushort nSkill) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSkillAlteringRank(swigCPtr, nSkill);
  }

  public virtual void SetSkillAlteringRank(ushort nSkill, sbyte nRank) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSkillAlteringRank(swigCPtr, nSkill, nRank);
  }

  public int CalcACFeatBonuses(int bVsTouchAttack) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcACFeatBonuses(swigCPtr, bVsTouchAttack);
  }

  /// <summary>
  /// Takes an armor item and an offhand item as separate handles, each converted with
  /// CNWItem.getCPtr.
  /// </summary>
  public int CalcACClassRaceBonuses(CNWItem pArmorItem, CNWItem pOffhandItem) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcACClassRaceBonuses(swigCPtr, CNWItem.getCPtr(pArmorItem), CNWItem.getCPtr(pOffhandItem));
  }

  public int CalcACStatMods() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcACStatMods(swigCPtr);
  }

  public int CalcACSkillMod() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcACSkillMod(swigCPtr);
  }

  public byte GetStartingPackage() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetStartingPackage(swigCPtr);
  }

  public void SetStartingPackage(byte nStartingPackage) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetStartingPackage(swigCPtr, nStartingPackage);
  }

  public byte GetPreferredPackageForClass(byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPreferredPackageForClass(swigCPtr, nClass);
  }

  /// <summary>
  /// Returns void, so results, if any, come back through the two SWIGTYPE_p_unsigned_char pointer
  /// wrappers. Those must refer to valid native storage.
  /// </summary>
  public void CalcNumberFeatsForClassAtLevel(byte nClass, byte nClassLevel, byte nCharacterLevel, SWIGTYPE_p_unsigned_char nNumberNormalFeats, SWIGTYPE_p_unsigned_char nNumberBonusFeats) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcNumberFeatsForClassAtLevel(swigCPtr, nClass, nClassLevel, nCharacterLevel, SWIGTYPE_p_unsigned_char.getCPtr(nNumberNormalFeats), SWIGTYPE_p_unsigned_char.getCPtr(nNumberBonusFeats));
    // A pending exception recorded by native code is rethrown here before the method returns.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// bAddToLevelStats is an int flag, forwarded without conversion.
  /// </summary>
  public void AddClassRaceGrantedFeats(int bAddToLevelStats) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddClassRaceGrantedFeats(swigCPtr, bAddToLevelStats);
  }

  /// <summary>
  /// The caller passes the sorted-list wrapper to be filled; nothing is returned.
  /// </summary>
  public void GetClassRaceGrantedFeatList(SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t pGrantedFeats) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetClassRaceGrantedFeatList(swigCPtr, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t.getCPtr(pGrantedFeats));
  }

  public int IsFeatClassRaceGranted(ushort nFeatID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_IsFeatClassRaceGranted(swigCPtr, nFeatID);
  }

  public int CountClassRaceGrantedFeats() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CountClassRaceGrantedFeats(swigCPtr);
  }

  public void GetFeatsGrantedForClassLevel(SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t pGrantedFeats, byte nClass, byte nClassLevel) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeatsGrantedForClassLevel(swigCPtr, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(pGrantedFeats), nClass, nClassLevel);
  }

  /// <summary>
  /// pChosenFeats is passed alongside the counts, so a candidate set of chosen feats can be
  /// supplied as a native list.
  /// </summary>
  public int CanChooseFeat(ushort nFeatID, byte nClass, byte nNumberNormalFeats, byte nNumberBonusFeats, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t pChosenFeats) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CanChooseFeat(swigCPtr, nFeatID, nClass, nNumberNormalFeats, nNumberBonusFeats, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t.getCPtr(pChosenFeats));
  }

  public int FeatRequirementsMet(ushort nFeatID, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t pChosenFeats) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_FeatRequirementsMet(swigCPtr, nFeatID, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t.getCPtr(pChosenFeats));
  }

  /// <summary>
  /// The two SWIGTYPE_p_int wrappers are pointer arguments; the method itself returns nothing.
  /// </summary>
  public void SetNormalBonusFlags(ushort nFeatID, byte nClass, SWIGTYPE_p_int bNormalListFeat, SWIGTYPE_p_int bBonusListFeat) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetNormalBonusFlags(swigCPtr, nFeatID, nClass, SWIGTYPE_p_int.getCPtr(bNormalListFeat), SWIGTYPE_p_int.getCPtr(bBonusListFeat));
    // Rethrows a native-side failure as a managed exception after the call.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int FeatIsChosenOrPossessed(ushort nFeat, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t pChosenFeats, int bCheckBonusFeats) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_FeatIsChosenOrPossessed(swigCPtr, nFeat, SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t.getCPtr(pChosenFeats), bCheckBonusFeats);
  }

  /// <summary>
  /// Arguments are a spell id, a multiclass slot, a school byte and an int spell level, passed in
  /// that order.
  /// </summary>
  public int CanChooseSpell(ushort nSpellID, byte nMultiClass, byte nSchool, int nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CanChooseSpell(swigCPtr, nSpellID, nMultiClass, nSchool, nSpellLevel);
  }

  public void GetLevelingSkillsLists(byte nClass, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t pPrefered) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLevelingSkillsLists(swigCPtr, nClass, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(pPrefered));
  }

  /// <summary>
  /// Returns an int, unlike the void AddSkillsFromStartingPackage. The three starting-package
  /// adders therefore report results differently.
  /// </summary>
  public int AddFeatsFromStartingPackage(byte nClass, byte nClassLevel, byte nCharacterLevel, int bAddToLevelStats) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddFeatsFromStartingPackage(swigCPtr, nClass, nClassLevel, nCharacterLevel, bAddToLevelStats);
  }

  public void AddSkillsFromStartingPackage(byte nClass, int bAddToLevelStats) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddSkillsFromStartingPackage(swigCPtr, nClass, bAddToLevelStats);
  }

  public int AddSpellsFromStartingPackage(byte nClass, byte nClassLevel, int bAddToLevelStats) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddSpellsFromStartingPackage(swigCPtr, nClass, nClassLevel, bAddToLevelStats);
  }

  /// <summary>
  /// Returns a byte and fills pPreferredFeats, a caller-supplied blittable array, with
  /// nStartingPackage given as an int.
  /// </summary>
  public byte GetPreferedFeatsFromStartingPackage(byte nClass, byte nClassLevel, int nStartingPackage, byte nNumberNormalFeats, byte nNumberBonusFeats, SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t pPreferredFeats) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetPreferedFeatsFromStartingPackage(swigCPtr, nClass, nClassLevel, nStartingPackage, nNumberNormalFeats, nNumberBonusFeats, SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t.getCPtr(pPreferredFeats));
  }

  /// <summary>
  /// nIntelligenceScoreBonus is a byte, so negative values cannot be passed through this signature.
  /// </summary>
  public int ComputeSkillPointGain(byte nClass, byte nCharacterLevel, byte nIntelligenceScoreBonus) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ComputeSkillPointGain(swigCPtr, nClass, nCharacterLevel, nIntelligenceScoreBonus);
  }

  public int AttemptIncreaseSkillRank(ushort nSkill, byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AttemptIncreaseSkillRank(swigCPtr, nSkill, nClass);
  }

  public int GetNumFeatBonusSkillPts() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumFeatBonusSkillPts(swigCPtr);
  }

  public int CanIncreaseSkillRank(ushort nSkill, byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CanIncreaseSkillRank(swigCPtr, nSkill, nClass);
  }

  /// <summary>
  /// The three-argument overload adds nLevelupClass. The two-argument overload calls a separate
  /// native entry point instead of defaulting it in managed code.
  /// </summary>
  public int GetMaxSkillRanks(ushort nSkill, byte nLevel, byte nLevelupClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetMaxSkillRanks__SWIG_0(swigCPtr, nSkill, nLevel, nLevelupClass);
  }

  public int GetMaxSkillRanks(ushort nSkill, byte nLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetMaxSkillRanks__SWIG_1(swigCPtr, nSkill, nLevel);
  }

  public int GetSkillPointCost(byte nClass, ushort nSkill) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSkillPointCost(swigCPtr, nClass, nSkill);
  }

  public void ResetFromStartingPackage() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ResetFromStartingPackage(swigCPtr);
  }

  public void ResetSpellsFromStartingPackage() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ResetSpellsFromStartingPackage(swigCPtr);
  }

  /// <summary>
  /// nBaseExperience is a uint, and bIncludeXPMod is an int flag; the int result is returned
  /// unchanged.
  /// </summary>
  public int ResetForExperience(uint nBaseExperience, int bIncludeXPMod) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ResetForExperience(swigCPtr, nBaseExperience, bIncludeXPMod);
  }

  /// <summary>
  /// Class and package are byte ids; ResetToFirstLevelForPackage takes only the package.
  /// </summary>
  public int LevelUpAutomatic(byte nClass, byte nPackage) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_LevelUpAutomatic(swigCPtr, nClass, nPackage);
  }

  public int ResetToFirstLevelForPackage(byte nPackage) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ResetToFirstLevelForPackage(swigCPtr, nPackage);
  }

  /// <summary>
  /// Experience is a uint, so it cannot be negative on the managed side.
  /// </summary>
  public uint GetExperience() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetExperience(swigCPtr);
  }

  public void SetExperience(uint nExp) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetExperience(swigCPtr, nExp);
  }

  /// <summary>
  /// A float modifier with a setter; GetTotalExperienceMod returns a float as well.
  /// </summary>
  public float GetDesignerExperienceMod() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetDesignerExperienceMod(swigCPtr);
  }

  public void SetDesignerExperienceMod(float fMod) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetDesignerExperienceMod(swigCPtr, fMod);
  }

  /// <summary>
  /// Two separate native calls. The wrapper does not compute one from the other, for example by
  /// subtracting GetExperience.
  /// </summary>
  public uint GetTotalExperienceForNextLevel() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetTotalExperienceForNextLevel(swigCPtr);
  }

  public uint GetExperienceNeededForLevelUp() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetExperienceNeededForLevelUp(swigCPtr);
  }

  public float GetExperienceModForFavoredClass(ushort nRace, ushort nSubRace) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetExperienceModForFavoredClass(swigCPtr, nRace, nSubRace);
  }

  public float GetTotalExperienceMod(ushort nRace, ushort nSubRace) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetTotalExperienceMod(swigCPtr, nRace, nSubRace);
  }

  /// <summary>
  /// Returns null when no level-stats pointer comes back; otherwise it returns a non-owning opaque
  /// wrapper. GetLevelStatsCount gives the count as an int.
  /// </summary>
  public SWIGTYPE_p_CNWLevelStats GetLevelStats(byte nLevel) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLevelStats(swigCPtr, nLevel);
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CNWLevelStats(cPtr, false);
  }

  public int GetLevelStatsCount() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetLevelStatsCount(swigCPtr);
  }

  /// <summary>
  /// Virtual; the AtLevel variant is not, and it adds an explicit spell level.
  /// </summary>
  public virtual int AddKnownSpell(byte nMultiClass, ushort nSpellID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddKnownSpell(swigCPtr, nMultiClass, nSpellID);
  }

  public int AddKnownSpellAtLevel(byte nMultiClass, ushort nSpellID, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_AddKnownSpellAtLevel(swigCPtr, nMultiClass, nSpellID, nSpellLevel);
  }

  public void RemoveKnownSpell(byte nMultiClass, ushort nSpellID) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_RemoveKnownSpell(swigCPtr, nMultiClass, nSpellID);
  }

  /// <summary>
  /// The parameterless overload and the per-slot overload map to different native entry points.
  /// </summary>
  public void ClearKnownSpells() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearKnownSpells__SWIG_0(swigCPtr);
  }

  public void ClearKnownSpells(byte nMultiClass) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClearKnownSpells__SWIG_1(swigCPtr, nMultiClass);
  }

  public int HasKnownSpell(ushort nSpellID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_HasKnownSpell(swigCPtr, nSpellID);
  }

  public int GetHasInvocations() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetHasInvocations(swigCPtr);
  }

  /// <summary>
  /// Known spells are addressed by slot, spell level and list index, all bytes. The count call
  /// bounds the index.
  /// </summary>
  public ushort GetNumberKnownSpells(byte nMultiClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumberKnownSpells(swigCPtr, nMultiClass, nSpellLevel);
  }

  public ushort GetKnownSpell(byte nMultiClass, byte nSpellLevel, byte nSpellListIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetKnownSpell(swigCPtr, nMultiClass, nSpellLevel, nSpellListIndex);
  }

  public byte GetHighestLevelKnown() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetHighestLevelKnown(swigCPtr);
  }

  /// <summary>
  /// Two overloads, where the shorter omits bUseAttributeRequirement, each with its own native
  /// entry point.
  /// </summary>
  public int CalcMaxSpellLevelAvailable(byte nClassID, int bUseNegativeLevels, int bUseAttributeRequirement) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxSpellLevelAvailable__SWIG_0(swigCPtr, nClassID, bUseNegativeLevels, bUseAttributeRequirement);
  }

  public int CalcMaxSpellLevelAvailable(byte nClassID, int bUseNegativeLevels) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxSpellLevelAvailable__SWIG_1(swigCPtr, nClassID, bUseNegativeLevels);
  }

  public byte ComputeNumberKnownSpellsLeft(byte nMultiClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ComputeNumberKnownSpellsLeft(swigCPtr, nMultiClass, nSpellLevel);
  }

  /// <summary>
  /// The All... pair has the same indexing shape as GetKnownSpell and GetNumberKnownSpells but
  /// calls different native functions.
  /// </summary>
  public ushort GetAllKnownSpell(byte nMultiClass, byte nSpellLevel, byte nSpellListIndex) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAllKnownSpell(swigCPtr, nMultiClass, nSpellLevel, nSpellListIndex);
  }

  public ushort GetNumberAllKnownSpells(byte nMultiClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumberAllKnownSpells(swigCPtr, nMultiClass, nSpellLevel);
  }

  /// <summary>
  /// Uses the same overload pattern as CalcMaxSpellLevelAvailable. The result is a byte, 0 through
  /// 255.
  /// </summary>
  public byte GetSpellGainWithBonus(byte nMultiClass, byte nSpellLevel, int bUseAttributeRequirement) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpellGainWithBonus__SWIG_0(swigCPtr, nMultiClass, nSpellLevel, bUseAttributeRequirement);
  }

  public byte GetSpellGainWithBonus(byte nMultiClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpellGainWithBonus__SWIG_1(swigCPtr, nMultiClass, nSpellLevel);
  }

  public byte GetSchool(byte nMultiClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSchool(swigCPtr, nMultiClass);
  }

  public byte GetNumberCasterLevelsFromFeats(byte nClass, ushort nSpellId) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNumberCasterLevelsFromFeats(swigCPtr, nClass, nSpellId);
  }

  public byte CalcBonusSpellsPerDayFromAttributes(byte nClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcBonusSpellsPerDayFromAttributes(swigCPtr, nClass, nSpellLevel);
  }

  public byte CalcBonusSpellsPerDayFromFeats(byte nClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcBonusSpellsPerDayFromFeats(swigCPtr, nClass, nSpellLevel);
  }

  /// <summary>
  /// The attribute type, score and modifier come back only through the three pointer wrappers,
  /// since the method is void.
  /// </summary>
  public void GetSpellCastingAttributes(byte nClass, SWIGTYPE_p_NWN2_STATDEFS__ATTRIBUTE eAttributeType, SWIGTYPE_p_unsigned_char nAttributeScore, SWIGTYPE_p_signed_char nAttributeModifier) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpellCastingAttributes(swigCPtr, nClass, SWIGTYPE_p_NWN2_STATDEFS__ATTRIBUTE.getCPtr(eAttributeType), SWIGTYPE_p_unsigned_char.getCPtr(nAttributeScore), SWIGTYPE_p_signed_char.getCPtr(nAttributeModifier));
    // Rethrows any native-side failure recorded during the call.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both of this and CalcMaxSpellsPerDayAtLevel have an overload without bUseAttributeRequirement,
  /// each mapped to a separate native entry point.
  /// </summary>
  public byte CalcMaxKnownSpellsAtLevel(byte nClass, byte nClassLevel, byte nSpellLevel, int bUseAttributeRequirement) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxKnownSpellsAtLevel__SWIG_0(swigCPtr, nClass, nClassLevel, nSpellLevel, bUseAttributeRequirement);
  }

  public byte CalcMaxKnownSpellsAtLevel(byte nClass, byte nClassLevel, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxKnownSpellsAtLevel__SWIG_1(swigCPtr, nClass, nClassLevel, nSpellLevel);
  }

  public byte CalcMaxSpellsPerDayAtLevel(byte nClass, byte nClassLevel, byte nSpellLevel, int bUseAttributeRequirement) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxSpellsPerDayAtLevel__SWIG_0(swigCPtr, nClass, nClassLevel, nSpellLevel, bUseAttributeRequirement);
  }

  public byte CalcMaxSpellsPerDayAtLevel(byte nClass, byte nClassLevel, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcMaxSpellsPerDayAtLevel__SWIG_1(swigCPtr, nClass, nClassLevel, nSpellLevel);
  }

  public byte GetBaseCasterLevel(byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBaseCasterLevel(swigCPtr, nClass);
  }

  /// <summary>
  /// Takes a slot index and a ushort spell id, while GetBaseCasterLevel takes a class byte.
  /// </summary>
  public byte GetCasterLevelWithMods(byte nMultiClass, ushort nSpellId) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCasterLevelWithMods(swigCPtr, nMultiClass, nSpellId);
  }

  public int GetIsSpellMinAbilityMet(byte nClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsSpellMinAbilityMet(swigCPtr, nClass, nSpellLevel);
  }

  public byte GetSpellProgressionLevel(byte nClass, int bUseNegativeLevels) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpellProgressionLevel(swigCPtr, nClass, bUseNegativeLevels);
  }

  public byte CalcBonusCasterLevelsFromPrestigeClasses(byte nClass) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CalcBonusCasterLevelsFromPrestigeClasses(swigCPtr, nClass);
  }

  public byte GetBonusSpellcasterLevels(byte nClass, byte nLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetBonusSpellcasterLevels(swigCPtr, nClass, nLevel);
  }

  public int ConfirmDomainSpell(byte nMultiClass, byte nSpellLevel, ushort nSpellID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ConfirmDomainSpell(swigCPtr, nMultiClass, nSpellLevel, nSpellID);
  }

  /// <summary>
  /// The caller supplies cSpellList as a native dynamic array.
  /// </summary>
  public void GetDomainSpellList(byte nMultiClass, byte nSpellLevel, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t cSpellList) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetDomainSpellList(swigCPtr, nMultiClass, nSpellLevel, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(cSpellList));
    // A pending native exception is rethrown after the call.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public byte GetSpellDomainLevel(byte nMultiClass, ushort nSpellID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpellDomainLevel(swigCPtr, nMultiClass, nSpellID);
  }

  public ushort GetNextRecommendedSpellToLearn(byte nMultiClass, byte nSpellLevel) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetNextRecommendedSpellToLearn(swigCPtr, nMultiClass, nSpellLevel);
  }

  /// <summary>
  /// Returns a ushort spell id for a spell level and a class id, in that argument order.
  /// </summary>
  public ushort GetSpontaneousConversionSpell(byte nSpellLvl, byte nClassId) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpontaneousConversionSpell(swigCPtr, nSpellLvl, nClassId);
  }

  /// <summary>
  /// Wraps the string with ownership false, unlike GetRaceString. Disposing this CExoString is not
  /// meant to free the native string.
  /// </summary>
  public CExoString GetSpontaneousConversionIcon(byte nSpellLvl, byte nClassId) {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSpontaneousConversionIcon(swigCPtr, nSpellLvl, nClassId), false);
  }

  /// <summary>
  /// Returns a marshalled bool, unlike most predicates here, which return int.
  /// </summary>
  public bool GetCanUseMetaMagicType(uint nMetaType) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCanUseMetaMagicType(swigCPtr, nMetaType);
  }

  public bool GetCanUseAllMetaMagicTypes(uint nMetaType) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCanUseAllMetaMagicTypes(swigCPtr, nMetaType);
  }

  /// <summary>
  /// The result is stored before checking for a pending exception, so a native-side failure throws
  /// instead of returning ret.
  /// </summary>
  public int BuildAvailableMetamagicList(uint nMetaTypes, SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_long_t cMetaMagicList) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_BuildAvailableMetamagicList(swigCPtr, nMetaTypes, SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_long_t.getCPtr(cMetaMagicList));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Background ids are uint; the set, check, apply and remove calls all forward them unchanged.
  /// </summary>
  public void SetCharBackground(uint nBackgroundID) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetCharBackground(swigCPtr, nBackgroundID);
  }

  public uint GetCharBackground() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetCharBackground(swigCPtr);
  }

  public int CanChooseCharBackground(uint nBackgroundID) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_CanChooseCharBackground(swigCPtr, nBackgroundID);
  }

  /// <summary>
  /// bForceApply is an int flag forwarded as given.
  /// </summary>
  public void ApplyCharBackground(uint nBackgroundID, int bForceApply) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ApplyCharBackground(swigCPtr, nBackgroundID, bForceApply);
  }

  public void RemoveCharBackground(uint nBackgroundID) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_RemoveCharBackground(swigCPtr, nBackgroundID);
  }

  /// <summary>
  /// The two axis values are shorts, so they can be negative. The Simple... variants return bytes.
  /// </summary>
  public short GetAlignmentGoodEvil() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAlignmentGoodEvil(swigCPtr);
  }

  public short GetAlignmentLawChaos() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAlignmentLawChaos(swigCPtr);
  }

  public byte GetSimpleAlignmentGoodEvil() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSimpleAlignmentGoodEvil(swigCPtr);
  }

  public byte GetSimpleAlignmentLawChaos() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetSimpleAlignmentLawChaos(swigCPtr);
  }

  public byte GetFullAlignment() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFullAlignment(swigCPtr);
  }

  /// <summary>
  /// The parameterless overload omits bLowerCase and calls its own native entry point. Both return
  /// a uint string reference.
  /// </summary>
  public uint GetAlignmentStringRef(int bLowerCase) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAlignmentStringRef__SWIG_0(swigCPtr, bLowerCase);
  }

  public uint GetAlignmentStringRef() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAlignmentStringRef__SWIG_1(swigCPtr);
  }

  /// <summary>
  /// Both GetAlignmentString overloads return owned CExoString wrappers.
  /// </summary>
  public CExoString GetAlignmentString(int bLowerCase) {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAlignmentString__SWIG_0(swigCPtr, bLowerCase), true);
  }

  public CExoString GetAlignmentString() {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetAlignmentString__SWIG_1(swigCPtr), true);
  }

  public void SetAlignmentGoodEvil(short nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetAlignmentGoodEvil(swigCPtr, nValue);
  }

  public void SetAlignmentLawChaos(short nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetAlignmentLawChaos(swigCPtr, nValue);
  }

  public void SetSimpleAlignmentLawChaos(byte nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSimpleAlignmentLawChaos(swigCPtr, nValue);
  }

  public void SetSimpleAlignmentGoodEvil(byte nValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetSimpleAlignmentGoodEvil(swigCPtr, nValue);
  }

  /// <summary>
  /// Wrapped with ownership false, in contrast to GetAlignmentString; the native string is not
  /// meant to be freed through this wrapper.
  /// </summary>
  public CExoString GetDeity() {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetDeity(swigCPtr), false);
  }

  /// <summary>
  /// The CExoString argument goes through CExoString.getCPtr, and any pending native exception is
  /// rethrown after the call.
  /// </summary>
  public void SetDeity(CExoString sDeity) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetDeity(swigCPtr, CExoString.getCPtr(sDeity));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same non-owning wrapping as GetDeity; its setter below has the same exception check.
  /// </summary>
  public CExoString GetConjureSoundTag() {
    return new CExoString(NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetConjureSoundTag(swigCPtr), false);
  }

  public void SetConjureSoundTag(CExoString sConjureSoundTag) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetConjureSoundTag(swigCPtr, CExoString.getCPtr(sConjureSoundTag));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A float value with a direct setter. Nothing is clamped on the managed side.
  /// </summary>
  public float GetChallengeRating() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetChallengeRating(swigCPtr);
  }

  public void SetChallengeRating(float fValue) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetChallengeRating(swigCPtr, fValue);
  }

  /// <summary>
  /// GENDER_TYPE crosses as int in both directions. The getter's cast does not validate, so an
  /// unknown native value becomes an unnamed enum value.
  /// </summary>
  public void SetGender(GENDER_TYPE eGender) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetGender(swigCPtr, (int)eGender);
  }

  public GENDER_TYPE GetGender() {
    return (GENDER_TYPE)NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetGender(swigCPtr);
  }

  public int GetHasSpellcastingClasses() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetHasSpellcastingClasses(swigCPtr);
  }

  public byte GetFeyHeritageFeatNumber() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFeyHeritageFeatNumber(swigCPtr);
  }

  public byte GetFiendishHeritageFeatNumber() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetFiendishHeritageFeatNumber(swigCPtr);
  }

  /// <summary>
  /// Virtual; the int result is cast to NWN2_ObjectValidity without range checking.
  /// </summary>
  public virtual NWN2_ObjectValidity GetObjectValidity() {
    return (NWN2_ObjectValidity)NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetObjectValidity(swigCPtr);
  }

  /// <summary>
  /// The campaign is passed as an opaque pointer wrapper through its getCPtr.
  /// </summary>
  public int GetObjectValidForCampaign(SWIGTYPE_p_NWN2_Campaign pCampaign) {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetObjectValidForCampaign(swigCPtr, SWIGTYPE_p_NWN2_Campaign.getCPtr(pCampaign));
  }

  /// <summary>
  /// The PC, DM and DM-manifest flags are int getters and setters with no bool conversion on either
  /// side.
  /// </summary>
  public int GetIsPC() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsPC(swigCPtr);
  }

  public void SetIsPC(int bPC) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetIsPC(swigCPtr, bPC);
  }

  public int GetIsDM() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsDM(swigCPtr);
  }

  public void SetIsDM(int bDM) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetIsDM(swigCPtr, bDM);
  }

  public int GetIsDMManifest() {
    return NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_GetIsDMManifest(swigCPtr);
  }

  public void SetIsDMManifest(int bDM) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SetIsDMManifest(swigCPtr, bDM);
  }

  /// <summary>
  /// Result of CanChooseDeity. The members take the default values 0, 1 and 2 in declaration order,
  /// and native code must use the same numbering.
  /// </summary>
  public enum DEITY_AVAIL {
    LEGAL_CHOICE,
    LEGAL_TO_BE_BUT_NOT_CHOOSE,
    ILLEGAL_CHOICE
  }
}
}
