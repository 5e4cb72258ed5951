/*
 * Wraps a native combat-information object in a managed class, and each getter and setter is one
 * P/Invoke call on the stored native pointer. The wrapper holds a HandleRef and an ownership flag.
 * A wrapper made by the public constructor owns its native object and deletes it on Dispose or
 * finalization. A wrapper made with the flag false only points at memory that is freed elsewhere.
 * The attack and damage modifier lists are filled by passing CCombatInformationNode pointers in.
 * The whole state is written to or read from a GFF resource struct through SaveData and LoadData.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CCombatInformation : IDisposable {
  /// <summary>
  /// The native pointer is held in a HandleRef, which keeps the managed object alive for the length
  /// of each native call that receives it. Dispose resets it to a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose clears it before deleting,
  /// so a second Dispose or the finalizer cannot delete the object twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer. Pass false for memory owned elsewhere, so that Dispose will
  /// not delete it.
  /// </summary>
  internal CCombatInformation(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Converts a wrapper into the handle that native calls expect. A null wrapper becomes a zero
  /// handle, so passing null sends a null pointer instead of throwing here.
  /// </summary>
  internal static HandleRef getCPtr(CCombatInformation obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose, so an owned native object that was never disposed is still deleted when the
  /// wrapper is collected.
  /// </summary>
  ~CCombatInformation() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when the handle is non-zero and owned, then zeroes the handle
  /// in every case. Later calls on this instance pass a zero pointer to the native side.
  /// SuppressFinalize stops the finalizer from repeating the work.
  /// </summary>
  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CCombatInformation(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allocates a new native object and takes ownership of it, so the caller should Dispose it when
  /// finished.
  /// </summary>
  public CCombatInformation() : this(NWN2RulesLibPINVOKE.new_CCombatInformation(), true) {
  }

  /// <summary>
  /// Resets the native object. The wrapper caches no field values, so every getter called
  /// afterwards reads the native values directly.
  /// </summary>
  public void Reset() {
    NWN2RulesLibPINVOKE.CCombatInformation_Reset(swigCPtr);
  }

  public void SetNumAttacks(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetNumAttacks(swigCPtr, nValue);
  }

  public byte GetNumAttacks() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetNumAttacks(swigCPtr);
    return ret;
  }

  public void SetSpellResistance(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetSpellResistance(swigCPtr, nValue);
  }

  public byte GetSpellResistance() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetSpellResistance(swigCPtr);
    return ret;
  }

  public void SetArcaneSpellFailure(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetArcaneSpellFailure(swigCPtr, nValue);
  }

  public byte GetArcaneSpellFailure() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetArcaneSpellFailure(swigCPtr);
    return ret;
  }

  public void SetArmorCheckPenalty(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetArmorCheckPenalty(swigCPtr, nValue);
  }

  public byte GetArmorCheckPenalty() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetArmorCheckPenalty(swigCPtr);
    return ret;
  }

  public void SetUnarmedDamageDice(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetUnarmedDamageDice(swigCPtr, nValue);
  }

  public byte GetUnarmedDamageDice() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetUnarmedDamageDice(swigCPtr);
    return ret;
  }

  public void SetUnarmedDamageDie(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetUnarmedDamageDie(swigCPtr, nValue);
  }

  public byte GetUnarmedDamageDie() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetUnarmedDamageDie(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The index is passed to the native side unchecked by this wrapper, and the same holds for the
  /// other indexed creature damage accessors.
  /// </summary>
  public void SetCreatureDamageDice(byte nIndex, byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetCreatureDamageDice(swigCPtr, nIndex, nValue);
  }

  public byte GetCreatureDamageDice(byte nIndex) {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetCreatureDamageDice(swigCPtr, nIndex);
    return ret;
  }

  public void SetCreatureDamageDie(byte nIndex, byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetCreatureDamageDie(swigCPtr, nIndex, nValue);
  }

  public byte GetCreatureDamageDie(byte nIndex) {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetCreatureDamageDie(swigCPtr, nIndex);
    return ret;
  }

  public void SetCreatureDamageModifier(byte nIndex, byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetCreatureDamageModifier(swigCPtr, nIndex, nValue);
  }

  public sbyte GetCreatureDamageModifier(sbyte nIndex) {
    sbyte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetCreatureDamageModifier(swigCPtr, nIndex);
    return ret;
  }

  public void SetOnHandCriticalHitRange(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOnHandCriticalHitRange(swigCPtr, nValue);
  }

  public byte GetOnHandCriticalHitRange() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandCriticalHitRange(swigCPtr);
    return ret;
  }

  public void SetOnHandCriticalHitMultiplier(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOnHandCriticalHitMultiplier(swigCPtr, nValue);
  }

  public byte GetOnHandCriticalHitMultiplier() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandCriticalHitMultiplier(swigCPtr);
    return ret;
  }

  public void SetOnHandAttackModifier(sbyte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOnHandAttackModifier(swigCPtr, nValue);
  }

  public sbyte GetOnHandAttackModifier() {
    sbyte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandAttackModifier(swigCPtr);
    return ret;
  }

  public void SetOnHandDamageModifier(sbyte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOnHandDamageModifier(swigCPtr, nValue);
  }

  public sbyte GetOnHandDamageModifier() {
    sbyte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandDamageModifier(swigCPtr);
    return ret;
  }

  public void SetOffHandCriticalHitRange(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandCriticalHitRange(swigCPtr, nValue);
  }

  public byte GetOffHandCriticalHitRange() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandCriticalHitRange(swigCPtr);
    return ret;
  }

  public void SetOffHandCriticalHitMultiplier(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandCriticalHitMultiplier(swigCPtr, nValue);
  }

  public byte GetOffHandCriticalHitMultiplier() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandCriticalHitMultiplier(swigCPtr);
    return ret;
  }

  public void SetOffHandAttackModifier(sbyte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandAttackModifier(swigCPtr, nValue);
  }

  public sbyte GetOffHandAttackModifier() {
    sbyte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandAttackModifier(swigCPtr);
    return ret;
  }

  public void SetOffHandDamageModifier(sbyte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandDamageModifier(swigCPtr, nValue);
  }

  public sbyte GetOffHandDamageModifier() {
    sbyte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandDamageModifier(swigCPtr);
    return ret;
  }

  public void SetOnHandObject(uint oidObject) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOnHandObject(swigCPtr, oidObject);
  }

  public uint GetOnHandObject() {
    uint ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandObject(swigCPtr);
    return ret;
  }

  public void SetOffHandObject(uint oidObject) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandObject(swigCPtr, oidObject);
  }

  public uint GetOffHandObject() {
    uint ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandObject(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Equipment and state flags cross the boundary as int, not bool, so callers get the native
  /// integer unchanged.
  /// </summary>
  public int GetOnHandWeaponEquipped() {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandWeaponEquipped(swigCPtr);
    return ret;
  }

  public void SetOffHandWeaponEquipped(int bValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandWeaponEquipped(swigCPtr, bValue);
  }

  public int GetOffHandWeaponEquipped() {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandWeaponEquipped(swigCPtr);
    return ret;
  }

  public void SetOffHandShieldEquipped(int bValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetOffHandShieldEquipped(swigCPtr, bValue);
  }

  public int GetOffHandShieldEquipped() {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandShieldEquipped(swigCPtr);
    return ret;
  }

  public void SetRangedWeaponEquipped(int bValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetRangedWeaponEquipped(swigCPtr, bValue);
  }

  public int GetRangedWeaponEquipped() {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_GetRangedWeaponEquipped(swigCPtr);
    return ret;
  }

  public int GetIsUnarmed() {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_GetIsUnarmed(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native int is cast to ArmorRank without validation, so a number with no matching enum
  /// member still comes back as that number.
  /// </summary>
  public CNWItem.ArmorRank GetArmorRank() {
    CNWItem.ArmorRank ret = (CNWItem.ArmorRank)NWN2RulesLibPINVOKE.CCombatInformation_GetArmorRank(swigCPtr);
    return ret;
  }

  public void SetArmorRank(CNWItem.ArmorRank eRank) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetArmorRank(swigCPtr, (int)eRank);
  }

  public int GetIsDualWielding() {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_GetIsDualWielding(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wraps the result with ownership false, so disposing it frees nothing. Null is returned when
  /// the native call gives a null pointer.
  /// </summary>
  public CExoString GetOffHandString() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CCombatInformation_GetOffHandString(swigCPtr);
    CExoString ret = (cPtr == IntPtr.Zero) ? null : new CExoString(cPtr, false);
    return ret;
  }

  public CExoString GetOnHandString() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CCombatInformation_GetOnHandString(swigCPtr);
    CExoString ret = (cPtr == IntPtr.Zero) ? null : new CExoString(cPtr, false);
    return ret;
  }

  public byte GetDamageDie() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetDamageDie(swigCPtr);
    return ret;
  }

  public void SetDamageDie(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetDamageDie(swigCPtr, nValue);
  }

  public byte GetDamageDice() {
    byte ret = NWN2RulesLibPINVOKE.CCombatInformation_GetDamageDice(swigCPtr);
    return ret;
  }

  public void SetDamageDice(byte nValue) {
    NWN2RulesLibPINVOKE.CCombatInformation_SetDamageDice(swigCPtr, nValue);
  }

  /// <summary>
  /// Returns an opaque wrapper around the native attack-modifier list, created with ownership
  /// false. It is null when the native pointer is null.
  /// </summary>
  public SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t GetAttackModList() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CCombatInformation_GetAttackModList(swigCPtr);
    SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t(cPtr, false);
    return ret;
  }

  public void ClearAttackList() {
    NWN2RulesLibPINVOKE.CCombatInformation_ClearAttackList(swigCPtr);
  }

  /// <summary>
  /// Only the node's native pointer is passed. The node's ownership flag is not changed here, so a
  /// node made with its public constructor still deletes its native object when disposed or
  /// finalized. A null node is sent as a null pointer.
  /// </summary>
  public void AddToAttackList(CCombatInformationNode pNode) {
    NWN2RulesLibPINVOKE.CCombatInformation_AddToAttackList(swigCPtr, CCombatInformationNode.getCPtr(pNode));
  }

  /// <summary>
  /// Returns a non-owning wrapper, null on a null pointer, in the same way as GetAttackModList, but
  /// for the damage-modifier list.
  /// </summary>
  public SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t GetDamageModList() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CCombatInformation_GetDamageModList(swigCPtr);
    SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t(cPtr, false);
    return ret;
  }

  public void ClearDamageList() {
    NWN2RulesLibPINVOKE.CCombatInformation_ClearDamageList(swigCPtr);
  }

  /// <summary>
  /// Passes the pointer in the same way as AddToAttackList, but into the damage list. The same
  /// ownership rule for the node applies.
  /// </summary>
  public void AddToDamageList(CCombatInformationNode pNode) {
    NWN2RulesLibPINVOKE.CCombatInformation_AddToDamageList(swigCPtr, CCombatInformationNode.getCPtr(pNode));
  }

  /// <summary>
  /// Writes this object's state into the given GFF struct. Both arguments go through getCPtr, so
  /// null arguments become null pointers. The native int result is returned unchanged.
  /// </summary>
  public int SaveData(SWIGTYPE_p_CResGFF pRes, SWIGTYPE_p_CResStruct pStruct) {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_SaveData(swigCPtr, SWIGTYPE_p_CResGFF.getCPtr(pRes), SWIGTYPE_p_CResStruct.getCPtr(pStruct));
    return ret;
  }

  /// <summary>
  /// Reads state back from a GFF struct, handling arguments the same way as SaveData. The int
  /// result is the native return value.
  /// </summary>
  public int LoadData(SWIGTYPE_p_CResGFF pRes, SWIGTYPE_p_CResStruct pStruct) {
    int ret = NWN2RulesLibPINVOKE.CCombatInformation_LoadData(swigCPtr, SWIGTYPE_p_CResGFF.getCPtr(pRes), SWIGTYPE_p_CResStruct.getCPtr(pStruct));
    return ret;
  }

}

}
