/*
 * Holds an opaque native pointer to a string type. It gives no access to its contents and never
 * frees the pointer.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_CExoLocString {
  private HandleRef swigCPtr;

  /// <summary>
  /// futureUse is ignored.
  /// </summary>
  internal SWIGTYPE_p_CExoLocString(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CExoLocString() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CExoLocString obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
