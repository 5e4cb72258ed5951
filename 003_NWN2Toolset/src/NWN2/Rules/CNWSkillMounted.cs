/*
 * Wraps a native mounted-skill record behind a HandleRef, with every accessor forwarding to a
 * CNWSkillMounted_* entry point in NWN2RulesLibPINVOKE. Ownership follows the same pattern as the
 * other rule wrappers: the public constructor allocates and owns, the internal one may borrow, and
 * Dispose deletes only owned objects. CExoString results are either freed by their wrapper or left
 * to the native side, depending on the flag each getter passes.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWSkillMounted : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose calls delete_CNWSkillMounted. It is false for borrowed pointers.
  /// </summary>
  protected bool swigCMemOwn;
  internal CNWSkillMounted(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null wrappers become a zero handle, so callers can pass null straight into native calls.
  /// </summary>
  internal static HandleRef getCPtr(CNWSkillMounted obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWSkillMounted() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // Clearing ownership first makes repeated Dispose calls, including the finalizer, skip the
      // delete.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWSkillMounted(swigCPtr);
    }
    // After this every accessor sends a zero handle to native code.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWSkillMounted() : this(NWN2RulesLibPINVOKE.new_CNWSkillMounted(), true) {
  }

  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWSkillMounted_GetName(swigCPtr);
    return ret;
  }

  public CExoString GetNameText() {
    // Ownership true: the caller's CExoString frees this native string.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSkillMounted_GetNameText(swigCPtr), true);
    return ret;
  }

  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWSkillMounted_SetName(swigCPtr, nStrref);
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWSkillMounted_GetDescription(swigCPtr);
    return ret;
  }

  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSkillMounted_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWSkillMounted_SetDescription(swigCPtr, nStrref);
  }

  /// <summary>
  /// Wrapped with ownership false, so disposing the result leaves the native string alone.
  /// </summary>
  public CExoString GetCritterRef() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSkillMounted_GetCritterRef(swigCPtr), false);
    return ret;
  }

  public void SetCritterRef(CExoString sCritterRef) {
    NWN2RulesLibPINVOKE.CNWSkillMounted_SetCritterRef(swigCPtr, CExoString.getCPtr(sCritterRef));
    // Rethrows any exception the native setter recorded, for example from a null string mapped to
    // a zero handle by getCPtr.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetRideRanks() {
    int ret = NWN2RulesLibPINVOKE.CNWSkillMounted_GetRideRanks(swigCPtr);
    return ret;
  }

  public void SetRideRanks(int nRideRanks) {
    NWN2RulesLibPINVOKE.CNWSkillMounted_SetRideRanks(swigCPtr, nRideRanks);
  }

  public int GetSpeed() {
    int ret = NWN2RulesLibPINVOKE.CNWSkillMounted_GetSpeed(swigCPtr);
    return ret;
  }

  public void SetSpeed(int nSpeed) {
    NWN2RulesLibPINVOKE.CNWSkillMounted_SetSpeed(swigCPtr, nSpeed);
  }

  public int GetHeartiness() {
    int ret = NWN2RulesLibPINVOKE.CNWSkillMounted_GetHeartiness(swigCPtr);
    return ret;
  }

  public void SetHeartiness(int nHeartiness) {
    NWN2RulesLibPINVOKE.CNWSkillMounted_SetHeartiness(swigCPtr, nHeartiness);
  }

}

}
