/*
 * Exposes the fields of a native spell entry as properties: spell ID, readied flag, domain flag
 * and meta type. Each getter and setter makes its own P/Invoke call, so the managed object stores
 * no copy. The public constructor owns a fresh native object, which Dispose frees once before
 * zeroing the handle.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class NWN2_CreatureStatsCore_Spell : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Cleared by Dispose before deleting, so the native entry is freed at most once.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal NWN2_CreatureStatsCore_Spell(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NWN2_CreatureStatsCore_Spell obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NWN2_CreatureStatsCore_Spell() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_NWN2_CreatureStatsCore_Spell(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allocates and owns a new native entry; release it with Dispose or leave it to the finalizer.
  /// </summary>
  public NWN2_CreatureStatsCore_Spell() : this(NWN2RulesLibPINVOKE.new_NWN2_CreatureStatsCore_Spell(), true) {
  }

  public ushort m_nSpellId {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_nSpellId_set(swigCPtr, value);
    } 
    get {
      ushort ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_nSpellId_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Typed int rather than bool, so the setter forwards any integer, not just 0 or 1.
  /// </summary>
  public int m_bReadied {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_bReadied_set(swigCPtr, value);
    } 
    get {
      int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_bReadied_get(swigCPtr);
      return ret;
    } 
  }

  public int m_bDomainSpell {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_bDomainSpell_set(swigCPtr, value);
    } 
    get {
      int ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_bDomainSpell_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Unsigned 32-bit value forwarded unchanged in both directions.
  /// </summary>
  public uint m_nMetaType {
    set {
      NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_nMetaType_set(swigCPtr, value);
    } 
    get {
      uint ret = NWN2RulesLibPINVOKE.NWN2_CreatureStatsCore_Spell_m_nMetaType_get(swigCPtr);
      return ret;
    } 
  }

}

}
