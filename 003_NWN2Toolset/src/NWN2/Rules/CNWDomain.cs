/*
 * Wraps a native domain record that holds a name and a description as string references, an icon
 * resource reference, a validity state, a castable flag, granted and epithet feats, and one spell
 * per spell level. Each accessor forwards to NWN2RulesLibPINVOKE with the stored handle, with no
 * managed-side caching or validation. Text getters return owning CExoString wrappers, while
 * GetIcon returns a non-owning CResRef. Dispose deletes the native object only when this wrapper
 * owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class CNWDomain : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWDomain(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWDomain obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWDomain() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWDomain(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWDomain() : this(NWN2RulesLibPINVOKE.new_CNWDomain(), true) {
  }

  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWDomain_GetName(swigCPtr);
    return ret;
  }

  public CExoString GetNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWDomain_GetNameText(swigCPtr), true);
    return ret;
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWDomain_GetDescription(swigCPtr);
    return ret;
  }

  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWDomain_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public CResRef GetIcon() {
    // The CResRef does not own its native memory (false), so it should not be used after this
    // domain is disposed.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWDomain_GetIcon(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Reports the native state as an int. SetInvalidDomain changes that state, and nothing here can
  /// mark a domain valid again.
  /// </summary>
  public int GetIsValidDomain() {
    int ret = NWN2RulesLibPINVOKE.CNWDomain_GetIsValidDomain(swigCPtr);
    return ret;
  }

  public int GetCastableFeat() {
    int ret = NWN2RulesLibPINVOKE.CNWDomain_GetCastableFeat(swigCPtr);
    return ret;
  }

  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWDomain_SetName(swigCPtr, nStrref);
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWDomain_SetDescription(swigCPtr, nStrref);
  }

  public void SetIcon(CResRef nIcon) {
    NWN2RulesLibPINVOKE.CNWDomain_SetIcon(swigCPtr, CResRef.getCPtr(nIcon));
    // Checks the pending-exception slot so that a native failure while setting the icon is thrown
    // here.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetInvalidDomain() {
    NWN2RulesLibPINVOKE.CNWDomain_SetInvalidDomain(swigCPtr);
  }

  public void SetCastableFeat(int bCastable) {
    NWN2RulesLibPINVOKE.CNWDomain_SetCastableFeat(swigCPtr, bCastable);
  }

  /// <summary>
  /// The byte parameter limits spell levels to 0–255 on the managed side; valid levels beyond that
  /// are decided natively.
  /// </summary>
  public ushort GetSpell(byte nSpellLevel) {
    ushort ret = NWN2RulesLibPINVOKE.CNWDomain_GetSpell(swigCPtr, nSpellLevel);
    return ret;
  }

  /// <summary>
  /// Stores one spell ID per level, so a second call for the same level goes to the same native
  /// slot.
  /// </summary>
  public void SetSpell(byte nSpellLevel, ushort nSpellID) {
    NWN2RulesLibPINVOKE.CNWDomain_SetSpell(swigCPtr, nSpellLevel, nSpellID);
  }

  /// <summary>
  /// This is the reverse lookup of GetSpell: given a spell ID, it returns the level at which the
  /// domain grants it.
  /// </summary>
  public byte GetLevelSpellIsGranted(ushort nSpellID) {
    byte ret = NWN2RulesLibPINVOKE.CNWDomain_GetLevelSpellIsGranted(swigCPtr, nSpellID);
    return ret;
  }

  public ushort GetGrantedFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWDomain_GetGrantedFeat(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The feat ID is a ushort (0–65535), matching what GetGrantedFeat returns.
  /// </summary>
  public void SetGrantedFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.CNWDomain_SetGrantedFeat(swigCPtr, nFeat);
  }

  public ushort GetEpithetFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWDomain_GetEpithetFeat(swigCPtr);
    return ret;
  }

  public void SetEpithetFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.CNWDomain_SetEpithetFeat(swigCPtr, nFeat);
  }

}

}
