/*
 * Wraps a native feat-category object using the same ownership scheme as CNWFeat. The public
 * constructor creates and owns a native instance, Dispose deletes it once and zeroes the handle,
 * and Bind, Sort and Clear forward that handle to native calls.
 */
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules
{
	public class CNWFeatCategoryInfo : IDisposable
	{
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal CNWFeatCategoryInfo(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(CNWFeatCategoryInfo b)
		{
			if (b != null)
			{
				return b.swigCPtr;
			}
			return new HandleRef(null, IntPtr.Zero);
		}

		~CNWFeatCategoryInfo()
		{
			Dispose();
		}

		public virtual void Dispose()
		{
			if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn)
			{
				swigCMemOwn = false;
				NWN2RulesLibPINVOKE.delete_CNWFeatCategoryInfo(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
			GC.SuppressFinalize(this);
		}

		public CNWFeatCategoryInfo()
			: this(NWN2RulesLibPINVOKE.new_CNWFeatCategoryInfo(), cMemoryOwn: true)
		{
		}

		/// <summary>
		/// lstFeats is lent by handle only, so its own wrapper keeps its ownership flag and still
		/// decides whether the native feat is deleted. A null lstFeats sends a zero handle.
		/// </summary>
		public void Bind(CNWFeat lstFeats, int nNumTotalFeats, int nNumSortedFeats)
		{
			NWN2RulesLibPINVOKE.CNWFeatCategoryInfo_Bind(swigCPtr, CNWFeat.getCPtr(lstFeats), nNumTotalFeats, nNumSortedFeats);
		}

		public void Sort(SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int pCompareFeatFunc)
		{
			NWN2RulesLibPINVOKE.CNWFeatCategoryInfo_Sort(swigCPtr, SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int.getCPtr(pCompareFeatFunc));
		}

		public void Clear()
		{
			NWN2RulesLibPINVOKE.CNWFeatCategoryInfo_Clear(swigCPtr);
		}
	}
}
