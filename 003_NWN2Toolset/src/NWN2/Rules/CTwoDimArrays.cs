/*
 * Wraps a native rules object that holds a set of two-dimensional tables behind a disposable
 * managed class. Construction either creates a native instance and takes ownership of it, or wraps
 * an existing pointer with an ownership flag chosen by the caller. Each method passes the stored
 * handle to a matching static entry point on NWN2RulesLibPINVOKE. Table getters turn a returned
 * pointer into a C2DA wrapper that is not marked as owning it, or into null for a zero pointer.
 * Dispose or the finalizer releases an owned native object at most once and then clears the handle
 * to zero.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CTwoDimArrays : IDisposable {
  /// <summary>
  /// GetTable casts these members to int, so each value is its position in this list:
  /// TDI_APPEARANCE is 0, TDI_GENDER is 1, and TDI_MAX is 106, the count of the members before it.
  /// Inserting, removing or reordering members shifts every later value. The native side would then
  /// receive different numbers for the same names.
  /// </summary>
  public enum TwoDAIdentifier {
    TDI_APPEARANCE,
    TDI_GENDER,
    TDI_SURFACEMATERIAL,
    TDI_AREATRANSITION,
    TDI_PERSISTENTVISUALEFFECT,
    TDI_CREATURESPEED,
    TDI_DOORTYPES,
    TDI_GENERICDOORS,
    TDI_PLACEABLES,
    TDI_IPRP_SPELLS,
    TDI_IPRP_LIGHT,
    TDI_IPRP_COLOR,
    TDI_IPRP_MELEE,
    TDI_ITEMPROPDEF,
    TDI_ITEMPROPS,
    TDI_CREATURESIZE,
    TDI_ARMOR_VISUALS,
    TDI_ARMOR_STATS,
    TDI_PORTRAIT,
    TDI_PART,
    TDI_TILECOLOR,
    TDI_LIGHTCOLOR,
    TDI_REPLACETEXTURE,
    TDI_TAILMODEL,
    TDI_WINGMODEL,
    TDI_CURSOR,
    TDI_ACTIONS,
    TDI_AMBIENTMUSIC,
    TDI_AMBIENTSOUND,
    TDI_FOOTSTEPSOUNDS,
    TDI_APPEARANCESOUNDS,
    TDI_WEAPONSOUNDS,
    TDI_DEFAULTACSOUNDS,
    TDI_AMMUNITIONTYPES,
    TDI_KEYMAP,
    TDI_PLACEABLESOUNDS,
    TDI_EFFECTICONS,
    TDI_LOADHINTS,
    TDI_SWEARFILTER,
    TDI_STATESCRIPTS,
    TDI_VISUALEFFECT,
    TDI_TRAP,
    TDI_SPELLSCHOOL,
    TDI_POISON,
    TDI_DISEASE,
    TDI_REPADJUSTMENTS,
    TDI_FRACTIONALCR,
    TDI_CATEGORY,
    TDI_EXCITEDDURATION,
    TDI_RESTDURATION,
    TDI_ENCOUNTERDIFFICULTY,
    TDI_IPRP_MONSTERDAMAGE,
    TDI_ASSOCIATESANIMALCOMPANION,
    TDI_ASSOCIATESFAMILIAR,
    TDI_IPRP_DAMAGE,
    TDI_SKILLVSITEMCOST,
    TDI_IPRP_BONUSCOST,
    TDI_IPRP_SRCOST,
    TDI_IPRP_NEG5COST,
    TDI_IPRP_ARCSPELL,
    TDI_ENCUMBRANCE,
    TDI_PARTSBELT,
    TDI_PARTSBICEP,
    TDI_PARTSCHEST,
    TDI_PARTSFOOT,
    TDI_PARTSFOREARM,
    TDI_PARTSHAND,
    TDI_PARTSLEGS,
    TDI_PARTSNECK,
    TDI_PARTSPELVIS,
    TDI_PARTSSHIN,
    TDI_PARTSSHOULDER,
    TDI_PARTSROBE,
    TDI_ITEMVALUE,
    TDI_XPBASE,
    TDI_RANGES,
    TDI_POLYMORPH,
    TDI_ONHIT,
    TDI_ONHITSPELL,
    TDI_ONHITDURATION,
    TDI_DAMAGEHITVISUAL,
    TDI_IPRP_ACMODTYPE,
    TDI_IPRP_WEIGHTINC,
    TDI_BODYBAG,
    TDI_IPRP_FEATS,
    TDI_IPRP_BONUSHP,
    TDI_COMBATANIMS,
    TDI_STANDARDANIMS,
    TDI_TILES,
    TDI_METATILES,
    TDI_TREES,
    TDI_ICONS,
    TDI_COLORS,
    TDI_SCRIPT_SETS,
    TDI_SKYRING,
    TDI_EMOTES,
    TDI_DMGREDUCTIONS,
    TDI_IPRP_MATERIALS,
    TDI_IPRP_DMGTYPES,
    TDI_IPRP_ALIGNGRP,
    TDI_IPRP_VISUALFX,
    TDI_FTEXT_STYLES,
    TDI_DEITIES,
    TDI_TEXTURESTILEFLOOR,
    TDI_TEXTURESTILECEILING,
    TDI_TEXTURESTILEWALL,
    TDI_MAX
  } ;

  /// <summary>
  /// Native pointer paired with this wrapper. HandleRef keeps the wrapper reachable until a native
  /// call that receives it returns, so the finalizer cannot release the object in the middle of a
  /// call. Dispose resets it to a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object itself. Dispose clears it before the
  /// delete, so a second Dispose, or the finalizer after an explicit Dispose, cannot delete twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer without allocating anything. Pass true only if this wrapper
  /// should delete the object on Dispose; pass false when something else manages its lifetime.
  /// </summary>
  internal CTwoDimArrays(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Unwraps a wrapper into its raw handle for native calls. A null wrapper maps to a zero handle
  /// rather than throwing, so callers can forward an optional object unchanged.
  /// </summary>
  internal static HandleRef getCPtr(CTwoDimArrays obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization. It reuses the
  /// same release path, so an owned native object left undisposed is still deleted when the garbage
  /// collector finalizes this wrapper.
  /// </summary>
  ~CTwoDimArrays() {
    Dispose();
  }

  /// <summary>
  /// Safe to call more than once: after the first call the handle is zero and the ownership flag is
  /// false, so later calls skip the native delete. Subclasses that override it must keep that
  /// single-release behaviour.
  /// </summary>
  public virtual void Dispose() {
    // Both conditions are required. A zero handle has nothing to free, and a wrapper built with
    // cMemoryOwn false must never delete memory it does not own.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      // Cleared before the native delete, not after. If the delete throws, the flag already blocks
      // the finalizer from trying the same delete again.
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CTwoDimArrays(swigCPtr);
    }
    // The handle is cleared even when nothing was deleted. Every later method call therefore
    // passes a zero handle instead of a pointer that may already be freed.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    // Once Dispose has run, the finalizer has no remaining work. Suppressing it saves a
    // finalization pass and prevents a late second call.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// nLevel is a byte, so only levels 0 to 255 can be requested. The byte result comes back from
  /// the native call unchanged, with no checks or conversion here.
  /// </summary>
  public byte GetEpicFortSaveBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEpicFortSaveBonus(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Same pattern as GetEpicFortSaveBonus: one byte level in, and the native byte result is
  /// returned unchanged.
  /// </summary>
  public byte GetEpicRefSaveBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEpicRefSaveBonus(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Same pattern as the other epic save getters. The level and the result are both bytes and are
  /// passed straight through.
  /// </summary>
  public byte GetEpicWillSaveBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEpicWillSaveBonus(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Same byte-in, byte-out pattern as the epic save getters, applied to the attack bonus entry
  /// point.
  /// </summary>
  public byte GetEpicAttackBonus(byte nLevel) {
    byte ret = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEpicAttackBonus(swigCPtr, nLevel);
    return ret;
  }

  /// <summary>
  /// Creates a fresh native instance and passes true for ownership. An object built this way must
  /// be disposed, or left to the finalizer, for the native memory to be released.
  /// </summary>
  public CTwoDimArrays() : this(NWN2RulesLibPINVOKE.new_CTwoDimArrays(), true) {
  }

  /// <summary>
  /// Forwards to the native loader and returns its int result as is. The code assigns no meaning to
  /// that value, so callers must interpret it themselves.
  /// </summary>
  public int Load2DArrays() {
    int ret = NWN2RulesLibPINVOKE.CTwoDimArrays_Load2DArrays(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Counterpart of Load2DArrays that also returns the native int result unchanged. It acts on the
  /// tables, not on this wrapper: the handle and the ownership flag stay as they are, so Dispose is
  /// still needed afterwards.
  /// </summary>
  public int UnLoad2DArrays() {
    int ret = NWN2RulesLibPINVOKE.CTwoDimArrays_UnLoad2DArrays(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Generic lookup by identifier, as an alternative to the named getters below. The enum is cast
  /// to its int position, so GetTable(TwoDAIdentifier.TDI_GENDER) sends 1. Nothing here checks the
  /// range; any int, including TDI_MAX or a value cast from outside the enum, is forwarded as is.
  /// </summary>
  public C2DA GetTable(CTwoDimArrays.TwoDAIdentifier eTable) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTable(swigCPtr, (int)eTable);
    // A zero pointer becomes null rather than a wrapper around nothing, so callers must
    // null-check. A non-zero pointer is wrapped with false, the same flag that in this class's own
    // constructor means Dispose skips the native delete.
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Selects a cost table by a byte index, so the indices 0 to 255 are all that can be requested.
  /// The index is forwarded without validation, and the result follows the same null-or-non-owning
  /// wrapping as GetTable.
  /// </summary>
  public C2DA GetIPRPCostTable(byte nCostTable) {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIPRPCostTable(swigCPtr, nCostTable);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Dedicated getter with no arguments. Each call builds a new C2DA wrapper, so two calls never
  /// return the same managed reference even if the native pointer is the same.
  /// </summary>
  public C2DA GetAppearanceTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAppearanceTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// No-argument getter. A zero pointer from the native call yields null; any other pointer yields
  /// a new C2DA wrapper.
  /// </summary>
  public C2DA GetGenderTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetGenderTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetSurfaceMaterialTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetSurfaceMaterialTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetVisualEffectTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetVisualEffectTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// No argument: the native entry point alone decides which table comes back, and a zero result
  /// becomes null.
  /// </summary>
  public C2DA GetPersistentVisualEffectTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPersistentVisualEffectTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetCreatureSpeedTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetCreatureSpeedTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetDoorTypesTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDoorTypesTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetGenericDoorsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetGenericDoorsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPlaceablesTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPlaceablesTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Area transition getter. It follows the same pattern: a null check on the pointer, then a new
  /// wrapper passed false for ownership.
  /// </summary>
  public C2DA GetAreaTransitionTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAreaTransitionTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Takes no cost-table index, unlike GetIPRPCostTable. It calls its own native entry point and
  /// wraps the result the same way.
  /// </summary>
  public C2DA GetIPRPSpells() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIPRPSpells(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetLightTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetLightTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetIPRPColor() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIPRPColor(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetIPRPMelee() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIPRPMelee(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemPropDefTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemPropDefTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemPropsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemPropsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetCreatureSizeTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetCreatureSizeTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Encumbrance table getter. Null means the native side returned a zero pointer for this table.
  /// </summary>
  public C2DA GetEncumbranceTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEncumbranceTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPortraitTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPortraitTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The parts getters each call a separate native entry point per body part; GetPartsRobe and
  /// GetPartsBelt through GetPartsShoulder follow the same pattern.
  /// </summary>
  public C2DA GetPartsChest() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsChest(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetSpellSchoolTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetSpellSchoolTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetTrapTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTrapTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetLightColorTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetLightColorTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Damage table getter. Its wrapper, like every wrapper returned here, is created with the
  /// ownership flag false.
  /// </summary>
  public C2DA GetDamageTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDamageTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsRobe() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsRobe(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemValueTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemValueTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetArmorVisualsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetArmorVisualsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Calls the ArmorRules entry point. The enum has no member of that name; the code pairs this
  /// getter with no identifier, so GetTable is not shown to be interchangeable with it.
  /// </summary>
  public C2DA GetArmorRulesTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetArmorRulesTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetDmgReductionsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDmgReductionsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemPropsMaterialsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemPropsMaterialsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemPropsDmgTypesTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemPropsDmgTypesTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemPropsAlignGroupsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemPropsAlignGroupsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetItemPropsVisualFXTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetItemPropsVisualFXTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Effect icons getter. Null means a zero native pointer; otherwise a new wrapper is returned.
  /// </summary>
  public C2DA GetEffectIconsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEffectIconsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetTileColorTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTileColorTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetReplaceTextureTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetReplaceTextureTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetTailModelTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTailModelTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetWingModelTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetWingModelTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetCursorTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetCursorTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetActionsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetActionsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetAmbientMusicTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAmbientMusicTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetAmbientSoundTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAmbientSoundTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetFootstepSoundsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetFootstepSoundsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetAppearanceSoundsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAppearanceSoundsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetWeaponSoundsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetWeaponSoundsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetDefaultACSoundsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDefaultACSoundsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetAmmunitionTypesTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAmmunitionTypesTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetKeymapTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetKeymapTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPlaceableSoundsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPlaceableSoundsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetLoadHintsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetLoadHintsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetSwearFilterTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetSwearFilterTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Floating text styles getter. It has no Table suffix in its name but behaves exactly like the
  /// other getters.
  /// </summary>
  public C2DA GetFloatingTextStyles() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetFloatingTextStyles(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetStateScriptsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetStateScriptsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPoisonTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPoisonTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetDiseaseTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDiseaseTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetRepAdjustmentsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetRepAdjustmentsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetFractionalCRTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetFractionalCRTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetEncounterDifficultyTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEncounterDifficultyTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetCategoryTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetCategoryTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetExcitedDurationTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetExcitedDurationTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetRestDurationTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetRestDurationTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// First of the per-part getters listed after GetPartsChest and GetPartsRobe. Each has its own
  /// native entry point and no index argument.
  /// </summary>
  public C2DA GetPartsBelt() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsBelt(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsBicep() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsBicep(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsFoot() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsFoot(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsForearm() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsForearm(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsHand() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsHand(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsLegs() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsLegs(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsNeck() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsNeck(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsPelvis() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsPelvis(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsShin() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsShin(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPartsShoulder() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPartsShoulder(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// XP base table getter, wrapped with the same null check and the same ownership flag false.
  /// </summary>
  public C2DA GetXpBase() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetXpBase(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetAssociatesAnimalCompanionTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAssociatesAnimalCompanionTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetAssociatesFamiliarTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetAssociatesFamiliarTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Skill-versus-item-cost getter. Null comes back when the native call returns a zero pointer.
  /// </summary>
  public C2DA GetSkillVsItemCostTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetSkillVsItemCostTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetRangesTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetRangesTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetPolymorphTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetPolymorphTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetDamageHitVisualTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDamageHitVisualTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetBodyBagTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetBodyBagTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetIPRPFeatsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIPRPFeatsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Monster damage getter. A new wrapper is built on every call.
  /// </summary>
  public C2DA GetMonsterDamageTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetMonsterDamageTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetOnHitTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetOnHitTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetOnHitSpellTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetOnHitSpellTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetOnHitDurationTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetOnHitDurationTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetACModTypeTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetACModTypeTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetWeightIncTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetWeightIncTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Arcane spell failure getter. Like the others, it takes no argument and returns null for a zero
  /// pointer.
  /// </summary>
  public C2DA GetArcaneSpellFailureTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetArcaneSpellFailureTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetIPRPBonusHP() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIPRPBonusHP(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetScriptSets() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetScriptSets(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetCombatAnimations() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetCombatAnimations(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetStandardAnimations() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetStandardAnimations(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The tile, metatile and tree getters that follow share this pattern. Each wraps its native
  /// pointer without taking ownership.
  /// </summary>
  public C2DA GetTiles() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTiles(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetMetaTiles() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetMetaTiles(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetTrees() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTrees(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetIconsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetIconsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetColorsTable() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetColorsTable(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetSkyRing() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetSkyRing(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetEmotes() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetEmotes(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Deities getter, one of four whose names end in 2DA. The suffix changes nothing about how the
  /// result is obtained or wrapped.
  /// </summary>
  public C2DA GetDeities2DA() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetDeities2DA(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetTexturesTileFloor2DA() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTexturesTileFloor2DA(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  public C2DA GetTexturesTileCeiling2DA() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTexturesTileCeiling2DA(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Last table getter. After Dispose it still runs but passes a zero handle, as every method here
  /// does.
  /// </summary>
  public C2DA GetTexturesTileWall2DA() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.CTwoDimArrays_GetTexturesTileWall2DA(swigCPtr);
    C2DA ret = (cPtr == IntPtr.Zero) ? null : new C2DA(cPtr, false);
    return ret;
  }

}

}
