/*
 * Wraps a native character background record, reading and writing its fields through
 * NWN2RulesLibPINVOKE with the stored native pointer. Each setter writes to the same native object
 * the getters read, and no value is cached on the managed side. Names and descriptions are held as
 * int references, and separate calls return owned CExoString text. Dispose and the finalizer share
 * one path that deletes the native object only when this wrapper created it.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWCharBackground : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when the public constructor allocated the native object. Only then does Dispose delete
  /// it.
  /// </summary>
  protected bool swigCMemOwn;

  internal CNWCharBackground(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWCharBackground obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWCharBackground() {
    Dispose();
  }

  public virtual void Dispose() {
    // Clearing the flag first keeps a repeated Dispose or the finalizer from deleting twice.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWCharBackground(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Starts at -1 for CHAR_BACKGROUND_INVALID, so CHAR_BACKGROUND_NONE is 0,
  /// CHAR_BACKGROUND_WIZARDS_APPRENTICE is 12 and CHAR_BACKGROUND_COUNT is 13. GetType casts the
  /// native int into this enum and SetType casts back, so these numbers must match the native ones.
  /// </summary>
  public enum CHAR_BACKGROUND {
    CHAR_BACKGROUND_INVALID = -1,
    CHAR_BACKGROUND_NONE,
    CHAR_BACKGROUND_BULLY,
    CHAR_BACKGROUND_COMPLEX,
    CHAR_BACKGROUND_DEVOUT,
    CHAR_BACKGROUND_FARMER,
    CHAR_BACKGROUND_LADYSMAN,
    CHAR_BACKGROUND_THEFLIRT,
    CHAR_BACKGROUND_MILITIA,
    CHAR_BACKGROUND_NATURAL_LEADER,
    CHAR_BACKGROUND_TALETELLER,
    CHAR_BACKGROUND_TROUBLEMAKER,
    CHAR_BACKGROUND_WILDCHILD,
    CHAR_BACKGROUND_WIZARDS_APPRENTICE,
    CHAR_BACKGROUND_COUNT
  }

  public CNWCharBackground() : this(NWN2RulesLibPINVOKE.new_CNWCharBackground(), true) {
  }

  /// <summary>
  /// Declared without override, so this hides object.GetType. Called through a CNWCharBackground
  /// reference it returns the background enum, but called through an object reference it still
  /// returns the System.Type.
  /// </summary>
  public CHAR_BACKGROUND GetType() {
    CHAR_BACKGROUND ret = (CHAR_BACKGROUND)NWN2RulesLibPINVOKE.CNWCharBackground_GetType(swigCPtr);
    return ret;
  }

  public void SetType(CHAR_BACKGROUND eType) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetType(swigCPtr, (int)eType);
  }

  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetName(swigCPtr);
    return ret;
  }

  public CExoString GetNameText() {
    // Owned CExoString built by a separate native call. The int from GetName is not used here.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCharBackground_GetNameText(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Takes the same int form that GetName returns.
  /// </summary>
  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetName(swigCPtr, nStrref);
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetDescription(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Owned CExoString, freed when the returned wrapper is disposed.
  /// </summary>
  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCharBackground_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetDescription(swigCPtr, nStrref);
  }

  public int GetMinAttackBonus() {
    int ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetMinAttackBonus(swigCPtr);
    return ret;
  }

  public void SetMinAttackBonus(int nMinAttackBonus) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetMinAttackBonus(swigCPtr, nMinAttackBonus);
  }

  /// <summary>
  /// ATTRIBUTE is cast to int for the native call. The getters return byte while SetMinAttribute
  /// and SetMaxAttribute take sbyte, so a setter accepts -128 to 127 and a getter reports 0 to 255.
  /// </summary>
  public byte GetMinAttribute(ATTRIBUTE eAttribute) {
    byte ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetMinAttribute(swigCPtr, (int)eAttribute);
    return ret;
  }

  public void SetMinAttribute(ATTRIBUTE eAttribute, sbyte nMinAttributeValue) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetMinAttribute(swigCPtr, (int)eAttribute, nMinAttributeValue);
  }

  public byte GetMaxAttribute(ATTRIBUTE eAttribute) {
    byte ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetMaxAttribute(swigCPtr, (int)eAttribute);
    return ret;
  }

  public void SetMaxAttribute(ATTRIBUTE eAttribute, sbyte nMaxAttributeValue) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetMaxAttribute(swigCPtr, (int)eAttribute, nMaxAttributeValue);
  }

  /// <summary>
  /// nIndex is a byte and is passed to native code without a bounds check here.
  /// </summary>
  public byte GetOrPrereqClass(byte nIndex) {
    byte ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetOrPrereqClass(swigCPtr, nIndex);
    return ret;
  }

  public void SetOrPrereqClass(byte nIndex, byte nPrereqClass) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetOrPrereqClass(swigCPtr, nIndex, nPrereqClass);
  }

  public int GetGender() {
    int ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetGender(swigCPtr);
    return ret;
  }

  public void SetGender(int nGender) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetGender(swigCPtr, nGender);
  }

  public ushort GetDisplayFeat() {
    ushort ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetDisplayFeat(swigCPtr);
    return ret;
  }

  public void SetDisplayFeat(ushort nFeat) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetDisplayFeat(swigCPtr, nFeat);
  }

  public ushort GetFeatGained() {
    ushort ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetFeatGained(swigCPtr);
    return ret;
  }

  public void SetFeatGained(ushort nFeat) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetFeatGained(swigCPtr, nFeat);
  }

  public sbyte GetMasterFeatGained() {
    sbyte ret = NWN2RulesLibPINVOKE.CNWCharBackground_GetMasterFeatGained(swigCPtr);
    return ret;
  }

  public void SetMasterFeatGained(sbyte nMasterFeat) {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetMasterFeatGained(swigCPtr, nMasterFeat);
  }

  public CResRef GetIcon() {
    // The icon comes back as an owned CResRef, freed when the returned wrapper is disposed.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWCharBackground_GetIcon(swigCPtr), true);
    return ret;
  }

  public void SetIcon(CResRef nIcon) {
    // A null icon is passed as a zero pointer through getCPtr. Any exception the native setter
    // recorded is rethrown right after the call.
    NWN2RulesLibPINVOKE.CNWCharBackground_SetIcon(swigCPtr, CResRef.getCPtr(nIcon));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int IsRemoved() {
    int ret = NWN2RulesLibPINVOKE.CNWCharBackground_IsRemoved(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Takes no argument. IsRemoved reads the result back as an int.
  /// </summary>
  public void SetIsRemoved() {
    NWN2RulesLibPINVOKE.CNWCharBackground_SetIsRemoved(swigCPtr);
  }

}

}
