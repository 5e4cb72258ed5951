// plain stand-in for the SWIG opaque pointer types of the native rules library (hold a handle, nothing more)
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules
{
	public class SWIGTYPE_p_CExoStringList
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_CExoStringList(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_CExoStringList() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_CExoStringList obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_CNWLevelStats
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_CNWLevelStats(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_CNWLevelStats() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_CNWLevelStats obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_CResGFF
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_CResGFF(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_CResGFF() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_CResGFF obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_CResStruct
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_CResStruct(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_CResStruct() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_CResStruct obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_InventorySlot
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_InventorySlot(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_InventorySlot() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_InventorySlot obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_BloodType
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_BloodType(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_BloodType() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_BloodType obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_Campaign
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_Campaign(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_Campaign() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_Campaign obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_long_t
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_long_t(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_long_t() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_long_t obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_DynamicArrayBlittableTunsigned_short_t obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_DynamicArrayTunsigned_short_t obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_ItemModelType
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_ItemModelType(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_ItemModelType() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_ItemModelType obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_STATDEFS__ATTRIBUTE
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_STATDEFS__ATTRIBUTE(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_STATDEFS__ATTRIBUTE() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_STATDEFS__ATTRIBUTE obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_TintSet
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_TintSet(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_TintSet() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_TintSet obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_NWN2_UVScrollSet
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_NWN2_UVScrollSet(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_NWN2_UVScrollSet() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_NWN2_UVScrollSet obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_RESTYPE
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_RESTYPE(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_RESTYPE() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_RESTYPE obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_Vector3
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_Vector3(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_Vector3() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_Vector3 obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_f_p_q_const__char_r_p_void_r_size_t__bool
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_f_p_q_const__char_r_p_void_r_size_t__bool(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_f_p_q_const__char_r_p_void_r_size_t__bool() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_f_p_q_const__char_r_p_void_r_size_t__bool obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_f_p_q_const__void_p_q_const__void__int obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_f_r_p_void__void
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_f_r_p_void__void(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_f_r_p_void__void() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_f_r_p_void__void obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_float
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_float(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_float() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_float obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_int
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_int(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_int() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_int obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_p_CExoKeyTable
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_p_CExoKeyTable(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_p_CExoKeyTable() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_p_CExoKeyTable obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_p_CKeyTableEntry
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_p_CKeyTableEntry(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_p_CKeyTableEntry() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_p_CKeyTableEntry obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_p_char
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_p_char(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_p_char() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_p_char obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_p_signed_char
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_p_signed_char(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_p_signed_char() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_p_signed_char obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_signed_char
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_signed_char(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_signed_char() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_signed_char obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_unsigned_char
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_unsigned_char(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_unsigned_char() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_unsigned_char obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_unsigned_long
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_unsigned_long(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_unsigned_long() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_unsigned_long obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_unsigned_long_long
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_unsigned_long_long(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_unsigned_long_long() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_unsigned_long_long obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_unsigned_short
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_unsigned_short(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_unsigned_short() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_unsigned_short obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}

	public class SWIGTYPE_p_void
	{
		private HandleRef swigCPtr;
		public SWIGTYPE_p_void(IntPtr cPtr, bool futureUse) { swigCPtr = new HandleRef(this, cPtr); }
		protected SWIGTYPE_p_void() { swigCPtr = new HandleRef(null, IntPtr.Zero); }
		public static HandleRef getCPtr(SWIGTYPE_p_void obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
	}
}
