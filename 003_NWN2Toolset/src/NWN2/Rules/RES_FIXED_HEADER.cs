/*
 * Exposes a native fixed-size header as five unsigned 32-bit properties: file type, file version,
 * a number, a size and a table offset. Each accessor reads or writes the native field directly
 * through P/Invoke. The public constructor owns the native header and frees it through Dispose.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class RES_FIXED_HEADER : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for instances made by the public constructor. Dispose clears it before deleting to
  /// prevent a double free.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal RES_FIXED_HEADER(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null maps to a zero handle for native callers.
  /// </summary>
  internal static HandleRef getCPtr(RES_FIXED_HEADER obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RES_FIXED_HEADER() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_RES_FIXED_HEADER(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Every property here forwards the full uint range unchanged; no checks are made on this side.
  /// </summary>
  public uint nFileType {
    set {
      NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nFileType_set(swigCPtr, value);
    } 
    get {
      uint ret = NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nFileType_get(swigCPtr);
      return ret;
    } 
  }

  public uint nFileVersion {
    set {
      NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nFileVersion_set(swigCPtr, value);
    } 
    get {
      uint ret = NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nFileVersion_get(swigCPtr);
      return ret;
    } 
  }

  public uint nNumber {
    set {
      NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nNumber_set(swigCPtr, value);
    } 
    get {
      uint ret = NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nNumber_get(swigCPtr);
      return ret;
    } 
  }

  public uint nSize {
    set {
      NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nSize_set(swigCPtr, value);
    } 
    get {
      uint ret = NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nSize_get(swigCPtr);
      return ret;
    } 
  }

  public uint nTableOffset {
    set {
      NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nTableOffset_set(swigCPtr, value);
    } 
    get {
      uint ret = NWN2RulesLibPINVOKE.RES_FIXED_HEADER_nTableOffset_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Allocates and owns a new native header, like the constructors of the other wrappers.
  /// </summary>
  public RES_FIXED_HEADER() : this(NWN2RulesLibPINVOKE.new_RES_FIXED_HEADER(), true) {
  }

}

}
