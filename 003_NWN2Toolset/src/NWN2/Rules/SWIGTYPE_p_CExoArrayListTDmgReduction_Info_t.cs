/*
 * Holds an opaque native pointer to a list type. It gives no access to its contents and never
 * frees the pointer.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Protected, so only subclasses can create an instance that holds a zero handle.
  /// </summary>
  protected SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CExoArrayListTDmgReduction_Info_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
