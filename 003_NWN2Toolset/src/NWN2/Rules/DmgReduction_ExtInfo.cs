/*
 * Wraps a native DmgReduction_ExtInfo record, exposing its damage amount, sub-type list, flags,
 * limit amount and effect index as int-based properties that read and write the native fields on
 * every access. The public constructor allocates and owns a new record, while the internal
 * constructor adopts an existing pointer with whatever ownership the caller states. Dispose and
 * the finalizer share one release path that deletes only owned memory.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

using NWN2Toolset.NWN2.Rules;

public class DmgReduction_ExtInfo : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal DmgReduction_ExtInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef ties this wrapper to the pointer, keeping it reachable for the length of each
    // native call that receives the handle.
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(DmgReduction_ExtInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  
  ~DmgReduction_ExtInfo() {
    Dispose();
  }
  
  public virtual void Dispose() {
    // Deletion needs both a non-zero handle and ownership. Ownership is cleared first, so a
    // repeated Dispose cannot delete the record twice.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_DmgReduction_ExtInfo(swigCPtr);
    }
    // The handle is zeroed whether or not memory was freed, so any later property call on this
    // wrapper passes a zero pointer.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }
  
  public int nDmgAmt {
    get {
      int ret = NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nDmgAmt_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nDmgAmt_set(swigCPtr, value);
    } 
  }
  
  public SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t drSubList {
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_drSubList_get(swigCPtr);
      // A zero pointer maps to null. Otherwise the list wrapper is created without ownership and
      // never frees the list.
      SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t(cPtr, false);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_drSubList_set(swigCPtr, SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t.getCPtr(value));
    } 
  }
  
  public int nFlags {
    get {
      int ret = NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nFlags_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nFlags_set(swigCPtr, value);
    } 
  }
  
  public int nLimitAmt {
    get {
      int ret = NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nLimitAmt_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nLimitAmt_set(swigCPtr, value);
    } 
  }
  
  public int nEffectIdx {
    get {
      int ret = NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nEffectIdx_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_ExtInfo_nEffectIdx_set(swigCPtr, value);
    } 
  }
  
  /// <summary>
  /// Allocates a fresh native record and takes ownership, so Dispose or the finalizer deletes it.
  /// </summary>
  public DmgReduction_ExtInfo() : this(NWN2RulesLibPINVOKE.new_DmgReduction_ExtInfo(), true) {
  }
  
}

}
