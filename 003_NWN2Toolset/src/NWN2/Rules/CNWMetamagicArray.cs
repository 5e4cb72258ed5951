using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
public class CNWMetamagicArray : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  internal CNWMetamagicArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWMetamagicArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWMetamagicArray() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWMetamagicArray(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWMetamagicArray() : this(NWN2RulesLibPINVOKE.new_CNWMetamagicArray(), true) {
  }

  public CNWMetamagic GetMetamagic(uint nMetaType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWMetamagicArray_GetMetamagic(swigCPtr, nMetaType);
    // A zero pointer becomes null, so callers must check the result. A found record is non-owning,
    // so disposing it does not delete it from the collection.
    CNWMetamagic ret = (cPtr == IntPtr.Zero) ? null : new CNWMetamagic(cPtr, false);
    return ret;
  }

  public CNWMetamagic GetMetamagicIdx(byte nMetaIdx) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWMetamagicArray_GetMetamagicIdx(swigCPtr, nMetaIdx);
    // Same null and borrowing rules as GetMetamagic, keyed by a byte position instead of a type.
    CNWMetamagic ret = (cPtr == IntPtr.Zero) ? null : new CNWMetamagic(cPtr, false);
    return ret;
  }

  public void Load() {
    NWN2RulesLibPINVOKE.CNWMetamagicArray_Load(swigCPtr);
  }

  /// <summary>
  /// Returns the native count as an int, but GetMetamagicIdx takes a byte, so no index above 255
  /// can be requested.
  /// </summary>
  public int GetNumMetamagics() {
    int ret = NWN2RulesLibPINVOKE.CNWMetamagicArray_GetNumMetamagics(swigCPtr);
   return ret;
  }

}

}
