/*
 * Wraps a native collection of armor rule stats behind a managed handle, forwarding each call
 * through NWN2RulesLibPINVOKE. The public constructor allocates and owns the native object, and
 * Dispose or the finalizer deletes it at most once; GetArmorRuleStats hands back entries that the
 * collection keeps owning.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWArmorRuleStatsArray : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable while a native call runs, so the finalizer cannot
  /// delete the object in the middle of that call.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWArmorRuleStatsArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWArmorRuleStatsArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWArmorRuleStatsArray() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // The flag is cleared before the delete, so a second Dispose, whether explicit or from the
      // finalizer, skips the delete.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWArmorRuleStatsArray(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWArmorRuleStatsArray() : this(NWN2RulesLibPINVOKE.new_CNWArmorRuleStatsArray(), true) {
  }

  public CNWArmorRuleStats GetArmorRuleStats(int nRuleStatsID) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWArmorRuleStatsArray_GetArmorRuleStats(swigCPtr, nRuleStatsID);
    // Entries are wrapped with ownership false, so disposing one never frees native memory. A null
    // native pointer becomes null here instead of a wrapper.
    CNWArmorRuleStats ret = (cPtr == IntPtr.Zero) ? null : new CNWArmorRuleStats(cPtr, false);
    return ret;
  }

  public int IsValidRuleStatsID(int nRuleStatsID) {
    int ret = NWN2RulesLibPINVOKE.CNWArmorRuleStatsArray_IsValidRuleStatsID(swigCPtr, nRuleStatsID);
    return ret;
  }

  public void Load() {
    NWN2RulesLibPINVOKE.CNWArmorRuleStatsArray_Load(swigCPtr);
  }

  public void Unload() {
    NWN2RulesLibPINVOKE.CNWArmorRuleStatsArray_Unload(swigCPtr);
  }

}

}
