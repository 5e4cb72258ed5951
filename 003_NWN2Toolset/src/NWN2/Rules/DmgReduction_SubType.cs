/*
 * Wraps a native DmgReduction_SubType entry, which pairs a DmgReduction_PiercingTYPES type with a
 * byte sub-type. Both fields are read and written through native calls on each access, and
 * disposal frees the entry only when this wrapper owns it.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

using NWN2Toolset.NWN2.Rules;

public class DmgReduction_SubType : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal DmgReduction_SubType(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(DmgReduction_SubType obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  
  ~DmgReduction_SubType() {
    Dispose();
  }
  
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_DmgReduction_SubType(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }
  
  public DmgReduction_PiercingTYPES nType {
    get {
      // The native int is cast without validation, so a value with no matching enum member still
      // comes back unchanged as that enum type.
      DmgReduction_PiercingTYPES ret = (DmgReduction_PiercingTYPES)NWN2RulesLibPINVOKE.DmgReduction_SubType_nType_get(swigCPtr);
      return ret;
    } 
    set {
      // The enum is narrowed to its int value. For example, a member with value 2 is stored
      // natively as 2.
      NWN2RulesLibPINVOKE.DmgReduction_SubType_nType_set(swigCPtr, (int)value);
    } 
  }
  
  public byte nSubType {
    get {
      // The value is stored as a byte, so it always falls between 0 and 255.
      byte ret = NWN2RulesLibPINVOKE.DmgReduction_SubType_nSubType_get(swigCPtr);
      return ret;
    } 
    set {
      NWN2RulesLibPINVOKE.DmgReduction_SubType_nSubType_set(swigCPtr, value);
    } 
  }
  
  public DmgReduction_SubType() : this(NWN2RulesLibPINVOKE.new_DmgReduction_SubType(), true) {
  }
  
}

}
