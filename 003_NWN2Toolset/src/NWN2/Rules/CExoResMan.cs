/*
 * Wraps a native resource manager object in a managed class: each instance holds a handle to the
 * native object, and every member forwards its arguments to a matching NWN2RulesLibPINVOKE entry
 * point after turning them into handles through each argument type's getCPtr helper. Many calls
 * then check NWN2RulesLibPINVOKE.SWIGPendingException and rethrow any exception the native side
 * left pending, while others, such as DumpAll, Update, Request and Demand, skip that check.
 * Methods that return objects wrap the native pointer, some with the ownership flag set and some
 * without, and several map a zero pointer to null. Dispose, or the finalizer, deletes the native
 * object only when this wrapper owns it.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CExoResMan : IDisposable {
  /// <summary>
  /// Handle to the native object. HandleRef keeps this wrapper from being collected while a native
  /// call that receives it is still running. Dispose resets it to a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper is responsible for deleting the native object. Dispose clears it before
  /// deleting, so the delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Takes an existing native pointer. cMemoryOwn decides whether Dispose deletes the native
  /// object; a wrapper built with false leaves the native object in place when disposed.
  /// </summary>
  internal CExoResMan(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns the handle to pass into native calls. A null wrapper becomes a zero handle instead of
  /// causing a NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(CExoResMan obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer runs the same Dispose, so an owning wrapper that was never disposed still
  /// deletes its native object when collected.
  /// </summary>
  ~CExoResMan() {
    Dispose();
  }

  public virtual void Dispose() {
    // Both conditions must hold. A zero handle means the object is already disposed or was never
    // set, and a non-owning wrapper leaves the native object alone.
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // Cleared before the native delete, so a second Dispose cannot delete the same object again.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CExoResMan(swigCPtr);
    }
    // Runs for owning and non-owning wrappers alike, so after Dispose every member call passes a
    // zero handle.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    // Cleanup is done, so the runtime need not run the finalizer for this instance.
    GC.SuppressFinalize(this);
  }

  public virtual int AddEncapsulatedResourceFile(CExoString sName, bool bIsHakPak, CExoString wildcard, uint dwPriority) {
    // Passes the name, the hak flag, the wildcard and the priority straight through. The native
    // int result is returned unchanged.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_AddEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName), bIsHakPak, CExoString.getCPtr(wildcard), dwPriority);
    // The native side records errors instead of throwing across the boundary. Retrieve takes the
    // pending exception, and this throw surfaces it, discarding the ret that was already computed.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int AddZipResourceFile(CExoString sName, uint dwPriority) {
    // Same pattern as AddEncapsulatedResourceFile, but without a hak flag or wildcard. dwPriority
    // is forwarded unchanged.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_AddZipResourceFile(swigCPtr, CExoString.getCPtr(sName), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int AddFixedKeyTableFile(CExoString sName, uint dwPriority) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_AddFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int AddResourceDirectory(CExoString sName, bool bRecursive, CExoString wildcard, uint dwPriority) {
    // bRecursive and wildcard are forwarded exactly as given.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_AddResourceDirectory(swigCPtr, CExoString.getCPtr(sName), bRecursive, CExoString.getCPtr(wildcard), dwPriority);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void DumpAll() {
    // Unlike the Add methods, this call is not followed by a pending-exception check.
    NWN2RulesLibPINVOKE.CExoResMan_DumpAll(swigCPtr);
  }

  public virtual void FreeResourceData(CRes pRes) {
    // A null pRes reaches the native call as a zero handle through CRes.getCPtr.
    NWN2RulesLibPINVOKE.CExoResMan_FreeResourceData(swigCPtr, CRes.getCPtr(pRes));
  }

  public virtual void UpdateCacheAfterWAVDecompression(CRes pRes, SWIGTYPE_p_void pNewBuffer, uint nNewSize) {
    // The buffer pointer and nNewSize go to the native call as given.
    NWN2RulesLibPINVOKE.CExoResMan_UpdateCacheAfterWAVDecompression(swigCPtr, CRes.getCPtr(pRes), SWIGTYPE_p_void.getCPtr(pNewBuffer), nNewSize);
  }

  public virtual int Exists(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, SWIGTYPE_p_unsigned_long pTableType) {
    // This three-argument overload calls the __SWIG_0 entry. pTableType travels as a handle, so
    // the native call receives an address rather than a copied value.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_Exists__SWIG_0(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), SWIGTYPE_p_unsigned_long.getCPtr(pTableType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int Exists(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    // This two-argument overload calls its own __SWIG_1 entry instead of supplying a default for
    // pTableType.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_Exists__SWIG_1(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_CExoLocString GetEncapsulatedFileDescription(CExoString sFileName) {
    // The result is wrapped with the ownership flag true. Unlike GetResObject, this method does
    // not check the pointer for zero.
    SWIGTYPE_p_CExoLocString ret = new SWIGTYPE_p_CExoLocString(NWN2RulesLibPINVOKE.CExoResMan_GetEncapsulatedFileDescription(swigCPtr, CExoString.getCPtr(sFileName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual CRes GetResObject(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CExoResMan_GetResObject(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType));
    // A zero pointer yields null, so callers must null-check the result. A found CRes is wrapped
    // with false as the ownership flag.
    CRes ret = (cPtr == IntPtr.Zero) ? null : new CRes(cPtr, false);
    // The exception check runs after the wrapper is built, so on a pending exception that wrapper
    // is simply dropped.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType, int bERFOnly) {
    // bERFOnly is an int rather than a bool and is forwarded unchanged. A zero list pointer
    // becomes null, and a non-zero one is wrapped with ownership false.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CExoResMan_GetResOfType__SWIG_0(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType), bERFOnly);
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType) {
    // This overload has no bERFOnly and calls its own native entry.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CExoResMan_GetResOfType__SWIG_1(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType));
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_CExoStringList GetResOfType(SWIGTYPE_p_RESTYPE nType, CRes pRes) {
    // This overload takes a CRes. A null pRes is passed as a zero handle.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CExoResMan_GetResOfType__SWIG_2(swigCPtr, SWIGTYPE_p_RESTYPE.getCPtr(nType), CRes.getCPtr(pRes));
    SWIGTYPE_p_CExoStringList ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoStringList(cPtr, false);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual RESID GetResID(CResRef cResRef, SWIGTYPE_p_RESTYPE nType) {
    // The native result is wrapped in a new RESID with the ownership flag true and no zero-pointer
    // check.
    RESID ret = new RESID(NWN2RulesLibPINVOKE.CExoResMan_GetResID(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetTotalPhysicalMemory() {
    // No exception check; the uint is returned exactly as the native call gives it.
    uint ret = NWN2RulesLibPINVOKE.CExoResMan_GetTotalPhysicalMemory(swigCPtr);
    return ret;
  }

  public virtual int ReleaseResObject(CRes pRes) {
    // Returns the native int directly, with no pending-exception check.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_ReleaseResObject(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public virtual int RemoveEncapsulatedResourceFile(CExoString sName) {
    // Each Remove method passes only the name, checks for a pending exception and returns the
    // native int.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_RemoveEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int RemoveZipResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_RemoveZipResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int RemoveFixedKeyTableFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_RemoveFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int RemoveResourceDirectory(CExoString sName, bool bRecursive) {
    // The overload with bRecursive calls __SWIG_0. The one-argument overload below calls __SWIG_1.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_RemoveResourceDirectory__SWIG_0(swigCPtr, CExoString.getCPtr(sName), bRecursive);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int RemoveResourceDirectory(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_RemoveResourceDirectory__SWIG_1(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void ResumeServicing() {
    // Passes only the manager handle and performs no exception check. SuspendServicing below
    // follows the same form.
    NWN2RulesLibPINVOKE.CExoResMan_ResumeServicing(swigCPtr);
  }

  public virtual void SetResObject(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, CRes pNewRes) {
    // Returns void but still checks for a pending exception, unlike DumpAll, Dump and Update.
    NWN2RulesLibPINVOKE.CExoResMan_SetResObject(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), CRes.getCPtr(pNewRes));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int SetTotalResourceMemory(int totalAvailableMemory) {
    // totalAvailableMemory is a signed int forwarded unchanged, so a negative value reaches the
    // native call as is.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_SetTotalResourceMemory(swigCPtr, totalAvailableMemory);
    return ret;
  }

  public virtual void SuspendServicing() {
    NWN2RulesLibPINVOKE.CExoResMan_SuspendServicing(swigCPtr);
  }

  public virtual void Update(uint nTimeSlice) {
    // nTimeSlice is forwarded unchanged, and no exception check follows.
    NWN2RulesLibPINVOKE.CExoResMan_Update(swigCPtr, nTimeSlice);
  }

  public virtual int UpdateEncapsulatedResourceFile(CExoString sName) {
    // The Update methods mirror the Remove ones: a name goes in, a native int comes out, and any
    // pending exception is rethrown.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_UpdateEncapsulatedResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int UpdateZipResourceFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_UpdateZipResourceFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int UpdateFixedKeyTableFile(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_UpdateFixedKeyTableFile(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int UpdateResourceDirectory(CExoString sName) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_UpdateResourceDirectory(swigCPtr, CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_RESTYPE GetResTypeFromFile(CExoString sName) {
    // The returned type pointer is wrapped with ownership true and no zero check.
    SWIGTYPE_p_RESTYPE ret = new SWIGTYPE_p_RESTYPE(NWN2RulesLibPINVOKE.CExoResMan_GetResTypeFromFile(swigCPtr, CExoString.getCPtr(sName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void GetResRefFromFile(CResRef cResRef, CExoString sName) {
    // Returns nothing. cResRef and sName both go over as handles, so the native side sees the
    // caller's objects rather than copies.
    NWN2RulesLibPINVOKE.CExoResMan_GetResRefFromFile(swigCPtr, CResRef.getCPtr(cResRef), CExoString.getCPtr(sName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int GetKeyEntry(CResRef cResRef, SWIGTYPE_p_RESTYPE nType, uint dwHash, SWIGTYPE_p_p_CExoKeyTable pNewTable, SWIGTYPE_p_p_CKeyTableEntry pNewKey) {
    // dwHash is forwarded as a uint. pNewTable and pNewKey are pointer-to-pointer wrappers passed
    // as handles, so the native side receives their addresses.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_GetKeyEntry(swigCPtr, CResRef.getCPtr(cResRef), SWIGTYPE_p_RESTYPE.getCPtr(nType), dwHash, SWIGTYPE_p_p_CExoKeyTable.getCPtr(pNewTable), SWIGTYPE_p_p_CKeyTableEntry.getCPtr(pNewKey));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int CancelRequest(CRes pRes) {
    // Returns the native int with no pending-exception check, like Release and Request below.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_CancelRequest(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public virtual SWIGTYPE_p_void Demand(CRes pRes) {
    // A zero pointer becomes null; otherwise the data pointer is wrapped with ownership false. No
    // exception check runs.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CExoResMan_Demand(swigCPtr, CRes.getCPtr(pRes));
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  public virtual void Dump(CRes pRes, int bRemove) {
    // bRemove is an int flag. The one-argument overload calls a separate native entry instead of
    // supplying this flag.
    NWN2RulesLibPINVOKE.CExoResMan_Dump__SWIG_0(swigCPtr, CRes.getCPtr(pRes), bRemove);
  }

  public virtual void Dump(CRes pRes) {
    NWN2RulesLibPINVOKE.CExoResMan_Dump__SWIG_1(swigCPtr, CRes.getCPtr(pRes));
  }

  public virtual int Release(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_Release(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public virtual int Request(CRes pRes) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_Request(swigCPtr, CRes.getCPtr(pRes));
    return ret;
  }

  public virtual int ReadRaw(CRes pRes, int nSize, SWIGTYPE_p_signed_char pBuffer) {
    // nSize and the buffer handle go to the native call as given, and the int result is returned
    // directly.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_ReadRaw(swigCPtr, CRes.getCPtr(pRes), nSize, SWIGTYPE_p_signed_char.getCPtr(pBuffer));
    return ret;
  }

  public virtual int CreateDirectory(CExoString sDirectory) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_CreateDirectory(swigCPtr, CExoString.getCPtr(sDirectory));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int NukeDirectory(CExoString sDirectory, int bDeleteAllFiles, int bDeleteAllSubDirectories) {
    // Both delete flags are ints forwarded unchanged.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_NukeDirectory(swigCPtr, CExoString.getCPtr(sDirectory), bDeleteAllFiles, bDeleteAllSubDirectories);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int CleanDirectory(CExoString sDirectory, int bDeleteSubDirectories, int bCleanSubDirectories) {
    // bDeleteSubDirectories and bCleanSubDirectories are ints passed straight through.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_CleanDirectory(swigCPtr, CExoString.getCPtr(sDirectory), bDeleteSubDirectories, bCleanSubDirectories);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int RemoveFile(CExoString sFile, SWIGTYPE_p_RESTYPE nResType) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_RemoveFile(swigCPtr, CExoString.getCPtr(sFile), SWIGTYPE_p_RESTYPE.getCPtr(nResType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int GetFreeDiskSpace(CExoString sDirectory, SWIGTYPE_p_unsigned_long_long pSpaceAvailable) {
    // pSpaceAvailable is passed as a handle, so the native call gets its address. The int return
    // comes back separately.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_GetFreeDiskSpace(swigCPtr, CExoString.getCPtr(sDirectory), SWIGTYPE_p_unsigned_long_long.getCPtr(pSpaceAvailable));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int ServiceCurrentAsyncRes() {
    // Passes only the manager handle; the int result is returned without an exception check.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_ServiceCurrentAsyncRes(swigCPtr);
    return ret;
  }

  public virtual int GetTableCount(CRes pRes, int bCountStatic) {
    int ret = NWN2RulesLibPINVOKE.CExoResMan_GetTableCount(swigCPtr, CRes.getCPtr(pRes), bCountStatic);
    return ret;
  }

  public static int GetIsStaticType(SWIGTYPE_p_RESTYPE nType) {
    // Static, so no manager handle is passed, only the type handle.
    int ret = NWN2RulesLibPINVOKE.CExoResMan_GetIsStaticType(SWIGTYPE_p_RESTYPE.getCPtr(nType));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetWorkingDirectory() {
    // Not virtual, unlike the members above. The native string comes back as a managed string
    // rather than a wrapper.
    string ret = NWN2RulesLibPINVOKE.CExoResMan_GetWorkingDirectory(swigCPtr);
    return ret;
  }

  public void SetWorkingDirectory(string strCWD) {
    // strCWD is a managed string handed to the interop call, with no exception check.
    NWN2RulesLibPINVOKE.CExoResMan_SetWorkingDirectory(swigCPtr, strCWD);
  }

  public CExoString GetAbsolutePathFromRelativePath(CExoString sFileName) {
    // The result is wrapped as a new CExoString with the ownership flag true.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoResMan_GetAbsolutePathFromRelativePath(swigCPtr, CExoString.getCPtr(sFileName)), true);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
