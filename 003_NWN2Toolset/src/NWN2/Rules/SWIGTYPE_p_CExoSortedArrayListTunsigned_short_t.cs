/*
 * Holds an opaque native pointer to a sorted list type. It gives no access to its contents and
 * never frees what it points at.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t {
  private HandleRef swigCPtr;

  /// <summary>
  /// futureUse is ignored; only the pointer is stored.
  /// </summary>
  internal SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CExoSortedArrayListTunsigned_short_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
