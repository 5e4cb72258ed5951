/*
 * Wraps a native string object and exposes search, editing, slicing, case conversion and
 * comparison as P/Invoke calls on the stored pointer. Methods that produce a new string return a
 * new owning wrapper, which the caller should dispose. EmptyString returns a wrapper that owns
 * nothing. Overloads that take another CExoString check the native pending-exception slot after
 * the call and rethrow, so a native error, such as a null reference argument, surfaces as a
 * managed exception. Overloads that take chars or raw pointers make no such check. RuntimeInit and
 * RuntimeFree forward to static native entry points and use no instance.
 */
namespace NWN2Toolset.NWN2.Rules {

using System;
using System.Runtime.InteropServices;

public class CExoString : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CExoString(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CExoString obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CExoString() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native string only if this wrapper owns it. The handle becomes zero either way, so
  /// disposing a non-owning wrapper frees no native memory.
  /// </summary>
  public virtual void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CExoString(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public static void RuntimeInit() {
    NWN2RulesLibPINVOKE.CExoString_RuntimeInit();
  }

  public static void RuntimeFree() {
    NWN2RulesLibPINVOKE.CExoString_RuntimeFree();
  }

  /// <summary>
  /// Wraps the pointer with ownership false, so Dispose on the result never deletes the native
  /// string.
  /// </summary>
  public static CExoString EmptyString() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_EmptyString(), false);
    return ret;
  }

  public CExoString() : this(NWN2RulesLibPINVOKE.new_CExoString__SWIG_0(), true) {
  }

  public CExoString(SWIGTYPE_p_signed_char source) : this(NWN2RulesLibPINVOKE.new_CExoString__SWIG_1(SWIGTYPE_p_signed_char.getCPtr(source)), true) {
  }

  /// <summary>
  /// Copies from another wrapper. A null source reaches the native side as a zero pointer, and any
  /// exception left pending by that call is thrown once construction returns.
  /// </summary>
  public CExoString(CExoString source) : this(NWN2RulesLibPINVOKE.new_CExoString__SWIG_2(CExoString.getCPtr(source)), true) {
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString(SWIGTYPE_p_signed_char source, int length) : this(NWN2RulesLibPINVOKE.new_CExoString__SWIG_3(SWIGTYPE_p_signed_char.getCPtr(source), length), true) {
  }

  public CExoString(int value) : this(NWN2RulesLibPINVOKE.new_CExoString__SWIG_4(value), true) {
  }

  public int AsINT() {
    int ret = NWN2RulesLibPINVOKE.CExoString_AsINT(swigCPtr);
    return ret;
  }

  public float AsFLOAT() {
    float ret = NWN2RulesLibPINVOKE.CExoString_AsFLOAT(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Marshals the native text into a new managed string, so the returned value does not depend on
  /// this wrapper's lifetime.
  /// </summary>
  public string CStr() {
    string ret = NWN2RulesLibPINVOKE.CExoString_CStr(swigCPtr);
    return ret;
  }

  /// <summary>
  /// After the search, a pending native exception is thrown before the position is returned.
  /// </summary>
  public int Find(CExoString strString, int position) {
    int ret = NWN2RulesLibPINVOKE.CExoString_Find__SWIG_0(swigCPtr, CExoString.getCPtr(strString), position);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Find(CExoString strString) {
    int ret = NWN2RulesLibPINVOKE.CExoString_Find__SWIG_1(swigCPtr, CExoString.getCPtr(strString));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The char overloads of Find, FindLast and FindNot do not check for a pending exception.
  /// </summary>
  public int Find(sbyte ch, int position) {
    int ret = NWN2RulesLibPINVOKE.CExoString_Find__SWIG_2(swigCPtr, ch, position);
    return ret;
  }

  public int Find(sbyte ch) {
    int ret = NWN2RulesLibPINVOKE.CExoString_Find__SWIG_3(swigCPtr, ch);
    return ret;
  }

  public int FindLast(sbyte ch) {
    int ret = NWN2RulesLibPINVOKE.CExoString_FindLast__SWIG_0(swigCPtr, ch);
    return ret;
  }

  public int FindLast(CExoString cString) {
    int ret = NWN2RulesLibPINVOKE.CExoString_FindLast__SWIG_1(swigCPtr, CExoString.getCPtr(cString));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int FindNot(sbyte ch, int position) {
    int ret = NWN2RulesLibPINVOKE.CExoString_FindNot__SWIG_0(swigCPtr, ch, position);
    return ret;
  }

  public int FindNot(sbyte ch) {
    int ret = NWN2RulesLibPINVOKE.CExoString_FindNot__SWIG_1(swigCPtr, ch);
    return ret;
  }

  public void Format(SWIGTYPE_p_signed_char format) {
    NWN2RulesLibPINVOKE.CExoString_Format(swigCPtr, SWIGTYPE_p_signed_char.getCPtr(format));
  }

  public void DummyFormat(SWIGTYPE_p_signed_char format) {
    NWN2RulesLibPINVOKE.CExoString_DummyFormat(swigCPtr, SWIGTYPE_p_signed_char.getCPtr(format));
  }

  public int GetLength() {
    int ret = NWN2RulesLibPINVOKE.CExoString_GetLength(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Rethrows a pending native exception after inserting. The char and pointer overloads below make
  /// no such check.
  /// </summary>
  public void Insert(CExoString strString, int position) {
    NWN2RulesLibPINVOKE.CExoString_Insert__SWIG_0(swigCPtr, CExoString.getCPtr(strString), position);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Insert(sbyte cChar, int position) {
    NWN2RulesLibPINVOKE.CExoString_Insert__SWIG_1(swigCPtr, cChar, position);
  }

  public void Insert(SWIGTYPE_p_signed_char pcString, int position) {
    NWN2RulesLibPINVOKE.CExoString_Insert__SWIG_2(swigCPtr, SWIGTYPE_p_signed_char.getCPtr(pcString), position);
  }

  public void DeleteChar(int iPosition) {
    NWN2RulesLibPINVOKE.CExoString_DeleteChar(swigCPtr, iPosition);
  }

  public void ReplaceChar(int iPosition, sbyte cNewChar) {
    NWN2RulesLibPINVOKE.CExoString_ReplaceChar(swigCPtr, iPosition, cNewChar);
  }

  public bool IsEmpty() {
    bool ret = NWN2RulesLibPINVOKE.CExoString_IsEmpty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Left, Right, SubString, LowerCase, UpperCase, AsTAG and StripDesignerComments each wrap their
  /// result with ownership true. Each call therefore allocates a native string that is freed by
  /// Dispose or, failing that, by the finalizer.
  /// </summary>
  public CExoString Left(int count) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_Left(swigCPtr, count), true);
    return ret;
  }

  public CExoString LowerCase() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_LowerCase(swigCPtr), true);
    return ret;
  }

  public CExoString Right(int count) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_Right(swigCPtr, count), true);
    return ret;
  }

  public CExoString SubString(int start, int count) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_SubString__SWIG_0(swigCPtr, start, count), true);
    return ret;
  }

  public CExoString SubString(int start) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_SubString__SWIG_1(swigCPtr, start), true);
    return ret;
  }

