/*
 * Exposes a native skill record to managed code. Every getter and setter passes the handle in
 * swigCPtr to a matching NWN2RulesLibPINVOKE entry point, so all state lives on the native side
 * and nothing is cached here. An instance either owns its native object, when made through the
 * public constructor, or borrows one handed to the internal constructor, and swigCMemOwn records
 * which. Dispose, or the finalizer if Dispose is never called, frees only owned objects. Methods
 * that return CExoString wrap a native string pointer, and their ownership flag decides whether
 * that wrapper frees it.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWSkill : IDisposable {
  /// <summary>
  /// Native pointer wrapped in a HandleRef, so this wrapper cannot be collected while a P/Invoke
  /// call that received the handle is still running.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose checks it before calling
  /// delete_CNWSkill.
  /// </summary>
  protected bool swigCMemOwn;
  /// <summary>
  /// Wraps an existing native pointer. Callers pass false for objects whose lifetime the native
  /// side manages, and then Dispose never deletes them.
  /// </summary>
  internal CNWSkill(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass this object to native calls. A null wrapper maps to a zero handle,
  /// not a NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(CNWSkill obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Safety net for owned instances that were never disposed. Dispose suppresses finalization, so
  /// after an explicit Dispose this does not run again.
  /// </summary>
  ~CNWSkill() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // The flag is cleared before the delete call, so a second Dispose (or the finalizer) skips
      // the delete and the native object is not freed twice.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWSkill(swigCPtr);
    }
    // Runs whether or not anything was deleted. After Dispose every accessor passes a zero handle
    // to the native side.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allocates a fresh native skill and takes ownership of it (cMemoryOwn = true).
  /// </summary>
  public CNWSkill() : this(NWN2RulesLibPINVOKE.new_CNWSkill(), true) {
  }

  /// <summary>
  /// Returns the stored integer reference, not text. GetNameText gives the resolved string.
  /// </summary>
  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetName(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned CExoString is created with ownership true, so that wrapper frees its native
  /// string when disposed or finalized.
  /// </summary>
  public CExoString GetNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSkill_GetNameText(swigCPtr), true);
    return ret;
  }

  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWSkill_SetName(swigCPtr, nStrref);
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetDescription(swigCPtr);
    return ret;
  }

  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSkill_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWSkill_SetDescription(swigCPtr, nStrref);
  }

  /// <summary>
  /// Wrapped with ownership false: the returned CExoString never deletes the native string, which
  /// stays owned by the native side.
  /// </summary>
  public CExoString GetIconName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSkill_GetIconName(swigCPtr), false);
    return ret;
  }

  public void SetIconName(CExoString sIconName) {
    NWN2RulesLibPINVOKE.CNWSkill_SetIconName(swigCPtr, CExoString.getCPtr(sIconName));
    // The native call can record an error instead of throwing across the boundary. The pending
    // flag is checked right after the call, and any stored exception is rethrown here.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetUntrained() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetUntrained(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The int is forwarded unchanged, and no conversion to or from bool happens in managed code.
  /// </summary>
  public void SetUntrained(int bUntrained) {
    NWN2RulesLibPINVOKE.CNWSkill_SetUntrained(swigCPtr, bUntrained);
  }

  public int GetKeyAbility() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetKeyAbility(swigCPtr);
    return ret;
  }

  public void SetKeyAbility(int nAbility) {
    NWN2RulesLibPINVOKE.CNWSkill_SetKeyAbility(swigCPtr, nAbility);
  }

  public int GetArmorCheckPenalty() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetArmorCheckPenalty(swigCPtr);
    return ret;
  }

  public void SetArmorCheckPenalty(int bArmorCheckApplies) {
    NWN2RulesLibPINVOKE.CNWSkill_SetArmorCheckPenalty(swigCPtr, bArmorCheckApplies);
  }

  public int GetAllClassesCanUse() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetAllClassesCanUse(swigCPtr);
    return ret;
  }

  public void SetAllClassesCanUse(int bAllClassesCanUse) {
    NWN2RulesLibPINVOKE.CNWSkill_SetAllClassesCanUse(swigCPtr, bAllClassesCanUse);
  }

  public int GetTalentCategory() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetTalentCategory(swigCPtr);
    return ret;
  }

  public void SetTalentCategory(int nTalentCategory) {
    NWN2RulesLibPINVOKE.CNWSkill_SetTalentCategory(swigCPtr, nTalentCategory);
  }

  public int GetTalentMaxCR() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetTalentMaxCR(swigCPtr);
    return ret;
  }

  public void SetTalentMaxCR(int nTalentMaxCR) {
    NWN2RulesLibPINVOKE.CNWSkill_SetTalentMaxCR(swigCPtr, nTalentMaxCR);
  }

  public int GetHostileSkill() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetHostileSkill(swigCPtr);
    return ret;
  }

  public void SetHostileSkill(int bValue) {
    NWN2RulesLibPINVOKE.CNWSkill_SetHostileSkill(swigCPtr, bValue);
  }

  public int GetCosmopolitanFeat() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetCosmopolitanFeat(swigCPtr);
    return ret;
  }

  public void SetCosmopolitanFeat(int nFeat) {
    NWN2RulesLibPINVOKE.CNWSkill_SetCosmopolitanFeat(swigCPtr, nFeat);
  }

  public int GetIsAnActiveSkill() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetIsAnActiveSkill(swigCPtr);
    return ret;
  }

  public void SetIsAnActiveSkill(int bIsAnActiveSkill) {
    NWN2RulesLibPINVOKE.CNWSkill_SetIsAnActiveSkill(swigCPtr, bIsAnActiveSkill);
  }

  public int GetToggleMode() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetToggleMode(swigCPtr);
    return ret;
  }

  public void SetToggleMode(int nToggleMode) {
    NWN2RulesLibPINVOKE.CNWSkill_SetToggleMode(swigCPtr, nToggleMode);
  }

  public int GetIsValidSkill() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetIsValidSkill(swigCPtr);
    return ret;
  }

  public void SetIsValidSkill(int bValid) {
    NWN2RulesLibPINVOKE.CNWSkill_SetIsValidSkill(swigCPtr, bValid);
  }

  public int GetIsPlayerOnly() {
    int ret = NWN2RulesLibPINVOKE.CNWSkill_GetIsPlayerOnly(swigCPtr);
    return ret;
  }

  public void SetIsPlayerOnly(int bPlayerOnly) {
    NWN2RulesLibPINVOKE.CNWSkill_SetIsPlayerOnly(swigCPtr, bPlayerOnly);
  }

}

}
