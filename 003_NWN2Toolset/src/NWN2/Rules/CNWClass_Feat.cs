/*
 * Exposes one native feat entry from the rules library to managed code. Each property calls
 * NWN2RulesLibPINVOKE with the stored handle, so every read and write goes to native memory and
 * nothing is cached here. The public constructor creates a native object that this wrapper owns.
 * The internal constructor wraps an existing pointer with whatever ownership the caller passes,
 * and Dispose or the finalizer deletes the native object only when it is owned.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class CNWClass_Feat : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. Dispose clears it before calling delete,
  /// so a second Dispose cannot delete the object twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal CNWClass_Feat(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWClass_Feat obj) {
    // A null wrapper becomes a zero handle, so callers can pass null straight into a native call
    // without checking first.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~CNWClass_Feat() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWClass_Feat(swigCPtr);
    }
    // The handle is zeroed even when the object was not owned, so a disposed wrapper no longer
    // points at native memory.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWClass_Feat() : this(NWN2RulesLibPINVOKE.new_CNWClass_Feat(), true) {
  }

  public ushort nFeat {
    set {
      NWN2RulesLibPINVOKE.CNWClass_Feat_nFeat_set(swigCPtr, value);
    } 
    get {
      ushort ret = NWN2RulesLibPINVOKE.CNWClass_Feat_nFeat_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The byte type limits the value to 0–255 before it reaches native code.
  /// </summary>
  public byte nLevelGranted {
    set {
      NWN2RulesLibPINVOKE.CNWClass_Feat_nLevelGranted_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CNWClass_Feat_nLevelGranted_get(swigCPtr);
      return ret;
    } 
  }

  public byte nListType {
    set {
      NWN2RulesLibPINVOKE.CNWClass_Feat_nListType_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CNWClass_Feat_nListType_get(swigCPtr);
      return ret;
    } 
  }

  public int bOnClassRadial {
    set {
      NWN2RulesLibPINVOKE.CNWClass_Feat_bOnClassRadial_set(swigCPtr, value);
    } 
    get {
      int ret = NWN2RulesLibPINVOKE.CNWClass_Feat_bOnClassRadial_get(swigCPtr);
      return ret;
    } 
  }

  public ushort nGrantedPrereq {
    set {
      NWN2RulesLibPINVOKE.CNWClass_Feat_nGrantedPrereq_set(swigCPtr, value);
    } 
    get {
      ushort ret = NWN2RulesLibPINVOKE.CNWClass_Feat_nGrantedPrereq_get(swigCPtr);
      return ret;
    } 
  }

}

}
