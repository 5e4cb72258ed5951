/*
 * Wraps a native rules object in a managed class whose methods each forward one call through
 * NWN2RulesLibPINVOKE, passing the stored native pointer first; static methods pass no instance at
 * all. Object-returning getters turn a zero native pointer into null and otherwise wrap it in a
 * new managed object built with ownership false, while a few text getters build their CExoString
 * with ownership true. Calls that pass CExoString, CResRef, vector or raw pointer arguments mostly
 * check SWIGPendingException afterwards and rethrow whatever the native side raised. Lifetime runs
 * through Dispose, reached either explicitly or from the finalizer, and the native object is
 * deleted only when this wrapper owns it. Several First/Next and setter/getter pairs keep their
 * state in the native object behind swigCPtr, so their results depend on the order of calls on one
 * instance.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds nothing but a native pointer and an ownership flag; IDisposable lets a caller free an
/// owned native object at a known point instead of waiting for the finalizer.
/// </summary>
public class CNWRules : IDisposable {
  /// <summary>
  /// HandleRef ties the native pointer to this wrapper, so the wrapper is not collected while a
  /// P/Invoke call that received it is still running. After Dispose it is a zero handle, and every
  /// instance method then passes a null native pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when Dispose must delete the native object. It is cleared before deletion, so a
  /// second Dispose, or the finalizer after an explicit Dispose, cannot delete the same object
  /// twice.
  /// </summary>
  protected bool swigCMemOwn;
  
  /// <summary>
  /// Adopts an existing native pointer; cMemoryOwn decides whether this wrapper will delete it.
  /// Being internal, only code in this assembly can wrap raw pointers this way.
  /// </summary>
  internal CNWRules(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  /// <summary>
  /// Unwraps a wrapper for passing to native calls; a null wrapper gives a zero handle instead of
  /// throwing, so null reaches native code as a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(CNWRules obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  
  /// <summary>
  /// Reached when the wrapper is collected without being disposed; it frees an owned native object
  /// through the same path as an explicit Dispose.
  /// </summary>
  ~CNWRules() {
    Dispose();
  }
  
  /// <summary>
  /// Deletes only when the pointer is non-zero and owned; a borrowed pointer is simply dropped.
  /// Being virtual, subclasses can extend the release.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // Set false before the delete call, so any re-entry sees the object as not owned.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWRules(swigCPtr);
    }
    // Runs whether or not a delete happened, so a disposed wrapper always ends up holding a zero
    // handle.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    // No finalization is needed once the handle is cleared; when Dispose runs from the finalizer
    // this call has no further effect.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Creates a fresh native rules object and passes true for ownership, so Dispose or the finalizer
  /// deletes it.
  /// </summary>
  public CNWRules() : this(NWN2RulesLibPINVOKE.new_CNWRules(), true) {
  }

  public CNWBaseItem GetBaseItem(int nBaseItemID) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetBaseItem(swigCPtr, nBaseItemID);
    // A zero native pointer becomes null, so callers must check for null. Otherwise the pointer is
    // wrapped with ownership false, unlike the true this class's public constructor passes.
    CNWBaseItem ret = (cPtr == IntPtr.Zero) ? null : new CNWBaseItem(cPtr, false);
    return ret;
  }

  public CNWArmorRuleStats GetArmorRulesStats(int nRuleStatsID) {
    // The ID is not range-checked here; any bounds apply only on the native side.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetArmorRulesStats(swigCPtr, nRuleStatsID);
    CNWArmorRuleStats ret = (cPtr == IntPtr.Zero) ? null : new CNWArmorRuleStats(cPtr, false);
    return ret;
  }

  public uint GetExperienceLevel(byte nLevel) {
    // Plain value passed straight back, so there is no null case.
    uint ret = NWN2RulesLibPINVOKE.CNWRules_GetExperienceLevel(swigCPtr, nLevel);
    return ret;
  }

  public CNWSpell GetSpell(uint nSpellID) {
    // Spell IDs are uint here but ushort in GetSortedSpellID and the Compare methods, so a sorted
    // ID widens without loss when passed back in.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSpell(swigCPtr, nSpellID);
    CNWSpell ret = (cPtr == IntPtr.Zero) ? null : new CNWSpell(cPtr, false);
    return ret;
  }

  public CNWSpell GetSpellFromMetaType(int nMetaType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSpellFromMetaType(swigCPtr, nMetaType);
    CNWSpell ret = (cPtr == IntPtr.Zero) ? null : new CNWSpell(cPtr, false);
    return ret;
  }

  public int GetNumSpells() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSpells(swigCPtr);
    return ret;
  }

  public void SortSpells() {
    // Returns nothing; any ordering it produces stays inside the native object rather than coming
    // back to the caller.
    NWN2RulesLibPINVOKE.CNWRules_SortSpells(swigCPtr);
  }

  public ushort GetSortedSpellID(int nSortedSpellIndex) {
    // The index is an int and the result a ushort, which converts to the uint GetSpell takes
    // without loss.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetSortedSpellID(swigCPtr, nSortedSpellIndex);
    return ret;
  }

  public int GetNumSortedSpellIDs() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSortedSpellIDs(swigCPtr);
    return ret;
  }

  public int GetGroupedSpellListSize() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetGroupedSpellListSize(swigCPtr);
    return ret;
  }

  public NWN2_GroupedSpellSublist GetGroupedSpellListAtIndex(int nIndex) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetGroupedSpellListAtIndex(swigCPtr, nIndex);
    // Same null-or-wrap handling; the index is not checked against GetGroupedSpellListSize before
    // the native call.
    NWN2_GroupedSpellSublist ret = (cPtr == IntPtr.Zero) ? null : new NWN2_GroupedSpellSublist(cPtr, false);
    return ret;
  }

  public NWN2_GroupedSpellSublist GetGroupedSpellList(CExoString sGroup) {
    // The group name goes across as its native pointer; a null sGroup becomes a zero pointer
    // through getCPtr.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetGroupedSpellList(swigCPtr, CExoString.getCPtr(sGroup));
    NWN2_GroupedSpellSublist ret = (cPtr == IntPtr.Zero) ? null : new NWN2_GroupedSpellSublist(cPtr, false);
    // Rethrows an exception raised during the native call; the wrapper built on the line above is
    // then simply discarded.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CNWSpellTargetingUI GetSpellTargetingUI(int nIndex) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSpellTargetingUI(swigCPtr, nIndex);
    CNWSpellTargetingUI ret = (cPtr == IntPtr.Zero) ? null : new CNWSpellTargetingUI(cPtr, false);
    return ret;
  }

  public int GetSpellcraftRequiredToScribeSpell(ushort nSpellID) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetSpellcraftRequiredToScribeSpell(swigCPtr, nSpellID);
    return ret;
  }

  /// <summary>
  /// Static, so no instance pointer is sent and no CNWRules object is needed; the class byte and
  /// both IDs reach native code as given.
  /// </summary>
  public static int CompareSpellLevelForClass(byte nClass, ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellLevelForClass(nClass, nSpellID1, nSpellID2);
    return ret;
  }

  /// <summary>
  /// This and the Compare methods after it are static, take two ushort spell IDs and return the
  /// native int unchanged.
  /// </summary>
  public static int CompareSpellBardLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellBardLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellClericLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellClericLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellDruidLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellDruidLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellPaladinLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellPaladinLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellRangerLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellRangerLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellSorcererLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellSorcererLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellWizardLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellWizardLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellWarlockLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellWarlockLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public static int CompareSpellInnateLevel(ushort nSpellID1, ushort nSpellID2) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareSpellInnateLevel(nSpellID1, nSpellID2);
    return ret;
  }

  public void CacheDifficultySettingFromServer(int nDifficultySetting) {
    // Any value kept lives in the native object behind swigCPtr; this wrapper has no fields
    // besides the pointer and the ownership flag.
    NWN2RulesLibPINVOKE.CNWRules_CacheDifficultySettingFromServer(swigCPtr, nDifficultySetting);
  }

  public int GetCacheDifficultySettingFromServer() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetCacheDifficultySettingFromServer(swigCPtr);
    return ret;
  }

  public byte GetNumClasses() {
    // Counts come back as bytes, so at most 255; GetRace, GetSubRace and GetSkill take ushort
    // indices, so a byte loop counter widens into them without loss.
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumClasses(swigCPtr);
    return ret;
  }

  public CNWClass GetClass(byte nClass) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetClass(swigCPtr, nClass);
    CNWClass ret = (cPtr == IntPtr.Zero) ? null : new CNWClass(cPtr, false);
    return ret;
  }

  public byte GetNumRaces() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumRaces(swigCPtr);
    return ret;
  }

  public CNWRace GetRace(ushort nRace) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetRace(swigCPtr, nRace);
    CNWRace ret = (cPtr == IntPtr.Zero) ? null : new CNWRace(cPtr, false);
    return ret;
  }

  public byte GetNumSubRaces() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSubRaces(swigCPtr);
    return ret;
  }

  public CNWSubRace GetSubRace(ushort nSubRace) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSubRace(swigCPtr, nSubRace);
    CNWSubRace ret = (cPtr == IntPtr.Zero) ? null : new CNWSubRace(cPtr, false);
    return ret;
  }

  public int GetNumSubRacesForRace(ushort nRace) {
    // Returns an int, while the overall GetNumSubRaces returns a byte.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSubRacesForRace(swigCPtr, nRace);
    return ret;
  }

  public CNWSubRace GetSubRaceOfRace(ushort nRace, ushort nSubRace) {
    // Both indices are sent as given; no check against GetNumSubRacesForRace happens here.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSubRaceOfRace(swigCPtr, nRace, nSubRace);
    CNWSubRace ret = (cPtr == IntPtr.Zero) ? null : new CNWSubRace(cPtr, false);
    return ret;
  }

  public byte GetNumSkills() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSkills(swigCPtr);
    return ret;
  }

  public CNWSkill GetSkill(ushort nSkill) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSkill(swigCPtr, nSkill);
    CNWSkill ret = (cPtr == IntPtr.Zero) ? null : new CNWSkill(cPtr, false);
    return ret;
  }

  public sbyte GetAttributeRaceAdj(ATTRIBUTE eAttribute, ushort nRace, ushort nSubRace) {
    // The ATTRIBUTE value crosses as its int; the sbyte result can range from -128 to 127, so
    // negative values are possible.
    sbyte ret = NWN2RulesLibPINVOKE.CNWRules_GetAttributeRaceAdj(swigCPtr, (int)eAttribute, nRace, nSubRace);
    return ret;
  }

  public byte GetSpellLevelMinAbilityScore(byte nSpellLevel) {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetSpellLevelMinAbilityScore(swigCPtr, nSpellLevel);
    return ret;
  }

  public sbyte GetAttributeModifier(sbyte nAttribute) {
    // Both sides are sbyte: attribute values above 127 cannot be passed, and the result lies
    // between -128 and 127.
    sbyte ret = NWN2RulesLibPINVOKE.CNWRules_GetAttributeModifier(swigCPtr, nAttribute);
    return ret;
  }

  public CNWCraftPotion GetCraftPotion(ushort nCraftPotion) {
    // Lookup index is a ushort while GetNumCraftPotions returns a byte; the same holds for the
    // distill, breakdown and mounted-skill pairs below.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetCraftPotion(swigCPtr, nCraftPotion);
    CNWCraftPotion ret = (cPtr == IntPtr.Zero) ? null : new CNWCraftPotion(cPtr, false);
    return ret;
  }

  public byte GetNumCraftPotions() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumCraftPotions(swigCPtr);
    return ret;
  }

  public CNWCraftDistill GetCraftDistill(ushort nCraftDistill) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetCraftDistill(swigCPtr, nCraftDistill);
    CNWCraftDistill ret = (cPtr == IntPtr.Zero) ? null : new CNWCraftDistill(cPtr, false);
    return ret;
  }

  public byte GetNumCraftDistills() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumCraftDistills(swigCPtr);
    return ret;
  }

  public CNWCraftBreakDown GetCraftBreakdown(ushort nCraftBrkDn) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetCraftBreakdown(swigCPtr, nCraftBrkDn);
    CNWCraftBreakDown ret = (cPtr == IntPtr.Zero) ? null : new CNWCraftBreakDown(cPtr, false);
    return ret;
  }

  public byte GetNumCraftBreakdowns() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumCraftBreakdowns(swigCPtr);
    return ret;
  }

  public CNWCharBackground GetCharBackground(uint nBackgroundID) {
    // Background IDs are uint here and in GetFeatFromCharBackground, while GetNumCharBackgrounds
    // returns a byte.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetCharBackground(swigCPtr, nBackgroundID);
    CNWCharBackground ret = (cPtr == IntPtr.Zero) ? null : new CNWCharBackground(cPtr, false);
    return ret;
  }

  public byte GetNumCharBackgrounds() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumCharBackgrounds(swigCPtr);
    return ret;
  }

  public ushort GetFeatFromCharBackground(uint nBackgroundID) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetFeatFromCharBackground(swigCPtr, nBackgroundID);
    return ret;
  }

  public CNWSkillMounted GetSkillMounted(ushort nSkillMounted) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetSkillMounted(swigCPtr, nSkillMounted);
    CNWSkillMounted ret = (cPtr == IntPtr.Zero) ? null : new CNWSkillMounted(cPtr, false);
    return ret;
  }

  public byte GetNumSkillMounteds() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSkillMounteds(swigCPtr);
    return ret;
  }

  public ushort GetSkillMountedMatch(CExoString psTemplateName) {
    // Passes the template name's native pointer; unlike GetFeatByConstant, no pending native
    // exception is checked afterwards.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetSkillMountedMatch(swigCPtr, CExoString.getCPtr(psTemplateName));
    return ret;
  }

  public byte CalcPointCost(sbyte nStatValue) {
    // Takes a signed stat value and returns an unsigned byte cost, so the result cannot be
    // negative.
    byte ret = NWN2RulesLibPINVOKE.CNWRules_CalcPointCost(swigCPtr, nStatValue);
    return ret;
  }

  public CNWDomain GetDomain(ushort nDomain) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetDomain(swigCPtr, nDomain);
    CNWDomain ret = (cPtr == IntPtr.Zero) ? null : new CNWDomain(cPtr, false);
    return ret;
  }

  public byte GetNumDomains() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetNumDomains(swigCPtr);
    return ret;
  }

  public static byte GetFeatExpansionLevel(ushort nFeat) {
    // These expansion-level lookups are static and need no instance; each passes its ID and
    // returns the native byte.
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetFeatExpansionLevel(nFeat);
    return ret;
  }

  public static byte GetSkillExpansionLevel(ushort nSkill) {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetSkillExpansionLevel(nSkill);
    return ret;
  }

  public static byte GetClassExpansionLevel(byte nClass) {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetClassExpansionLevel(nClass);
    return ret;
  }

  public static byte GetSpellExpansionLevel(uint nSpellId) {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetSpellExpansionLevel(nSpellId);
    return ret;
  }

  public static byte GetFamiliarExpansionLevel(byte nFamiliar, int bAnimalCompanion) {
    // bAnimalCompanion is an int, not a bool, and is forwarded unchanged.
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetFamiliarExpansionLevel(nFamiliar, bAnimalCompanion);
    return ret;
  }

  public void SetMaxLevel(byte nExpansionLevel) {
    // Writes into the native object; GetMaxLevel reads through the same swigCPtr, so values are
    // per native instance.
    NWN2RulesLibPINVOKE.CNWRules_SetMaxLevel(swigCPtr, nExpansionLevel);
  }

  public byte GetMaxLevel() {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetMaxLevel(swigCPtr);
    return ret;
  }

  public CNWFeat GetFeat(ushort nFeat) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetFeat(swigCPtr, nFeat);
    CNWFeat ret = (cPtr == IntPtr.Zero) ? null : new CNWFeat(cPtr, false);
    return ret;
  }

  public CNWFeat GetUnsafeFeat(ushort nFeat) {
    // Same wrapping as GetFeat, but it calls a different native entry point.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetUnsafeFeat(swigCPtr, nFeat);
    CNWFeat ret = (cPtr == IntPtr.Zero) ? null : new CNWFeat(cPtr, false);
    return ret;
  }

  public CNWFeat GetFeatByConstant(CExoString sConstant) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetFeatByConstant(swigCPtr, CExoString.getCPtr(sConstant));
    CNWFeat ret = (cPtr == IntPtr.Zero) ? null : new CNWFeat(cPtr, false);
    // Rethrows any exception raised while the native side handled sConstant.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ushort GetNumFeats() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetNumFeats(swigCPtr);
    return ret;
  }

  public CExoString GetMasterFeatNameText(sbyte nMasterFeat) {
    // Wrapped with ownership true, unlike the false used by GetBloodEffect and the CResRef
    // getters.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRules_GetMasterFeatNameText(swigCPtr, nMasterFeat), true);
    return ret;
  }

  public CExoString GetMasterFeatDescriptionText(sbyte nMasterFeat) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRules_GetMasterFeatDescriptionText(swigCPtr, nMasterFeat), true);
    return ret;
  }

  public CResRef GetMasterFeatIcon(sbyte nMasterFeat) {
    // Wrapped with ownership false even though the native call hands back a fresh pointer value
    // each time.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWRules_GetMasterFeatIcon(swigCPtr, nMasterFeat), false);
    return ret;
  }

  public ushort GetMasterFeatFirstSubFeat(sbyte nMasterFeat) {
    // Starts a walk over sub-feats of nMasterFeat.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetMasterFeatFirstSubFeat(swigCPtr, nMasterFeat);
    return ret;
  }

  public ushort GetMasterFeatNextSubFeat() {
    // Takes no argument beside the instance, so the position it continues from lives in the native
    // object set up by GetMasterFeatFirstSubFeat; interleaving two walks on one instance shares
    // that position.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetMasterFeatNextSubFeat(swigCPtr);
    return ret;
  }

  public ushort GetSortedFeatID(ushort nFeatIndex) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetSortedFeatID(swigCPtr, nFeatIndex);
    return ret;
  }

  public ushort GetNumSortedFeats() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetNumSortedFeats(swigCPtr);
    return ret;
  }

  public void SortFeats() {
    // Returns nothing; sorted results are read back only through GetSortedFeatID and
    // GetNumSortedFeats.
    NWN2RulesLibPINVOKE.CNWRules_SortFeats(swigCPtr);
  }

  public int GetNumMetamagics() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumMetamagics(swigCPtr);
    return ret;
  }

  public byte GetMetaMagicLevelCost(uint nMetaTypes, NWN2_CreatureStatsCore pStats) {
    // pStats goes as a native pointer; a null pStats is sent as zero through getCPtr.
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetMetaMagicLevelCost(swigCPtr, nMetaTypes, NWN2_CreatureStatsCore.getCPtr(pStats));
    return ret;
  }

  public CNWMetamagic GetMetaMagicInfo(uint nMetaType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetMetaMagicInfo(swigCPtr, nMetaType);
    CNWMetamagic ret = (cPtr == IntPtr.Zero) ? null : new CNWMetamagic(cPtr, false);
    return ret;
  }

  public uint GetFirstMetaMagicType(uint nMetaTypes) {
    // Receives the whole nMetaTypes value and starts a walk.
    uint ret = NWN2RulesLibPINVOKE.CNWRules_GetFirstMetaMagicType(swigCPtr, nMetaTypes);
    return ret;
  }

  public uint GetNextMetaMagicType() {
    // Like GetMasterFeatNextSubFeat, it carries only the instance pointer, so it depends on an
    // earlier GetFirstMetaMagicType on the same instance.
    uint ret = NWN2RulesLibPINVOKE.CNWRules_GetNextMetaMagicType(swigCPtr);
    return ret;
  }

  public CResRef GetMetaMagicIconPrefix(uint nMetaType) {
    // Prefix and suffix both come back wrapped with ownership false.
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWRules_GetMetaMagicIconPrefix(swigCPtr, nMetaType), false);
    return ret;
  }

  public CResRef GetMetaMagicIconSuffix(uint nMetaType) {
    CResRef ret = new CResRef(NWN2RulesLibPINVOKE.CNWRules_GetMetaMagicIconSuffix(swigCPtr, nMetaType), false);
    return ret;
  }

  public static int CompareFeatName(SWIGTYPE_p_void elem1, SWIGTYPE_p_void elem2) {
    // Static and takes two opaque pointer wrappers; null wrappers become zero pointers.
    int ret = NWN2RulesLibPINVOKE.CNWRules_CompareFeatName(SWIGTYPE_p_void.getCPtr(elem1), SWIGTYPE_p_void.getCPtr(elem2));
    return ret;
  }

  public ushort GetFirstFeatIdxByCategory(FEAT_CATEGORY nCategory) {
    // The FEAT_CATEGORY value crosses as its int; GetNextFeatIdxByCategory then continues from
    // state held in the native object.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetFirstFeatIdxByCategory(swigCPtr, (int)nCategory);
    return ret;
  }

  public ushort GetNextFeatIdxByCategory() {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetNextFeatIdxByCategory(swigCPtr);
    return ret;
  }

  public ushort GetCosmopolitanFeatFromSkill(int nSkill) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetCosmopolitanFeatFromSkill(swigCPtr, nSkill);
    return ret;
  }

  public ushort GetExtraSpellSlotFeat(byte nClass, int nSpellLevel) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetExtraSpellSlotFeat(swigCPtr, nClass, nSpellLevel);
    return ret;
  }

  public ushort GetPracticedSpellcasterFeat(byte nClass) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetPracticedSpellcasterFeat(swigCPtr, nClass);
    return ret;
  }

  public ushort GetArmoredCasterFeat(byte nClass) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetArmoredCasterFeat(swigCPtr, nClass);
    return ret;
  }

  public int GetPowerAtkDmgFeatIdx(ushort nTgtRace) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetPowerAtkDmgFeatIdx(swigCPtr, nTgtRace);
    return ret;
  }

  public int IsFeatUseable(byte nWISBase, ushort nFeat) {
    // nWISBase is a byte, so values above 255 cannot be passed; the int result is returned
    // unchanged.
    int ret = NWN2RulesLibPINVOKE.CNWRules_IsFeatUseable(swigCPtr, nWISBase, nFeat);
    return ret;
  }

  public ushort RollDice(byte nNumberOfDice, byte nSides) {
    // Both counts are bytes, so at most 255 dice of 255 sides can be requested; a full sum of
    // that, 255 × 255 = 65025, still fits in the ushort result.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_RollDice(swigCPtr, nNumberOfDice, nSides);
    return ret;
  }

  public DIE_ROLL_MODE GetDieRollMode() {
    // The native int is cast to DIE_ROLL_MODE without a range check, so an undefined value still
    // comes back typed as that enum.
    DIE_ROLL_MODE ret = (DIE_ROLL_MODE)NWN2RulesLibPINVOKE.CNWRules_GetDieRollMode(swigCPtr);
    return ret;
  }

  public void SetDieRollMode(DIE_ROLL_MODE nDieRollMode) {
    // Sends the enum's int value; nothing here rejects a value outside the defined members.
    NWN2RulesLibPINVOKE.CNWRules_SetDieRollMode(swigCPtr, (int)nDieRollMode);
  }

  public float GetSpellRange(int nRangeType) {
    float ret = NWN2RulesLibPINVOKE.CNWRules_GetSpellRange(swigCPtr, nRangeType);
    return ret;
  }

  public int GetDifficultyOption(int nOption, int nDifficultyLevel) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetDifficultyOption(swigCPtr, nOption, nDifficultyLevel);
    return ret;
  }

  public int GetWeightedDamageAmount(int nDamageDealt, int nMaxPossibleDamage, int bPCvsNPC, int bNPCvsPC, int nDamageWeight) {
    // The b-prefixed flags are ints rather than bools and are passed unchanged, like the other
    // arguments.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetWeightedDamageAmount(swigCPtr, nDamageDealt, nMaxPossibleDamage, bPCvsNPC, bNPCvsPC, nDamageWeight);
    return ret;
  }

  public ushort GetHighestAvailableLevelOfFeat(ushort nFeatID) {
    // Highest and lowest lookups take the same ushort feat ID and return a ushort.
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetHighestAvailableLevelOfFeat(swigCPtr, nFeatID);
    return ret;
  }

  public ushort GetLowestAvailableLevelOfFeat(ushort nFeatID) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetLowestAvailableLevelOfFeat(swigCPtr, nFeatID);
    return ret;
  }

  public CNWSpell GetFeatSpell(ushort nFeatID, ushort nSubFeatID) {
    // Same null-or-wrap handling; both IDs are forwarded unchecked.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetFeatSpell(swigCPtr, nFeatID, nSubFeatID);
    CNWSpell ret = (cPtr == IntPtr.Zero) ? null : new CNWSpell(cPtr, false);
    return ret;
  }

  public CTwoDimArrays Get2DArrays() {
    // Returns the native table set wrapped with ownership false, or null for a zero pointer.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_Get2DArrays(swigCPtr);
    CTwoDimArrays ret = (cPtr == IntPtr.Zero) ? null : new CTwoDimArrays(cPtr, false);
    return ret;
  }

  public int GetDeityIndex(CExoString sDeityName) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetDeityIndex(swigCPtr, CExoString.getCPtr(sDeityName));
    // Rethrows any exception raised while the native side handled sDeityName.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CExoString GetDeityText(int n2DAIndex) {
    // Wrapped with ownership true, like the master-feat texts.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRules_GetDeityText(swigCPtr, n2DAIndex), true);
    return ret;
  }

  public void ReloadAll() {
    // Returns nothing; wrappers handed out earlier keep the native pointers they were built with,
    // and this call does not update them.
    NWN2RulesLibPINVOKE.CNWRules_ReloadAll(swigCPtr);
  }

  public int GetDamageIndexFromFlags(uint nDamageFlags) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetDamageIndexFromFlags(swigCPtr, nDamageFlags);
    return ret;
  }

  public int GetACModForCreatureSize(int nSize) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetACModForCreatureSize(swigCPtr, nSize);
    return ret;
  }

  public int GetAttackModForCreatureSize(int nSize) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetAttackModForCreatureSize(swigCPtr, nSize);
    return ret;
  }

  public int GetNumClassPackages() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumClassPackages(swigCPtr);
    return ret;
  }

  public NWN2_ClassPackage GetClassPackage(int nClassPackage) {
    // Index goes across unchecked; a zero pointer still becomes null.
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetClassPackage(swigCPtr, nClassPackage);
    NWN2_ClassPackage ret = (cPtr == IntPtr.Zero) ? null : new NWN2_ClassPackage(cPtr, false);
    return ret;
  }

  public int GetNumBloodTypes() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumBloodTypes(swigCPtr);
    return ret;
  }

  public SWIGTYPE_p_NWN2_BloodType GetBloodType(int nBloodType) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetBloodType(swigCPtr, nBloodType);
    // Same null-or-wrap handling, here into an opaque pointer wrapper.
    SWIGTYPE_p_NWN2_BloodType ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_NWN2_BloodType(cPtr, false);
    return ret;
  }

  public CExoString GetBloodEffect(int nBloodType, int bLowViolence, int bCriticalHit) {
    // Wrapped with ownership false, unlike GetDeityText and the master-feat texts.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWRules_GetBloodEffect(swigCPtr, nBloodType, bLowViolence, bCriticalHit), false);
    return ret;
  }

  public int GetNumDamageLevels() {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetNumDamageLevels(swigCPtr);
    return ret;
  }

  public DamageLevelInfo GetDamageLevelInfo(int nDamageLevel) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CNWRules_GetDamageLevelInfo(swigCPtr, nDamageLevel);
    DamageLevelInfo ret = (cPtr == IntPtr.Zero) ? null : new DamageLevelInfo(cPtr, false);
    return ret;
  }

  public int GetIsSpellLevelValid(byte nSpellLevel) {
    // The validity checks from here on return int, not bool, and forward the native value
    // unchanged.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsSpellLevelValid(swigCPtr, nSpellLevel);
    return ret;
  }

  public int GetIsSpellSchoolValid(byte nSchool) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsSpellSchoolValid(swigCPtr, nSchool);
    return ret;
  }

  public int GetIsClassValid(byte nClass) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsClassValid(swigCPtr, nClass);
    return ret;
  }

  public int GetIsExperienceLevelValid(byte nLevel) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsExperienceLevelValid(swigCPtr, nLevel);
    return ret;
  }

  public int GetIsRaceValid(ushort nRace) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsRaceValid(swigCPtr, nRace);
    return ret;
  }

  public int GetIsSubRaceValid(ushort nSubRace) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsSubRaceValid(swigCPtr, nSubRace);
    return ret;
  }

  public int GetIsSkillValid(ushort nSkill) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsSkillValid(swigCPtr, nSkill);
    return ret;
  }

  public int GetIsSpellValid(uint nSpellID) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsSpellValid(swigCPtr, nSpellID);
    return ret;
  }

  public int GetIsFeatValid(ushort nFeat) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsFeatValid(swigCPtr, nFeat);
    return ret;
  }

  public int GetIsDomainValid(ushort nDomain) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsDomainValid(swigCPtr, nDomain);
    return ret;
  }

  public int GetIsDomainIndexValid(byte nDomainIdx) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsDomainIndexValid(swigCPtr, nDomainIdx);
    return ret;
  }

  public int GetIsBaseItemValid(int nBaseItemID) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsBaseItemValid(swigCPtr, nBaseItemID);
    return ret;
  }

  public int GetIsArmorRuleStatsIDValid(int nRuleStatsID) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsArmorRuleStatsIDValid(swigCPtr, nRuleStatsID);
    return ret;
  }

  public int GetIsClassPackageValid(int nClassPackage) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsClassPackageValid(swigCPtr, nClassPackage);
    return ret;
  }

  public int GetIsBloodTypeValid(int nBloodType) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsBloodTypeValid(swigCPtr, nBloodType);
    return ret;
  }

  public int GetIsDamageLevelValid(int nDamageLevel) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsDamageLevelValid(swigCPtr, nDamageLevel);
    return ret;
  }

  public int GetFeatHasCombatStyleAltFeat(ushort nFeat, SWIGTYPE_p_unsigned_short nCombatStyle, SWIGTYPE_p_unsigned_short nAltFeat) {
    // The two ushort pointer wrappers go as raw native pointers; a pending native exception is
    // rethrown once the call returns.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetFeatHasCombatStyleAltFeat(swigCPtr, nFeat, SWIGTYPE_p_unsigned_short.getCPtr(nCombatStyle), SWIGTYPE_p_unsigned_short.getCPtr(nAltFeat));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint CalculateProjecileTravelTime(byte nProjectilePathType, SWIGTYPE_p_Vector3 vSource, SWIGTYPE_p_Vector3 vTarget) {
    // Both vectors go as native pointers, with null wrappers turned into zero pointers; the uint
    // result comes back only if no native exception is pending.
    uint ret = NWN2RulesLibPINVOKE.CNWRules_CalculateProjecileTravelTime(swigCPtr, nProjectilePathType, SWIGTYPE_p_Vector3.getCPtr(vSource), SWIGTYPE_p_Vector3.getCPtr(vTarget));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public byte GetProjectileTypeFromDamageType(byte nDamageType) {
    byte ret = NWN2RulesLibPINVOKE.CNWRules_GetProjectileTypeFromDamageType(swigCPtr, nDamageType);
    return ret;
  }

  public int GetDamageTypeFromDamageTypeFlag(int nDamageTypeFlag) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetDamageTypeFromDamageTypeFlag(swigCPtr, nDamageTypeFlag);
    return ret;
  }

  public int GetDamageTypeFlagFromDamageType(int nDamageType) {
    // Converts in the opposite direction to GetDamageTypeFromDamageTypeFlag, both returning int.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetDamageTypeFlagFromDamageType(swigCPtr, nDamageType);
    return ret;
  }

  public uint CalculateMundaneProjectileTimeToTarget(SWIGTYPE_p_Vector3 vSource, SWIGTYPE_p_Vector3 vTarget, int bThrownWeapon) {
    // bThrownWeapon is an int forwarded unchanged; pending native exceptions are rethrown as in
    // CalculateProjecileTravelTime.
    uint ret = NWN2RulesLibPINVOKE.CNWRules_CalculateMundaneProjectileTimeToTarget(swigCPtr, SWIGTYPE_p_Vector3.getCPtr(vSource), SWIGTYPE_p_Vector3.getCPtr(vTarget), bThrownWeapon);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetIsToggleModeValid(int nToggleMode) {
    // The toggle-mode calls below all take the mode as an int and pass it unchecked.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsToggleModeValid(swigCPtr, nToggleMode);
    return ret;
  }

  public ushort GetToggleModeFeatID(int nToggleMode) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetToggleModeFeatID(swigCPtr, nToggleMode);
    return ret;
  }

  public ushort GetToggleModeSkillID(int nToggleMode) {
    ushort ret = NWN2RulesLibPINVOKE.CNWRules_GetToggleModeSkillID(swigCPtr, nToggleMode);
    return ret;
  }

  public int GetIsToggleModeTypeFeat(int nToggleMode) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsToggleModeTypeFeat(swigCPtr, nToggleMode);
    return ret;
  }

  public int GetIsToggleModeTypeSkill(int nToggleMode) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsToggleModeTypeSkill(swigCPtr, nToggleMode);
    return ret;
  }

  public void SetToggleModeFeatID(int nToggleMode, ushort FeatID) {
    // Writes into the native object; GetToggleModeFeatID reads through the same swigCPtr.
    NWN2RulesLibPINVOKE.CNWRules_SetToggleModeFeatID(swigCPtr, nToggleMode, FeatID);
  }

  public void SetToggleModeSkillID(int nToggleMode, ushort nSkillID) {
    NWN2RulesLibPINVOKE.CNWRules_SetToggleModeSkillID(swigCPtr, nToggleMode, nSkillID);
  }

  public void GetToggleModeIcon(int nToggleMode, CResRef cIconResRef) {
    // Returns nothing: the caller passes an existing CResRef, whose native pointer is what the
    // native call receives; a null cIconResRef becomes a zero pointer.
    NWN2RulesLibPINVOKE.CNWRules_GetToggleModeIcon(swigCPtr, nToggleMode, CResRef.getCPtr(cIconResRef));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public void GetToggleModeToolTipText(int nToggleMode, CExoString sText) {
    // Same shape as GetToggleModeIcon, with a caller-supplied CExoString as the only channel for
    // output.
    NWN2RulesLibPINVOKE.CNWRules_GetToggleModeToolTipText(swigCPtr, nToggleMode, CExoString.getCPtr(sText));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetToggleModeForCombatMode(int nCombatMode) {
    // Maps a combat mode to a toggle mode; GetCombatModeForToggleMode below maps the other way.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetToggleModeForCombatMode(swigCPtr, nCombatMode);
    return ret;
  }

  public int GetCombatModeForToggleMode(int nToggleMode) {
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetCombatModeForToggleMode(swigCPtr, nToggleMode);
    return ret;
  }

  public int GetIsCombatModeUsedInRoundInitialization(int nCombatMode) {
    // Returns the native int unchanged, like the other GetIs checks.
    int ret = NWN2RulesLibPINVOKE.CNWRules_GetIsCombatModeUsedInRoundInitialization(swigCPtr, nCombatMode);
    return ret;
  }

}

}
