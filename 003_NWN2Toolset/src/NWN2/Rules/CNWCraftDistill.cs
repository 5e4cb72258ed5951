/*
 * Wraps a native distilling recipe: a name and a description stored as integer string references,
 * source and essence item names, and a DC value. Integer fields pass straight through
 * NWN2RulesLibPINVOKE. The *Text getters return the readable text as a new CExoString wrapper. The
 * CExoString setters check for a pending exception after the native call. As in the other rule
 * wrappers, Dispose deletes the native object only when this instance owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class CNWCraftDistill : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWCraftDistill(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWCraftDistill obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWCraftDistill() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWCraftDistill(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWCraftDistill() : this(NWN2RulesLibPINVOKE.new_CNWCraftDistill(), true) {
  }

  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftDistill_GetName(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The true flag marks the returned CExoString as owned by its wrapper. Under the ownership
  /// pattern these classes use, disposing that wrapper deletes its native string.
  /// </summary>
  public CExoString GetNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftDistill_GetNameText(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Takes a string reference number, not text; GetNameText is the call that gives back readable
  /// text.
  /// </summary>
  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWCraftDistill_SetName(swigCPtr, nStrref);
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftDistill_GetDescription(swigCPtr);
    return ret;
  }

  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftDistill_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWCraftDistill_SetDescription(swigCPtr, nStrref);
  }

  public CExoString GetSrcItemName() {
    // The false flag means disposing the returned wrapper does not delete the native string. The
    // caller should therefore not use the result after this recipe is disposed.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftDistill_GetSrcItemName(swigCPtr), false);
    return ret;
  }

  public void SetSrcItemName(CExoString sItemName) {
    NWN2RulesLibPINVOKE.CNWCraftDistill_SetSrcItemName(swigCPtr, CExoString.getCPtr(sItemName));
    // A native failure is recorded as pending rather than thrown across the boundary. Checking
    // right after the call rethrows it here, before any further native call.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString GetEssenceItemName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftDistill_GetEssenceItemName(swigCPtr), false);
    return ret;
  }

  public void SetEssenceItemName(CExoString sItemName) {
    NWN2RulesLibPINVOKE.CNWCraftDistill_SetEssenceItemName(swigCPtr, CExoString.getCPtr(sItemName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A plain integer passthrough; no range is enforced on the managed side.
  /// </summary>
  public int GetDCValue() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftDistill_GetDCValue(swigCPtr);
    return ret;
  }

  public void SetDCValue(int nDCValue) {
    NWN2RulesLibPINVOKE.CNWCraftDistill_SetDCValue(swigCPtr, nDCValue);
  }

}

}
