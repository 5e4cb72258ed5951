/*
 * Wraps a native table of base items that Load fills and that is queried by ID, forwarding each
 * call through NWN2RulesLibPINVOKE. GetBaseItem returns a non-owned CNWBaseItem, or null for a
 * null native pointer, so the item's memory stays with this array and disposing the item frees
 * nothing.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWBaseItemArray : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWBaseItemArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWBaseItemArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWBaseItemArray() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // The flag is cleared before the delete, so a later Dispose or finalizer run cannot delete
      // twice.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWBaseItemArray(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWBaseItemArray() : this(NWN2RulesLibPINVOKE.new_CNWBaseItemArray(), true) {
  }

  public CNWBaseItem GetBaseItem(int nBaseItemID) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWBaseItemArray_GetBaseItem(swigCPtr, nBaseItemID);
    CNWBaseItem ret = (cPtr == IntPtr.Zero) ? null : new CNWBaseItem(cPtr, false);
    return ret;
  }

  public int IsValidBaseItem(int nBaseItemID) {
    int ret = NWN2RulesLibPINVOKE.CNWBaseItemArray_IsValidBaseItem(swigCPtr, nBaseItemID);
    return ret;
  }

  public void Load() {
    NWN2RulesLibPINVOKE.CNWBaseItemArray_Load(swigCPtr);
  }

}

}
