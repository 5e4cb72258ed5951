/*
 * Wraps a native resource identifier made of three 32-bit IDs (file, table, item) and four flags
 * (local, directory, encapsulated, zip). Each Is or Get method reads native state, and each Set
 * method writes it, so wrappers sharing one pointer see each other's changes. The parameterless
 * constructor leaves the initial values to native code. The seven-argument constructor sets them
 * all in one call.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class RESID : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Cleared by Dispose before deleting, so the identifier is freed at most once.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal RESID(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null becomes a zero handle, so native callers receive a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(RESID obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RESID() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_RESID(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public RESID() : this(NWN2RulesLibPINVOKE.new_RESID__SWIG_0(), true) {
  }

  /// <summary>
  /// Sets all three IDs and four flags in one native call, and takes ownership of the resulting
  /// object.
  /// </summary>
  public RESID(uint dwResFileID, uint dwResTableID, uint dwResItemID, bool bLocal, bool bDirectory, bool bEncapsulated, bool bZip) : this(NWN2RulesLibPINVOKE.new_RESID__SWIG_1(dwResFileID, dwResTableID, dwResItemID, bLocal, bDirectory, bEncapsulated, bZip), true) {
  }

  public bool IsLocal() {
    bool ret = NWN2RulesLibPINVOKE.RESID_IsLocal(swigCPtr);
    return ret;
  }

  public void SetLocal(bool bLocal) {
    NWN2RulesLibPINVOKE.RESID_SetLocal(swigCPtr, bLocal);
  }

  public bool IsDirectory() {
    bool ret = NWN2RulesLibPINVOKE.RESID_IsDirectory(swigCPtr);
    return ret;
  }

  public void SetDirectory(bool bDir) {
    NWN2RulesLibPINVOKE.RESID_SetDirectory(swigCPtr, bDir);
  }

  public bool IsEncapsulated() {
    bool ret = NWN2RulesLibPINVOKE.RESID_IsEncapsulated(swigCPtr);
    return ret;
  }

  public void SetEncapsulated(bool bEncapsulated) {
    NWN2RulesLibPINVOKE.RESID_SetEncapsulated(swigCPtr, bEncapsulated);
  }

  public bool IsZip() {
    bool ret = NWN2RulesLibPINVOKE.RESID_IsZip(swigCPtr);
    return ret;
  }

  public void SetZip(bool bZip) {
    NWN2RulesLibPINVOKE.RESID_SetZip(swigCPtr, bZip);
  }

  /// <summary>
  /// Pairs with SetResFileID; the table and item IDs follow the same read-and-write pattern.
  /// </summary>
  public uint GetResFileID() {
    uint ret = NWN2RulesLibPINVOKE.RESID_GetResFileID(swigCPtr);
    return ret;
  }

  public void SetResFileID(uint iID) {
    NWN2RulesLibPINVOKE.RESID_SetResFileID(swigCPtr, iID);
  }

  public uint GetResTableID() {
    uint ret = NWN2RulesLibPINVOKE.RESID_GetResTableID(swigCPtr);
    return ret;
  }

  public void SetResTableID(uint iID) {
    NWN2RulesLibPINVOKE.RESID_SetResTableID(swigCPtr, iID);
  }

  public uint GetResItemID() {
    uint ret = NWN2RulesLibPINVOKE.RESID_GetResItemID(swigCPtr);
    return ret;
  }

  public void SetResItemID(uint iID) {
    NWN2RulesLibPINVOKE.RESID_SetResItemID(swigCPtr, iID);
  }

}

}
