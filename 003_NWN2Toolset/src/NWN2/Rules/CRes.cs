/*
 * Wraps a native resource object. The public constructors create one and own it, while the
 * internal constructor can wrap an existing pointer without ownership, as the manager does for
 * looked-up resources. Each method forwards to an NWN2RulesLibPINVOKE entry point with the stored
 * handle. Returned data pointers become non-owning views, or null when native code returns zero.
 */
using System;

namespace NWN2Toolset.NWN2.Rules {

public class CRes : IDisposable {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when Dispose should delete the native object. It is protected so derived wrappers can
  /// read and clear the same flag.
  /// </summary>
  protected bool swigCMemOwn;
  internal CRes(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(CRes b) {
    return b == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : b.swigCPtr;
  }

  ~CRes() {
    Dispose();
  }

  /// <summary>
  /// Ownership is cleared before delete_CRes, so repeated calls or the finalizer cannot delete
  /// twice. The handle is then zeroed, so later calls pass a null pointer. The method is virtual so
  /// derived wrappers can extend this cleanup.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != System.IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CRes(swigCPtr);
    }
    swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.GC.SuppressFinalize(this);
  }

  public CRes() : this(NWN2RulesLibPINVOKE.new_CRes__SWIG_0(), true) {
  }

  /// <summary>
  /// Of the three constructors, only this one checks for a pending native exception, raised while
  /// the RESID argument is handled.
  /// </summary>
  public CRes(RESID nNewID) : this(NWN2RulesLibPINVOKE.new_CRes__SWIG_1(RESID.getCPtr(nNewID)), true) {
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int CancelRequest() {
    int ret = NWN2RulesLibPINVOKE.CRes_CancelRequest(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Null when native code returns a zero pointer. Otherwise the view does not own the memory it
  /// points to.
  /// </summary>
  public SWIGTYPE_p_void Demand() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CRes_Demand(swigCPtr);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  public int ReadRaw(int nSize, SWIGTYPE_p_signed_char pBuffer) {
    int ret = NWN2RulesLibPINVOKE.CRes_ReadRaw(swigCPtr, nSize, SWIGTYPE_p_signed_char.getCPtr(pBuffer));
    return ret;
  }

  public void Dump(int bRemove) {
    NWN2RulesLibPINVOKE.CRes_Dump__SWIG_0(swigCPtr, bRemove);
  }

  public void Dump() {
    NWN2RulesLibPINVOKE.CRes_Dump__SWIG_1(swigCPtr);
  }

  public SWIGTYPE_p_void GetData() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CRes_GetData(swigCPtr);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Passing null sends a zero pointer to native code.
  /// </summary>
  public void SetData(SWIGTYPE_p_void d) {
    NWN2RulesLibPINVOKE.CRes_SetData(swigCPtr, SWIGTYPE_p_void.getCPtr(d));
  }

  public int GetDemands() {
    int ret = NWN2RulesLibPINVOKE.CRes_GetDemands(swigCPtr);
    return ret;
  }

  public virtual int GetFixedResourceSize() {
    int ret = NWN2RulesLibPINVOKE.CRes_GetFixedResourceSize(swigCPtr);
    return ret;
  }

  public virtual int GetFixedResourceDataOffset() {
    int ret = NWN2RulesLibPINVOKE.CRes_GetFixedResourceDataOffset(swigCPtr);
    return ret;
  }

  public int GetRequests() {
    int ret = NWN2RulesLibPINVOKE.CRes_GetRequests(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call returns a new owned RESID wrapper; disposing it frees that copy only.
  /// </summary>
  public RESID GetResID() {
    RESID ret = new RESID(NWN2RulesLibPINVOKE.CRes_GetResID(swigCPtr), true);
    return ret;
  }

  public int GetSize() {
    int ret = NWN2RulesLibPINVOKE.CRes_GetSize(swigCPtr);
    return ret;
  }

  public virtual int OnResourceFreed() {
    int ret = NWN2RulesLibPINVOKE.CRes_OnResourceFreed(swigCPtr);
    return ret;
  }

  public virtual int OnResourceServiced() {
    int ret = NWN2RulesLibPINVOKE.CRes_OnResourceServiced(swigCPtr);
    return ret;
  }

  public int Release() {
    int ret = NWN2RulesLibPINVOKE.CRes_Release(swigCPtr);
    return ret;
  }

  public int Request() {
    int ret = NWN2RulesLibPINVOKE.CRes_Request(swigCPtr);
    return ret;
  }

  public void SetResID(RESID nNewID) {
    NWN2RulesLibPINVOKE.CRes_SetResID(swigCPtr, RESID.getCPtr(nNewID));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The size is taken as unsigned here, while GetSize returns a signed int.
  /// </summary>
  public void SetSize(uint nSize) {
    NWN2RulesLibPINVOKE.CRes_SetSize(swigCPtr, nSize);
  }

  public short GetCRC() {
    short ret = NWN2RulesLibPINVOKE.CRes_GetCRC(swigCPtr);
    return ret;
  }

  public void GenerateCRC() {
    NWN2RulesLibPINVOKE.CRes_GenerateCRC(swigCPtr);
  }

}

}
