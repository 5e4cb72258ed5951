/*
 * Wraps a native DamageLevelInfo record so managed code can create one, read or write its string
 * reference, colour string, bold flag and damage level, and release it. Every property access
 * calls NWN2RulesLibPINVOKE against the native field, so nothing is cached here, and the ownership
 * flag decides whether disposal deletes the native record.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

using NWN2Toolset.NWN2.Rules;

public class DamageLevelInfo : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose clears it before deleting,
  /// so a second call does nothing.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal DamageLevelInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  /// <summary>
  /// A null object yields a zero handle, so callers can pass an absent value to native code without
  /// a null check.
  /// </summary>
  internal static HandleRef getCPtr(DamageLevelInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  
  ~DamageLevelInfo() {
    Dispose();
  }
  
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_DamageLevelInfo(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }
  
  public uint m_nStringRef {
    get {
      uint ret = NWN2RulesLibPINVOKE.DamageLevelInfo_m_nStringRef_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DamageLevelInfo_m_nStringRef_set(swigCPtr, value);
    } 
  }
  
  public CExoString m_sColor {
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.DamageLevelInfo_m_sColor_get(swigCPtr);
      // A zero pointer maps to null. Otherwise the string wraps the native field without
      // ownership, so disposing it leaves that memory in place.
      CExoString ret = (cPtr == IntPtr.Zero) ? null : new CExoString(cPtr, false);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DamageLevelInfo_m_sColor_set(swigCPtr, CExoString.getCPtr(value));
    } 
  }
  
  public int m_bBolded {
    get {
      int ret = NWN2RulesLibPINVOKE.DamageLevelInfo_m_bBolded_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DamageLevelInfo_m_bBolded_set(swigCPtr, value);
    } 
  }
  
  public float m_fDamageLevel {
    get {
      float ret = NWN2RulesLibPINVOKE.DamageLevelInfo_m_fDamageLevel_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DamageLevelInfo_m_fDamageLevel_set(swigCPtr, value);
    } 
  }
  
  public DamageLevelInfo() : this(NWN2RulesLibPINVOKE.new_DamageLevelInfo(), true) {
  }
  
}

}
