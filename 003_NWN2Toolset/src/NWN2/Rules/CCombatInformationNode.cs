/*
 * Wraps a native modifier node and exposes its fields as properties. Each get or set is a separate
 * native call on the stored pointer, and no value is cached in managed memory. Nodes are made here
 * and then handed to CCombatInformation's attack or damage lists, which receive only the pointer.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CCombatInformationNode : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True for nodes made by the public constructor, so Dispose or the finalizer deletes the native
  /// node.
  /// </summary>
  protected bool swigCMemOwn;

  internal CCombatInformationNode(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CCombatInformationNode obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CCombatInformationNode() {
    Dispose();
  }

  /// <summary>
  /// Deletes the node only if it is owned and the handle is non-zero. It then zeroes the handle and
  /// suppresses finalization, so the delete happens at most once.
  /// </summary>
  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CCombatInformationNode(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CCombatInformationNode() : this(NWN2RulesLibPINVOKE.new_CCombatInformationNode(), true) {
  }

  /// <summary>
  /// This field is signed, so values from -128 to 127 round-trip. The other numeric fields here are
  /// bytes, from 0 to 255.
  /// </summary>
  public sbyte m_nModifier {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_nModifier_set(swigCPtr, value);
    } 
    get {
      sbyte ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_nModifier_get(swigCPtr);
      return ret;
    } 
  }

  public byte m_nModifierType {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_nModifierType_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_nModifierType_get(swigCPtr);
      return ret;
    } 
  }

  public byte m_nWeaponWield {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_nWeaponWield_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_nWeaponWield_get(swigCPtr);
      return ret;
    } 
  }

  public byte m_nVersusAlignLawChaos {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_nVersusAlignLawChaos_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_nVersusAlignLawChaos_get(swigCPtr);
      return ret;
    } 
  }

  public byte m_nVersusAlignGoodEvil {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_nVersusAlignGoodEvil_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_nVersusAlignGoodEvil_get(swigCPtr);
      return ret;
    } 
  }

  public byte m_nVersusRace {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_nVersusRace_set(swigCPtr, value);
    } 
    get {
      byte ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_nVersusRace_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// This flag is stored as an int, not a bool, and the native integer is read and written
  /// unchanged.
  /// </summary>
  public int m_bBurst {
    set {
      NWN2RulesLibPINVOKE.CCombatInformationNode_m_bBurst_set(swigCPtr, value);
    } 
    get {
      int ret = NWN2RulesLibPINVOKE.CCombatInformationNode_m_bBurst_get(swigCPtr);
      return ret;
    } 
  }

}

}
