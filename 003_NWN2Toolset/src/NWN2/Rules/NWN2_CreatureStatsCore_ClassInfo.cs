/*
 * Wraps a native per-class record of a creature's stats: class, level, negative levels, school,
 * domains, known spells per spell level, and spells-per-day counters. All of this lives in native
 * memory and is reached only through NWN2RulesLibPINVOKE calls that take swigCPtr, so nothing is
 * cached in the managed object. A wrapper either owns its native object, when made by the public
 * constructor, or only views one, when built with cMemoryOwn false, as GetStats does for its
 * result. After Dispose the handle is zero, so later calls pass a null pointer to native code.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class NWN2_CreatureStatsCore_ClassInfo : IDisposable {
  /// <summary>
  /// Address of the native object paired with this wrapper. HandleRef keeps the wrapper reachable
  /// until each P/Invoke call that receives it returns, so the finalizer cannot delete the object
  /// in the middle of a call.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose clears it before deleting,
  /// so a second Dispose or a later finalizer does not delete the object twice.
  /// </summary>
  protected bool swigCMemOwn;
  
  /// <summary>
  /// Serves both owned and borrowed pointers; cMemoryOwn alone decides whether Dispose frees the
  /// native object.
  /// </summary>
  internal NWN2_CreatureStatsCore_ClassInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so passing null into a native call sends a null pointer
  /// instead of throwing here.
  /// </summary>
  internal static HandleRef getCPtr(NWN2_CreatureStatsCore_ClassInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~NWN2_CreatureStatsCore_ClassInfo() {
    Dispose();
  }

  public virtual void Dispose() {
    // Deletes only when a pointer is present and owned; a borrowed wrapper just drops its handle.
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_CreatureStatsCore_ClassInfo(swigCPtr);
    }
    // Zeroing the handle turns repeated Dispose calls into no-ops.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allocates a fresh native object and takes ownership of it, so this instance must be disposed
  /// or finalized to free that memory.
  /// </summary>
  public NWN2_CreatureStatsCore_ClassInfo() : this(NWN2RulesLibPINVOKE.new_NWN2_CreatureStatsCore_ClassInfo(), true) {
  }

  public void Clear() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_Clear(swigCPtr);
  }

  public byte GetClass() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetClass(swigCPtr);
    return ret;
  }

  public void SetClass(byte nClass) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetClass(swigCPtr, nClass);
  }

  public byte GetLevel() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetLevel(swigCPtr);
    return ret;
  }

  public void SetLevel(byte nLevel) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetLevel(swigCPtr, nLevel);
  }

  public byte GetNegativeLevels() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetNegativeLevels(swigCPtr);
    return ret;
  }

  public void SetNegativeLevels(byte nLevels) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetNegativeLevels(swigCPtr, nLevels);
  }

  public byte GetSchool() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetSchool(swigCPtr);
    return ret;
  }

  public void SetSchool(byte nSchool) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetSchool(swigCPtr, nSchool);
  }

  public byte GetDomain1() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetDomain1(swigCPtr);
    return ret;
  }

  public void SetDomain1(byte nDomain) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetDomain1(swigCPtr, nDomain);
  }

  public byte GetDomain2() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetDomain2(swigCPtr);
    return ret;
  }

  public void SetDomain2(byte nDomain) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetDomain2(swigCPtr, nDomain);
  }

  /// <summary>
  /// Index-based form of the domain slots. nDomainIdx is forwarded without any range check on this
  /// side.
  /// </summary>
  public byte GetDomain(byte nDomainIdx) {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetDomain(swigCPtr, nDomainIdx);
    return ret;
  }

  public void SetDomain(byte nDomainIdx, byte nDomain) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetDomain(swigCPtr, nDomainIdx, nDomain);
  }

  public byte GetNumDomains() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetNumDomains(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Casts the native integer to the enum; a value with no named member still casts without error.
  /// </summary>
  public virtual NWN2_ObjectValidity GetObjectValidity() {
    NWN2_ObjectValidity ret = (NWN2_ObjectValidity)NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetObjectValidity(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A zero pointer yields null. Otherwise the wrapper is built with cMemoryOwn false, so disposing
  /// it never deletes the stats object it points at.
  /// </summary>
  public NWN2_CreatureStatsCore GetStats() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetStats(swigCPtr);
    NWN2_CreatureStatsCore ret = (cPtr == IntPtr.Zero) ? null : new NWN2_CreatureStatsCore(cPtr, false);
    return ret;
  }

  public void SetStats(NWN2_CreatureStatsCore pStats) {
    // A null pStats is sent as a null pointer through getCPtr.
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetStats(swigCPtr, NWN2_CreatureStatsCore.getCPtr(pStats));
  }

  /// <summary>
  /// The two overloads differ only in whether a spell level narrows the search. The int result is
  /// returned unchanged.
  /// </summary>
  public int HasKnownSpell(byte nSpellLevel, ushort nSpellId) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_HasKnownSpell__SWIG_0(swigCPtr, nSpellLevel, nSpellId);
    return ret;
  }

  public int HasKnownSpell(ushort nSpellId) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_HasKnownSpell__SWIG_1(swigCPtr, nSpellId);
    return ret;
  }

  public int HasAllKnownSpell(byte nMaxSpellLevel, ushort nSpellId) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_HasAllKnownSpell(swigCPtr, nMaxSpellLevel, nSpellId);
    return ret;
  }

  public int AddKnownSpell(byte nSpellLevel, ushort nSpellId) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_AddKnownSpell(swigCPtr, nSpellLevel, nSpellId);
    return ret;
  }

  /// <summary>
  /// Static, so it needs no instance and touches no per-class state; it works only from the two
  /// spell IDs.
  /// </summary>
  public static int CompareSpellName(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_CompareSpellName(nSpellID1, nSpellID2);
    return ret;
  }

  /// <summary>
  /// Pairs with GetNumberAllKnownSpells. The byte index can reach at most 256 entries per level.
  /// </summary>
  public ushort GetAllKnownSpell(byte nSpellLevel, byte nSpellListIndex) {
    ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetAllKnownSpell(swigCPtr, nSpellLevel, nSpellListIndex);
    return ret;
  }

  /// <summary>
  /// Walk a level by calling GetNumberKnownSpells(3) and then GetKnownSpell(3, i) for each i from 0
  /// up to one less than that count. The byte index limits this to 256 entries.
  /// </summary>
  public ushort GetKnownSpell(byte nSpellLevel, byte nSpellListIndex) {
    ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetKnownSpell(swigCPtr, nSpellLevel, nSpellListIndex);
    return ret;
  }

  public ushort GetNumberAllKnownSpells(byte nSpellLevel) {
    ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetNumberAllKnownSpells(swigCPtr, nSpellLevel);
    return ret;
  }

  public  void RemoveKnownSpell(byte nSpellLevel, ushort nSpellId) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_RemoveKnownSpell(swigCPtr, nSpellLevel, nSpellId);
  }

  public void ClearKnownSpells() {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_ClearKnownSpells(swigCPtr);
  }

  public ushort GetNumberKnownSpells(byte nSpellLevel) {
    ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetNumberKnownSpells(swigCPtr, nSpellLevel);
    return ret;
  }

  /// <summary>
  /// Fills the caller-supplied native array in place instead of returning a new one.
  /// </summary>
  public  void BuildMatchingKnownSpellList(byte nTargetSpellLevel, uint nMetaMagic, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t cSpellList) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_BuildMatchingKnownSpellList(swigCPtr, nTargetSpellLevel, nMetaMagic, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(cSpellList));
    // If the native side recorded an exception during the call, it is rethrown here as a managed
    // exception.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public byte GetSpellsPerDayLeft(byte nSpellLevel) {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetSpellsPerDayLeft(swigCPtr, nSpellLevel);
    return ret;
  }

  public void SetSpellsPerDayLeft(byte nSpellLevel, byte nSpellsLeft) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_SetSpellsPerDayLeft(swigCPtr, nSpellLevel, nSpellsLeft);
  }

  /// <summary>
  /// The byte-typed level is passed straight through; no count is checked or clamped on this side.
  /// </summary>
  public void DecrementSpellsPerDayLeft(byte nSpellLevel) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_DecrementSpellsPerDayLeft(swigCPtr, nSpellLevel);
  }

  public void IncrementSpellsPerDayLeft(byte nSpellLevel) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_IncrementSpellsPerDayLeft(swigCPtr, nSpellLevel);
  }

  public int ConfirmDomainSpell(byte nSpellLevel, ushort nSpellID) {
    int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_ConfirmDomainSpell(swigCPtr, nSpellLevel, nSpellID);
    return ret;
  }

  public  void GetDomainSpellList(byte nSpellLevel, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t cSpellList) {
    NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetDomainSpellList(swigCPtr, nSpellLevel, SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t.getCPtr(cSpellList));
    // Rethrows any exception the native call left pending, so the list must not be trusted as
    // filled if this throws.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public byte GetSpellDomainLevel(ushort nSpellID) {
    byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetSpellDomainLevel(swigCPtr, nSpellID);
    return ret;
  }

  /// <summary>
  /// bUseSecondOppositionSchool is an int flag forwarded unchanged, along with the class package
  /// and level limits.
  /// </summary>
  public ushort GetNextRecommendedSpellToLearn(byte nSpellLevel, byte nClassPackage, byte nMaxSpellLevel, int bUseSecondOppositionSchool) {
    ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_ClassInfo_GetNextRecommendedSpellToLearn(swigCPtr, nSpellLevel, nClassPackage, nMaxSpellLevel, bUseSecondOppositionSchool);
    return ret;
  }

}

}
