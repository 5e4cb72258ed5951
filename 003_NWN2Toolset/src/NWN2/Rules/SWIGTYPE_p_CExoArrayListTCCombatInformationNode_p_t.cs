/*
 * Holds an opaque native pointer to a list type. It has no accessors, no ownership and no Dispose,
 * so the pointer is never freed through it.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t {
  private HandleRef swigCPtr;

  /// <summary>
  /// futureUse is ignored; the pointer is stored as given.
  /// </summary>
  internal SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CExoArrayListTCCombatInformationNode_p_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