  public CExoString UpperCase() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_UpperCase(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Any pending native exception is thrown before the bool is returned, so a native error never
  /// comes back as a plain false.
  /// </summary>
  public bool CompareNoCase(CExoString sString) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_CompareNoCase(swigCPtr, CExoString.getCPtr(sString));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool ComparePrefixNoCase(CExoString sString, int nSize) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_ComparePrefixNoCase(swigCPtr, CExoString.getCPtr(sString), nSize);
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each overload calls a separate native entry point, so what happens for omitted flags is
  /// decided on the native side.
  /// </summary>
  public bool StripNonAlphaNumeric(bool bFileName, bool bEmail, bool bMasterServer) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_StripNonAlphaNumeric__SWIG_0(swigCPtr, bFileName, bEmail, bMasterServer);
    return ret;
  }

  public bool StripNonAlphaNumeric(bool bFileName, bool bEmail) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_StripNonAlphaNumeric__SWIG_1(swigCPtr, bFileName, bEmail);
    return ret;
  }

  public bool StripNonAlphaNumeric(bool bFileName) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_StripNonAlphaNumeric__SWIG_2(swigCPtr, bFileName);
    return ret;
  }

  public bool StripNonAlphaNumeric() {
    bool ret = NWN2RulesLibPINVOKE.CExoString_StripNonAlphaNumeric__SWIG_3(swigCPtr);
    return ret;
  }

  public CExoString AsTAG() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_AsTAG(swigCPtr), true);
    return ret;
  }

  public CExoString StripDesignerComments() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CExoString_StripDesignerComments(swigCPtr), true);
    return ret;
  }

  public bool GetIsAllSpace() {
    bool ret = NWN2RulesLibPINVOKE.CExoString_GetIsAllSpace(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Empties this string in place instead of returning a new wrapper, unlike the slicing methods.
  /// </summary>
  public void MakeEmpty() {
    NWN2RulesLibPINVOKE.CExoString_MakeEmpty(swigCPtr);
  }

  public bool MatchesPattern(CExoString sString) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_MatchesPattern__SWIG_0(swigCPtr, CExoString.getCPtr(sString));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes a raw pointer and, unlike the CExoString overload, does not check for a pending
  /// exception.
  /// </summary>
  public bool MatchesPattern(SWIGTYPE_p_signed_char sString) {
    bool ret = NWN2RulesLibPINVOKE.CExoString_MatchesPattern__SWIG_1(swigCPtr, SWIGTYPE_p_signed_char.getCPtr(sString));
    return ret;
  }

  /// <summary>
  /// Writes the formatted time into this string in place. fSeconds and bShort go straight to the
  /// native call.
  /// </summary>
  public void FormatTimeString(float fSeconds, bool bShort) {
    NWN2RulesLibPINVOKE.CExoString_FormatTimeString(swigCPtr, fSeconds, bShort);
  }

}

}
