/*
 * Wraps a native race record from a rules library, forwarding every getter and setter as a
 * P/Invoke call on a held native pointer. A wrapper built by the public constructor owns its
 * native object, while one built with an existing pointer may only borrow it. Dispose frees the
 * native object only when it is owned, and the finalizer calls Dispose as a fallback. Most name
 * fields come in pairs: an int string reference, and a Text variant that returns the resolved
 * string as a CExoString the caller owns.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
public class CNWRace : IDisposable {
  /// <summary>
  /// Native pointer held in a HandleRef, so the garbage collector keeps this wrapper alive while a
  /// native call using it is running. Dispose resets it to a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native race. Dispose clears it before deleting, so a
  /// second Dispose call cannot free the same memory twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn decides whether Dispose will delete the native object; the field wrappers in this
  /// file pass false for objects they borrow.
  /// </summary>
  internal CNWRace(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass a race to native calls; a null race becomes a zero handle, so the
  /// native side receives a null pointer rather than a managed exception.
  /// </summary>
  internal static HandleRef getCPtr(CNWRace obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~CNWRace() {
    Dispose();
  }

  /// <summary>
  /// Deletes only when the pointer is non-zero and owned. The handle is then always reset to zero,
  /// so repeated calls do nothing more, and later method calls pass a zero handle to native code.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWRace(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Creates a new native race and takes ownership of it, so this wrapper must be disposed or
  /// finalized to free it.
  /// </summary>
  public CNWRace() : this(NWN2RulesLibPINVOKE.new_CNWRace(), true) {
  }

  /// <summary>
  /// Returns the string reference number, not the text; the matching Text method returns the
  /// resolved string.
  /// </summary>
  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetName(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The true flag makes the returned CExoString own its native string, so disposing it frees only
  /// that string and leaves this race untouched.
  /// </summary>
  public CExoString GetNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetNameText(swigCPtr), true);
    return ret;
  }

  public int GetConverName() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetConverName(swigCPtr);
    return ret;
  }

  public CExoString GetConverNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetConverNameText(swigCPtr), true);
    return ret;
  }

  public int GetConverNameLower() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetConverNameLower(swigCPtr);
    return ret;
  }

  public CExoString GetConverNameLowerText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetConverNameLowerText(swigCPtr), true);
    return ret;
  }

  public int GetNamePlural() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetNamePlural(swigCPtr);
    return ret;
  }

  public CExoString GetNamePluralText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetNamePluralText(swigCPtr), true);
    return ret;
  }

  public int GetNameLower() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetNameLower(swigCPtr);
    return ret;
  }

  public CExoString GetNameLowerText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetNameLowerText(swigCPtr), true);
    return ret;
  }

  public int GetNamePluralLower() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetNamePluralLower(swigCPtr);
    return ret;
  }

  public CExoString GetNamePluralLowerText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetNamePluralLowerText(swigCPtr), true);
    return ret;
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetDescription(swigCPtr);
    return ret;
  }

  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public int GetDefaultBiography() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetDefaultBiography(swigCPtr);
    return ret;
  }

  public CExoString GetDefaultBiographyText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetDefaultBiographyText(swigCPtr), true);
    return ret;
  }

  public int GetAge() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetAge(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Setters in this group store a string reference number; none of them takes text.
  /// </summary>
  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetName(swigCPtr, nStrref);
  }

  public void SetConverName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetConverName(swigCPtr, nStrref);
  }

  public void SetConverNameLower(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetConverNameLower(swigCPtr, nStrref);
  }

  public void SetNamePlural(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetNamePlural(swigCPtr, nStrref);
  }

  public void SetNameLower(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetNameLower(swigCPtr, nStrref);
  }

  public void SetNamePluralLower(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetNamePluralLower(swigCPtr, nStrref);
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetDescription(swigCPtr, nStrref);
  }

  public void SetDefaultBiography(int nStrref) {
    NWN2RulesLibPINVOKE.CNWRace_SetDefaultBiography(swigCPtr, nStrref);
  }

  public void SetAge(int nAge) {
    NWN2RulesLibPINVOKE.CNWRace_SetAge(swigCPtr, nAge);
  }

  public void SetFavoredClass(byte nClass) {
    NWN2RulesLibPINVOKE.CNWRace_SetFavoredClass(swigCPtr, nClass);
  }

  public byte GetFavoredClass() {
    byte ret = NWN2RulesLibPINVOKE.CNWRace_GetFavoredClass(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Flags such as this cross the native boundary as int rather than bool.
  /// </summary>
  public void SetHasFavoredClass(int bBool) {
    NWN2RulesLibPINVOKE.CNWRace_SetHasFavoredClass(swigCPtr, bBool);
  }

  public int GetHasFavoredClass() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetHasFavoredClass(swigCPtr);
    return ret;
  }

  public void SetIsHumanoid(int bIsHumanoid) {
    NWN2RulesLibPINVOKE.CNWRace_SetIsHumanoid(swigCPtr, bIsHumanoid);
  }

  public int GetIsHumanoid() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetIsHumanoid(swigCPtr);
    return ret;
  }

  public void SetDefaultSubRace(int nSubRace) {
    NWN2RulesLibPINVOKE.CNWRace_SetDefaultSubRace(swigCPtr, nSubRace);
  }

  public int GetDefaultSubRace() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetDefaultSubRace(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The enum is passed as its int value; the adjustment is a signed byte, so it ranges from -128
  /// to 127.
  /// </summary>
  public sbyte GetAttributeAdjust(ATTRIBUTE eAttribute) {
    sbyte ret = NWN2RulesLibPINVOKE.CNWRace_GetAttributeAdjust(swigCPtr, (int)eAttribute);
    return ret;
  }

  public void SetAttributeAdjust(ATTRIBUTE eAttribute, sbyte nAdjustValue) {
    NWN2RulesLibPINVOKE.CNWRace_SetAttributeAdjust(swigCPtr, (int)eAttribute, nAdjustValue);
  }

  public byte GetEndurance() {
    byte ret = NWN2RulesLibPINVOKE.CNWRace_GetEndurance(swigCPtr);
    return ret;
  }

  public void SetEndurance(byte nEndurance) {
    NWN2RulesLibPINVOKE.CNWRace_SetEndurance(swigCPtr, nEndurance);
  }

  /// <summary>
  /// The answer comes back as an int, not a bool, like the other flag getters.
  /// </summary>
  public int IsFirstLevelGrantedFeat(ushort nFeat) {
    int ret = NWN2RulesLibPINVOKE.CNWRace_IsFirstLevelGrantedFeat(swigCPtr, nFeat);
    return ret;
  }

  /// <summary>
  /// Afterward, any exception recorded by the native side during the call is rethrown here as a
  /// managed exception. The two string setters below do the same check, and the other calls in this
  /// file do not.
  /// </summary>
  public void LoadFeatsTable(CExoString sTable, CNWRules pRules) {
    NWN2RulesLibPINVOKE.CNWRace_LoadFeatsTable(swigCPtr, CExoString.getCPtr(sTable), CNWRules.getCPtr(pRules));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int IsPlayerRace() {
    int ret = NWN2RulesLibPINVOKE.CNWRace_IsPlayerRace(swigCPtr);
    return ret;
  }

  public void SetIsPlayerRace(int bIsIt) {
    NWN2RulesLibPINVOKE.CNWRace_SetIsPlayerRace(swigCPtr, bIsIt);
  }

  /// <summary>
  /// Returns null when native code gives back a zero pointer; otherwise the wrapper does not own
  /// the subrace, so disposing it does not free it.
  /// </summary>
  public CNWSubRace GetSubRace(ushort nSubRace) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRace_GetSubRace(swigCPtr, nSubRace);
    CNWSubRace ret = (cPtr == IntPtr.Zero) ? null : new CNWSubRace(cPtr, false);
    return ret;
  }

  public int GetSubRaceIndex(ushort nSubRace) {
    int ret = NWN2RulesLibPINVOKE.CNWRace_GetSubRaceIndex(swigCPtr, nSubRace);
    return ret;
  }

  /// <summary>
  /// A null argument reaches native code as a zero pointer through getCPtr.
  /// </summary>
  public void AddSubRace(CNWSubRace pSubRace) {
    NWN2RulesLibPINVOKE.CNWRace_AddSubRace(swigCPtr, CNWSubRace.getCPtr(pSubRace));
  }

  /// <summary>
  /// Returns an opaque, non-owning handle to the native subrace list, with no managed methods of
  /// its own in this file.
  /// </summary>
  public SWIGTYPE_p_CExoArrayListTCNWSubRace_p_t GetSubRaces() {
    SWIGTYPE_p_CExoArrayListTCNWSubRace_p_t ret = new SWIGTYPE_p_CExoArrayListTCNWSubRace_p_t(NWN2RulesLibPINVOKE.CNWRace_GetSubRaces(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// The native int is cast without checking, so a value such as 40 comes back as (RACE_TYPE)40
  /// even though no named member has that value.
  /// </summary>
  public RACE_TYPE GetRaceID() {
    RACE_TYPE ret = (RACE_TYPE)NWN2RulesLibPINVOKE.CNWRace_GetRaceID(swigCPtr);
    return ret;
  }

  public void SetRaceID(RACE_TYPE nID) {
    NWN2RulesLibPINVOKE.CNWRace_SetRaceID(swigCPtr, (int)nID);
  }

  /// <summary>
  /// Unlike the Text getters, this wrapper is non-owning: it refers to a string held by the race,
  /// so disposing it frees nothing.
  /// </summary>
  public CExoString GetRaceIconName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetRaceIconName(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Rethrows any exception the native setter recorded, as SetRaceConstant does.
  /// </summary>
  public void SetRaceIconName(CExoString str) {
    NWN2RulesLibPINVOKE.CNWRace_SetRaceIconName(swigCPtr, CExoString.getCPtr(str));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString GetRaceConstant() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRace_GetRaceConstant(swigCPtr), false);
    return ret;
  }

  public void SetRaceConstant(CExoString str) {
    NWN2RulesLibPINVOKE.CNWRace_SetRaceConstant(swigCPtr, CExoString.getCPtr(str));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Feat identifiers travel as ushort in both the getters and the setters of this group.
  /// </summary>
  public ushort GetFavoredEnemyFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRace_GetFavoredEnemyFeat(swigCPtr);
    return ret;
  }

  public void SetFavoredEnemyFeat(ushort nFeatID) {
    NWN2RulesLibPINVOKE.CNWRace_SetFavoredEnemyFeat(swigCPtr, nFeatID);
  }

  public ushort GetImprovedFavoredEnemyFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRace_GetImprovedFavoredEnemyFeat(swigCPtr);
    return ret;
  }

  public void SetImprovedFavoredEnemyFeat(ushort nFeatID) {
    NWN2RulesLibPINVOKE.CNWRace_SetImprovedFavoredEnemyFeat(swigCPtr, nFeatID);
  }

  public ushort GetFavoredPowerAttackFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRace_GetFavoredPowerAttackFeat(swigCPtr);
    return ret;
  }

  public void SetFavoredPowerAttackFeat(ushort nFeatID) {
    NWN2RulesLibPINVOKE.CNWRace_SetFavoredPowerAttackFeat(swigCPtr, nFeatID);
  }

  public ushort GetIgnoreCritImmunityFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRace_GetIgnoreCritImmunityFeat(swigCPtr);
    return ret;
  }

  public void SetIgnoreCritImmunityFeat(ushort nFeatID) {
    NWN2RulesLibPINVOKE.CNWRace_SetIgnoreCritImmunityFeat(swigCPtr, nFeatID);
  }

  /// <summary>
  /// Race identifiers as the native library numbers them. Entries named DELETED still occupy their
  /// numbers, so later values do not shift.
  /// </summary>
  public enum RACE_TYPE {
    DWARF = 0,
    ELF = 1,
    GNOME = 2,
    HALFLING = 3,
    HALFELF = 4,
    HALFORC = 5,
    HUMAN = 6,
    ABERRATION = 7,
    ANIMAL = 8,
    BEAST = 9,
    CONSTRUCT = 10,
    DRAGON = 11,
    HUMANOID_GOBLINOID = 12,
    HUMANOID_MONSTROUS = 13,
    HUMANOID_ORC = 14,
    HUMANOID_REPTILIAN = 15,
    ELEMENTAL = 16,
    FEY = 17,
    GIANT = 18,
    MAGICAL_BEAST = 19,
    OUTSIDER = 20,
    PLANETOUCHED = 21,
    DELETED_002 = 22,
    SHAPECHANGER = 23,
    UNDEAD = 24,
    VERMIN = 25,
    DELETED_003 = 26,
    DELETED_004 = 27,
    DELETED_005 = 28,
    OOZE = 29,
    INCORPOREAL = 30,
    YUANTI = 31,
    GRAYORC = 32,
    /// <summary>
    /// One past the last identifier (32 + 1 = 33), so the count includes the DELETED entries. It
    /// and INVALID_RACE are markers rather than races.
    /// </summary>
    NUMBER_OF_RACES = 33,
    INVALID_RACE = -1
  }

}

}
