/*
 * Thin managed wrappers around native armor objects reached through NWN2RulesLibPINVOKE. Each
 * wrapper keeps a native pointer and a flag that says whether it owns the native object. Only an
 * owning wrapper deletes that object, either on Dispose or from the finalizer.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class NWN2_ArmorAccessorySet : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  internal NWN2_ArmorAccessorySet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef ties the pointer to this wrapper, so the wrapper is not collected while a native
    // call is still using it.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so native calls receive a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(NWN2_ArmorAccessorySet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NWN2_ArmorAccessorySet() {
    Dispose();
  }

  public virtual void Dispose() {
    // Ownership is cleared before the delete and the handle is zeroed after it, so a second
    // Dispose or a later finalizer deletes nothing more.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_ArmorAccessorySet(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public NWN2_ArmorPiece GetChest() {
    // The piece is created with ownership false, so disposing it only drops the pointer and never
    // deletes the native chest.
    NWN2_ArmorPiece ret = new NWN2_ArmorPiece(NWN2RulesLibPINVOKE.NWN2_ArmorAccessorySet_GetChest(swigCPtr), false);
    return ret;
  }

}

public class NWN2_ArmorPiece : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  internal NWN2_ArmorPiece(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NWN2_ArmorPiece obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NWN2_ArmorPiece() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_ArmorPiece(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public void SetArmorVisualType(byte nType) {
    NWN2RulesLibPINVOKE.NWN2_ArmorPiece_SetArmorVisualType(swigCPtr, nType);
  }

}

}
