using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
public class CNWItemProperty : IDisposable {
  /// <summary>
  /// Native pointer held as a HandleRef so the wrapper stays alive for the length of each native
  /// call.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Ownership flag; Dispose clears it before deleting, so repeated disposal does nothing further.
  /// </summary>
  protected bool swigCMemOwn;
  internal CNWItemProperty(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null becomes a zero handle, so callers can pass a missing property without checking for null
  /// first.
  /// </summary>
  internal static HandleRef getCPtr(CNWItemProperty obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWItemProperty() {
    Dispose();
  }

  public virtual void Dispose() {
    // Borrowed wrappers skip the delete, but their handle is still cleared below.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWItemProperty(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Fields use fixed native widths: ushort for name, subtype and cost table value, and byte for
  /// the rest. A C# cast into these types from a wider integer drops high bits unless done in a
  /// checked context.
  /// </summary>
  public ushort GetPropertyName() {
    ushort ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetPropertyName(swigCPtr);
   return ret;
  }

  public void SetPropertyName(ushort nPropertyName) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetPropertyName(swigCPtr, nPropertyName);
  }

  public ushort GetSubType() {
    ushort ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetSubType(swigCPtr);
   return ret;
  }

  public void SetSubType(ushort nSubType) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetSubType(swigCPtr, nSubType);
  }

  public byte GetCostTable() {
    byte ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetCostTable(swigCPtr);
   return ret;
  }

  public void SetCostTable(byte nCostTable) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetCostTable(swigCPtr, nCostTable);
  }

  public ushort GetCostTableValue() {
    ushort ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetCostTableValue(swigCPtr);
   return ret;
  }

  public void SetCostTableValue(ushort nCostTableValue) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetCostTableValue(swigCPtr, nCostTableValue);
  }

  public byte GetParam1() {
    byte ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetParam1(swigCPtr);
   return ret;
  }

  public void SetParam1(byte nParam1) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetParam1(swigCPtr, nParam1);
  }

  public byte GetParam1Value() {
    byte ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetParam1Value(swigCPtr);
   return ret;
  }

  public void SetParam1Value(byte nValue) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetParam1Value(swigCPtr, nValue);
  }

  public byte GetChanceOfAppearing() {
    byte ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetChanceOfAppearing(swigCPtr);
   return ret;
  }

  public void SetChanceOfAppearing(byte nChance) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetChanceOfAppearing(swigCPtr, nChance);
  }

  /// <summary>
  /// Useable travels as an int in both directions, not as a bool.
  /// </summary>
  public int GetUseable() {
    int ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetUseable(swigCPtr);
   return ret;
  }

  public void SetUseable(int bValue) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetUseable(swigCPtr, bValue);
  }

  public byte GetUsesPerDay() {
    byte ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetUsesPerDay(swigCPtr);
   return ret;
  }

  public void SetUsesPerDay(byte nUsesPerDay) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetUsesPerDay(swigCPtr, nUsesPerDay);
  }

  public byte GetDurationType() {
    byte ret = NWN2RulesLibPINVOKE.CNWItemProperty_GetDurationType(swigCPtr);
   return ret;
  }

  public void SetDurationType(byte n) {
    NWN2RulesLibPINVOKE.CNWItemProperty_SetDurationType(swigCPtr, n);
  }

  /// <summary>
  /// Creates a new native property record and owns it, so disposal deletes it.
  /// </summary>
  public CNWItemProperty() : this(NWN2RulesLibPINVOKE.new_CNWItemProperty(), true) {
  }

}

}
