/*
 * Wraps a native armor statistics object and exposes only read accessors, each a single native
 * call on the stored pointer. Nothing in this class sets the values. The public constructor
 * allocates and owns a native object, which Dispose or the finalizer frees.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWArmorRuleStats : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWArmorRuleStats(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWArmorRuleStats obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWArmorRuleStats() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWArmorRuleStats(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWArmorRuleStats() : this(NWN2RulesLibPINVOKE.new_CNWArmorRuleStats(), true) {
  }

  public int GetArmorClassBonus() {
    int ret = NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetArmorClassBonus(swigCPtr);
    return ret;
  }

  public int GetMaxDexBonus() {
    int ret = NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetMaxDexBonus(swigCPtr);
    return ret;
  }

  public int GetArmorClassCheckPenalty() {
    int ret = NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetArmorClassCheckPenalty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Arcane failure and weight come back as float, and the other values as int, exactly as the
  /// native side reports them.
  /// </summary>
  public float GetArcaneFailurePct() {
    float ret = NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetArcaneFailurePct(swigCPtr);
    return ret;
  }

  public float GetWeight() {
    float ret = NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetWeight(swigCPtr);
    return ret;
  }

  public int GetCost() {
    int ret = NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetCost(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native int is cast to ArmorRank unchecked, so an out-of-range number is returned as that
  /// number instead of throwing.
  /// </summary>
  public CNWItem.ArmorRank GetArmorRank() {
    CNWItem.ArmorRank ret = (CNWItem.ArmorRank)NWN2RulesLibPINVOKE.CNWArmorRuleStats_GetArmorRank(swigCPtr);
    return ret;
  }

}

}
