/*
 * Wraps a native resource reference. It can be built empty, from raw byte pointers, from a
 * CExoString, or from a pointer with an explicit length, and every public constructor takes
 * ownership. Accessors forward to NWN2RulesLibPINVOKE and return non-owning pointer views, or null
 * for a zero pointer.
 */
using System;

namespace NWN2Toolset.NWN2.Rules {

public class CResRef : IDisposable {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
  internal CResRef(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(CResRef b) {
    return b == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : b.swigCPtr;
  }

  ~CResRef() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before delete_CResRef, so disposing twice, or disposing and then
  /// finalizing, frees the native object at most once.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != System.IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CResRef(swigCPtr);
    }
    swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.GC.SuppressFinalize(this);
  }

  public CResRef() : this(NWN2RulesLibPINVOKE.new_CResRef__SWIG_0(), true) {
  }

  public CResRef(SWIGTYPE_p_unsigned_char resRef) : this(NWN2RulesLibPINVOKE.new_CResRef__SWIG_1(SWIGTYPE_p_unsigned_char.getCPtr(resRef)), true) {
  }

  /// <summary>
  /// Only the CExoString constructor checks for a pending native exception after construction.
  /// </summary>
  public CResRef(CExoString sName) : this(NWN2RulesLibPINVOKE.new_CResRef__SWIG_2(CExoString.getCPtr(sName)), true) {
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CResRef(SWIGTYPE_p_signed_char pName) : this(NWN2RulesLibPINVOKE.new_CResRef__SWIG_3(SWIGTYPE_p_signed_char.getCPtr(pName)), true) {
  }

  /// <summary>
  /// nLength is a byte, so any length above 255 cannot be expressed through this constructor.
  /// </summary>
  public CResRef(SWIGTYPE_p_unsigned_char pName, byte nLength) : this(NWN2RulesLibPINVOKE.new_CResRef__SWIG_4(SWIGTYPE_p_unsigned_char.getCPtr(pName), nLength), true) {
  }

  /// <summary>
  /// Wrapped without ownership, so disposing the returned object never deletes the native value it
  /// points to.
  /// </summary>
  public static CResRef EmptyResref() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CResRef_EmptyResref(), false);
    return ret;
  }

  /// <summary>
  /// The CExoString overload checks for a pending native exception; the raw-pointer overload below
  /// does not.
  /// </summary>
  public void CopyToString(CExoString str) {
    NWN2RulesLibPINVOKE.CResRef_CopyToString__SWIG_0(swigCPtr, CExoString.getCPtr(str));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public void CopyToString(SWIGTYPE_p_signed_char pStr) {
    NWN2RulesLibPINVOKE.CResRef_CopyToString__SWIG_1(swigCPtr, SWIGTYPE_p_signed_char.getCPtr(pStr));
  }

  /// <summary>
  /// Returns null when native code returns a zero pointer. The view does not own the characters, so
  /// disposing it leaves them in place.
  /// </summary>
  public SWIGTYPE_p_signed_char GetResRef() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CResRef_GetResRef(swigCPtr);
    SWIGTYPE_p_signed_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_signed_char(cPtr, false);
    return ret;
  }

  public SWIGTYPE_p_signed_char GetResRefStr() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CResRef_GetResRefStr(swigCPtr);
    SWIGTYPE_p_signed_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_signed_char(cPtr, false);
    return ret;
  }

  public int IsValid() {
    int ret = NWN2RulesLibPINVOKE.CResRef_IsValid(swigCPtr);
    return ret;
  }

  public byte GetLength() {
    byte ret = NWN2RulesLibPINVOKE.CResRef_GetLength(swigCPtr);
    return ret;
  }

}

}
