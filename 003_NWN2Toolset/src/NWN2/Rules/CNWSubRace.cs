/*
 * Wraps a native subrace record as a subclass of CNWRace. It adds the base race, ECL, subrace ID,
 * appearance index and several string fields: color table, icon, banner and constant names. The
 * constructor hands the base class an upcast pointer and keeps the subrace pointer for its own
 * calls. Dispose deletes the subrace side first and then passes control to the base. The setters
 * that take a CExoString check for a recorded native error and rethrow it, and the integer setters
 * do not.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWSubRace : CNWRace {
  /// <summary>
  /// This handle is kept apart from the base class handle because the base class receives the
  /// pointer only after it goes through CNWSubRaceUpcast.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The pointer is converted before the base constructor runs, and cMemoryOwn is passed to the
  /// base because this class declares no ownership flag of its own.
  /// </summary>
  internal CNWSubRace(IntPtr cPtr, bool cMemoryOwn) : base(NWN2RulesLibPINVOKE.CNWSubRaceUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWSubRace obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWSubRace() {
    Dispose();
  }

  public override void Dispose() {
    // This uses the inherited swigCMemOwn flag and clears it before the native delete, so when
    // base.Dispose runs below, it finds the flag already false.
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWSubRace(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
    // The base cleanup runs last, after this class has zeroed its own handle and suppressed
    // finalization.
    base.Dispose();
  }

  public CNWSubRace() : this(NWN2RulesLibPINVOKE.new_CNWSubRace(), true) {
  }

  public int GetBaseRace() {
    int ret = NWN2RulesLibPINVOKE.CNWSubRace_GetBaseRace(swigCPtr);
    return ret;
  }

  public void SetBaseRace(int nRace) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetBaseRace(swigCPtr, nRace);
  }

  public int GetECL() {
    int ret = NWN2RulesLibPINVOKE.CNWSubRace_GetECL(swigCPtr);
    return ret;
  }

  public void SetECL(int nECL) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetECL(swigCPtr, nECL);
  }

  public CNWSubRace.SUBRACE_TYPE GetSubraceID() {
    // The cast follows declaration order: 0 becomes GOLD_DWARF, 48 becomes GRAYORC and -1 becomes
    // INVALID_SUBRACE_TYPE.
    CNWSubRace.SUBRACE_TYPE ret = (CNWSubRace.SUBRACE_TYPE)NWN2RulesLibPINVOKE.CNWSubRace_GetSubraceID(swigCPtr);
    return ret;
  }

  public void SetSubraceID(CNWSubRace.SUBRACE_TYPE nID) {
    // The enum is sent as its integer value, so INVALID_SUBRACE_TYPE goes as -1 and
    // NUMBER_OF_SUBRACES goes as 49.
    NWN2RulesLibPINVOKE.CNWSubRace_SetSubraceID(swigCPtr, (int)nID);
  }

  public void SetColor2DAName(CExoString s) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetColor2DAName(swigCPtr, CExoString.getCPtr(s));
    // The native side records errors instead of throwing them across the boundary, and this check
    // turns a recorded error into a managed exception once the call returns.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString GetColor2DAName() {
    // The returned wrapper does not own the native string, and it is built even when the pointer
    // is zero, so it is never null.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSubRace_GetColor2DAName(swigCPtr), false);
    return ret;
  }

  public int GetAppearanceIndex() {
    int ret = NWN2RulesLibPINVOKE.CNWSubRace_GetAppearanceIndex(swigCPtr);
    return ret;
  }

  public void SetAppearanceIndex(int nApp) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetAppearanceIndex(swigCPtr, nApp);
  }

  public CExoString GetSubRaceIconName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSubRace_GetSubRaceIconName(swigCPtr), false);
    return ret;
  }

  public void SetSubRaceIconName(CExoString str) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetSubRaceIconName(swigCPtr, CExoString.getCPtr(str));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString GetSubRaceBannerName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSubRace_GetSubRaceBannerName(swigCPtr), false);
    return ret;
  }

  public void SetSubRaceBannerName(CExoString str) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetSubRaceBannerName(swigCPtr, CExoString.getCPtr(str));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString GetSubRaceConstant() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSubRace_GetSubRaceConstant(swigCPtr), false);
    return ret;
  }

  public void SetSubRaceConstant(CExoString str) {
    NWN2RulesLibPINVOKE.CNWSubRace_SetSubRaceConstant(swigCPtr, CExoString.getCPtr(str));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The real subraces run from 0 to 48, and NUMBER_OF_SUBRACES comes after them, so its value of
  /// 49 equals their count. INVALID_SUBRACE_TYPE is set explicitly to -1 so that it cannot collide
  /// with any real value.
  /// </summary>
  public enum SUBRACE_TYPE {
    GOLD_DWARF,
    GRAY_DWARF,
    SHIELD_DWARF,
    DROW,
    MOON_ELF,
    SUN_ELF,
    WILD_ELF,
    WOOD_ELF,
    DEEP_GNOME,
    ROCK_GNOME,
    GHOSTWISE_HALF,
    LIGHTFOOT_HALF,
    STRONGHEART_HALF,
    ASSIMAR,
    TIEFLING,
    HALFELF,
    HALFORC,
    HUMAN,
    AIR_GENASI,
    EARTH_GENASI,
    FIRE_GENASI,
    WATER_GENASI,
    ABERRATION,
    ANIMAL,
    BEAST,
    CONSTRUCT,
    HUMANOID_GOBLINOID,
    HUMANOID_MONSTROUS,
    HUMANOID_ORC,
    HUMANOID_REPTILIAN,
    ELEMENTAL,
    FEY,
    GIANT,
    OUTSIDER,
    SHAPECHANGER,
    UNDEAD,
    VERMIN,
    OOZE,
    DRAGON,
    MAGICAL_BEAST,
    INCORPOREAL,
    GITHYANKI,
    GITHZERI,
    HALFDROW,
    PLANT,
    HAGSPAWN,
    HALFCELESTIAL,
    YUANTI,
    GRAYORC,
    NUMBER_OF_SUBRACES,
    INVALID_SUBRACE_TYPE = -1
  }

}

}
