/*
 * Wraps a native list of damage reduction entries. The list is exposed as an opaque array wrapper
 * and is filled or written out by Load and Save against a resource structure and a named field.
 * AsString formats one entry into a caller-supplied CExoString. All calls go through
 * NWN2RulesLibPINVOKE using the stored handle, and Dispose deletes the native list only when this
 * wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class CNWDmgReduction_InfoList : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWDmgReduction_InfoList(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWDmgReduction_InfoList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWDmgReduction_InfoList() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWDmgReduction_InfoList(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t aDRList {
    set {
      NWN2RulesLibPINVOKE.CNWDmgReduction_InfoList_aDRList_set(swigCPtr, SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t.getCPtr(value));
    } 
    get {
      // A zero pointer is turned into null instead of an empty wrapper, so callers must check for
      // null.
      IntPtr cPtr = NWN2RulesLibPINVOKE.CNWDmgReduction_InfoList_aDRList_get(swigCPtr);
      // The array wrapper is non-owning (false), so it points into this list's memory and should
      // not outlive it.
      SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The string field name is marshalled to native code for the call. The native status code is
  /// returned unchanged, and no exception is raised here on failure.
  /// </summary>
  public int Load(SWIGTYPE_p_CResGFF pRes, SWIGTYPE_p_CResStruct pStruct, string szField) {
    int ret = NWN2RulesLibPINVOKE.CNWDmgReduction_InfoList_Load(swigCPtr, SWIGTYPE_p_CResGFF.getCPtr(pRes), SWIGTYPE_p_CResStruct.getCPtr(pStruct), szField);
    return ret;
  }

  /// <summary>
  /// Mirrors Load with the same three arguments, returning the native status code unchanged.
  /// </summary>
  public int Save(SWIGTYPE_p_CResGFF pRes, SWIGTYPE_p_CResStruct pStruct, string szField) {
    int ret = NWN2RulesLibPINVOKE.CNWDmgReduction_InfoList_Save(swigCPtr, SWIGTYPE_p_CResGFF.getCPtr(pRes), SWIGTYPE_p_CResStruct.getCPtr(pStruct), szField);
    return ret;
  }

  /// <summary>
  /// Returns nothing, so any text it produces can reach the caller only through the sDesc object
  /// passed in. The caller must supply that object.
  /// </summary>
  public void AsString(int nIdx, CExoString sDesc) {
    NWN2RulesLibPINVOKE.CNWDmgReduction_InfoList_AsString(swigCPtr, nIdx, CExoString.getCPtr(sDesc));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CNWDmgReduction_InfoList() : this(NWN2RulesLibPINVOKE.new_CNWDmgReduction_InfoList(), true) {
  }

}

}
