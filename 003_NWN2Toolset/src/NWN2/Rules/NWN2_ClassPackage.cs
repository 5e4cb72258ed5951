/*
 * Managed wrapper for a native class package, following the same ownership rules as the armor
 * wrappers: only a wrapper created as owner deletes the native object when it is disposed or
 * finalized. Its two getters read the class ID and the spell preference table name through
 * NWN2RulesLibPINVOKE.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class NWN2_ClassPackage : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  internal NWN2_ClassPackage(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NWN2_ClassPackage obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NWN2_ClassPackage() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_ClassPackage(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public byte GetClassID() {
    byte ret = NWN2RulesLibPINVOKE.NWN2_ClassPackage_GetClassID(swigCPtr);
    return ret;
  }

  public string GetSpellPref2DA() {
    string ret = NWN2RulesLibPINVOKE.NWN2_ClassPackage_GetSpellPref2DA(swigCPtr);
    return ret;
  }

}

}
