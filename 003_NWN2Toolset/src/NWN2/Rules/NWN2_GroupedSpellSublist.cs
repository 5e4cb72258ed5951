/*
 * Wraps a native named group of spell IDs. The group name is read and set as a CExoString, and IDs
 * are appended with AddSpell. Each constructor owns the native object it creates. The copy and
 * name constructors check for an exception left pending by native code and rethrow it right after
 * construction.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class NWN2_GroupedSpellSublist : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Cleared by Dispose before deleting, so the native sublist is freed only once.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal NWN2_GroupedSpellSublist(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NWN2_GroupedSpellSublist obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NWN2_GroupedSpellSublist() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_GroupedSpellSublist(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public NWN2_GroupedSpellSublist() : this(NWN2RulesLibPINVOKE.new_NWN2_GroupedSpellSublist__SWIG_0(), true) {
  }

  /// <summary>
  /// The new instance owns a separate native object built from cOther. A null cOther is sent as a
  /// null pointer.
  /// </summary>
  public NWN2_GroupedSpellSublist(NWN2_GroupedSpellSublist cOther) : this(NWN2RulesLibPINVOKE.new_NWN2_GroupedSpellSublist__SWIG_1(NWN2_GroupedSpellSublist.getCPtr(cOther)), true) {
    // A pending native exception is rethrown here, leaving the wrapper already holding whatever
    // pointer the native call returned.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public NWN2_GroupedSpellSublist(CExoString sGroup) : this(NWN2RulesLibPINVOKE.new_NWN2_GroupedSpellSublist__SWIG_2(CExoString.getCPtr(sGroup)), true) {
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The string wrapper is built with false as its second argument, the same convention used here
  /// for pointers this code does not delete.
  /// </summary>
  public CExoString Group() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.NWN2_GroupedSpellSublist_Group__SWIG_0(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// A null sGroup is passed as a null pointer, and any exception raised natively is rethrown
  /// below.
  /// </summary>
  public void Group(CExoString sGroup) {
    NWN2RulesLibPINVOKE.NWN2_GroupedSpellSublist_Group__SWIG_1(swigCPtr, CExoString.getCPtr(sGroup));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Wraps the pointer returned by the native call with false as its second argument. It is only as
  /// valid as this sublist's native object.
  /// </summary>
  public SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t SpellList() {
    SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t ret = new SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t(NWN2RulesLibPINVOKE.NWN2_GroupedSpellSublist_SpellList(swigCPtr), false);
    return ret;
  }

  public void AddSpell(ushort nSpellID) {
    NWN2RulesLibPINVOKE.NWN2_GroupedSpellSublist_AddSpell(swigCPtr, nSpellID);
  }

}

}
