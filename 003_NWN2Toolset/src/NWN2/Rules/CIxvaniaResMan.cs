/*
 * Wraps a native resource manager object in a managed class, so toolset code can reach it through
 * CExoResMan's virtual methods. Each override passes swigCPtr and the native handle of each
 * argument, taken from that type's getCPtr, to a matching NWN2RulesLibPINVOKE entry point, then
 * returns the result directly or wrapped. Many calls then check SWIGPendingException.Pending and
 * throw any exception recorded during the native call, so errors appear after the call returns.
 * Ownership is tracked through swigCMemOwn: an instance built by the public constructor owns its
 * native object and deletes it on Dispose or finalization. Pointer results are wrapped with false
 * and do not own their memory; value results such as RESID are wrapped with true and do.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents the native NWN2 Rules class CIxvaniaResMan.
/// </summary>
public class CIxvaniaResMan : CExoResMan {
  /// <summary>
  /// Holds the unconverted native pointer for this type and is reset to zero by Dispose. After
  /// that, every call in this class passes a null handle. Because it is a HandleRef, this wrapper
  /// stays reachable until each P/Invoke call using it has finished.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer converted by CIxvaniaResManUpcast, while swigCPtr keeps
  /// the original pointer, so calls declared here go through the derived pointer and inherited
  /// calls through the base one.
  /// </summary>
  internal CIxvaniaResMan(IntPtr cPtr, bool cMemoryOwn) : base(NWN2RulesLibPINVOKE.CIxvaniaResManUpcast(cPtr), cMemoryOwn) {
    // The base constructor has already run with the converted pointer, so this pointer is stored
    // second.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns the handle used when this object is passed as an argument to native calls. A null
  /// wrapper becomes a zero handle, so a null argument reaches native code as a null pointer
  /// instead of failing here.
  /// </summary>
  internal static HandleRef getCPtr(CIxvaniaResMan b) {
    if (b != null) {
      return b.swigCPtr;
    }
    return new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Runs only when Dispose was never called, because Dispose calls GC.SuppressFinalize. An owning
  /// wrapper that was dropped without Dispose still deletes its native object when it is collected.
  /// </summary>
  ~CIxvaniaResMan() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when the pointer is nonzero and this wrapper owns it. A
  /// non-owning wrapper just drops its pointer.
  /// </summary>
  public override void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // The flag is cleared before the delete, so a second Dispose finds it false and skips the
      // native delete.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CIxvaniaResMan(swigCPtr);
    }
    // The handle is zeroed even when nothing was deleted, so this wrapper no longer refers to
    // native memory either way.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
    base.Dispose();
  }

  /// <summary>
  /// Creates a new native instance and passes true, so this wrapper owns it and Dispose will delete
  /// it.
  /// </summary>
  public CIxvaniaResMan() : this(NWN2RulesLibPINVOKE.new_CIxvaniaResMan(), true) {
  }

  /// <summary>
  /// If the native call records an exception, the returned int is discarded and the exception is
  /// thrown here. The other methods followed by the same check behave the same way.
  /// </summary>
  public override int AddEncapsulatedResourceFile(CExoString sName, bool bIsHakPak, CExoString wildcard, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_AddEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName), bIsHakPak, CExoString.getCPtr(wildcard), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int AddZipResourceFile(CExoString sName, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_AddZipResourceFile(swigCPtr, CExoString.getCPtr(sName), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int AddFixedKeyTableFile(CExoString sName, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_AddFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int AddResourceDirectory(CExoString sName, bool bRecursive, CExoString wildcard, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_AddResourceDirectory(swigCPtr, CExoString.getCPtr(sName), bRecursive, CExoString.getCPtr(wildcard), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes straight to the native object with no pending-exception check. The other void and int
  /// calls that take no string, such as this one, follow the same pattern.
  /// </summary>
  public override void DumpAll() {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_DumpAll(swigCPtr);
  }

  public override void FreeResourceData(CRes pRes) {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_FreeResourceData(swigCPtr, CRes.getCPtr(pRes));
  }

  /// <summary>
  /// pTableType is passed as its raw native address rather than by value. The overload below omits
  /// that argument and calls a separate native entry point.
  /// </summary>
  public override int Exists(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, SWIGTYPE_p_unsigned_long pTableType) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_Exists__SWIG_0(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), SWIGTYPE_p_unsigned_long.getCPtr(pTableType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int Exists(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_Exists__SWIG_1(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override SWIGTYPE_p_CExoLocString GetEncapsulatedFileDescription(CExoString sFileName) {
    // Wraps the result with true, so this wrapper owns that native object. The pointer-returning
    // methods below pass false instead.
    SWIGTYPE_p_CExoLocString ret = new SWIGTYPE_p_CExoLocString(NWN2RulesLibPINVOKE.CIxvaniaResMan_GetEncapsulatedFileDescription(swigCPtr, CExoString.getCPtr(sFileName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CRes GetResObject(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResObject(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType));
    // A zero pointer yields null rather than a wrapper. A non-null result is wrapped with false,
    // so disposing the returned CRes does not delete the native resource.
    CRes ret = (cPtr == IntPtr.Zero) ? null : new CRes(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The three GetResOfType overloads differ only in their extra argument and native entry point.
  /// Each returns null for a zero pointer and otherwise a non-owning list wrapper.
  /// </summary>
  public override SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType, int bERFOnly) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResOfType__SWIG_0(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType), bERFOnly);
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResOfType__SWIG_1(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType));
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType, CRes pRes) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResOfType__SWIG_2(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType), CRes.getCPtr(pRes));
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override RESID GetResID(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    // RESID is wrapped as owning, like the other by-value results in this class.
    RESID ret = new RESID(NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResID(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native value unchanged, and no pending-exception check follows.
  /// </summary>
  public override uint GetTotalPhysicalMemory() {
    uint ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetTotalPhysicalMemory(swigCPtr);
    return ret;
  }

  public override int ReleaseResObject(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_ReleaseResObject(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public override int RemoveEncapsulatedResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_RemoveEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveZipResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_RemoveZipResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveFixedKeyTableFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_RemoveFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveResourceDirectory(CExoString sName, bool bRecursive) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_RemoveResourceDirectory__SWIG_0(swigCPtr, CExoString.getCPtr(sName), bRecursive);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveResourceDirectory(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_RemoveResourceDirectory__SWIG_1(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This wrapper keeps no servicing state of its own. ResumeServicing and SuspendServicing both go
  /// straight to the native object.
  /// </summary>
  public override void ResumeServicing() {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_ResumeServicing(swigCPtr);
  }

  public override void SetResObject(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, CRes pNewRes) {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_SetResObject(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), CRes.getCPtr(pNewRes));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The int is passed through without range checks in this wrapper.
  /// </summary>
  public override int SetTotalResourceMemory(int totalAvailableMemory) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_SetTotalResourceMemory(swigCPtr, totalAvailableMemory);
    return ret;
  }

  public override void SuspendServicing() {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_SuspendServicing(swigCPtr);
  }

  /// <summary>
  /// nTimeSlice is forwarded unchanged. Any interpretation of it happens on the native side.
  /// </summary>
  public override void Update(uint nTimeSlice) {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_Update(swigCPtr, nTimeSlice);
  }

  public override int UpdateEncapsulatedResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_UpdateEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int UpdateZipResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_UpdateZipResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int UpdateFixedKeyTableFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_UpdateFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int UpdateResourceDirectory(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_UpdateResourceDirectory(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override SWIGTYPE_p_RESTYPE GetResTypeFromFile(CExoString sName) {
    // Returns an owning wrapper around the native result, even if the name could not be matched to
    // any type.
    SWIGTYPE_p_RESTYPE ret = new SWIGTYPE_p_RESTYPE(NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResTypeFromFile(swigCPtr, CExoString.getCPtr(sName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns nothing, so any result can reach the caller only through the native objects passed in.
  /// </summary>
  public override void GetResRefFromFile(CResRef cResRef, CExoString sName) {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_GetResRefFromFile(swigCPtr, CResRef.getCPtr(cResRef), CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pNewTable and pNewKey are pointer-to-pointer wrappers passed as raw addresses, which the
  /// native side can write through.
  /// </summary>
  public override int GetKeyEntry(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, uint dwHash, SWIGTYPE_p_p_CExoKeyTable pNewTable, SWIGTYPE_p_p_CKeyTableEntry pNewKey) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetKeyEntry(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), dwHash, SWIGTYPE_p_p_CExoKeyTable.getCPtr(pNewTable), SWIGTYPE_p_p_CKeyTableEntry.getCPtr(pNewKey));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int CancelRequest(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_CancelRequest(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public override SWIGTYPE_p_void Demand(CRes pRes) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CIxvaniaResMan_Demand(swigCPtr, CRes.getCPtr(pRes));
    // Returns null for a zero pointer, and otherwise a non-owning wrapper around the untyped
    // native data. There is no pending-exception check afterwards.
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  public override void Dump(CRes pRes, int bRemove) {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_Dump__SWIG_0(swigCPtr, CRes.getCPtr(pRes), bRemove);
  }

  public override void Dump(CRes pRes) {
    NWN2RulesLibPINVOKE.CIxvaniaResMan_Dump__SWIG_1(swigCPtr, CRes.getCPtr(pRes));
  }

  public override int Release(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_Release(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public override int Request(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_Request(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  /// <summary>
  /// nSize is not compared with the buffer here, and pBuffer goes to native code as a raw address.
  /// The caller's buffer must therefore hold what the native read writes.
  /// </summary>
  public override int ReadRaw(CRes pRes, int nSize, SWIGTYPE_p_signed_char pBuffer) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_ReadRaw(swigCPtr, CRes.getCPtr(pRes), nSize, SWIGTYPE_p_signed_char.getCPtr(pBuffer));
    return ret;
  }

  public override int CreateDirectory(CExoString sDirectory) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_CreateDirectory(swigCPtr, CExoString.getCPtr(sDirectory));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The two options are ints, not bools as in AddResourceDirectory, and are passed through as
  /// given.
  /// </summary>
  public override int NukeDirectory(CExoString sDirectory, int bDeleteAllFiles, int bDeleteAllSubDirectories) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_NukeDirectory(swigCPtr, CExoString.getCPtr(sDirectory), bDeleteAllFiles, bDeleteAllSubDirectories);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int CleanDirectory(CExoString sDirectory, int bDeleteSubDirectories, int bCleanSubDirectories) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_CleanDirectory(swigCPtr, CExoString.getCPtr(sDirectory), bDeleteSubDirectories, bCleanSubDirectories);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveFile(CExoString sFile, SWIGTYPE_p_RESTYPE nResType) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_RemoveFile(swigCPtr, CExoString.getCPtr(sFile), SWIGTYPE_p_RESTYPE.getCPtr(nResType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pSpaceAvailable is passed as a raw address, so the native side can write the amount into it.
  /// </summary>
  public override int GetFreeDiskSpace(CExoString sDirectory, SWIGTYPE_p_unsigned_long_long pSpaceAvailable) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetFreeDiskSpace(swigCPtr, CExoString.getCPtr(sDirectory), SWIGTYPE_p_unsigned_long_long.getCPtr(pSpaceAvailable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int ServiceCurrentAsyncRes() {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_ServiceCurrentAsyncRes(swigCPtr);
    return ret;
  }

  public override int GetTableCount(CRes pRes, int bCountStatic) {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetTableCount(swigCPtr, CRes.getCPtr(pRes), bCountStatic);
    return ret;
  }

  /// <summary>
  /// Declared here and not an override, so it is reachable only through a CIxvaniaResMan
  /// reference, not through the base type.
  /// </summary>
  public void SetModuleDecryptError(int nErrorCode) {
    // Forwards the code to the native object with no pending-exception check.
    NWN2RulesLibPINVOKE.CIxvaniaResMan_SetModuleDecryptError(swigCPtr, nErrorCode);
  }

  /// <summary>
  /// Like SetModuleDecryptError, this is available only on this type. It returns the native int
  /// directly, with no pending-exception check.
  /// </summary>
  public int GetModuleDecryptError() {
    int ret = NWN2RulesLibPINVOKE.CIxvaniaResMan_GetModuleDecryptError(swigCPtr);
    return ret;
  }

}

}
