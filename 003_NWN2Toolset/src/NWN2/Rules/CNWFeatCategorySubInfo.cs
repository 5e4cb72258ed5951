/*
 * Wraps a native feat sub-category object, using the same owned-handle lifecycle as CNWFeat. Bind
 * attaches a feat list and a category number, Sort and Clear act on the native object, and the
 * count methods and GetFeatByIdx query it by position.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules
{
	public class CNWFeatCategorySubInfo : IDisposable
	{
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal CNWFeatCategorySubInfo(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(CNWFeatCategorySubInfo b)
		{
			if (b != null)
			{
				return b.swigCPtr;
			}
			return new HandleRef(null, IntPtr.Zero);
		}

		~CNWFeatCategorySubInfo()
		{
			Dispose();
		}

		public virtual void Dispose()
		{
			if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn)
			{
				swigCMemOwn = false;
				NWN2RulesLibPINVOKE.delete_CNWFeatCategorySubInfo(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
			GC.SuppressFinalize(this);
		}

		public CNWFeatCategorySubInfo()
			: this(NWN2RulesLibPINVOKE.new_CNWFeatCategorySubInfo(), cMemoryOwn: true)
		{
		}

		/// <summary>
		/// Works like CNWFeatCategoryInfo.Bind, except that the third argument is a category number
		/// instead of a sorted-feat count. lstFeats is passed by handle without transferring
		/// ownership.
		/// </summary>
		public void Bind(CNWFeat lstFeats, int nNumTotalFeats, int nCategory)
		{
			NWN2RulesLibPINVOKE.CNWFeatCategorySubInfo_Bind(swigCPtr, CNWFeat.getCPtr(lstFeats), nNumTotalFeats, nCategory);
		}

		public void Sort(SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int pCompareFeatFunc)
		{
			NWN2RulesLibPINVOKE.CNWFeatCategorySubInfo_Sort(swigCPtr, SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int.getCPtr(pCompareFeatFunc));
		}

		public void Clear()
		{
			NWN2RulesLibPINVOKE.CNWFeatCategorySubInfo_Clear(swigCPtr);
		}

		public int GetCnt()
		{
			int result = NWN2RulesLibPINVOKE.CNWFeatCategorySubInfo_GetCnt(swigCPtr);
			return result;
		}

		public void IncCnt()
		{
			NWN2RulesLibPINVOKE.CNWFeatCategorySubInfo_IncCnt(swigCPtr);
		}

		/// <summary>
		/// nIdx is passed through unchecked, so this wrapper does not enforce any bound on it,
		/// including one against GetCnt.
		/// </summary>
		public ushort GetFeatByIdx(int nIdx)
		{
			ushort result = NWN2RulesLibPINVOKE.CNWFeatCategorySubInfo_GetFeatByIdx(swigCPtr, nIdx);
			return result;
		}
	}
}
