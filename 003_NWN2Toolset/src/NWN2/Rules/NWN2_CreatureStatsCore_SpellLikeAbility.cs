/*
 * Exposes a native spell-like ability entry as three properties: spell ID, readied flag and caster
 * level. Each getter and setter calls native code directly, so the managed object holds nothing
 * but the handle. The ownership flag decides whether Dispose frees the native entry. Only the
 * public constructor sets that flag.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class NWN2_CreatureStatsCore_SpellLikeAbility : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for instances made by the public constructor. Dispose clears it first, so the entry
  /// is never deleted twice.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal NWN2_CreatureStatsCore_SpellLikeAbility(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null maps to a zero handle, so native callers receive a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(NWN2_CreatureStatsCore_SpellLikeAbility obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NWN2_CreatureStatsCore_SpellLikeAbility() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_CreatureStatsCore_SpellLikeAbility(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public NWN2_CreatureStatsCore_SpellLikeAbility() : this(NWN2RulesLibPINVOKE.new_NWN2_CreatureStatsCore_SpellLikeAbility(), true) {
  }

  public ushort m_nSpellId {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SpellLikeAbility_m_nSpellId_set(swigCPtr, value);
    } 
    get {
      ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SpellLikeAbility_m_nSpellId_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Int-typed flag; the setter forwards any integer value unchanged.
  /// </summary>
  public int m_bReadied {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SpellLikeAbility_m_bReadied_set(swigCPtr, value);
    } 
    get {
      int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SpellLikeAbility_m_bReadied_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Byte-typed, so only caster levels 0 to 255 can be passed through.
  /// </summary>
  public byte m_nCasterLevel {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SpellLikeAbility_m_nCasterLevel_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_SpellLikeAbility_m_nCasterLevel_get(swigCPtr);
      return ret;
    } 
  }

}

}
