/*
 * Wraps a native spell table so managed code can use it. Each instance holds a handle to a native
 * object and forwards every call through NWN2RulesLibPINVOKE. Lookups by ID, meta type, index or
 * group return wrapper objects built with ownership off, so disposing them never deletes native
 * memory, and a zero native pointer comes back as null. The swigCMemOwn flag decides whether
 * Dispose deletes the native table, whether Dispose is called directly or by the finalizer.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWSpellArray : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for instances created through the public constructor, or for instances built with
  /// cMemoryOwn true, and only these delete the native table on Dispose.
  /// </summary>
  protected bool swigCMemOwn;

  internal CNWSpellArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass this object into native calls, and a null object is sent as a zero
  /// handle instead of throwing.
  /// </summary>
  internal static HandleRef getCPtr(CNWSpellArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWSpellArray() {
    Dispose();
  }

  public virtual void Dispose() {
    // The flag is cleared before the native delete, so a second call skips the delete and the
    // object is never freed twice. An example of a second call is the finalizer running after an
    // explicit Dispose.
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWSpellArray(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWSpellArray() : this(NWN2RulesLibPINVOKE.new_CNWSpellArray(), true) {
  }

  public CNWSpell GetSpell(int nSpellID) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpellArray_GetSpell(swigCPtr, nSpellID);
    // Passing false means disposing the returned spell wrapper never deletes the native spell, and
    // a zero pointer from the native side becomes null.
    CNWSpell ret = (cPtr == IntPtr.Zero) ? null : new CNWSpell(cPtr, false);
    return ret;
  }

  public CNWSpell GetSpellFromMetaType(int nMetaType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpellArray_GetSpellFromMetaType(swigCPtr, nMetaType);
    CNWSpell ret = (cPtr == IntPtr.Zero) ? null : new CNWSpell(cPtr, false);
    return ret;
  }

  public int GetIsSpellValid(int nSpellID) {
    int ret = NWN2RulesLibPINVOKE.CNWSpellArray_GetIsSpellValid(swigCPtr, nSpellID);
    return ret;
  }

  public void Load() {
    NWN2RulesLibPINVOKE.CNWSpellArray_Load(swigCPtr);
  }

  public int GetNumSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWSpellArray_GetNumSpells(swigCPtr);
    return ret;
  }

  public CNWSpellTargetingUI GetTargetingUI(int nIndex) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpellArray_GetTargetingUI(swigCPtr, nIndex);
    CNWSpellTargetingUI ret = (cPtr == IntPtr.Zero) ? null : new CNWSpellTargetingUI(cPtr, false);
    return ret;
  }

  public int GetNumSortedSpellIDs() {
    int ret = NWN2RulesLibPINVOKE.CNWSpellArray_GetNumSortedSpellIDs(swigCPtr);
    return ret;
  }

  public ushort GetSortedSpellID(int nSortedSpellIndex) {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpellArray_GetSortedSpellID(swigCPtr, nSortedSpellIndex);
    return ret;
  }

  /// <summary>
  /// This method is static and uses no instance, and both arguments are opaque pointers, with a
  /// null one passed as a zero handle.
  /// </summary>
  public static int CompareSpellName(SWIGTYPE_p_void elem1, SWIGTYPE_p_void elem2) {
    int ret = NWN2RulesLibPINVOKE.CNWSpellArray_CompareSpellName(SWIGTYPE_p_void.getCPtr(elem1), SWIGTYPE_p_void.getCPtr(elem2));
    return ret;
  }

  public void BuildSortedSpellIDList() {
    NWN2RulesLibPINVOKE.CNWSpellArray_BuildSortedSpellIDList(swigCPtr);
  }

  public int GetGroupedSpellListSize() {
    int ret = NWN2RulesLibPINVOKE.CNWSpellArray_GetGroupedSpellListSize(swigCPtr);
    return ret;
  }

  public NWN2_GroupedSpellSublist GetGroupedSpellListAtIndex(int nIndex) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpellArray_GetGroupedSpellListAtIndex(swigCPtr, nIndex);
    NWN2_GroupedSpellSublist ret = (cPtr == IntPtr.Zero) ? null : new NWN2_GroupedSpellSublist(cPtr, false);
    return ret;
  }

  public NWN2_GroupedSpellSublist GetGroupedSpellList(CExoString sGroup) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpellArray_GetGroupedSpellList(swigCPtr, CExoString.getCPtr(sGroup));
    NWN2_GroupedSpellSublist ret = (cPtr == IntPtr.Zero) ? null : new NWN2_GroupedSpellSublist(cPtr, false);
    // The native call records an error instead of throwing across the boundary, and the error is
    // rethrown here after the wrapper is built, so on failure the wrapper is discarded.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
