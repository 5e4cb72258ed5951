/*
 * Exposes a native spell targeting description, meaning its shape, width, length and two texture
 * names, through a handle wrapper. It uses the same ownership flag and Dispose rules as
 * CNWSpellArray.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CNWSpellTargetingUI : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWSpellTargetingUI(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWSpellTargetingUI obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWSpellTargetingUI() {
    Dispose();
  }

  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWSpellTargetingUI(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWSpellTargetingUI() : this(NWN2RulesLibPINVOKE.new_CNWSpellTargetingUI__SWIG_0(), true) {
  }

  /// <summary>
  /// Copies the other object on the native side, and this wrapper owns the copy. A null argument is
  /// sent as a zero handle, and any error recorded by the native copy is rethrown here.
  /// </summary>
  public CNWSpellTargetingUI(CNWSpellTargetingUI other) : this(NWN2RulesLibPINVOKE.new_CNWSpellTargetingUI__SWIG_1(CNWSpellTargetingUI.getCPtr(other)), true) {
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CNWSpellTargetingUI.Shape GetShape() {
    // The native integer is cast straight to Shape, so a value outside 0 to 4 gives an unnamed
    // enum value rather than an exception.
    CNWSpellTargetingUI.Shape ret = (CNWSpellTargetingUI.Shape)NWN2RulesLibPINVOKE.CNWSpellTargetingUI_GetShape(swigCPtr);
    return ret;
  }

  public float GetWidth() {
    float ret = NWN2RulesLibPINVOKE.CNWSpellTargetingUI_GetWidth(swigCPtr);
    return ret;
  }

  public float GetLength() {
    float ret = NWN2RulesLibPINVOKE.CNWSpellTargetingUI_GetLength(swigCPtr);
    return ret;
  }

  public CExoString GetTextureName() {
    // The string wrapper does not own its native memory, and because there is no zero-pointer
    // check, this getter never returns null.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpellTargetingUI_GetTextureName(swigCPtr), false);
    return ret;
  }

  public CExoString GetHostileTextureName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWSpellTargetingUI_GetHostileTextureName(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// The members take the default numbering 0 to 4 in declaration order, and GetShape relies on
  /// this numbering when it casts.
  /// </summary>
  public enum Shape {
    SHAPE_POINT,
    SHAPE_RECTANGLE,
    SHAPE_CIRCLE,
    SHAPE_CONE,
    SHAPE_BOLT
  }

}

}
