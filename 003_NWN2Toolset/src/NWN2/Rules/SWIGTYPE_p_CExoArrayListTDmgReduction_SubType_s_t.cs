/*
 * Holds an opaque native pointer to a list type. It has no ownership and no Dispose, so nothing is
 * ever freed through it.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Null maps to a zero handle, so native callers receive a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_CExoArrayListTDmgReduction_SubType_s_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
