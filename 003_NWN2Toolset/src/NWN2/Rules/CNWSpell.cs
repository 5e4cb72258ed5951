/*
 * Exposes a native spell definition as a read-mostly managed wrapper. Each accessor forwards the
 * handle in swigCPtr to a CNWSpell_* entry point in NWN2RulesLibPINVOKE and converts the result:
 * plain numbers come back as is, and native strings and resource references are wrapped in
 * CExoString or CResRef. Most of those wrappers are non-owning, so they do not free native memory.
 * Sub-radial spells come back as further non-owning CNWSpell wrappers over the same native data.
 * Lifetime follows the shared pattern: the public constructor allocates and owns, the internal one
 * may borrow, and Dispose or the finalizer deletes only owned objects. A few static helpers
 * convert between values without needing any instance.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWSpell : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the duration of each native call that uses the
  /// pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, Dispose only clears the handle and leaves the native spell alive. Wrappers
  /// returned by GetSubRadialSpellPtr are built this way.
  /// </summary>
  protected bool swigCMemOwn;
  internal CNWSpell(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null spell becomes a zero handle rather than throwing.
  /// </summary>
  internal static HandleRef getCPtr(CNWSpell obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Only frees native memory for owned instances that were never disposed explicitly.
  /// </summary>
  ~CNWSpell() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // Cleared before delete_CNWSpell so that a later Dispose or finalizer run cannot delete the
      // same native object again.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWSpell(swigCPtr);
    }
    // From here on, accessors pass a zero handle to native code.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Creates and owns a new native spell, which Dispose later deletes.
  /// </summary>
  public CNWSpell() : this(NWN2RulesLibPINVOKE.new_CNWSpell(), true) {
  }

  /// <summary>
  /// The int result comes straight from native code, with no bool conversion.
  /// </summary>
  public int IsValid() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_IsValid(swigCPtr);
    return ret;
  }

  public void Invalidate() {
    NWN2RulesLibPINVOKE.CNWSpell_Invalidate(swigCPtr);
  }

  public int IsMissing() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_IsMissing(swigCPtr);
    return ret;
  }

  public void SetMissing() {
    NWN2RulesLibPINVOKE.CNWSpell_SetMissing(swigCPtr);
  }

  /// <summary>
  /// Read once from the native library when the type is initialized, then fixed for the process.
  /// </summary>
  public readonly static int nNUM_SPELL_VISUALS_PER_SPELL = NWN2RulesLibPINVOKE.CNWSpell_nNUM_SPELL_VISUALS_PER_SPELL_get();

  /// <summary>
  /// Ownership false: the CExoString views native memory that its wrapper never frees.
  /// </summary>
  public CExoString GetSpellLabel() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellLabel(swigCPtr), false);
    return ret;
  }

  public int GetSpellName() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellName(swigCPtr);
    return ret;
  }

  public uint GetSpellDescription() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellDescription(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Unlike the label getter, this result is wrapped with ownership true, so the returned
  /// CExoString frees its native string.
  /// </summary>
  public CExoString GetSpellNameText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellNameText(swigCPtr), true);
    return ret;
  }

  public CExoString GetSpellDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellDescriptionText(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Non-owning CResRef: disposing it leaves the native resource reference in place.
  /// </summary>
  public CResRef GetSpellIcon() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellIcon(swigCPtr), false);
    return ret;
  }

  public CExoString GetSpellSchoolString() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellSchoolString(swigCPtr), false);
    return ret;
  }

  public byte GetSpellSchool() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellSchool(swigCPtr);
    return ret;
  }

  public byte GetSpellRangeType() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellRangeType(swigCPtr);
    return ret;
  }

  public CExoString GetSpellComponent() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellComponent(swigCPtr), false);
    return ret;
  }

  public int GetSpellHasVerbalComponent() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellHasVerbalComponent(swigCPtr);
    return ret;
  }

  public int GetSpellHasSomaticComponent() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellHasSomaticComponent(swigCPtr);
    return ret;
  }

  public ushort GetSpellTargetType() {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellTargetType(swigCPtr);
    return ret;
  }

  public CExoString GetSpellImpactScript() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellImpactScript(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Takes the class as an argument, while the per-class getters below each read one fixed class
  /// with no argument.
  /// </summary>
  public byte GetSpellLevel(byte nClass) {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellLevel(swigCPtr, nClass);
    return ret;
  }

  public byte GetSpellBardLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellBardLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellClericLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellClericLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellDruidLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellDruidLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellPaladinLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellPaladinLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellRangerLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellRangerLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellSorcererLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellSorcererLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellWizardLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellWizardLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellWarlockLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellWarlockLevel(swigCPtr);
    return ret;
  }

  public byte GetSpellInnateLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellInnateLevel(swigCPtr);
    return ret;
  }

  public int GetIsStandardSpell() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetIsStandardSpell(swigCPtr);
    return ret;
  }

  public uint GetSpellConjureTime() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureTime(swigCPtr);
    return ret;
  }

  public ushort GetSpellConjureAnimation() {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureAnimation(swigCPtr);
    return ret;
  }

  public CResRef GetSpellConjureSoundMale() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureSoundMale(swigCPtr), false);
    return ret;
  }

  public CResRef GetSpellConjureSoundFemale() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureSoundFemale(swigCPtr), false);
    return ret;
  }

  public CResRef GetSpellConjureSoundVFX() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureSoundVFX(swigCPtr), false);
    return ret;
  }

  public CExoString GetSpellConjureSoundOverride() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureSoundOverride(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Always builds a wrapper, even when the native call returns a zero pointer. Only the plural
  /// getters below check for zero.
  /// </summary>
  public CResRef GetSpellConjureVisual(int nIdx) {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureVisual(swigCPtr, nIdx), false);
    return ret;
  }

  /// <summary>
  /// Returns null when the native side gives back a zero pointer. Otherwise it returns a non-owning
  /// CResRef over that pointer.
  /// </summary>
  public CResRef GetSpellConjureVisuals() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpell_GetSpellConjureVisuals(swigCPtr);
    // This null check gives callers a way to tell "no visuals" apart from a wrapper around a zero
    // pointer.
    CResRef ret = (cPtr == IntPtr.Zero) ? null : new CResRef(cPtr, false);
    return ret;
  }

  public CResRef GetSpellLowConjureVisuals() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpell_GetSpellLowConjureVisuals(swigCPtr);
    CResRef ret = (cPtr == IntPtr.Zero) ? null : new CResRef(cPtr, false);
    return ret;
  }

  public uint GetSpellCastTime() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellCastTime(swigCPtr);
    return ret;
  }

  public ushort GetSpellCastAnimation() {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellCastAnimation(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Like GetSpellConjureVisual, this wraps the pointer without a zero check.
  /// </summary>
  public CResRef GetSpellCastVisual(int nIdx) {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellCastVisual(swigCPtr, nIdx), false);
    return ret;
  }

  /// <summary>
  /// Null on a zero pointer, otherwise a non-owning view. It follows the same convention as
  /// GetSpellConjureVisuals.
  /// </summary>
  public CResRef GetSpellCastVisuals() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpell_GetSpellCastVisuals(swigCPtr);
    CResRef ret = (cPtr == IntPtr.Zero) ? null : new CResRef(cPtr, false);
    return ret;
  }

  public CResRef GetSpellLowCastVisuals() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpell_GetSpellLowCastVisuals(swigCPtr);
    CResRef ret = (cPtr == IntPtr.Zero) ? null : new CResRef(cPtr, false);
    return ret;
  }

  public CResRef GetSpellCastSound() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellCastSound(swigCPtr), false);
    return ret;
  }

  public int GetSpellProjectileSpawn() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileSpawn(swigCPtr);
    return ret;
  }

  public CResRef GetSpellProjectileModel() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileModel(swigCPtr), false);
    return ret;
  }

  public CExoString GetSpellProjectileSEF() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileSEF(swigCPtr), false);
    return ret;
  }

  public CExoString GetSpellLowProjectileSEF() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellLowProjectileSEF(swigCPtr), false);
    return ret;
  }

  public uint GetSpellProjectileType() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileType(swigCPtr);
    return ret;
  }

  public CResRef GetSpellProjectileSound() {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileSound(swigCPtr), false);
    return ret;
  }

  public byte GetSpellProjectileOrientationType() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileOrientationType(swigCPtr);
    return ret;
  }

  public byte GetSpellProjectileSpawnPoint() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellProjectileSpawnPoint(swigCPtr);
    return ret;
  }

  public CExoString GetSpellImpactSEF() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellImpactSEF(swigCPtr), false);
    return ret;
  }

  public CExoString GetSpellLowImpactSEF() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpell_GetSpellLowImpactSEF(swigCPtr), false);
    return ret;
  }

  public byte GetSpellImmunityType() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellImmunityType(swigCPtr);
    return ret;
  }

  public byte GetSpellImmunityItem() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellImmunityItem(swigCPtr);
    return ret;
  }

  public int GetTalentCategory() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetTalentCategory(swigCPtr);
    return ret;
  }

  public int GetTalentMaxCR() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetTalentMaxCR(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns the sub-spell as a number. GetSubRadialSpellPtr returns a wrapper for the same index.
  /// </summary>
  public ushort GetSubRadialSpell(byte nIndex) {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSubRadialSpell(swigCPtr, nIndex);
    return ret;
  }

  /// <summary>
  /// Yields null when the native call returns zero. Otherwise the wrapper is built with cMemoryOwn
  /// false, so disposing it never deletes the native spell it points to.
  /// </summary>
  public CNWSpell GetSubRadialSpellPtr(byte nIndex) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWSpell_GetSubRadialSpellPtr(swigCPtr, nIndex);
    CNWSpell ret = (cPtr == IntPtr.Zero) ? null : new CNWSpell(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Returned as a byte, so the count can only range from 0 to 255.
  /// </summary>
  public byte GetSubRadialSpellCount() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSubRadialSpellCount(swigCPtr);
    return ret;
  }

  public int GetSpellUseConcentration() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellUseConcentration(swigCPtr);
    return ret;
  }

  public uint GetSpellMasterSpell() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellMasterSpell(swigCPtr);
    return ret;
  }

  public uint GetCounterSpell1() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetCounterSpell1(swigCPtr);
    return ret;
  }

  public uint GetCounterSpell2() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetCounterSpell2(swigCPtr);
    return ret;
  }

  public byte GetUserType() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetUserType(swigCPtr);
    return ret;
  }

  public int GetSpontaneouslyCastable() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpontaneouslyCastable(swigCPtr);
    return ret;
  }

  public byte GetSpontaneouslyCastableClassReq() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpontaneouslyCastableClassReq(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The meta type is passed through as given. Any check on the value happens on the native side.
  /// </summary>
  public int GetMetamagicAllowed(uint nMetaType) {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetMetamagicAllowed(swigCPtr, nMetaType);
    return ret;
  }

  public uint GetAsMetamagic() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetAsMetamagic(swigCPtr);
    return ret;
  }

  public uint GetAltMessage() {
    uint ret = NWN2RulesLibPINVOKE.CNWSpell_GetAltMessage(swigCPtr);
    return ret;
  }

  public int GetIsEldritchInvocation() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetIsEldritchInvocation(swigCPtr);
    return ret;
  }

  public int GetIsEldritchShape() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetIsEldritchShape(swigCPtr);
    return ret;
  }

  public int GetIsEldritchEssence() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetIsEldritchEssence(swigCPtr);
    return ret;
  }

  public int GetSpellHostile() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellHostile(swigCPtr);
    return ret;
  }

  public int GetSpellFeatRaw() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellFeatRaw(swigCPtr);
    return ret;
  }

  public ushort GetSpellFeatID() {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellFeatID(swigCPtr);
    return ret;
  }

  public ushort GetSpellSubFeatID() {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellSubFeatID(swigCPtr);
    return ret;
  }

  public int GetSpellHasSubFeatID() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellHasSubFeatID(swigCPtr);
    return ret;
  }

  public int GetHasProjectile() {
    int ret = NWN2RulesLibPINVOKE.CNWSpell_GetHasProjectile(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Static: it needs no spell instance and passes only the flag value to native code.
  /// GetSpellTargetFlagForObjectType is the call for the opposite direction.
  /// </summary>
  public static byte GetObjectTypeForSpellTargetFlag(ushort nTargetType) {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetObjectTypeForSpellTargetFlag(nTargetType);
    return ret;
  }

  /// <summary>
  /// Static counterpart of GetObjectTypeForSpellTargetFlag.
  /// </summary>
  public static ushort GetSpellTargetFlagForObjectType(byte nObjectType) {
    ushort ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellTargetFlagForObjectType(nObjectType);
    return ret;
  }

  public byte GetTargetingUI() {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetTargetingUI(swigCPtr);
    return ret;
  }

  public void SetTargetingUI(byte nUI) {
    NWN2RulesLibPINVOKE.CNWSpell_SetTargetingUI(swigCPtr, nUI);
  }

  public float GetSpellRangeDistance() {
    float ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellRangeDistance(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Static check on a raw range byte, such as one returned by GetSpellRangeTypeFromString.
  /// </summary>
  public static bool IsSpellRangeTypeValid(byte nSpellRange) {
    bool ret = NWN2RulesLibPINVOKE.CNWSpell_IsSpellRangeTypeValid(nSpellRange);
    return ret;
  }

  /// <summary>
  /// Static. A null string is passed as a zero handle through CExoString.getCPtr.
  /// </summary>
  public static byte GetSpellRangeTypeFromString(CExoString sRangeStr) {
    byte ret = NWN2RulesLibPINVOKE.CNWSpell_GetSpellRangeTypeFromString(CExoString.getCPtr(sRangeStr));
    // The native side may store an exception instead of returning an error code. It is rethrown
    // here before the possibly meaningless byte is returned.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike most flag getters here, this returns a bool marshalled from native code rather than a
  /// raw int.
  /// </summary>
  public bool GetIsCastableOnDeadObjects() {
    bool ret = NWN2RulesLibPINVOKE.CNWSpell_GetIsCastableOnDeadObjects(swigCPtr);
    return ret;
  }

  public void SetIsCastableOnDeadObjects(bool b) {
    NWN2RulesLibPINVOKE.CNWSpell_SetIsCastableOnDeadObjects(swigCPtr, b);
  }

}

}
