using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
public class CNWMetamagic : IDisposable {
  /// <summary>
  /// Native pointer; HandleRef keeps this wrapper reachable during each native call.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, Dispose only clears the pointer and deletes nothing.
  /// </summary>
  protected bool swigCMemOwn;
  internal CNWMetamagic(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null record maps to a zero handle.
  /// </summary>
  internal static HandleRef getCPtr(CNWMetamagic obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWMetamagic() {
    Dispose();
  }

  public virtual void Dispose() {
    // Deletion happens only for an owned, non-zero pointer, and only once, because the flag is
    // cleared first.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWMetamagic(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Public construction allocates a new native record and owns it.
  /// </summary>
  public CNWMetamagic() : this(NWN2RulesLibPINVOKE.new_CNWMetamagic(), true) {
  }

  /// <summary>
  /// SetName takes an int string reference and this returns that int; GetNameText returns a
  /// CExoString instead.
  /// </summary>
  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetName(swigCPtr);
   return ret;
  }

  public CExoString GetNameText() {
    // Unlike the other wrapped returns in this class, the string is created with ownership true.
    // Disposing it, or letting the finalizer run, deletes the native string, and each call yields
    // a new owning wrapper.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWMetamagic_GetNameText(swigCPtr), true);
   return ret;
  }

  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetName(swigCPtr, nStrref);
  }

  public byte GetLevelAdjustment() {
    byte ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetLevelAdjustment(swigCPtr);
   return ret;
  }

  public void SetLevelAdjustment(byte nLevelAdjustment) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetLevelAdjustment(swigCPtr, nLevelAdjustment);
  }

  public ushort GetFeatRequired() {
    ushort ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetFeatRequired(swigCPtr);
   return ret;
  }

  public void SetFeatRequired(ushort nFeatRequired) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetFeatRequired(swigCPtr, nFeatRequired);
  }

  public uint GetSpellRequired() {
    uint ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetSpellRequired(swigCPtr);
   return ret;
  }

  public void SetSpellRequired(uint nSpellRequired) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetSpellRequired(swigCPtr, nSpellRequired);
  }

  public ushort GetAssociatedSpell() {
    ushort ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetAssociatedSpell(swigCPtr);
   return ret;
  }

  public void SetAssociatedSpell(ushort nAssociatedSpell) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetAssociatedSpell(swigCPtr, nAssociatedSpell);
  }

  public ushort GetImprovedMetamagicFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetImprovedMetamagicFeat(swigCPtr);
   return ret;
  }

  public void SetImprovedMetamagicFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetImprovedMetamagicFeat(swigCPtr, nFeat);
  }

  public byte GetImprovedLevelAdjustment() {
    byte ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetImprovedLevelAdjustment(swigCPtr);
   return ret;
  }

  public void SetImprovedLevelAdjustment(byte nLevelAdj) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetImprovedLevelAdjustment(swigCPtr, nLevelAdj);
  }

  /// <summary>
  /// Bits and MetaExcludes are unsigned 32-bit values passed through unchanged; this class does not
  /// interpret them.
  /// </summary>
  public uint GetBits() {
    uint ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetBits(swigCPtr);
   return ret;
  }

  public void SetBits(uint nBits) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetBits(swigCPtr, nBits);
  }

  public uint GetMetaExcludes() {
    uint ret = NWN2RulesLibPINVOKE.CNWMetamagic_GetMetaExcludes(swigCPtr);
   return ret;
  }

  public void SetMetaExcludes(uint nMetaExcludes) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetMetaExcludes(swigCPtr, nMetaExcludes);
  }

  public CResRef GetIconPrefix() {
    // The returned resref is borrowed (ownership false), so disposing it does not delete the
    // native resref; GetIconSuffix works the same way.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWMetamagic_GetIconPrefix(swigCPtr), false);
   return ret;
  }

  public void SetIconPrefix(CResRef resrefIcon) {
    // A null resref is sent as a zero handle; any exception the native call recorded is rethrown
    // as soon as the call returns.
    NWN2RulesLibPINVOKE.CNWMetamagic_SetIconPrefix(swigCPtr, CResRef.getCPtr(resrefIcon));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CResRef GetIconSuffix() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWMetamagic_GetIconSuffix(swigCPtr), false);
   return ret;
  }

  public void SetIconSuffix(CResRef resrefIcon) {
    NWN2RulesLibPINVOKE.CNWMetamagic_SetIconSuffix(swigCPtr, CResRef.getCPtr(resrefIcon));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
