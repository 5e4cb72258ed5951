/*
 * Wraps a native resource manager object in a managed class derived from CExoResMan. Each
 * override, and each of the two callback setters, forwards to a matching NWN2RulesLibPINVOKE entry
 * point along with the stored native handle. Each argument becomes a raw handle through its type's
 * getCPtr, which turns a null wrapper into a zero pointer. Every call that takes a CResRef,
 * CExoString or RESTYPE argument then checks SWIGPendingException and rethrows any error the
 * native side recorded; calls that pass only CRes, buffers or numbers skip that check. Returned
 * pointers are wrapped either as non-owning views or, for by-value results, as owned objects that
 * free native memory on Dispose.
 */
using System;

namespace NWN2Toolset.NWN2.Rules {

public class COEIShimResMan : CExoResMan {
  /// <summary>
  /// Native pointer for this derived object, kept in a HandleRef so the wrapper stays reachable
  /// until a native call using it has returned.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Keeps the pointer as given, while the base constructor receives the result of
  /// COEIShimResManUpcast. Base-class calls and these overrides each pass the pointer form their
  /// own entry points expect. cMemoryOwn decides whether Dispose deletes the native object.
  /// </summary>
  internal COEIShimResMan(IntPtr cPtr, bool cMemoryOwn) : base(NWN2RulesLibPINVOKE.COEIShimResManUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives the raw handle for native calls. A null wrapper yields a zero pointer instead of
  /// throwing, so native code receives a null argument.
  /// </summary>
  internal static System.Runtime.InteropServices.HandleRef getCPtr(COEIShimResMan b) {
    return b == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : b.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization; it then takes
  /// the same release path.
  /// </summary>
  ~COEIShimResMan() {
    Dispose();
  }

  /// <summary>
  /// The inherited swigCMemOwn flag is cleared before delete_COEIShimResMan runs, so a second
  /// Dispose or the finalizer cannot delete the same native object twice. Wrappers built with
  /// cMemoryOwn false never delete. The handle is zeroed even when nothing was deleted, so later
  /// calls on this wrapper pass a null pointer.
  /// </summary>
  public override void Dispose() {
    if(swigCPtr.Handle != System.IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_COEIShimResMan(swigCPtr);
    }
    swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.GC.SuppressFinalize(this);
    // Base cleanup runs after this object's own release, with the ownership flag already cleared
    // above.
    base.Dispose();
  }

  /// <summary>
  /// Creates a fresh native manager and takes ownership of it, so disposing this wrapper deletes
  /// it.
  /// </summary>
  public COEIShimResMan() : this(NWN2RulesLibPINVOKE.new_COEIShimResMan(), true) {
  }

  /// <summary>
  /// A zero pointer from native code becomes null. A found resource is wrapped with cMemoryOwn
  /// false, so disposing the returned CRes leaves the native resource in place.
  /// </summary>
  public override CRes GetResObject(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.COEIShimResMan_GetResObject(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType));
    CRes ret = (cPtr == IntPtr.Zero) ? null : new CRes(cPtr, false);
    // The pending exception is checked after wrapping, so a recorded native error is thrown in
    // place of the result.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void SetResObject(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, CRes pNewRes) {
    NWN2RulesLibPINVOKE.COEIShimResMan_SetResObject(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), CRes.getCPtr(pNewRes));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a non-owning view of the data, or null for a zero pointer; no pending-exception check
  /// follows, so native errors are not rethrown here.
  /// </summary>
  public override SWIGTYPE_p_void Demand(CRes pRes) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.COEIShimResMan_Demand(swigCPtr, CRes.getCPtr(pRes));
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// bRemove is an int flag passed through unchanged. The one-argument overload below calls a
  /// separate native entry point instead of supplying a default value here.
  /// </summary>
  public override void Dump(CRes pRes, int bRemove) {
    NWN2RulesLibPINVOKE.COEIShimResMan_Dump__SWIG_0(swigCPtr, CRes.getCPtr(pRes), bRemove);
  }

  public override void Dump(CRes pRes) {
    NWN2RulesLibPINVOKE.COEIShimResMan_Dump__SWIG_1(swigCPtr, CRes.getCPtr(pRes));
  }

  public override int Release(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_Release(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public override int Request(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_Request(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public override void Update(uint nTimeSlice) {
    NWN2RulesLibPINVOKE.COEIShimResMan_Update(swigCPtr, nTimeSlice);
  }

  public override int ReleaseResObject(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_ReleaseResObject(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  /// <summary>
  /// pNewTable and pNewKey wrap pointer-to-pointer locations that are handed to native code as raw
  /// handles; a null wrapper passes a zero pointer.
  /// </summary>
  public override int GetKeyEntry(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, uint dwHash, SWIGTYPE_p_p_CExoKeyTable pNewTable, SWIGTYPE_p_p_CKeyTableEntry pNewKey) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_GetKeyEntry(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), dwHash, SWIGTYPE_p_p_CExoKeyTable.getCPtr(pNewTable), SWIGTYPE_p_p_CKeyTableEntry.getCPtr(pNewKey));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void UpdateCacheAfterWAVDecompression(CRes pRes, SWIGTYPE_p_void pNewBuffer, uint nNewSize) {
    NWN2RulesLibPINVOKE.COEIShimResMan_UpdateCacheAfterWAVDecompression(swigCPtr, CRes.getCPtr(pRes), SWIGTYPE_p_void.getCPtr(pNewBuffer), nNewSize);
  }

  /// <summary>
  /// The wildcard and dwPriority go through as given. The int result is the native return value and
  /// is not turned into an exception; only a recorded pending exception throws.
  /// </summary>
  public override int AddEncapsulatedResourceFile(CExoString sName, bool bIsHakPak, CExoString wildcard, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_AddEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName), bIsHakPak, CExoString.getCPtr(wildcard), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int AddZipResourceFile(CExoString sName, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_AddZipResourceFile(swigCPtr, CExoString.getCPtr(sName), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int AddFixedKeyTableFile(CExoString sName, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_AddFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int AddResourceDirectory(CExoString sName, bool bRecursive, CExoString wildcard, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_AddResourceDirectory(swigCPtr, CExoString.getCPtr(sName), bRecursive, CExoString.getCPtr(wildcard), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void DumpAll() {
    NWN2RulesLibPINVOKE.COEIShimResMan_DumpAll(swigCPtr);
  }

  public override void FreeResourceData(CRes pRes) {
    NWN2RulesLibPINVOKE.COEIShimResMan_FreeResourceData(swigCPtr, CRes.getCPtr(pRes));
  }

  /// <summary>
  /// This form also passes the pTableType location. The two-argument form uses a separate entry
  /// point that omits it.
  /// </summary>
  public override int Exists(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, SWIGTYPE_p_unsigned_long pTableType) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_Exists__SWIG_0(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), SWIGTYPE_p_unsigned_long.getCPtr(pTableType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int Exists(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_Exists__SWIG_1(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is wrapped with ownership, so disposing it frees the native copy. Unlike the
  /// pointer-returning calls, it is wrapped without a zero check, so it is never null.
  /// </summary>
  public override SWIGTYPE_p_CExoLocString GetEncapsulatedFileDescription(CExoString sFileName) {
    SWIGTYPE_p_CExoLocString ret = new SWIGTYPE_p_CExoLocString(NWN2RulesLibPINVOKE.COEIShimResMan_GetEncapsulatedFileDescription(swigCPtr, CExoString.getCPtr(sFileName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// bERFOnly is an int flag. Each GetResOfType overload maps a zero result to null and wraps any
  /// other pointer without ownership, so disposing the list leaves native memory alone.
  /// </summary>
  public override SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType, int bERFOnly) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.COEIShimResMan_GetResOfType__SWIG_0(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType), bERFOnly);
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.COEIShimResMan_GetResOfType__SWIG_1(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType));
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType, CRes pRes) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.COEIShimResMan_GetResOfType__SWIG_2(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType), CRes.getCPtr(pRes));
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// RESID comes back as an owned wrapper around a native value. Each call therefore allocates one,
  /// which its Dispose or finalizer frees.
  /// </summary>
  public override RESID GetResID(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    RESID ret = new RESID(NWN2RulesLibPINVOKE.COEIShimResMan_GetResID(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetTotalPhysicalMemory() {
    uint ret = NWN2RulesLibPINVOKE.COEIShimResMan_GetTotalPhysicalMemory(swigCPtr);
    return ret;
  }

  public override int RemoveEncapsulatedResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_RemoveEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveZipResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_RemoveZipResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveFixedKeyTableFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_RemoveFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// bRecursive goes through as a bool. The one-argument overload below calls a separate native
  /// entry point rather than passing a default.
  /// </summary>
  public override int RemoveResourceDirectory(CExoString sName, bool bRecursive) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_RemoveResourceDirectory__SWIG_0(swigCPtr, CExoString.getCPtr(sName), bRecursive);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveResourceDirectory(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_RemoveResourceDirectory__SWIG_1(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void ResumeServicing() {
    NWN2RulesLibPINVOKE.COEIShimResMan_ResumeServicing(swigCPtr);
  }

  /// <summary>
  /// Takes and returns an int. No pending-exception check follows, so the caller sees only the
  /// returned value.
  /// </summary>
  public override int SetTotalResourceMemory(int totalAvailableMemory) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_SetTotalResourceMemory(swigCPtr, totalAvailableMemory);
    return ret;
  }

  public override void SuspendServicing() {
    NWN2RulesLibPINVOKE.COEIShimResMan_SuspendServicing(swigCPtr);
  }

  public override int UpdateEncapsulatedResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_UpdateEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int UpdateZipResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_UpdateZipResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int UpdateFixedKeyTableFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_UpdateFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int UpdateResourceDirectory(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_UpdateResourceDirectory(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The RESTYPE result is wrapped with ownership and is freed when disposed; no zero check is
  /// made.
  /// </summary>
  public override SWIGTYPE_p_RESTYPE GetResTypeFromFile(CExoString sName) {
    SWIGTYPE_p_RESTYPE ret = new SWIGTYPE_p_RESTYPE(NWN2RulesLibPINVOKE.COEIShimResMan_GetResTypeFromFile(swigCPtr, CExoString.getCPtr(sName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void GetResRefFromFile(CResRef cResRef, CExoString sName) {
    NWN2RulesLibPINVOKE.COEIShimResMan_GetResRefFromFile(swigCPtr, CResRef.getCPtr(cResRef), CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public override int CancelRequest(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_CancelRequest(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  /// <summary>
  /// pBuffer goes through as a raw pointer alongside nSize; nothing here compares nSize with the
  /// buffer's size.
  /// </summary>
  public override int ReadRaw(CRes pRes, int nSize, SWIGTYPE_p_signed_char pBuffer) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_ReadRaw(swigCPtr, CRes.getCPtr(pRes), nSize, SWIGTYPE_p_signed_char.getCPtr(pBuffer));
    return ret;
  }

  public override int CreateDirectory(CExoString sDirectory) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_CreateDirectory(swigCPtr, CExoString.getCPtr(sDirectory));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both int flags are forwarded unchanged. Any pending native exception is thrown before the
  /// result is returned.
  /// </summary>
  public override int NukeDirectory(CExoString sDirectory, int bDeleteAllFiles, int bDeleteAllSubDirectories) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_NukeDirectory(swigCPtr, CExoString.getCPtr(sDirectory), bDeleteAllFiles, bDeleteAllSubDirectories);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int CleanDirectory(CExoString sDirectory, int bDeleteSubDirectories, int bCleanSubDirectories) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_CleanDirectory(swigCPtr, CExoString.getCPtr(sDirectory), bDeleteSubDirectories, bCleanSubDirectories);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int RemoveFile(CExoString sFile, SWIGTYPE_p_RESTYPE nResType) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_RemoveFile(swigCPtr, CExoString.getCPtr(sFile), SWIGTYPE_p_RESTYPE.getCPtr(nResType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pSpaceAvailable wraps an unsigned 64-bit location that is passed to native code by handle.
  /// </summary>
  public override int GetFreeDiskSpace(CExoString sDirectory, SWIGTYPE_p_unsigned_long_long pSpaceAvailable) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_GetFreeDiskSpace(swigCPtr, CExoString.getCPtr(sDirectory), SWIGTYPE_p_unsigned_long_long.getCPtr(pSpaceAvailable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int ServiceCurrentAsyncRes() {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_ServiceCurrentAsyncRes(swigCPtr);
    return ret;
  }

  /// <summary>
  /// bCountStatic is an int flag forwarded unchanged, and the int result is returned as is.
  /// </summary>
  public override int GetTableCount(CRes pRes, int bCountStatic) {
    int ret = NWN2RulesLibPINVOKE.COEIShimResMan_GetTableCount(swigCPtr, CRes.getCPtr(pRes), bCountStatic);
    return ret;
  }

  /// <summary>
  /// pFunc wraps a native function pointer, not a managed delegate, and is passed by handle; a null
  /// wrapper passes a zero pointer.
  /// </summary>
  public void SetAcquireResourceCallback(SWIGTYPE_p_f_p_q_const__char_r_p_void_r_size_t__bool pFunc) {
    NWN2RulesLibPINVOKE.COEIShimResMan_SetAcquireResourceCallback(swigCPtr, SWIGTYPE_p_f_p_q_const__char_r_p_void_r_size_t__bool.getCPtr(pFunc));
  }

  /// <summary>
  /// Same pattern as the acquire setter: the wrapped native function pointer is passed by handle,
  /// with no pending-exception check.
  /// </summary>
  public void SetReleaseResourceCallback(SWIGTYPE_p_f_r_p_void__void pFunc) {
    NWN2RulesLibPINVOKE.COEIShimResMan_SetReleaseResourceCallback(swigCPtr, SWIGTYPE_p_f_r_p_void__void.getCPtr(pFunc));
  }

}

}
