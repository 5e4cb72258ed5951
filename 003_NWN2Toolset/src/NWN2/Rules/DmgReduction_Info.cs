/*
 * Wraps a native DmgReduction_Info record whose damage amount and flags are 16-bit values,
 * together with a sub-type list pointer. Each property forwards directly to a native getter or
 * setter. Lifetime follows the same ownership rule as the other wrappers: only instances built by
 * the public constructor, or adopted with ownership, delete their record.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

using NWN2Toolset.NWN2.Rules;

public class DmgReduction_Info : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal DmgReduction_Info(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(DmgReduction_Info obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  
  ~DmgReduction_Info() {
    Dispose();
  }
  
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_DmgReduction_Info(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }
  
  /// <summary>
  /// This field is a short, unlike the int nDmgAmt of DmgReduction_ExtInfo. The setter passes any
  /// short through unchecked.
  /// </summary>
  public short nDmgAmt {
    get {
      short ret = NWN2RulesLibPINVOKE.DmgReduction_Info_nDmgAmt_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_Info_nDmgAmt_set(swigCPtr, value);
    } 
  }
  
  public SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t drSubList {
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.DmgReduction_Info_drSubList_get(swigCPtr);
      SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t(cPtr, false);
      return ret;
    } 
    set {
      // A null value sends a zero handle through getCPtr rather than throwing.
      NWN2RulesLibPINVOKE.DmgReduction_Info_drSubList_set(swigCPtr, SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t.getCPtr(value));
    } 
  }
  
  public short nFlags {
    get {
      short ret = NWN2RulesLibPINVOKE.DmgReduction_Info_nFlags_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_Info_nFlags_set(swigCPtr, value);
    } 
  }
  
  /// <summary>
  /// Allocates a native record and owns it.
  /// </summary>
  public DmgReduction_Info() : this(NWN2RulesLibPINVOKE.new_DmgReduction_Info(), true) {
  }
  
}

}
