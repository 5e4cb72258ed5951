/*
 * Wraps a native crafting "break down" record that holds two integers, a skill rank and a maximum
 * item value. Each getter and setter calls straight into NWN2RulesLibPINVOKE with the stored
 * handle. The wrapper deletes the native object on Dispose only when it owns it, as it does after
 * the public constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class CNWCraftBreakDown : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWCraftBreakDown(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWCraftBreakDown obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWCraftBreakDown() {
    Dispose();
  }

  /// <summary>
  /// A second call finds a zero handle, so it only resets the handle and suppresses finalization
  /// again.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWCraftBreakDown(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWCraftBreakDown() : this(NWN2RulesLibPINVOKE.new_CNWCraftBreakDown(), true) {
  }

  /// <summary>
  /// Nothing is cached here, so a get that follows SetSkillRank reads back the native field
  /// directly.
  /// </summary>
  public int GetSkillRank() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftBreakDown_GetSkillRank(swigCPtr);
    return ret;
  }

  public void SetSkillRank(int nSkillRank) {
    NWN2RulesLibPINVOKE.CNWCraftBreakDown_SetSkillRank(swigCPtr, nSkillRank);
  }

  public int GetMaxItemValue() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftBreakDown_GetMaxItemValue(swigCPtr);
    return ret;
  }

  public void SetMaxItemValue(int nMaxItemValue) {
    NWN2RulesLibPINVOKE.CNWCraftBreakDown_SetMaxItemValue(swigCPtr, nMaxItemValue);
  }

}

}
