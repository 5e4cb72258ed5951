/*
 * Wraps a native potion crafting recipe. Its fields are a name and a description given as string
 * references, a normal item name and a maxed item name, a skill rank, a cost, a found flag,
 * indexed ingredients with counts, and a spellcraft identification rank. Every accessor forwards
 * to NWN2RulesLibPINVOKE through the stored handle. Ingredient names and counts are addressed by
 * the same index, so a caller sets SetIngredient(i, …) and SetIngredientCnt(i, …) as a pair.
 * Native memory is released on Dispose only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules {
using System;
using System.Runtime.InteropServices;

public class CNWCraftPotion : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CNWCraftPotion(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CNWCraftPotion obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CNWCraftPotion() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      NWN2RulesLibPINVOKE.delete_CNWCraftPotion(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public CNWCraftPotion() : this(NWN2RulesLibPINVOKE.new_CNWCraftPotion(), true) {
  }

  public int GetName() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetName(swigCPtr);
    return ret;
  }

  public CExoString GetNameText() {
    // Returns an owning CExoString (flag true). Disposing it deletes its native string and leaves
    // the recipe unaffected.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftPotion_GetNameText(swigCPtr), true);
    return ret;
  }

  public void SetName(int nStrref) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetName(swigCPtr, nStrref);
  }

  public int GetDescription() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetDescription(swigCPtr);
    return ret;
  }

  public CExoString GetDescriptionText() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftPotion_GetDescriptionText(swigCPtr), true);
    return ret;
  }

  public void SetDescription(int nStrref) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetDescription(swigCPtr, nStrref);
  }

  public CExoString GetItemName() {
    // The result does not own its native string (flag false). It reads recipe memory and should
    // not outlive this recipe.
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftPotion_GetItemName(swigCPtr), false);
    return ret;
  }

  public void SetItemName(CExoString sItemName) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetItemName(swigCPtr, CExoString.getCPtr(sItemName));
    // Rethrows any exception the native setter recorded, so a failed assignment surfaces before
    // the next native call.
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public CExoString GetItemMaxedName() {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftPotion_GetItemMaxedName(swigCPtr), false);
    return ret;
  }

  public void SetItemMaxedName(CExoString sItemName) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetItemMaxedName(swigCPtr, CExoString.getCPtr(sItemName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetSkillRank() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetSkillRank(swigCPtr);
    return ret;
  }

  public void SetSkillRank(int nSkillRank) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetSkillRank(swigCPtr, nSkillRank);
  }

  public int GetCost() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetCost(swigCPtr);
    return ret;
  }

  public void SetCost(int nCost) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetCost(swigCPtr, nCost);
  }

  /// <summary>
  /// Returns an int rather than a bool, so callers compare against zero.
  /// </summary>
  public int GetCanBeFound() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetCanBeFound(swigCPtr);
    return ret;
  }

  public void SetCanBeFound(int bCanBeFound) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetCanBeFound(swigCPtr, bCanBeFound);
  }

  /// <summary>
  /// The index is passed to native code unchecked. Any range check happens there, and the name
  /// comes back as a non-owning wrapper.
  /// </summary>
  public CExoString GetIngredient(int nIdx) {
    CExoString ret = new CExoString(NWN2RulesLibPINVOKE.CNWCraftPotion_GetIngredient(swigCPtr, nIdx), false);
    return ret;
  }

  public void SetIngredient(int nIdx, CExoString sIngrName) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetIngredient(swigCPtr, nIdx, CExoString.getCPtr(sIngrName));
    if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending) throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Uses the same index as GetIngredient. For example, index 1 here gives the count for the name
  /// returned by GetIngredient(1).
  /// </summary>
  public int GetIngredientCnt(int nIdx) {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetIngredientCnt(swigCPtr, nIdx);
    return ret;
  }

  /// <summary>
  /// Writes only the count; the ingredient name at this index stays unchanged.
  /// </summary>
  public void SetIngredientCnt(int nIdx, int nCnt) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetIngredientCnt(swigCPtr, nIdx, nCnt);
  }

  /// <summary>
  /// Separate from the crafting skill rank that GetSkillRank returns.
  /// </summary>
  public int GetSpellcraftIDRank() {
    int ret = NWN2RulesLibPINVOKE.CNWCraftPotion_GetSpellcraftIDRank(swigCPtr);
    return ret;
  }

  public void SetSpellcraftIDRank(int nRank) {
    NWN2RulesLibPINVOKE.CNWCraftPotion_SetSpellcraftIDRank(swigCPtr, nRank);
  }

}

}
