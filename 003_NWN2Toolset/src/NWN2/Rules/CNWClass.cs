/*
 * Wraps one native class-rules object behind a managed handle and forwards every getter, setter,
 * table loader and query to NWN2RulesLibPINVOKE, passing the wrapped pointer as the first
 * argument. A wrapper either owns its native object, when made by the public constructor, or
 * borrows one, when made through the internal constructor with cMemoryOwn false. Dispose and the
 * finalizer free the native object only for owning wrappers, and only once. Calls that hand a
 * CExoString or another wrapped pointer to native code then check a pending native exception and
 * rethrow it. The class-ID constants at the end are read from native code when the type is
 * initialized.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Thin managed front for a native object: it holds no rules data of its own, so every value read
/// here comes back from native code at the moment of the call.
/// </summary>
public class CNWClass : IDisposable {
  /// <summary>
  /// Pairs the native pointer with this wrapper; passing a HandleRef to a P/Invoke call keeps this
  /// object from being collected until the call returns, so the finalizer cannot free the native
  /// object mid-call. It is reset to a zero handle by Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose clears it before deleting,
  /// so a second Dispose or a later finalizer run cannot delete the same native object again.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer. With cMemoryOwn false the wrapper never deletes it, so
  /// whoever created the native object must keep it alive while this wrapper is used. With true,
  /// the wrapper takes over deletion.
  /// </summary>
  internal CNWClass(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Turns a wrapper into the handle native calls expect; a null wrapper becomes a zero pointer
  /// instead of throwing, so passing null to native code is left to the native side to handle.
  /// </summary>
  internal static HandleRef getCPtr(CNWClass obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Safety net for owning wrappers that were never disposed; it just calls Dispose, which does
  /// nothing native for borrowed objects.
  /// </summary>
  ~CNWClass() {
    Dispose();
  }

  /// <summary>
  /// The native delete happens only when the handle is non-zero and the wrapper owns it. The handle
  /// is reset in every case, so later calls on this wrapper pass a zero pointer to native code
  /// rather than a freed one. SuppressFinalize stops the finalizer from running Dispose again.
  /// Being virtual, an override in a subclass takes over this cleanup.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWClass(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allocates a fresh native object and takes ownership of it (true), so this wrapper is
  /// responsible for deleting it through Dispose or finalization.
  /// </summary>
  public CNWClass() : this(NWN2RulesLibPINVOKE.new_CNWClass(), true) {
  }

  /// <summary>
  /// Setters like this one pass the value straight through; no range checking is done on the
  /// managed side.
  /// </summary>
  public void SetClassID(int nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetClassID(swigCPtr, nValue);
  }

  /// <summary>
  /// The name is held as a uint value here; GetNameText is the call that returns it as a
  /// CExoString.
  /// </summary>
  public void SetName(uint nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetName(swigCPtr, nValue);
  }

  public void SetNameLower(uint nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetNameLower(swigCPtr, nValue);
  }

  public void SetNamePlural(uint nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetNamePlural(swigCPtr, nValue);
  }

  /// <summary>
  /// Returns whatever ID native code holds, which is the last value given to SetClassID if it was
  /// set through this wrapper.
  /// </summary>
  public int GetClassID() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetClassID(swigCPtr);
    return ret;
  }

  public uint GetName() {
    uint ret = NWN2RulesLibPINVOKE.CNWClass_GetName(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call builds a new owning CExoString wrapper (true), so the caller's wrapper frees that
  /// native string on Dispose or finalization, independent of this object.
  /// </summary>
  public CExoString GetNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetNameText(swigCPtr), true);
    return ret;
  }

  public uint GetNameLower() {
    uint ret = NWN2RulesLibPINVOKE.CNWClass_GetNameLower(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Same ownership as GetNameText: the returned string wrapper owns its native memory.
  /// </summary>
  public CExoString GetNameLowerText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetNameLowerText(swigCPtr), true);
    return ret;
  }

  public uint GetNamePlural() {
    uint ret = NWN2RulesLibPINVOKE.CNWClass_GetNamePlural(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Same ownership as GetNameText: the returned string wrapper owns its native memory.
  /// </summary>
  public CExoString GetNamePluralText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetNamePluralText(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Unlike the *Text getters, the returned wrapper does not own the native string (false), so
  /// disposing it frees nothing; it points into memory this wrapper does not manage.
  /// </summary>
  public CExoString GetIcon() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetIcon(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// A null sValue reaches native code as a zero pointer through getCPtr. If native code recorded
  /// an exception during the call, it is retrieved and thrown here, so the failure surfaces as a
  /// managed exception at the call site.
  /// </summary>
  public void SetIcon(CExoString sValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetIcon(swigCPtr, CExoString.getCPtr(sValue));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Borrowed string like GetIcon: the returned wrapper never frees its native memory.
  /// </summary>
  public CExoString GetBorderedIcon() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetBorderedIcon(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Follows the same null handling and pending-exception check as SetIcon.
  /// </summary>
  public void SetBorderedIcon(CExoString sValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetBorderedIcon(swigCPtr, CExoString.getCPtr(sValue));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetDescription(uint nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetDescription(swigCPtr, nValue);
  }

  public uint GetDescription() {
    uint ret = NWN2RulesLibPINVOKE.CNWClass_GetDescription(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Owning string wrapper, as with GetNameText.
  /// </summary>
  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Level and result are both bytes, so levels above 255 cannot be asked for and the bonus comes
  /// back in 0 to 255.
  /// </summary>
  public byte GetAttackBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetAttackBonus(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Per-level query taking a byte level, answered by native code.
  /// </summary>
  public byte GetBonusFeats(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetBonusFeats(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Per-level query taking a byte level, answered by native code.
  /// </summary>
  public byte GetBonusNormalFeats(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetBonusNormalFeats(swigCPtr, nLevel);
    return ret;
  }

  public byte GetSkillPointBase() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSkillPointBase(swigCPtr);
    return ret;
  }

  public void SetSkillPointBase(byte nBase) {
    NWN2RulesLibPINVOKE.CNWClass_SetSkillPointBase(swigCPtr, nBase);
  }

  /// <summary>
  /// nIsClassSkill is an int flag rather than a bool, and the cost comes back as an int computed
  /// natively.
  /// </summary>
  public int GetSkillCost(ushort nSkill, int nIsClassSkill) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetSkillCost(swigCPtr, nSkill, nIsClassSkill);
    return ret;
  }

  /// <summary>
  /// Per-level saving throw query; the byte result cannot be negative.
  /// </summary>
  public byte GetFortSaveBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetFortSaveBonus(swigCPtr, nLevel);
    return ret;
  }

  public byte GetRefSaveBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetRefSaveBonus(swigCPtr, nLevel);
    return ret;
  }

  public byte GetWillSaveBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetWillSaveBonus(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// eSavingThrow is a raw byte selector passed through unchecked; the per-save getters above take
  /// only the level.
  /// </summary>
  public byte GetSaveBonus(byte eSavingThrow, byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSaveBonus(swigCPtr, eSavingThrow, nLevel);
    return ret;
  }

  /// <summary>
  /// Takes two byte inputs, a character level and a spell level, and returns a byte count.
  /// </summary>
  public byte GetSpellGain(byte nCharacterLevel, byte nSpellLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSpellGain(swigCPtr, nCharacterLevel, nSpellLevel);
    return ret;
  }

  /// <summary>
  /// Same two-byte shape as GetSpellGain.
  /// </summary>
  public byte GetSpellsKnownPerLevel(byte nLevel, byte nSpellLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSpellsKnownPerLevel(swigCPtr, nLevel, nSpellLevel);
    return ret;
  }

  /// <summary>
  /// Table loaders name their source by CExoString; a null name reaches native code as a zero
  /// pointer, and any native exception recorded during loading is rethrown here.
  /// </summary>
  public void LoadAttackBonusTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadAttackBonusTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Also passes a CNWRules wrapper; a null rules object becomes a zero pointer through getCPtr
  /// before the call.
  /// </summary>
  public void LoadFeatsTable(CExoString sTable, CNWRules pRules) {
    NWN2RulesLibPINVOKE.CNWClass_LoadFeatsTable(swigCPtr, CExoString.getCPtr(sTable), CNWRules.getCPtr(pRules));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadSavingThrowTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadSavingThrowTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadSkillsTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadSkillsTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadBonusFeatsTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadBonusFeatsTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadSpellGainTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadSpellGainTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadSpellKnownTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadSpellKnownTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadBonusSpellcasterLevelTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadBonusSpellcasterLevelTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadBonusCasterFeatByClassMap(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadBonusCasterFeatByClassMap(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as LoadAttackBonusTable: pass the name, then rethrow any pending native
  /// exception.
  /// </summary>
  public void LoadSpontaneousConversionTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_LoadSpontaneousConversionTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Yes/no queries here return int, not bool; test the result against zero rather than comparing
  /// it to 1.
  /// </summary>
  public int IsSkillUseable(ushort nSkill) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsSkillUseable(swigCPtr, nSkill);
    return ret;
  }

  /// <summary>
  /// Returns nothing; results go into the caller-supplied native array behind pSkills, so the
  /// caller must create that array and keep it alive for the call.
  /// </summary>
  public void GetClassSkills(SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t pSkills) {
    NWN2RulesLibPINVOKE.CNWClass_GetClassSkills(swigCPtr, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(pSkills));
  }

  /// <summary>
  /// Int-valued flag like IsSkillUseable; test against zero.
  /// </summary>
  public int IsSkillClassSkill(ushort nSkill) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsSkillClassSkill(swigCPtr, nSkill);
    return ret;
  }

  public int IsPlayerClass() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsPlayerClass(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Flags are passed as int; any nonzero value is forwarded as given.
  /// </summary>
  public void SetIsPlayerClass(int bIsIt) {
    NWN2RulesLibPINVOKE.CNWClass_SetIsPlayerClass(swigCPtr, bIsIt);
  }

  public int IsSpellCasterClass() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsSpellCasterClass(swigCPtr);
    return ret;
  }

  public void SetIsSpellCasterClass(int bSpellCasterClass) {
    NWN2RulesLibPINVOKE.CNWClass_SetIsSpellCasterClass(swigCPtr, bSpellCasterClass);
  }

  /// <summary>
  /// Restriction values travel as raw bytes in both directions, without interpretation on this
  /// side.
  /// </summary>
  public byte GetClassAlignRestrictions() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetClassAlignRestrictions(swigCPtr);
    return ret;
  }

  public void SetClassAlignRestrictions(byte nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetClassAlignRestrictions(swigCPtr, nValue);
  }

  public byte GetClassAlignRestrictionType() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetClassAlignRestrictionType(swigCPtr);
    return ret;
  }

  public void SetClassAlignRestrictionType(byte nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetClassAlignRestrictionType(swigCPtr, nValue);
  }

  public void SetClassAlignRestrictReversed(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetClassAlignRestrictReversed(swigCPtr, b);
  }

  public int GetClassAlignRestrictReversed() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetClassAlignRestrictReversed(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The alignment is given as two separate byte axes, and the int result is a flag to be tested
  /// against zero.
  /// </summary>
  public int GetIsAlignmentAllowed(byte nGoodEvilConst, byte nLawChaosConst) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetIsAlignmentAllowed(swigCPtr, nGoodEvilConst, nLawChaosConst);
    return ret;
  }

  public int GetHasFixedSpellKnownTable() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasFixedSpellKnownTable(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The feat ID is a ushort and the level is returned as a byte.
  /// </summary>
  public byte GetLevelFeatGranted(ushort nFeat) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetLevelFeatGranted(swigCPtr, nFeat);
    return ret;
  }

  /// <summary>
  /// A zero pointer from native code becomes null, so callers must null-check the result. A
  /// non-null result is a borrowed wrapper (false) that never deletes the native feat entry.
  /// </summary>
  public CNWClass_Feat GetClassFeat(ushort nFeat) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWClass_GetClassFeat(swigCPtr, nFeat);
    CNWClass_Feat ret = (cPtr == IntPtr.Zero) ? null : new CNWClass_Feat(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Table size comes back as a ushort, so it is at most 65535 entries.
  /// </summary>
  public ushort GetClassFeatTableSize() {
    ushort ret = NWN2RulesLibPINVOKE.CNWClass_GetClassFeatTableSize(swigCPtr);
    return ret;
  }

  public int IsBonusFeat(ushort nFeat) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsBonusFeat(swigCPtr, nFeat);
    return ret;
  }

  public int IsNormalFeat(ushort nFeat) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsNormalFeat(swigCPtr, nFeat);
    return ret;
  }

  /// <summary>
  /// The two extra arguments are opaque native pointers, so any values written through them land in
  /// native memory the caller supplied. This is the only query here that checks for a pending
  /// native exception after the call.
  /// </summary>
  public int IsGrantedFeat(ushort nFeat, SWIGTYPE_p_unsigned_char nLevelGranted, SWIGTYPE_p_unsigned_short nGrantedPrereq) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsGrantedFeat(swigCPtr, nFeat, SWIGTYPE_p_unsigned_char.getCPtr(nLevelGranted), SWIGTYPE_p_unsigned_short.getCPtr(nGrantedPrereq));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int IsFeatUseable(ushort nFeat) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_IsFeatUseable(swigCPtr, nFeat);
    return ret;
  }

  public byte GetLevelGranted(ushort nFeat) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetLevelGranted(swigCPtr, nFeat);
    return ret;
  }

  /// <summary>
  /// The ATTRIBUTE enum crosses to native code as its int value; GetPrimaryAbility casts the int
  /// back, and an int with no matching enum member still yields an ATTRIBUTE.
  /// </summary>
  public void SetPrimaryAbility(ATTRIBUTE n) {
    NWN2RulesLibPINVOKE.CNWClass_SetPrimaryAbility(swigCPtr, (int)n);
  }

  public ATTRIBUTE GetPrimaryAbility() {
    ATTRIBUTE ret = (ATTRIBUTE)NWN2RulesLibPINVOKE.CNWClass_GetPrimaryAbility(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Recommended values are kept per ability, keyed by a raw byte index that is passed through
  /// unchecked.
  /// </summary>
  public void SetRecommendedAbilityValue(byte nAbility, byte nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetRecommendedAbilityValue(swigCPtr, nAbility, nValue);
  }

  public byte GetRecommendedAbilityValue(byte nAbility) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetRecommendedAbilityValue(swigCPtr, nAbility);
    return ret;
  }

  /// <summary>
  /// Paired with GetEffectiveCRForLevel; both key the value by a byte level.
  /// </summary>
  public void SetEffectiveCRForLevel(byte nLevel, byte nValue) {
    NWN2RulesLibPINVOKE.CNWClass_SetEffectiveCRForLevel(swigCPtr, nLevel, nValue);
  }

  public byte GetEffectiveCRForLevel(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetEffectiveCRForLevel(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Borrowed string like GetIcon; the returned wrapper does not free the native memory.
  /// </summary>
  public CExoString GetPreReqTable() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetPreReqTable(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Follows the same null handling and pending-exception check as SetIcon.
  /// </summary>
  public void SetPreReqTable(CExoString sTable) {
    NWN2RulesLibPINVOKE.CNWClass_SetPreReqTable(swigCPtr, CExoString.getCPtr(sTable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The level travels as a byte in both directions, so it is limited to 0 to 255.
  /// </summary>
  public void SetMaxLevel(byte nLevel) {
    NWN2RulesLibPINVOKE.CNWClass_SetMaxLevel(swigCPtr, nLevel);
  }

  public byte GetMaxLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetMaxLevel(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Takes an int flag rather than a bool.
  /// </summary>
  public void SetXPPenalty(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetXPPenalty(swigCPtr, b);
  }

  public int GetXPPenalty() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetXPPenalty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The package is held as a uint and passed through unchanged.
  /// </summary>
  public void SetDefaultPackage(uint n) {
    NWN2RulesLibPINVOKE.CNWClass_SetDefaultPackage(swigCPtr, n);
  }

  public uint GetDefaultPackage() {
    uint ret = NWN2RulesLibPINVOKE.CNWClass_GetDefaultPackage(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Getter and setter pair passing a byte unchanged.
  /// </summary>
  public byte GetArcSpellUsePerDayLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetArcSpellUsePerDayLevel(swigCPtr);
    return ret;
  }

  public void SetArcSpellUsePerDayLevel(byte n) {
    NWN2RulesLibPINVOKE.CNWClass_SetArcSpellUsePerDayLevel(swigCPtr, n);
  }

  /// <summary>
  /// Getter and setter pair passing a byte unchanged.
  /// </summary>
  public byte GetDivSpellUsePerDayLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetDivSpellUsePerDayLevel(swigCPtr);
    return ret;
  }

  public void SetDivSpellUsePerDayLevel(byte n) {
    NWN2RulesLibPINVOKE.CNWClass_SetDivSpellUsePerDayLevel(swigCPtr, n);
  }

  /// <summary>
  /// The spell flags below all use ints in both directions; treat nonzero as set.
  /// </summary>
  public void SetHasMemorizedSpells(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasMemorizedSpells(swigCPtr, b);
  }

  public int GetHasMemorizedSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasMemorizedSpells(swigCPtr);
    return ret;
  }

  public void SetHasArcaneSpells(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasArcaneSpells(swigCPtr, b);
  }

  public int GetHasArcaneSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasArcaneSpells(swigCPtr);
    return ret;
  }

  public void SetHasDivineSpells(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasDivineSpells(swigCPtr, b);
  }

  public int GetHasDivineSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasDivineSpells(swigCPtr);
    return ret;
  }

  public byte GetEpicLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetEpicLevel(swigCPtr);
    return ret;
  }

  public void SetEpicLevel(byte n) {
    NWN2RulesLibPINVOKE.CNWClass_SetEpicLevel(swigCPtr, n);
  }

  /// <summary>
  /// Same enum-to-int round trip as SetPrimaryAbility.
  /// </summary>
  public void SetSpellAbility(ATTRIBUTE n) {
    NWN2RulesLibPINVOKE.CNWClass_SetSpellAbility(swigCPtr, (int)n);
  }

  public ATTRIBUTE GetSpellAbility() {
    ATTRIBUTE ret = (ATTRIBUTE)NWN2RulesLibPINVOKE.CNWClass_GetSpellAbility(swigCPtr);
    return ret;
  }

  public void SetHasAllSpellsKnown(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasAllSpellsKnown(swigCPtr, b);
  }

  public int GetHasAllSpellsKnown() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasAllSpellsKnown(swigCPtr);
    return ret;
  }

  public void SetHasDomainSpells(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasDomainSpells(swigCPtr, b);
  }

  public int GetHasDomainSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasDomainSpells(swigCPtr);
    return ret;
  }

  public void SetHasSchool(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasSchool(swigCPtr, b);
  }

  public int GetHasSchool() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasSchool(swigCPtr);
    return ret;
  }

  public void SetHasFamiliar(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasFamiliar(swigCPtr, b);
  }

  public int GetHasFamiliar() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasFamiliar(swigCPtr);
    return ret;
  }

  public void SetHasAnimalCompanion(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasAnimalCompanion(swigCPtr, b);
  }

  public int GetHasAnimalCompanion() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasAnimalCompanion(swigCPtr);
    return ret;
  }

  public void SetHasSpontaneousSpells(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasSpontaneousSpells(swigCPtr, b);
  }

  public int GetHasSpontaneousSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasSpontaneousSpells(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns a ushort spell ID chosen by spell level; GetAltSpontaneousConversionSpell is the
  /// second lookup keyed the same way.
  /// </summary>
  public ushort GetSpontaneousConversionSpell(byte nSpellLvl) {
    ushort ret = NWN2RulesLibPINVOKE.CNWClass_GetSpontaneousConversionSpell(swigCPtr, nSpellLvl);
    return ret;
  }

  public ushort GetAltSpontaneousConversionSpell(byte nSpellLvl) {
    ushort ret = NWN2RulesLibPINVOKE.CNWClass_GetAltSpontaneousConversionSpell(swigCPtr, nSpellLvl);
    return ret;
  }

  /// <summary>
  /// Borrowed string wrappers, one per spell level; disposing them frees nothing native.
  /// </summary>
  public CExoString GetSpontaneousConversionIcon(byte nSpellLvl) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetSpontaneousConversionIcon(swigCPtr, nSpellLvl), false);
    return ret;
  }

  public CExoString GetAltSpontaneousConversionIcon(byte nSpellLvl) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWClass_GetAltSpontaneousConversionIcon(swigCPtr, nSpellLvl), false);
    return ret;
  }

  /// <summary>
  /// Maps a byte level to a byte spell level, answered by native code.
  /// </summary>
  public byte GetMaxSpellLevel(byte nLvl) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetMaxSpellLevel(swigCPtr, nLvl);
    return ret;
  }

  /// <summary>
  /// The feat value is taken as a ushort here, while its getter returns an int.
  /// </summary>
  public void SetFEATPracticedSpellcaster(ushort n) {
    NWN2RulesLibPINVOKE.CNWClass_SetFEATPracticedSpellcaster(swigCPtr, n);
  }

  public int GetFEATPracticedSpellcaster() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetFEATPracticedSpellcaster(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Stores a feat value as a ushort, read back through GetFEATExtraSlot.
  /// </summary>
  public void SetFEATExtraSlot(ushort n) {
    NWN2RulesLibPINVOKE.CNWClass_SetFEATExtraSlot(swigCPtr, n);
  }

  public ushort GetFEATExtraSlot() {
    ushort ret = NWN2RulesLibPINVOKE.CNWClass_GetFEATExtraSlot(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Stores a feat value as a ushort, read back through GetFEATArmoredCaster.
  /// </summary>
  public void SetFEATArmoredCaster(ushort n) {
    NWN2RulesLibPINVOKE.CNWClass_SetFEATArmoredCaster(swigCPtr, n);
  }

  public ushort GetFEATArmoredCaster() {
    ushort ret = NWN2RulesLibPINVOKE.CNWClass_GetFEATArmoredCaster(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Read-only flag; no setter for it appears in this class.
  /// </summary>
  public int GetHasInvocations() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasInvocations(swigCPtr);
    return ret;
  }

  public void SetMetamagicAllowed(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetMetamagicAllowed(swigCPtr, b);
  }

  public int GetMetamagicAllowed() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetMetamagicAllowed(swigCPtr);
    return ret;
  }

  public void SetHasInfiniteSpells(int b) {
    NWN2RulesLibPINVOKE.CNWClass_SetHasInfiniteSpells(swigCPtr, b);
  }

  public int GetHasInfiniteSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GetHasInfiniteSpells(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The hit die is a byte, so it ranges from 0 to 255.
  /// </summary>
  public byte GetHitDie() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetHitDie(swigCPtr);
    return ret;
  }

  public void SetHitDie(byte nHitDie) {
    NWN2RulesLibPINVOKE.CNWClass_SetHitDie(swigCPtr, nHitDie);
  }

  /// <summary>
  /// Int flag for a single byte level, unlike GetTotalBonusSpellcasterLevels, which returns a byte
  /// count for the given level.
  /// </summary>
  public int GrantsBonusSpellcasterLevel(byte nLevel) {
    int ret = NWN2RulesLibPINVOKE.CNWClass_GrantsBonusSpellcasterLevel(swigCPtr, nLevel);
    return ret;
  }

  public byte GetTotalBonusSpellcasterLevels(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetTotalBonusSpellcasterLevels(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Takes a byte class ID, such as one of the CCLASS_ constants below, and returns a ushort feat
  /// value.
  /// </summary>
  public ushort GetBonusCasterFeatByClass(byte nClassId) {
    ushort ret = NWN2RulesLibPINVOKE.CNWClass_GetBonusCasterFeatByClass(swigCPtr, nClassId);
    return ret;
  }

  /// <summary>
  /// The three spell swap settings are plain byte values passed through; CalcNumSpellSwaps is
  /// worked out natively from the level given.
  /// </summary>
  public void SetSpellSwapMinLevel(byte nLevel) {
    NWN2RulesLibPINVOKE.CNWClass_SetSpellSwapMinLevel(swigCPtr, nLevel);
  }

  public byte GetSpellSwapMinLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSpellSwapMinLevel(swigCPtr);
    return ret;
  }

  public void SetSpellSwapLevelInterval(byte nInterval) {
    NWN2RulesLibPINVOKE.CNWClass_SetSpellSwapLevelInterval(swigCPtr, nInterval);
  }

  public byte GetSpellSwapLevelInterval() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSpellSwapLevelInterval(swigCPtr);
    return ret;
  }

  public void SetSpellSwapLevelDiff(byte nDiff) {
    NWN2RulesLibPINVOKE.CNWClass_SetSpellSwapLevelDiff(swigCPtr, nDiff);
  }

  public byte GetSpellSwapLevelDiff() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetSpellSwapLevelDiff(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The swap count is computed on the native side for a byte level and comes back as a byte.
  /// </summary>
  public byte CalcNumSpellSwaps(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_CalcNumSpellSwaps(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// The favored-weapon settings are three separate byte levels with matching getters.
  /// </summary>
  public void SetFavoredWeaponProficiencyLevel(byte nLevel) {
    NWN2RulesLibPINVOKE.CNWClass_SetFavoredWeaponProficiencyLevel(swigCPtr, nLevel);
  }

  public byte GetFavoredWeaponProficiencyLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetFavoredWeaponProficiencyLevel(swigCPtr);
    return ret;
  }

  public void SetFavoredWeaponFocusLevel(byte nLevel) {
    NWN2RulesLibPINVOKE.CNWClass_SetFavoredWeaponFocusLevel(swigCPtr, nLevel);
  }

  public byte GetFavoredWeaponFocusLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetFavoredWeaponFocusLevel(swigCPtr);
    return ret;
  }

  public void SetFavoredWeaponSpecializationLevel(byte nLevel) {
    NWN2RulesLibPINVOKE.CNWClass_SetFavoredWeaponSpecializationLevel(swigCPtr, nLevel);
  }

  public byte GetFavoredWeaponSpecializationLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWClass_GetFavoredWeaponSpecializationLevel(swigCPtr);
    return ret;
  }

  /// <summary>
  /// These are static readonly fields filled from native getters during type initialization, not
  /// compile-time constants. They cannot be used as switch case labels, and a native failure here
  /// surfaces as a TypeInitializationException on first use of the class.
  /// </summary>
  public readonly static byte CCLASS_BARBARIAN = NWN2RulesLibPINVOKE.CNWClass_CCLASS_BARBARIAN_get();
  public readonly static byte CCLASS_BARD = NWN2RulesLibPINVOKE.CNWClass_CCLASS_BARD_get();
  public readonly static byte CCLASS_CLERIC = NWN2RulesLibPINVOKE.CNWClass_CCLASS_CLERIC_get();
  public readonly static byte CCLASS_DRUID = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DRUID_get();
  public readonly static byte CCLASS_FIGHTER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_FIGHTER_get();
  public readonly static byte CCLASS_MONK = NWN2RulesLibPINVOKE.CNWClass_CCLASS_MONK_get();
  public readonly static byte CCLASS_PALADIN = NWN2RulesLibPINVOKE.CNWClass_CCLASS_PALADIN_get();
  public readonly static byte CCLASS_RANGER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_RANGER_get();
  public readonly static byte CCLASS_ROGUE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ROGUE_get();
  public readonly static byte CCLASS_SORCERER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SORCERER_get();
  public readonly static byte CCLASS_WIZARD = NWN2RulesLibPINVOKE.CNWClass_CCLASS_WIZARD_get();
  public readonly static byte CCLASS_ABERRATION = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ABERRATION_get();
  public readonly static byte CCLASS_ANIMAL = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ANIMAL_get();
  public readonly static byte CCLASS_CONSTRUCT = NWN2RulesLibPINVOKE.CNWClass_CCLASS_CONSTRUCT_get();
  public readonly static byte CCLASS_HUMANOID = NWN2RulesLibPINVOKE.CNWClass_CCLASS_HUMANOID_get();
  public readonly static byte CCLASS_MONSTROUS = NWN2RulesLibPINVOKE.CNWClass_CCLASS_MONSTROUS_get();
  public readonly static byte CCLASS_ELEMENTAL = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ELEMENTAL_get();
  public readonly static byte CCLASS_FEY = NWN2RulesLibPINVOKE.CNWClass_CCLASS_FEY_get();
  public readonly static byte CCLASS_DRAGON = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DRAGON_get();
  public readonly static byte CCLASS_UNDEAD = NWN2RulesLibPINVOKE.CNWClass_CCLASS_UNDEAD_get();
  public readonly static byte CCLASS_COMMONER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_COMMONER_get();
  public readonly static byte CCLASS_BEAST = NWN2RulesLibPINVOKE.CNWClass_CCLASS_BEAST_get();
  public readonly static byte CCLASS_GIANT = NWN2RulesLibPINVOKE.CNWClass_CCLASS_GIANT_get();
  public readonly static byte CCLASS_MAGICBEAST = NWN2RulesLibPINVOKE.CNWClass_CCLASS_MAGICBEAST_get();
  public readonly static byte CCLASS_OUTSIDER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_OUTSIDER_get();
  public readonly static byte CCLASS_SHAPECHANGER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SHAPECHANGER_get();
  public readonly static byte CCLASS_VERMIN = NWN2RulesLibPINVOKE.CNWClass_CCLASS_VERMIN_get();
  public readonly static byte CCLASS_SHADOWDANCER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SHADOWDANCER_get();
  public readonly static byte CCLASS_HARPER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_HARPER_get();
  public readonly static byte CCLASS_ARCANEARCHER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ARCANEARCHER_get();
  public readonly static byte CCLASS_ASSASSIN = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ASSASSIN_get();
  public readonly static byte CCLASS_BLACKGUARD = NWN2RulesLibPINVOKE.CNWClass_CCLASS_BLACKGUARD_get();
  public readonly static byte CCLASS_DIVINECHAMPION = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DIVINECHAMPION_get();
  public readonly static byte CCLASS_KENSEI = NWN2RulesLibPINVOKE.CNWClass_CCLASS_KENSEI_get();
  public readonly static byte CCLASS_PALEMASTER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_PALEMASTER_get();
  public readonly static byte CCLASS_SHIFTER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SHIFTER_get();
  public readonly static byte CCLASS_DWARVENDEFENDER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DWARVENDEFENDER_get();
  public readonly static byte CCLASS_DRAGONDISCIPLE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DRAGONDISCIPLE_get();
  public readonly static byte CCLASS_OOZE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_OOZE_get();
  public readonly static byte CCLASS_WARLOCK = NWN2RulesLibPINVOKE.CNWClass_CCLASS_WARLOCK_get();
  public readonly static byte CCLASS_ARCANETRICKSTER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ARCANETRICKSTER_get();
  public readonly static byte CCLASS_CAVALIER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_CAVALIER_get();
  public readonly static byte CCLASS_CONTEMPLATIVE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_CONTEMPLATIVE_get();
  public readonly static byte CCLASS_FRENZIEDBERSERKER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_FRENZIEDBERSERKER_get();
  public readonly static byte CCLASS_MYSTICTHEURGE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_MYSTICTHEURGE_get();
  public readonly static byte CCLASS_SACREDFIST = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SACREDFIST_get();
  public readonly static byte CCLASS_SHADOWTHIEFOFAMN = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SHADOWTHIEFOFAMN_get();
  public readonly static byte CCLASS_NW9WARDER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_NW9WARDER_get();
  public readonly static byte CCLASS_NW9MAGUS = NWN2RulesLibPINVOKE.CNWClass_CCLASS_NW9MAGUS_get();
  public readonly static byte CCLASS_NW9AGENT = NWN2RulesLibPINVOKE.CNWClass_CCLASS_NW9AGENT_get();
  public readonly static byte CCLASS_DUELIST = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DUELIST_get();
  public readonly static byte CCLASS_WARPRIEST = NWN2RulesLibPINVOKE.CNWClass_CCLASS_WARPRIEST_get();
  public readonly static byte CCLASS_ELDRITCH_KNIGHT = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ELDRITCH_KNIGHT_get();
  /// <summary>
  /// Like every field in this block, its value comes only from native code; nothing on the managed
  /// side fixes it.
  /// </summary>
  public readonly static byte CCLASS_EXPANSION_1 = NWN2RulesLibPINVOKE.CNWClass_CCLASS_EXPANSION_1_get();
  public readonly static byte CCLASS_RED_WIZARD = NWN2RulesLibPINVOKE.CNWClass_CCLASS_RED_WIZARD_get();
  public readonly static byte CCLASS_ARCANE_SCHOLAR = NWN2RulesLibPINVOKE.CNWClass_CCLASS_ARCANE_SCHOLAR_get();
  public readonly static byte CCLASS_SPIRIT_SHAMAN = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SPIRIT_SHAMAN_get();
  public readonly static byte CCLASS_STORMLORD = NWN2RulesLibPINVOKE.CNWClass_CCLASS_STORMLORD_get();
  public readonly static byte CCLASS_INVISIBLE_BLADE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_INVISIBLE_BLADE_get();
  public readonly static byte CCLASS_FAVORED_SOUL = NWN2RulesLibPINVOKE.CNWClass_CCLASS_FAVORED_SOUL_get();
  public readonly static byte CCLASS_EXPANSION_2 = NWN2RulesLibPINVOKE.CNWClass_CCLASS_EXPANSION_2_get();
  public readonly static byte CCLASS_SWASHBUCKLER = NWN2RulesLibPINVOKE.CNWClass_CCLASS_SWASHBUCKLER_get();
  public readonly static byte CCLASS_DOOMGUIDE = NWN2RulesLibPINVOKE.CNWClass_CCLASS_DOOMGUIDE_get();
  public readonly static byte CCLASS_HELLFIRE_WARLOCK = NWN2RulesLibPINVOKE.CNWClass_CCLASS_HELLFIRE_WARLOCK_get();
  /// <summary>
  /// CCLASS_MAX and CCLASS_MAX_OFFICIAL are read from native code like the rest, so any range check
  /// built on them follows whatever the native library returns.
  /// </summary>
  public readonly static byte CCLASS_MAX = NWN2RulesLibPINVOKE.CNWClass_CCLASS_MAX_get();
  public readonly static byte CCLASS_MAX_OFFICIAL = NWN2RulesLibPINVOKE.CNWClass_CCLASS_MAX_OFFICIAL_get();
  /// <summary>
  /// Read from native code like the other IDs; compare class IDs against this field instead of a
  /// literal value.
  /// </summary>
  public readonly static byte CCLASS_INVALID = NWN2RulesLibPINVOKE.CNWClass_CCLASS_INVALID_get();
  public readonly static byte CCLASS_EXPANSION_3 = NWN2RulesLibPINVOKE.CNWClass_CCLASS_EXPANSION_3_get();

}

}
