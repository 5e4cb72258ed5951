/*
 * Wraps a native feat record in a managed IDisposable object: each instance holds a handle to the
 * native object and a flag saying whether it owns it, and every getter and setter forwards that
 * handle to a matching NWN2RulesLibPINVOKE entry point. The public constructor creates a native
 * feat that the wrapper owns, while the internal one adopts an existing pointer with whatever
 * ownership the caller chooses. Dispose, or the finalizer, deletes an owned native object once and
 * then zeroes the handle, so any call made afterwards passes a zero handle. Enum arguments cross
 * the boundary as ints, and two setters rethrow exceptions the native side left pending.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules
{
	public class CNWFeat : IDisposable
	{
		/// <summary>
		/// The native pointer is held in a HandleRef so this wrapper stays reachable while a
		/// P/Invoke call that received the handle is still running, which keeps the finalizer from
		/// deleting the object mid-call.
		/// </summary>
		private HandleRef swigCPtr;
		/// <summary>
		/// True when this wrapper must delete the native object; Dispose clears it so the delete
		/// runs at most once through this wrapper. Being protected, derived classes can also read
		/// or change it.
		/// </summary>
		protected bool swigCMemOwn;

		/// <summary>
		/// Adopts an existing native pointer without checking it. If two wrappers are both given
		/// cMemoryOwn true for the same pointer, each one's Dispose will issue a delete for it.
		/// </summary>
		internal CNWFeat(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		/// <summary>
		/// Returns the raw handle for passing into native calls without transferring ownership. A
		/// null wrapper maps to a zero handle, which is how a null argument, such as a null CResRef
		/// in SetIcon, reaches the native side.
		/// </summary>
		internal static HandleRef getCPtr(CNWFeat b)
		{
			if (b != null)
			{
				return b.swigCPtr;
			}
			return new HandleRef(null, IntPtr.Zero);
		}

		/// <summary>
		/// Runs Dispose when the wrapper was never disposed explicitly, so an owned native feat is
		/// still freed once the wrapper becomes unreachable.
		/// </summary>
		~CNWFeat()
		{
			Dispose();
		}

		/// <summary>
		/// The first call deletes an owned, non-zero native object, and every call zeroes the
		/// handle. A second call therefore finds a zero handle and skips the delete.
		/// </summary>
		public virtual void Dispose()
		{
			if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn)
			{
				// Ownership is cleared before the delete call, so the same native object cannot be
				// deleted again through this wrapper.
				swigCMemOwn = false;
				NWN2RulesLibPINVOKE.delete_CNWFeat(swigCPtr);
			}
			// The handle is zeroed even for pointers the wrapper does not own, so after Dispose
			// every method here passes a zero handle to the native side.
			swigCPtr = new HandleRef(null, IntPtr.Zero);
			// Suppressing finalization after an explicit Dispose stops the finalizer from running
			// Dispose a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Creates a fresh native feat and takes ownership of it, so disposing this wrapper deletes
		/// it.
		/// </summary>
		public CNWFeat()
			: this(NWN2RulesLibPINVOKE.new_CNWFeat(), cMemoryOwn: true)
		{
		}

		/// <summary>
		/// The ATTRIBUTE value is sent as its raw int, so a number not defined in the enum is
		/// passed on unchanged.
		/// </summary>
		public byte GetMinAttribute(ATTRIBUTE eAttribute)
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinAttribute(swigCPtr, (int)eAttribute);
			return result;
		}

		public void SetMinAttribute(ATTRIBUTE eAttribute, byte nMinAttributeValue)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinAttribute(swigCPtr, (int)eAttribute, nMinAttributeValue);
		}

		public byte GetMaxAttribute(ATTRIBUTE eAttribute)
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMaxAttribute(swigCPtr, (int)eAttribute);
			return result;
		}

		public void SetMaxAttribute(ATTRIBUTE eAttribute, byte nMaxAttributeValue)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMaxAttribute(swigCPtr, (int)eAttribute, nMaxAttributeValue);
		}

		public int GetName()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetName(swigCPtr);
			return result;
		}

		/// <summary>
		/// The returned string wrapper is marked as owning its native object, and each call builds
		/// a new wrapper, so the caller is responsible for disposing every result.
		/// </summary>
		public CExoString GetNameText()
		{
			CExoString result = new CExoString(NWN2RulesLibPINVOKE.CNWFeat_GetNameText(swigCPtr), cMemoryOwn: true);
			return result;
		}

		public int GetDescription()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetDescription(swigCPtr);
			return result;
		}

		public int GetTalentCategory()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetTalentCategory(swigCPtr);
			return result;
		}

		public int GetTalentMaxCR()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetTalentMaxCR(swigCPtr);
			return result;
		}

		public CExoString GetDescriptionText()
		{
			CExoString result = new CExoString(NWN2RulesLibPINVOKE.CNWFeat_GetDescriptionText(swigCPtr), cMemoryOwn: true);
			return result;
		}

		/// <summary>
		/// Unlike the text getters, this CResRef wrapper is created with cMemoryOwn false, so it
		/// does not claim ownership of the native icon reference.
		/// </summary>
		public CResRef GetIcon()
		{
			CResRef result = new CResRef(NWN2RulesLibPINVOKE.CNWFeat_GetIcon(swigCPtr), cMemoryOwn: false);
			return result;
		}

		public int GetIsValidFeat()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetIsValidFeat(swigCPtr);
			return result;
		}

		public int GetIsMissingFeat()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetIsMissingFeat(swigCPtr);
			return result;
		}

		public void SetName(int nStrref)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetName(swigCPtr, nStrref);
		}

		public void SetDescription(int nStrref)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetDescription(swigCPtr, nStrref);
		}

		public void SetTalentCategory(int nTalentCategory)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetTalentCategory(swigCPtr, nTalentCategory);
		}

		public void SetTalentMaxCR(int nTalentMaxCR)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetTalentMaxCR(swigCPtr, nTalentMaxCR);
		}

		/// <summary>
		/// Only the handle of nIcon is lent to the native call; nIcon keeps its own ownership flag.
		/// </summary>
		public void SetIcon(CResRef nIcon)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetIcon(swigCPtr, CResRef.getCPtr(nIcon));
			// The native call can record an exception instead of throwing across the boundary.
			// Checking straight after the call rethrows it to the caller of SetIcon.
			if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending)
			{
				throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
			}
		}

		public void SetInvalidFeat()
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetInvalidFeat(swigCPtr);
		}

		public void SetMissingFeat()
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMissingFeat(swigCPtr);
		}

		public sbyte GetMasterFeat()
		{
			sbyte result = NWN2RulesLibPINVOKE.CNWFeat_GetMasterFeat(swigCPtr);
			return result;
		}

		public void SetMasterFeat(sbyte nMasterFeat)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMasterFeat(swigCPtr, nMasterFeat);
		}

		public int CanGainMultiple()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_CanGainMultiple(swigCPtr);
			return result;
		}

		public byte GetMinAttackBonus()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinAttackBonus(swigCPtr);
			return result;
		}

		public byte GetMinSpellLevel()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinSpellLevel(swigCPtr);
			return result;
		}

		public byte GetMinCasterLevel()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinCasterLevel(swigCPtr);
			return result;
		}

		public ushort GetFirstPrereqFeat()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetFirstPrereqFeat(swigCPtr);
			return result;
		}

		public ushort GetSecondPrereqFeat()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetSecondPrereqFeat(swigCPtr);
			return result;
		}

		/// <summary>
		/// nIndex is passed through unchecked as a byte, so any value from 0 to 255 reaches the
		/// native side.
		/// </summary>
		public ushort GetOrPrereqFeat(byte nIndex)
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetOrPrereqFeat(swigCPtr, nIndex);
			return result;
		}

		public ushort GetRequiredSkill()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetRequiredSkill(swigCPtr);
			return result;
		}

		public ushort GetMinRequiredSkillRank()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetMinRequiredSkillRank(swigCPtr);
			return result;
		}

		public ushort GetRequiredSkill2()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetRequiredSkill2(swigCPtr);
			return result;
		}

		public ushort GetMinRequiredSkillRank2()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetMinRequiredSkillRank2(swigCPtr);
			return result;
		}

		public ushort GetMaxRequiredSkillRank()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetMaxRequiredSkillRank(swigCPtr);
			return result;
		}

		public ushort GetMaxRequiredSkillRank2()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetMaxRequiredSkillRank2(swigCPtr);
			return result;
		}

		public int GetAllClassesCanUse()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetAllClassesCanUse(swigCPtr);
			return result;
		}

		public ushort GetSpellId()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetSpellId(swigCPtr);
			return result;
		}

		public ushort GetSuccessor()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetSuccessor(swigCPtr);
			return result;
		}

		public ushort GetPredecessor()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetPredecessor(swigCPtr);
			return result;
		}

		public byte GetUsesPerDay()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetUsesPerDay(swigCPtr);
			return result;
		}

		public ushort GetUsesPerDayMappedFeat()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetUsesPerDayMappedFeat(swigCPtr);
			return result;
		}

		public int GetTargetSelf()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetTargetSelf(swigCPtr);
			return result;
		}

		public int GetHostileFeat()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetHostileFeat(swigCPtr);
			return result;
		}

		public byte GetMaxLevel()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMaxLevel(swigCPtr);
			return result;
		}

		public byte GetMaxLevelClass()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMaxLevelClass(swigCPtr);
			return result;
		}

		public byte GetMinLevel()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinLevel(swigCPtr);
			return result;
		}

		public byte GetMinLevelClass()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinLevelClass(swigCPtr);
			return result;
		}

		public byte GetMinFortSave()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetMinFortSave(swigCPtr);
			return result;
		}

		public int GetRequiresEpic()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetRequiresEpic(swigCPtr);
			return result;
		}

		/// <summary>
		/// The native int is cast straight to FEAT_CATEGORY. C# does not reject numbers outside the
		/// enum, so an unknown category comes back as an undefined enum value rather than as an
		/// exception.
		/// </summary>
		public FEAT_CATEGORY GetFeatCategory()
		{
			FEAT_CATEGORY result = (FEAT_CATEGORY)NWN2RulesLibPINVOKE.CNWFeat_GetFeatCategory(swigCPtr);
			return result;
		}

		public int GetIsActive()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetIsActive(swigCPtr);
			return result;
		}

		public int GetToggleMode()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetToggleMode(swigCPtr);
			return result;
		}

		public int GetHasCooldown()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetHasCooldown(swigCPtr);
			return result;
		}

		public float GetCooldownTime()
		{
			float result = NWN2RulesLibPINVOKE.CNWFeat_GetCooldownTime(swigCPtr);
			return result;
		}

		public ushort GetFeatID()
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeat_GetFeatID(swigCPtr);
			return result;
		}

		public int GetIsDMFeat()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetIsDMFeat(swigCPtr);
			return result;
		}

		public byte GetAlignRestrict()
		{
			byte result = NWN2RulesLibPINVOKE.CNWFeat_GetAlignRestrict(swigCPtr);
			return result;
		}

		public int GetIsInstantFeat()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetIsInstantFeat(swigCPtr);
			return result;
		}

		/// <summary>
		/// Flags in this wrapper are plain ints passed through unchanged; nothing here converts
		/// them to 0 or 1.
		/// </summary>
		public void SetGainMultiple(int bGainMultiple)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetGainMultiple(swigCPtr, bGainMultiple);
		}

		public void SetMinAttackBonus(byte nMinAttackBonus)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinAttackBonus(swigCPtr, nMinAttackBonus);
		}

		public void SetMinSpellLevel(byte nMinSpellLevel)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinSpellLevel(swigCPtr, nMinSpellLevel);
		}

		public void SetMinCasterLevel(byte nMinCasterLevel)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinCasterLevel(swigCPtr, nMinCasterLevel);
		}

		public void SetFirstPrereqFeat(ushort nPrereqFeat)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetFirstPrereqFeat(swigCPtr, nPrereqFeat);
		}

		public void SetSecondPrereqFeat(ushort nPrereqFeat)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetSecondPrereqFeat(swigCPtr, nPrereqFeat);
		}

		public void SetOrPrereqFeat(byte nIndex, ushort nPrereqFeat)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetOrPrereqFeat(swigCPtr, nIndex, nPrereqFeat);
		}

		public void SetRequiredSkill(ushort nSkill)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetRequiredSkill(swigCPtr, nSkill);
		}

		public void SetMinRequiredSkillRank(ushort nRank)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinRequiredSkillRank(swigCPtr, nRank);
		}

		public void SetMaxRequiredSkillRank(ushort nRank)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMaxRequiredSkillRank(swigCPtr, nRank);
		}

		public void SetRequiredSkill2(ushort nSkill)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetRequiredSkill2(swigCPtr, nSkill);
		}

		public void SetMinRequiredSkillRank2(ushort nRank)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinRequiredSkillRank2(swigCPtr, nRank);
		}

		public void SetMaxRequiredSkillRank2(ushort nRank)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMaxRequiredSkillRank2(swigCPtr, nRank);
		}

		public void SetAllClassesCanUse(int bAllClassesCanUse)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetAllClassesCanUse(swigCPtr, bAllClassesCanUse);
		}

		public void SetSpellId(ushort nSpellId)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetSpellId(swigCPtr, nSpellId);
		}

		public void SetSuccessor(ushort n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetSuccessor(swigCPtr, n);
		}

		public void SetPredecessor(ushort n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetPredecessor(swigCPtr, n);
		}

		public void SetUsesPerDay(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetUsesPerDay(swigCPtr, n);
		}

		public void SetUsesPerDayMappedFeat(ushort n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetUsesPerDayMappedFeat(swigCPtr, n);
		}

		public void SetTargetSelf(int bValue)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetTargetSelf(swigCPtr, bValue);
		}

		public void SetHostileFeat(int bValue)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetHostileFeat(swigCPtr, bValue);
		}

		public void SetMaxLevel(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMaxLevel(swigCPtr, n);
		}

		public void SetMaxLevelClass(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMaxLevelClass(swigCPtr, n);
		}

		public void SetMinLevel(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinLevel(swigCPtr, n);
		}

		public void SetMinLevelClass(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinLevelClass(swigCPtr, n);
		}

		public void SetMinFortSave(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetMinFortSave(swigCPtr, n);
		}

		public void SetRequiresEpic(int n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetRequiresEpic(swigCPtr, n);
		}

		/// <summary>
		/// Written as the enum's int value, which is the same numbering that GetFeatCategory casts
		/// back.
		/// </summary>
		public void SetFeatCategory(FEAT_CATEGORY e)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetFeatCategory(swigCPtr, (int)e);
		}

		public void SetIsActive(int b)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetIsActive(swigCPtr, b);
		}

		public void SetToggleMode(int n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetToggleMode(swigCPtr, n);
		}

		public void SetCooldownTime(float fTime)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetCooldownTime(swigCPtr, fTime);
		}

		public void SetFeatID(ushort id)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetFeatID(swigCPtr, id);
		}

		public void SetIsDMFeat(int b)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetIsDMFeat(swigCPtr, b);
		}

		public void SetAlignRestrict(byte n)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetAlignRestrict(swigCPtr, n);
		}

		public void SetIsInstantFeat(int b)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetIsInstantFeat(swigCPtr, b);
		}

		/// <summary>
		/// Static, so no feat instance or handle is involved; only the category's int value is
		/// sent.
		/// </summary>
		public static uint LookupFeatCategoryStrRef(FEAT_CATEGORY eCategory)
		{
			uint result = NWN2RulesLibPINVOKE.CNWFeat_LookupFeatCategoryStrRef((int)eCategory);
			return result;
		}

		public uint GetFeatCategoryStrRef()
		{
			uint result = NWN2RulesLibPINVOKE.CNWFeat_GetFeatCategoryStrRef(swigCPtr);
			return result;
		}

		/// <summary>
		/// Owning wrapper, like the one from GetNameText, so the caller should dispose the returned
		/// string.
		/// </summary>
		public CExoString GetFeatCategoryText()
		{
			CExoString result = new CExoString(NWN2RulesLibPINVOKE.CNWFeat_GetFeatCategoryText(swigCPtr), cMemoryOwn: true);
			return result;
		}

		/// <summary>
		/// The handle of sConstant is lent to the native call, and any exception the native side
		/// left pending is rethrown right after, as in SetIcon.
		/// </summary>
		public void SetConstant(CExoString sConstant)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetConstant(swigCPtr, CExoString.getCPtr(sConstant));
			if (NWN2RulesLibPINVOKE.SWIGPendingException.Pending)
			{
				throw NWN2RulesLibPINVOKE.SWIGPendingException.Retrieve();
			}
		}

		/// <summary>
		/// Built with cMemoryOwn false, so unlike GetNameText and GetFeatCategoryText, the returned
		/// wrapper does not take ownership of the native string.
		/// </summary>
		public CExoString GetConstant()
		{
			CExoString result = new CExoString(NWN2RulesLibPINVOKE.CNWFeat_GetConstant(swigCPtr), cMemoryOwn: false);
			return result;
		}

		/// <summary>
		/// A static lookup keyed by feat number, independent of any instance.
		/// </summary>
		public static int GetMetaMagicFeatTypeByFeat(uint nFeat)
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_GetMetaMagicFeatTypeByFeat(nFeat);
			return result;
		}

		/// <summary>
		/// Returns bool instead of an int flag; nFilterFlags is forwarded unchanged.
		/// </summary>
		public bool PassesFilters(int nFilterFlags)
		{
			bool result = NWN2RulesLibPINVOKE.CNWFeat_PassesFilters(swigCPtr, nFilterFlags);
			return result;
		}

		public void SetIsPersistent(int bIsPersistent)
		{
			NWN2RulesLibPINVOKE.CNWFeat_SetIsPersistent(swigCPtr, bIsPersistent);
		}

		public int IsPersistent()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_IsPersistent(swigCPtr);
			return result;
		}

		/// <summary>
		/// Read-only here, since this wrapper has no matching setter.
		/// </summary>
		public int IgnoreValidation()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeat_IgnoreValidation(swigCPtr);
			return result;
		}
	}
}
