// plain stand-in for the native rules library behind the SWIG wrappers in NWN2/Rules (answers defaults, loads no native library)
using System;
using System.Runtime.InteropServices;

namespace NWN2Toolset.NWN2.Rules
{
	/// <summary>
	/// Every member here is a plain C# method with an empty body or a fixed answer (0, false, null
	/// or IntPtr.Zero), while the SWIG-generated class declares them as extern imports into the
	/// native rules library; nothing is loaded from disk, no native object is made and no call
	/// keeps state, so a value passed to any setter is never read back by its getter.
	/// </summary>
	public class NWN2RulesLibPINVOKE
	{
		/// <summary>
		/// In SWIG's generated code this class holds an exception that native code raised during a
		/// call, and wrappers check Pending after each call and rethrow what Retrieve hands back;
		/// here Pending is always false and Retrieve always null, so no call ever surfaces an
		/// error.
		/// </summary>
		public class SWIGPendingException
		{
			public static bool Pending { get { return false; } }
			public static Exception Retrieve() { return null; }
		}

		/// <summary>
		/// In the library the delete_ methods free the native object; here they do nothing, which
		/// fits with every new_ method in this class answering IntPtr.Zero, so there is never an
		/// object to free.
		/// </summary>
		public static void delete_C2DA(HandleRef a0) { }
		/// <summary>
		/// Constructors answer IntPtr.Zero instead of a pointer to a new native table, so a wrapper
		/// built from them holds a zero handle; the HandleRef arguments passed to the later calls
		/// are ignored anyway.
		/// </summary>
		public static IntPtr new_C2DA__SWIG_0(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr new_C2DA__SWIG_1() { return IntPtr.Zero; }
		/// <summary>
		/// The library looks the cell up by row and column (as index or label) and writes the value
		/// through the a3 reference; here nothing is written through a3 and 0 comes back for every
		/// cell of every table.
		/// </summary>
		public static int C2DA_GetCExoStringEntry__SWIG_0(HandleRef a0, int a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_GetCExoStringEntry__SWIG_1(HandleRef a0, string a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_GetCExoStringEntry__SWIG_2(HandleRef a0, int a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_GetCExoStringEntry__SWIG_3(HandleRef a0, string a1, int a2, HandleRef a3) { return 0; }
		/// <summary>
		/// Writes to a cell are dropped and answer 0, so a later Get of the same cell still gives
		/// nothing back.
		/// </summary>
		public static int C2DA_SetCExoStringEntry__SWIG_0(HandleRef a0, int a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_SetCExoStringEntry__SWIG_1(HandleRef a0, string a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_SetCExoStringEntry__SWIG_2(HandleRef a0, int a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_SetCExoStringEntry__SWIG_3(HandleRef a0, string a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_GetFLOATEntry__SWIG_0(HandleRef a0, int a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_GetFLOATEntry__SWIG_1(HandleRef a0, string a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_GetFLOATEntry__SWIG_2(HandleRef a0, int a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_GetFLOATEntry__SWIG_3(HandleRef a0, string a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_SetFLOATEntry__SWIG_0(HandleRef a0, int a1, int a2, float a3) { return 0; }
		public static int C2DA_SetFLOATEntry__SWIG_1(HandleRef a0, string a1, string a2, float a3) { return 0; }
		public static int C2DA_SetFLOATEntry__SWIG_2(HandleRef a0, int a1, string a2, float a3) { return 0; }
		public static int C2DA_SetFLOATEntry__SWIG_3(HandleRef a0, string a1, int a2, float a3) { return 0; }
		public static int C2DA_GetINTEntry__SWIG_0(HandleRef a0, int a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_GetINTEntry__SWIG_1(HandleRef a0, string a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_GetINTEntry__SWIG_2(HandleRef a0, int a1, string a2, HandleRef a3) { return 0; }
		public static int C2DA_GetINTEntry__SWIG_3(HandleRef a0, string a1, int a2, HandleRef a3) { return 0; }
		public static int C2DA_GetINTEntryFromStrMap(HandleRef a0, int a1, string a2, HandleRef a3, HandleRef a4, int a5, int a6) { return 0; }
		public static int C2DA_SetINTEntry__SWIG_0(HandleRef a0, int a1, int a2, int a3) { return 0; }
		public static int C2DA_SetINTEntry__SWIG_1(HandleRef a0, string a1, string a2, int a3) { return 0; }
		public static int C2DA_SetINTEntry__SWIG_2(HandleRef a0, int a1, string a2, int a3) { return 0; }
		public static int C2DA_SetINTEntry__SWIG_3(HandleRef a0, string a1, int a2, int a3) { return 0; }
		public static int C2DA_SetBlankEntry__SWIG_0(HandleRef a0, int a1, int a2) { return 0; }
		public static int C2DA_SetBlankEntry__SWIG_1(HandleRef a0, string a1, string a2) { return 0; }
		public static int C2DA_SetBlankEntry__SWIG_2(HandleRef a0, int a1, string a2) { return 0; }
		public static int C2DA_SetBlankEntry__SWIG_3(HandleRef a0, string a1, int a2) { return 0; }
		/// <summary>
		/// Both counts are 0, so a loop over the rows or columns of any table runs no times.
		/// </summary>
		public static int C2DA_GetNumColumns(HandleRef a0) { return 0; }
		public static int C2DA_GetNumRows(HandleRef a0) { return 0; }
		/// <summary>
		/// Load2DArray reads no file and answers 0, and Unload2DArray does nothing, so the order of
		/// load and unload calls has no effect here.
		/// </summary>
		public static int C2DA_Load2DArray(HandleRef a0) { return 0; }
		public static void C2DA_Unload2DArray(HandleRef a0) { }
		/// <summary>
		/// Column lookups answer 0 for every name, so an unknown column cannot be told apart from
		/// the first column, and HasColumnName answers 0 for every name too.
		/// </summary>
		public static int C2DA_GetColumnIndex__SWIG_0(HandleRef a0, HandleRef a1) { return 0; }
		public static int C2DA_GetColumnIndex__SWIG_1(HandleRef a0, string a1) { return 0; }
		public static int C2DA_HasColumnName__SWIG_0(HandleRef a0, HandleRef a1) { return 0; }
		public static int C2DA_HasColumnName__SWIG_1(HandleRef a0, string a1) { return 0; }
		/// <summary>
		/// Combat information setters drop their argument and every getter answers 0, e.g.
		/// SetNumAttacks(3) followed by GetNumAttacks() gives 0, not 3.
		/// </summary>
		public static void delete_CCombatInformation(HandleRef a0) { }
		public static IntPtr new_CCombatInformation() { return IntPtr.Zero; }
		public static void CCombatInformation_Reset(HandleRef a0) { }
		public static void CCombatInformation_SetNumAttacks(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetNumAttacks(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetSpellResistance(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetSpellResistance(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetArcaneSpellFailure(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetArcaneSpellFailure(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetArmorCheckPenalty(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetArmorCheckPenalty(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetUnarmedDamageDice(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetUnarmedDamageDice(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetUnarmedDamageDie(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetUnarmedDamageDie(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetCreatureDamageDice(HandleRef a0, byte a1, byte a2) { }
		public static byte CCombatInformation_GetCreatureDamageDice(HandleRef a0, byte a1) { return 0; }
		public static void CCombatInformation_SetCreatureDamageDie(HandleRef a0, byte a1, byte a2) { }
		public static byte CCombatInformation_GetCreatureDamageDie(HandleRef a0, byte a1) { return 0; }
		public static void CCombatInformation_SetCreatureDamageModifier(HandleRef a0, byte a1, byte a2) { }
		public static sbyte CCombatInformation_GetCreatureDamageModifier(HandleRef a0, sbyte a1) { return 0; }
		public static void CCombatInformation_SetOnHandCriticalHitRange(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetOnHandCriticalHitRange(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOnHandCriticalHitMultiplier(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetOnHandCriticalHitMultiplier(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOnHandAttackModifier(HandleRef a0, sbyte a1) { }
		public static sbyte CCombatInformation_GetOnHandAttackModifier(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOnHandDamageModifier(HandleRef a0, sbyte a1) { }
		public static sbyte CCombatInformation_GetOnHandDamageModifier(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandCriticalHitRange(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetOffHandCriticalHitRange(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandCriticalHitMultiplier(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetOffHandCriticalHitMultiplier(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandAttackModifier(HandleRef a0, sbyte a1) { }
		public static sbyte CCombatInformation_GetOffHandAttackModifier(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandDamageModifier(HandleRef a0, sbyte a1) { }
		public static sbyte CCombatInformation_GetOffHandDamageModifier(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOnHandObject(HandleRef a0, uint a1) { }
		public static uint CCombatInformation_GetOnHandObject(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandObject(HandleRef a0, uint a1) { }
		public static uint CCombatInformation_GetOffHandObject(HandleRef a0) { return 0; }
		public static int CCombatInformation_GetOnHandWeaponEquipped(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandWeaponEquipped(HandleRef a0, int a1) { }
		public static int CCombatInformation_GetOffHandWeaponEquipped(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetOffHandShieldEquipped(HandleRef a0, int a1) { }
		public static int CCombatInformation_GetOffHandShieldEquipped(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetRangedWeaponEquipped(HandleRef a0, int a1) { }
		public static int CCombatInformation_GetRangedWeaponEquipped(HandleRef a0) { return 0; }
		/// <summary>
		/// GetIsUnarmed and GetIsDualWielding answer 0 like the other flags, so every creature
		/// reads as neither unarmed nor dual wielding.
		/// </summary>
		public static int CCombatInformation_GetIsUnarmed(HandleRef a0) { return 0; }
		public static int CCombatInformation_GetArmorRank(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetArmorRank(HandleRef a0, int a1) { }
		public static int CCombatInformation_GetIsDualWielding(HandleRef a0) { return 0; }
		public static IntPtr CCombatInformation_GetOffHandString(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CCombatInformation_GetOnHandString(HandleRef a0) { return IntPtr.Zero; }
		public static byte CCombatInformation_GetDamageDie(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetDamageDie(HandleRef a0, byte a1) { }
		public static byte CCombatInformation_GetDamageDice(HandleRef a0) { return 0; }
		public static void CCombatInformation_SetDamageDice(HandleRef a0, byte a1) { }
		/// <summary>
		/// The attack and damage modifier lists come back as IntPtr.Zero and the AddTo and Clear
		/// calls record nothing, so these lists never hold an entry.
		/// </summary>
		public static IntPtr CCombatInformation_GetAttackModList(HandleRef a0) { return IntPtr.Zero; }
		public static void CCombatInformation_ClearAttackList(HandleRef a0) { }
		public static void CCombatInformation_AddToAttackList(HandleRef a0, HandleRef a1) { }
		public static IntPtr CCombatInformation_GetDamageModList(HandleRef a0) { return IntPtr.Zero; }
		public static void CCombatInformation_ClearDamageList(HandleRef a0) { }
		public static void CCombatInformation_AddToDamageList(HandleRef a0, HandleRef a1) { }
		/// <summary>
		/// SaveData and LoadData touch no data and answer 0.
		/// </summary>
		public static int CCombatInformation_SaveData(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int CCombatInformation_LoadData(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static void delete_CCombatInformationNode(HandleRef a0) { }
		public static IntPtr new_CCombatInformationNode() { return IntPtr.Zero; }
		/// <summary>
		/// SWIG generates these _set/_get pairs for public fields of the native struct, and in the
		/// library _get returns what _set stored; here the value passed to _set is dropped and _get
		/// always answers 0.
		/// </summary>
		public static void CCombatInformationNode_m_nModifier_set(HandleRef a0, sbyte a1) { }
		public static sbyte CCombatInformationNode_m_nModifier_get(HandleRef a0) { return 0; }
		public static void CCombatInformationNode_m_nModifierType_set(HandleRef a0, byte a1) { }
		public static byte CCombatInformationNode_m_nModifierType_get(HandleRef a0) { return 0; }
		public static void CCombatInformationNode_m_nWeaponWield_set(HandleRef a0, byte a1) { }
		public static byte CCombatInformationNode_m_nWeaponWield_get(HandleRef a0) { return 0; }
		public static void CCombatInformationNode_m_nVersusAlignLawChaos_set(HandleRef a0, byte a1) { }
		public static byte CCombatInformationNode_m_nVersusAlignLawChaos_get(HandleRef a0) { return 0; }
		public static void CCombatInformationNode_m_nVersusAlignGoodEvil_set(HandleRef a0, byte a1) { }
		public static byte CCombatInformationNode_m_nVersusAlignGoodEvil_get(HandleRef a0) { return 0; }
		public static void CCombatInformationNode_m_nVersusRace_set(HandleRef a0, byte a1) { }
		public static byte CCombatInformationNode_m_nVersusRace_get(HandleRef a0) { return 0; }
		public static void CCombatInformationNode_m_bBurst_set(HandleRef a0, int a1) { }
		public static int CCombatInformationNode_m_bBurst_get(HandleRef a0) { return 0; }
		/// <summary>
		/// Resource manager calls register no file or directory and find nothing: Add, Remove and
		/// Update answer 0, Exists answers 0, and Demand, GetResObject and GetResOfType answer
		/// IntPtr.Zero for every name.
		/// </summary>
		public static void delete_CExoResMan(HandleRef a0) { }
		public static int CExoResMan_AddEncapsulatedResourceFile(HandleRef a0, HandleRef a1, bool a2, HandleRef a3, uint a4) { return 0; }
		public static int CExoResMan_AddZipResourceFile(HandleRef a0, HandleRef a1, uint a2) { return 0; }
		public static int CExoResMan_AddFixedKeyTableFile(HandleRef a0, HandleRef a1, uint a2) { return 0; }
		public static int CExoResMan_AddResourceDirectory(HandleRef a0, HandleRef a1, bool a2, HandleRef a3, uint a4) { return 0; }
		public static void CExoResMan_DumpAll(HandleRef a0) { }
		public static void CExoResMan_FreeResourceData(HandleRef a0, HandleRef a1) { }
		public static void CExoResMan_UpdateCacheAfterWAVDecompression(HandleRef a0, HandleRef a1, HandleRef a2, uint a3) { }
		public static int CExoResMan_Exists__SWIG_0(HandleRef a0, HandleRef a1, HandleRef a2, HandleRef a3) { return 0; }
		public static int CExoResMan_Exists__SWIG_1(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static IntPtr CExoResMan_GetEncapsulatedFileDescription(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr CExoResMan_GetResObject(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static IntPtr CExoResMan_GetResOfType__SWIG_0(HandleRef a0, HandleRef a1, int a2) { return IntPtr.Zero; }
		public static IntPtr CExoResMan_GetResOfType__SWIG_1(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr CExoResMan_GetResOfType__SWIG_2(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static IntPtr CExoResMan_GetResID(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static uint CExoResMan_GetTotalPhysicalMemory(HandleRef a0) { return 0; }
		public static int CExoResMan_ReleaseResObject(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_RemoveEncapsulatedResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_RemoveZipResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_RemoveFixedKeyTableFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_RemoveResourceDirectory__SWIG_0(HandleRef a0, HandleRef a1, bool a2) { return 0; }
		public static int CExoResMan_RemoveResourceDirectory__SWIG_1(HandleRef a0, HandleRef a1) { return 0; }
		/// <summary>
		/// SuspendServicing and ResumeServicing do nothing, so calling them in pairs or not makes
		/// no difference here.
		/// </summary>
		public static void CExoResMan_ResumeServicing(HandleRef a0) { }
		public static void CExoResMan_SetResObject(HandleRef a0, HandleRef a1, HandleRef a2, HandleRef a3) { }
		public static int CExoResMan_SetTotalResourceMemory(HandleRef a0, int a1) { return 0; }
		public static void CExoResMan_SuspendServicing(HandleRef a0) { }
		public static void CExoResMan_Update(HandleRef a0, uint a1) { }
		public static int CExoResMan_UpdateEncapsulatedResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_UpdateZipResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_UpdateFixedKeyTableFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_UpdateResourceDirectory(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr CExoResMan_GetResTypeFromFile(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static void CExoResMan_GetResRefFromFile(HandleRef a0, HandleRef a1, HandleRef a2) { }
		public static int CExoResMan_GetKeyEntry(HandleRef a0, HandleRef a1, HandleRef a2, uint a3, HandleRef a4, HandleRef a5) { return 0; }
		public static int CExoResMan_CancelRequest(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr CExoResMan_Demand(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static void CExoResMan_Dump__SWIG_0(HandleRef a0, HandleRef a1, int a2) { }
		public static void CExoResMan_Dump__SWIG_1(HandleRef a0, HandleRef a1) { }
		public static int CExoResMan_Release(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_Request(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_ReadRaw(HandleRef a0, HandleRef a1, int a2, HandleRef a3) { return 0; }
		public static int CExoResMan_CreateDirectory(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoResMan_NukeDirectory(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int CExoResMan_CleanDirectory(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int CExoResMan_RemoveFile(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int CExoResMan_GetFreeDiskSpace(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int CExoResMan_ServiceCurrentAsyncRes(HandleRef a0) { return 0; }
		public static int CExoResMan_GetTableCount(HandleRef a0, HandleRef a1, int a2) { return 0; }
		public static int CExoResMan_GetIsStaticType(HandleRef a0) { return 0; }
		/// <summary>
		/// GetWorkingDirectory answers null rather than a path, and SetWorkingDirectory drops its
		/// argument, so a set followed by a get still gives null.
		/// </summary>
		public static string CExoResMan_GetWorkingDirectory(HandleRef a0) { return null; }
		public static void CExoResMan_SetWorkingDirectory(HandleRef a0, string a1) { }
		public static IntPtr CExoResMan_GetAbsolutePathFromRelativePath(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		/// <summary>
		/// No native string is ever built: every constructor and EmptyString answer IntPtr.Zero,
		/// and the methods that give a new string (Left, Right, SubString, LowerCase, UpperCase,
		/// AsTAG, StripDesignerComments) answer IntPtr.Zero as well.
		/// </summary>
		public static void delete_CExoString(HandleRef a0) { }
		public static void CExoString_RuntimeInit() { }
		public static void CExoString_RuntimeFree() { }
		public static IntPtr CExoString_EmptyString() { return IntPtr.Zero; }
		public static IntPtr new_CExoString__SWIG_0() { return IntPtr.Zero; }
		public static IntPtr new_CExoString__SWIG_1(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr new_CExoString__SWIG_2(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr new_CExoString__SWIG_3(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr new_CExoString__SWIG_4(int a0) { return IntPtr.Zero; }
		/// <summary>
		/// AsINT and AsFLOAT answer 0 for any text, e.g. a string holding 12 converts to 0.
		/// </summary>
		public static int CExoString_AsINT(HandleRef a0) { return 0; }
		public static float CExoString_AsFLOAT(HandleRef a0) { return 0; }
		/// <summary>
		/// CStr answers null, not an empty string, so calling a string method on its result throws
		/// NullReferenceException.
		/// </summary>
		public static string CExoString_CStr(HandleRef a0) { return null; }
		/// <summary>
		/// Every Find, FindLast and FindNot variant answers 0, which cannot be told apart from a
		/// match at the first character.
		/// </summary>
		public static int CExoString_Find__SWIG_0(HandleRef a0, HandleRef a1, int a2) { return 0; }
		public static int CExoString_Find__SWIG_1(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoString_Find__SWIG_2(HandleRef a0, sbyte a1, int a2) { return 0; }
		public static int CExoString_Find__SWIG_3(HandleRef a0, sbyte a1) { return 0; }
		public static int CExoString_FindLast__SWIG_0(HandleRef a0, sbyte a1) { return 0; }
		public static int CExoString_FindLast__SWIG_1(HandleRef a0, HandleRef a1) { return 0; }
		public static int CExoString_FindNot__SWIG_0(HandleRef a0, sbyte a1, int a2) { return 0; }
		public static int CExoString_FindNot__SWIG_1(HandleRef a0, sbyte a1) { return 0; }
		public static void CExoString_Format(HandleRef a0, HandleRef a1) { }
		public static void CExoString_DummyFormat(HandleRef a0, HandleRef a1) { }
		/// <summary>
		/// GetLength answers 0 while IsEmpty answers false, so these two disagree here and a caller
		/// should not rely on them matching.
		/// </summary>
		public static int CExoString_GetLength(HandleRef a0) { return 0; }
		public static void CExoString_Insert__SWIG_0(HandleRef a0, HandleRef a1, int a2) { }
		public static void CExoString_Insert__SWIG_1(HandleRef a0, sbyte a1, int a2) { }
		public static void CExoString_Insert__SWIG_2(HandleRef a0, HandleRef a1, int a2) { }
		public static void CExoString_DeleteChar(HandleRef a0, int a1) { }
		public static void CExoString_ReplaceChar(HandleRef a0, int a1, sbyte a2) { }
		public static bool CExoString_IsEmpty(HandleRef a0) { return false; }
		public static IntPtr CExoString_Left(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CExoString_LowerCase(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CExoString_Right(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CExoString_SubString__SWIG_0(HandleRef a0, int a1, int a2) { return IntPtr.Zero; }
		public static IntPtr CExoString_SubString__SWIG_1(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CExoString_UpperCase(HandleRef a0) { return IntPtr.Zero; }
		/// <summary>
		/// Comparisons, prefix checks and pattern matches all answer false, so no two strings
		/// compare equal through these calls, even identical ones.
		/// </summary>
		public static bool CExoString_CompareNoCase(HandleRef a0, HandleRef a1) { return false; }
		public static bool CExoString_ComparePrefixNoCase(HandleRef a0, HandleRef a1, int a2) { return false; }
		public static bool CExoString_StripNonAlphaNumeric__SWIG_0(HandleRef a0, bool a1, bool a2, bool a3) { return false; }
		public static bool CExoString_StripNonAlphaNumeric__SWIG_1(HandleRef a0, bool a1, bool a2) { return false; }
		public static bool CExoString_StripNonAlphaNumeric__SWIG_2(HandleRef a0, bool a1) { return false; }
		public static bool CExoString_StripNonAlphaNumeric__SWIG_3(HandleRef a0) { return false; }
		public static IntPtr CExoString_AsTAG(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CExoString_StripDesignerComments(HandleRef a0) { return IntPtr.Zero; }
		public static bool CExoString_GetIsAllSpace(HandleRef a0) { return false; }
		public static void CExoString_MakeEmpty(HandleRef a0) { }
		public static bool CExoString_MatchesPattern__SWIG_0(HandleRef a0, HandleRef a1) { return false; }
		public static bool CExoString_MatchesPattern__SWIG_1(HandleRef a0, HandleRef a1) { return false; }
		public static void CExoString_FormatTimeString(HandleRef a0, float a1, bool a2) { }
		/// <summary>
		/// SWIG's upcast helpers turn a derived-class pointer into its base-class pointer; here the
		/// result is IntPtr.Zero for any input, even a nonzero one.
		/// </summary>
		public static IntPtr CIxvaniaResManUpcast(IntPtr a0) { return IntPtr.Zero; }
		/// <summary>
		/// This resource manager repeats the CExoResMan set above with the same empty answers:
		/// nothing registers, nothing is found and every returned handle is IntPtr.Zero.
		/// </summary>
		public static void delete_CIxvaniaResMan(HandleRef a0) { }
		public static IntPtr new_CIxvaniaResMan() { return IntPtr.Zero; }
		public static int CIxvaniaResMan_AddEncapsulatedResourceFile(HandleRef a0, HandleRef a1, bool a2, HandleRef a3, uint a4) { return 0; }
		public static int CIxvaniaResMan_AddZipResourceFile(HandleRef a0, HandleRef a1, uint a2) { return 0; }
		public static int CIxvaniaResMan_AddFixedKeyTableFile(HandleRef a0, HandleRef a1, uint a2) { return 0; }
		public static int CIxvaniaResMan_AddResourceDirectory(HandleRef a0, HandleRef a1, bool a2, HandleRef a3, uint a4) { return 0; }
		public static void CIxvaniaResMan_DumpAll(HandleRef a0) { }
		public static void CIxvaniaResMan_FreeResourceData(HandleRef a0, HandleRef a1) { }
		public static int CIxvaniaResMan_Exists__SWIG_0(HandleRef a0, HandleRef a1, HandleRef a2, HandleRef a3) { return 0; }
		public static int CIxvaniaResMan_Exists__SWIG_1(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static IntPtr CIxvaniaResMan_GetEncapsulatedFileDescription(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr CIxvaniaResMan_GetResObject(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static IntPtr CIxvaniaResMan_GetResOfType__SWIG_0(HandleRef a0, HandleRef a1, int a2) { return IntPtr.Zero; }
		public static IntPtr CIxvaniaResMan_GetResOfType__SWIG_1(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr CIxvaniaResMan_GetResOfType__SWIG_2(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static IntPtr CIxvaniaResMan_GetResID(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static uint CIxvaniaResMan_GetTotalPhysicalMemory(HandleRef a0) { return 0; }
		public static int CIxvaniaResMan_ReleaseResObject(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_RemoveEncapsulatedResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_RemoveZipResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_RemoveFixedKeyTableFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_RemoveResourceDirectory__SWIG_0(HandleRef a0, HandleRef a1, bool a2) { return 0; }
		public static int CIxvaniaResMan_RemoveResourceDirectory__SWIG_1(HandleRef a0, HandleRef a1) { return 0; }
		public static void CIxvaniaResMan_ResumeServicing(HandleRef a0) { }
		public static void CIxvaniaResMan_SetResObject(HandleRef a0, HandleRef a1, HandleRef a2, HandleRef a3) { }
		public static int CIxvaniaResMan_SetTotalResourceMemory(HandleRef a0, int a1) { return 0; }
		public static void CIxvaniaResMan_SuspendServicing(HandleRef a0) { }
		public static void CIxvaniaResMan_Update(HandleRef a0, uint a1) { }
		public static int CIxvaniaResMan_UpdateEncapsulatedResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_UpdateZipResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_UpdateFixedKeyTableFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_UpdateResourceDirectory(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr CIxvaniaResMan_GetResTypeFromFile(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static void CIxvaniaResMan_GetResRefFromFile(HandleRef a0, HandleRef a1, HandleRef a2) { }
		public static int CIxvaniaResMan_GetKeyEntry(HandleRef a0, HandleRef a1, HandleRef a2, uint a3, HandleRef a4, HandleRef a5) { return 0; }
		public static int CIxvaniaResMan_CancelRequest(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr CIxvaniaResMan_Demand(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static void CIxvaniaResMan_Dump__SWIG_0(HandleRef a0, HandleRef a1, int a2) { }
		public static void CIxvaniaResMan_Dump__SWIG_1(HandleRef a0, HandleRef a1) { }
		public static int CIxvaniaResMan_Release(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_Request(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_ReadRaw(HandleRef a0, HandleRef a1, int a2, HandleRef a3) { return 0; }
		public static int CIxvaniaResMan_CreateDirectory(HandleRef a0, HandleRef a1) { return 0; }
		public static int CIxvaniaResMan_NukeDirectory(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int CIxvaniaResMan_CleanDirectory(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int CIxvaniaResMan_RemoveFile(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int CIxvaniaResMan_GetFreeDiskSpace(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int CIxvaniaResMan_ServiceCurrentAsyncRes(HandleRef a0) { return 0; }
		public static int CIxvaniaResMan_GetTableCount(HandleRef a0, HandleRef a1, int a2) { return 0; }
		/// <summary>
		/// The decrypt error passed to the setter is dropped and the getter answers 0.
		/// </summary>
		public static void CIxvaniaResMan_SetModuleDecryptError(HandleRef a0, int a1) { }
		public static int CIxvaniaResMan_GetModuleDecryptError(HandleRef a0) { return 0; }
		/// <summary>
		/// Armor rule stats answer 0 for bonus, dexterity cap, penalty, failure chance, weight,
		/// cost and rank.
		/// </summary>
		public static void delete_CNWArmorRuleStats(HandleRef a0) { }
		public static IntPtr new_CNWArmorRuleStats() { return IntPtr.Zero; }
		public static int CNWArmorRuleStats_GetArmorClassBonus(HandleRef a0) { return 0; }
		public static int CNWArmorRuleStats_GetMaxDexBonus(HandleRef a0) { return 0; }
		public static int CNWArmorRuleStats_GetArmorClassCheckPenalty(HandleRef a0) { return 0; }
		public static float CNWArmorRuleStats_GetArcaneFailurePct(HandleRef a0) { return 0; }
		public static float CNWArmorRuleStats_GetWeight(HandleRef a0) { return 0; }
		public static int CNWArmorRuleStats_GetCost(HandleRef a0) { return 0; }
		public static int CNWArmorRuleStats_GetArmorRank(HandleRef a0) { return 0; }
		/// <summary>
		/// The armor rule stats array holds nothing: every entry is IntPtr.Zero, every ID is
		/// reported invalid (0), and Load and Unload read nothing.
		/// </summary>
		public static void delete_CNWArmorRuleStatsArray(HandleRef a0) { }
		public static IntPtr new_CNWArmorRuleStatsArray() { return IntPtr.Zero; }
		public static IntPtr CNWArmorRuleStatsArray_GetArmorRuleStats(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWArmorRuleStatsArray_IsValidRuleStatsID(HandleRef a0, int a1) { return 0; }
		public static void CNWArmorRuleStatsArray_Load(HandleRef a0) { }
		public static void CNWArmorRuleStatsArray_Unload(HandleRef a0) { }
		/// <summary>
		/// Base item getters all answer 0 or IntPtr.Zero, so every item reads as zero-size, not
		/// equippable, not a container, with 0 dice, 0 cost and no model or icon name.
		/// </summary>
		public static void delete_CNWBaseItem(HandleRef a0) { }
		public static IntPtr CNWBaseItem_m_PartResRefChunk_get() { return IntPtr.Zero; }
		public static void CNWBaseItem_m_sCharFeatStrs_set(HandleRef a0) { }
		public static IntPtr CNWBaseItem_m_sCharFeatStrs_get() { return IntPtr.Zero; }
		public static IntPtr new_CNWBaseItem() { return IntPtr.Zero; }
		public static uint CNWBaseItem_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWBaseItem_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static byte CNWBaseItem_GetInvSlotWidth(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetInvSlotHeight(HandleRef a0) { return 0; }
		public static int CNWBaseItem_CanEquip(HandleRef a0) { return 0; }
		public static int CNWBaseItem_CanEquipToSlot(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr CNWBaseItem_GetDefaultEquipSlot(HandleRef a0) { return IntPtr.Zero; }
		public static uint CNWBaseItem_GetEquipableSlots(HandleRef a0) { return 0; }
		public static int CNWBaseItem_CanRotateIcon(HandleRef a0) { return 0; }
		public static IntPtr CNWBaseItem_GetModelType(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWBaseItem_GetAnimatiedWeaponType(HandleRef a0) { return 0; }
		public static IntPtr CNWBaseItem_GetModelResRef__SWIG_0(HandleRef a0, byte a1, short a2, sbyte a3) { return IntPtr.Zero; }
		public static IntPtr CNWBaseItem_GetModelResRef__SWIG_1(HandleRef a0, byte a1, short a2) { return IntPtr.Zero; }
		public static void CNWBaseItem_GetModelPacketName__SWIG_0(HandleRef a0, byte a1, short a2, string a3, sbyte a4) { }
		public static void CNWBaseItem_GetModelPacketName__SWIG_1(HandleRef a0, byte a1, short a2, string a3) { }
		public static IntPtr CNWBaseItem_GetItemClassResRefChunk(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWBaseItem_GetGenderSpecific(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetPartEnvMap(HandleRef a0, byte a1) { return 0; }
		public static IntPtr CNWBaseItem_GetDefaultModelResRef(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWBaseItem_GetDefaultIconResRef(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWBaseItem_GetIconResRef__SWIG_0(HandleRef a0, byte a1, short a2, sbyte a3) { return IntPtr.Zero; }
		public static IntPtr CNWBaseItem_GetIconResRef__SWIG_1(HandleRef a0, byte a1, short a2) { return IntPtr.Zero; }
		public static int CNWBaseItem_IsContainer(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetWeaponWield(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetWeaponType(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetWeaponSize(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetWeaponRanged(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetRangedAmmoType(HandleRef a0) { return 0; }
		public static float CNWBaseItem_GetPreferredAttackDist(HandleRef a0) { return 0; }
		public static uint CNWBaseItem_GetMinRange(HandleRef a0) { return 0; }
		public static uint CNWBaseItem_GetMaxRange(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetNumDice(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetDieToRoll(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetCriticalThreatRange(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetCriticalHitMult(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetCategory(HandleRef a0) { return 0; }
		public static float CNWBaseItem_GetBaseCost(HandleRef a0) { return 0; }
		public static ushort CNWBaseItem_GetStackSize(HandleRef a0) { return 0; }
		public static float CNWBaseItem_GetCostMultiplier(HandleRef a0) { return 0; }
		public static uint CNWBaseItem_GetDescription(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetInventorySoundType(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetMaxProperties(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetMinProperties(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetPropColumn(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetStorePanel(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetStorePanelSort(HandleRef a0) { return 0; }
		public static ushort CNWBaseItem_GetRequiredFeat(HandleRef a0, byte a1) { return 0; }
		public static ushort CNWBaseItem_GetRequiredFeatCount(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetACEnchantmentType(HandleRef a0) { return 0; }
		public static sbyte CNWBaseItem_GetArmorCheckPenalty(HandleRef a0) { return 0; }
		public static uint CNWBaseItem_GetStatsString(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetStartingCharges(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetRotateOnGround(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetWeight(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetWeaponMaterialType(HandleRef a0) { return 0; }
		public static int CNWBaseItem_GetAmmunitionType(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetQBBehaviourType(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetArcaneSpellFailure(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetPercentageSlashL(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetPercentageSlashR(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetPercentageSlashS(HandleRef a0) { return 0; }
		public static byte CNWBaseItem_GetILRStackSize(HandleRef a0) { return 0; }
		public static ushort CNWBaseItem_GetCharFeat(HandleRef a0, int a1) { return 0; }
		public static int CNWBaseItem_GetGMaterialType(HandleRef a0) { return 0; }
		public static int CNWBaseItem_SortOrder(HandleRef a0) { return 0; }
		/// <summary>
		/// The base item array holds nothing: GetBaseItem answers IntPtr.Zero and IsValidBaseItem
		/// answers 0 for any index, and Load reads no table.
		/// </summary>
		public static void delete_CNWBaseItemArray(HandleRef a0) { }
		public static IntPtr new_CNWBaseItemArray() { return IntPtr.Zero; }
		public static IntPtr CNWBaseItemArray_GetBaseItem(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWBaseItemArray_IsValidBaseItem(HandleRef a0, int a1) { return 0; }
		public static void CNWBaseItemArray_Load(HandleRef a0) { }
		/// <summary>
		/// Background setters drop their argument and getters answer 0 or IntPtr.Zero, e.g.
		/// SetGender(1) then GetGender() gives 0.
		/// </summary>
		public static void delete_CNWCharBackground(HandleRef a0) { }
		public static IntPtr new_CNWCharBackground() { return IntPtr.Zero; }
		public static int CNWCharBackground_GetType(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetType(HandleRef a0, int a1) { }
		public static int CNWCharBackground_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWCharBackground_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCharBackground_SetName(HandleRef a0, int a1) { }
		public static int CNWCharBackground_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWCharBackground_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCharBackground_SetDescription(HandleRef a0, int a1) { }
		public static int CNWCharBackground_GetMinAttackBonus(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetMinAttackBonus(HandleRef a0, int a1) { }
		public static byte CNWCharBackground_GetMinAttribute(HandleRef a0, int a1) { return 0; }
		public static void CNWCharBackground_SetMinAttribute(HandleRef a0, int a1, sbyte a2) { }
		public static byte CNWCharBackground_GetMaxAttribute(HandleRef a0, int a1) { return 0; }
		public static void CNWCharBackground_SetMaxAttribute(HandleRef a0, int a1, sbyte a2) { }
		public static byte CNWCharBackground_GetOrPrereqClass(HandleRef a0, byte a1) { return 0; }
		public static void CNWCharBackground_SetOrPrereqClass(HandleRef a0, byte a1, byte a2) { }
		public static int CNWCharBackground_GetGender(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetGender(HandleRef a0, int a1) { }
		public static ushort CNWCharBackground_GetDisplayFeat(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetDisplayFeat(HandleRef a0, ushort a1) { }
		public static ushort CNWCharBackground_GetFeatGained(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetFeatGained(HandleRef a0, ushort a1) { }
		public static sbyte CNWCharBackground_GetMasterFeatGained(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetMasterFeatGained(HandleRef a0, sbyte a1) { }
		public static IntPtr CNWCharBackground_GetIcon(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCharBackground_SetIcon(HandleRef a0, HandleRef a1) { }
		public static int CNWCharBackground_IsRemoved(HandleRef a0) { return 0; }
		public static void CNWCharBackground_SetIsRemoved(HandleRef a0) { }
		/// <summary>
		/// Class data is not kept: setters such as SetClassID or SetHitDie drop the value, every
		/// getter answers 0 or IntPtr.Zero, and the Load...Table calls read no table.
		/// </summary>
		public static void delete_CNWClass(HandleRef a0) { }
		public static IntPtr new_CNWClass() { return IntPtr.Zero; }
		public static void CNWClass_SetClassID(HandleRef a0, int a1) { }
		public static void CNWClass_SetName(HandleRef a0, uint a1) { }
		public static void CNWClass_SetNameLower(HandleRef a0, uint a1) { }
		public static void CNWClass_SetNamePlural(HandleRef a0, uint a1) { }
		public static int CNWClass_GetClassID(HandleRef a0) { return 0; }
		public static uint CNWClass_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWClass_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static uint CNWClass_GetNameLower(HandleRef a0) { return 0; }
		public static IntPtr CNWClass_GetNameLowerText(HandleRef a0) { return IntPtr.Zero; }
		public static uint CNWClass_GetNamePlural(HandleRef a0) { return 0; }
		public static IntPtr CNWClass_GetNamePluralText(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWClass_GetIcon(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWClass_SetIcon(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWClass_GetBorderedIcon(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWClass_SetBorderedIcon(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_SetDescription(HandleRef a0, uint a1) { }
		public static uint CNWClass_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWClass_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static byte CNWClass_GetAttackBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetBonusFeats(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetBonusNormalFeats(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetSkillPointBase(HandleRef a0) { return 0; }
		public static void CNWClass_SetSkillPointBase(HandleRef a0, byte a1) { }
		public static int CNWClass_GetSkillCost(HandleRef a0, ushort a1, int a2) { return 0; }
		public static byte CNWClass_GetFortSaveBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetRefSaveBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetWillSaveBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetSaveBonus(HandleRef a0, byte a1, byte a2) { return 0; }
		public static byte CNWClass_GetSpellGain(HandleRef a0, byte a1, byte a2) { return 0; }
		public static byte CNWClass_GetSpellsKnownPerLevel(HandleRef a0, byte a1, byte a2) { return 0; }
		public static void CNWClass_LoadAttackBonusTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadFeatsTable(HandleRef a0, HandleRef a1, HandleRef a2) { }
		public static void CNWClass_LoadSavingThrowTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadSkillsTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadBonusFeatsTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadSpellGainTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadSpellKnownTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadBonusSpellcasterLevelTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadBonusCasterFeatByClassMap(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_LoadSpontaneousConversionTable(HandleRef a0, HandleRef a1) { }
		public static int CNWClass_IsSkillUseable(HandleRef a0, ushort a1) { return 0; }
		public static void CNWClass_GetClassSkills(HandleRef a0, HandleRef a1) { }
		public static int CNWClass_IsSkillClassSkill(HandleRef a0, ushort a1) { return 0; }
		public static int CNWClass_IsPlayerClass(HandleRef a0) { return 0; }
		public static void CNWClass_SetIsPlayerClass(HandleRef a0, int a1) { }
		public static int CNWClass_IsSpellCasterClass(HandleRef a0) { return 0; }
		public static void CNWClass_SetIsSpellCasterClass(HandleRef a0, int a1) { }
		public static byte CNWClass_GetClassAlignRestrictions(HandleRef a0) { return 0; }
		public static void CNWClass_SetClassAlignRestrictions(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetClassAlignRestrictionType(HandleRef a0) { return 0; }
		public static void CNWClass_SetClassAlignRestrictionType(HandleRef a0, byte a1) { }
		public static void CNWClass_SetClassAlignRestrictReversed(HandleRef a0, int a1) { }
		public static int CNWClass_GetClassAlignRestrictReversed(HandleRef a0) { return 0; }
		/// <summary>
		/// GetIsAlignmentAllowed answers 0 for every alignment pair, in the same way that
		/// IsPlayerClass and IsSpellCasterClass above answer 0 for every class.
		/// </summary>
		public static int CNWClass_GetIsAlignmentAllowed(HandleRef a0, byte a1, byte a2) { return 0; }
		public static int CNWClass_GetHasFixedSpellKnownTable(HandleRef a0) { return 0; }
		public static byte CNWClass_GetLevelFeatGranted(HandleRef a0, ushort a1) { return 0; }
		public static IntPtr CNWClass_GetClassFeat(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static ushort CNWClass_GetClassFeatTableSize(HandleRef a0) { return 0; }
		public static int CNWClass_IsBonusFeat(HandleRef a0, ushort a1) { return 0; }
		public static int CNWClass_IsNormalFeat(HandleRef a0, ushort a1) { return 0; }
		public static int CNWClass_IsGrantedFeat(HandleRef a0, ushort a1, HandleRef a2, HandleRef a3) { return 0; }
		public static int CNWClass_IsFeatUseable(HandleRef a0, ushort a1) { return 0; }
		public static byte CNWClass_GetLevelGranted(HandleRef a0, ushort a1) { return 0; }
		public static void CNWClass_SetPrimaryAbility(HandleRef a0, int a1) { }
		public static int CNWClass_GetPrimaryAbility(HandleRef a0) { return 0; }
		public static void CNWClass_SetRecommendedAbilityValue(HandleRef a0, byte a1, byte a2) { }
		public static byte CNWClass_GetRecommendedAbilityValue(HandleRef a0, byte a1) { return 0; }
		public static void CNWClass_SetEffectiveCRForLevel(HandleRef a0, byte a1, byte a2) { }
		public static byte CNWClass_GetEffectiveCRForLevel(HandleRef a0, byte a1) { return 0; }
		public static IntPtr CNWClass_GetPreReqTable(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWClass_SetPreReqTable(HandleRef a0, HandleRef a1) { }
		public static void CNWClass_SetMaxLevel(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetMaxLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetXPPenalty(HandleRef a0, int a1) { }
		public static int CNWClass_GetXPPenalty(HandleRef a0) { return 0; }
		public static void CNWClass_SetDefaultPackage(HandleRef a0, uint a1) { }
		public static uint CNWClass_GetDefaultPackage(HandleRef a0) { return 0; }
		public static byte CNWClass_GetArcSpellUsePerDayLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetArcSpellUsePerDayLevel(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetDivSpellUsePerDayLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetDivSpellUsePerDayLevel(HandleRef a0, byte a1) { }
		public static void CNWClass_SetHasMemorizedSpells(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasMemorizedSpells(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasArcaneSpells(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasArcaneSpells(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasDivineSpells(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasDivineSpells(HandleRef a0) { return 0; }
		public static byte CNWClass_GetEpicLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetEpicLevel(HandleRef a0, byte a1) { }
		public static void CNWClass_SetSpellAbility(HandleRef a0, int a1) { }
		public static int CNWClass_GetSpellAbility(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasAllSpellsKnown(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasAllSpellsKnown(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasDomainSpells(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasDomainSpells(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasSchool(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasSchool(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasFamiliar(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasFamiliar(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasAnimalCompanion(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasAnimalCompanion(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasSpontaneousSpells(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasSpontaneousSpells(HandleRef a0) { return 0; }
		public static ushort CNWClass_GetSpontaneousConversionSpell(HandleRef a0, byte a1) { return 0; }
		public static ushort CNWClass_GetAltSpontaneousConversionSpell(HandleRef a0, byte a1) { return 0; }
		public static IntPtr CNWClass_GetSpontaneousConversionIcon(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static IntPtr CNWClass_GetAltSpontaneousConversionIcon(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static byte CNWClass_GetMaxSpellLevel(HandleRef a0, byte a1) { return 0; }
		public static void CNWClass_SetFEATPracticedSpellcaster(HandleRef a0, ushort a1) { }
		public static int CNWClass_GetFEATPracticedSpellcaster(HandleRef a0) { return 0; }
		public static void CNWClass_SetFEATExtraSlot(HandleRef a0, ushort a1) { }
		public static ushort CNWClass_GetFEATExtraSlot(HandleRef a0) { return 0; }
		public static void CNWClass_SetFEATArmoredCaster(HandleRef a0, ushort a1) { }
		public static ushort CNWClass_GetFEATArmoredCaster(HandleRef a0) { return 0; }
		public static int CNWClass_GetHasInvocations(HandleRef a0) { return 0; }
		public static void CNWClass_SetMetamagicAllowed(HandleRef a0, int a1) { }
		public static int CNWClass_GetMetamagicAllowed(HandleRef a0) { return 0; }
		public static void CNWClass_SetHasInfiniteSpells(HandleRef a0, int a1) { }
		public static int CNWClass_GetHasInfiniteSpells(HandleRef a0) { return 0; }
		public static byte CNWClass_GetHitDie(HandleRef a0) { return 0; }
		public static void CNWClass_SetHitDie(HandleRef a0, byte a1) { }
		public static int CNWClass_GrantsBonusSpellcasterLevel(HandleRef a0, byte a1) { return 0; }
		public static byte CNWClass_GetTotalBonusSpellcasterLevels(HandleRef a0, byte a1) { return 0; }
		public static ushort CNWClass_GetBonusCasterFeatByClass(HandleRef a0, byte a1) { return 0; }
		public static void CNWClass_SetSpellSwapMinLevel(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetSpellSwapMinLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetSpellSwapLevelInterval(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetSpellSwapLevelInterval(HandleRef a0) { return 0; }
		public static void CNWClass_SetSpellSwapLevelDiff(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetSpellSwapLevelDiff(HandleRef a0) { return 0; }
		public static byte CNWClass_CalcNumSpellSwaps(HandleRef a0, byte a1) { return 0; }
		public static void CNWClass_SetFavoredWeaponProficiencyLevel(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetFavoredWeaponProficiencyLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetFavoredWeaponFocusLevel(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetFavoredWeaponFocusLevel(HandleRef a0) { return 0; }
		public static void CNWClass_SetFavoredWeaponSpecializationLevel(HandleRef a0, byte a1) { }
		public static byte CNWClass_GetFavoredWeaponSpecializationLevel(HandleRef a0) { return 0; }
		/// <summary>
		/// Each class constant getter answers 0 here rather than a number read from the native
		/// library, so BARBARIAN, WIZARD and every other class constant compare equal to each
		/// other.
		/// </summary>
		public static byte CNWClass_CCLASS_BARBARIAN_get() { return 0; }
		public static byte CNWClass_CCLASS_BARD_get() { return 0; }
		public static byte CNWClass_CCLASS_CLERIC_get() { return 0; }
		public static byte CNWClass_CCLASS_DRUID_get() { return 0; }
		public static byte CNWClass_CCLASS_FIGHTER_get() { return 0; }
		public static byte CNWClass_CCLASS_MONK_get() { return 0; }
		public static byte CNWClass_CCLASS_PALADIN_get() { return 0; }
		public static byte CNWClass_CCLASS_RANGER_get() { return 0; }
		public static byte CNWClass_CCLASS_ROGUE_get() { return 0; }
		public static byte CNWClass_CCLASS_SORCERER_get() { return 0; }
		public static byte CNWClass_CCLASS_WIZARD_get() { return 0; }
		public static byte CNWClass_CCLASS_ABERRATION_get() { return 0; }
		public static byte CNWClass_CCLASS_ANIMAL_get() { return 0; }
		public static byte CNWClass_CCLASS_CONSTRUCT_get() { return 0; }
		public static byte CNWClass_CCLASS_HUMANOID_get() { return 0; }
		public static byte CNWClass_CCLASS_MONSTROUS_get() { return 0; }
		public static byte CNWClass_CCLASS_ELEMENTAL_get() { return 0; }
		public static byte CNWClass_CCLASS_FEY_get() { return 0; }
		public static byte CNWClass_CCLASS_DRAGON_get() { return 0; }
		public static byte CNWClass_CCLASS_UNDEAD_get() { return 0; }
		public static byte CNWClass_CCLASS_COMMONER_get() { return 0; }
		public static byte CNWClass_CCLASS_BEAST_get() { return 0; }
		public static byte CNWClass_CCLASS_GIANT_get() { return 0; }
		public static byte CNWClass_CCLASS_MAGICBEAST_get() { return 0; }
		public static byte CNWClass_CCLASS_OUTSIDER_get() { return 0; }
		public static byte CNWClass_CCLASS_SHAPECHANGER_get() { return 0; }
		public static byte CNWClass_CCLASS_VERMIN_get() { return 0; }
		public static byte CNWClass_CCLASS_SHADOWDANCER_get() { return 0; }
		public static byte CNWClass_CCLASS_HARPER_get() { return 0; }
		public static byte CNWClass_CCLASS_ARCANEARCHER_get() { return 0; }
		public static byte CNWClass_CCLASS_ASSASSIN_get() { return 0; }
		public static byte CNWClass_CCLASS_BLACKGUARD_get() { return 0; }
		public static byte CNWClass_CCLASS_DIVINECHAMPION_get() { return 0; }
		public static byte CNWClass_CCLASS_KENSEI_get() { return 0; }
		public static byte CNWClass_CCLASS_PALEMASTER_get() { return 0; }
		public static byte CNWClass_CCLASS_SHIFTER_get() { return 0; }
		public static byte CNWClass_CCLASS_DWARVENDEFENDER_get() { return 0; }
		public static byte CNWClass_CCLASS_DRAGONDISCIPLE_get() { return 0; }
		public static byte CNWClass_CCLASS_OOZE_get() { return 0; }
		public static byte CNWClass_CCLASS_WARLOCK_get() { return 0; }
		public static byte CNWClass_CCLASS_ARCANETRICKSTER_get() { return 0; }
		public static byte CNWClass_CCLASS_CAVALIER_get() { return 0; }
		public static byte CNWClass_CCLASS_CONTEMPLATIVE_get() { return 0; }
		public static byte CNWClass_CCLASS_FRENZIEDBERSERKER_get() { return 0; }
		public static byte CNWClass_CCLASS_MYSTICTHEURGE_get() { return 0; }
		public static byte CNWClass_CCLASS_SACREDFIST_get() { return 0; }
		public static byte CNWClass_CCLASS_SHADOWTHIEFOFAMN_get() { return 0; }
		public static byte CNWClass_CCLASS_NW9WARDER_get() { return 0; }
		public static byte CNWClass_CCLASS_NW9MAGUS_get() { return 0; }
		public static byte CNWClass_CCLASS_NW9AGENT_get() { return 0; }
		public static byte CNWClass_CCLASS_DUELIST_get() { return 0; }
		public static byte CNWClass_CCLASS_WARPRIEST_get() { return 0; }
		public static byte CNWClass_CCLASS_ELDRITCH_KNIGHT_get() { return 0; }
		public static byte CNWClass_CCLASS_EXPANSION_1_get() { return 0; }
		public static byte CNWClass_CCLASS_RED_WIZARD_get() { return 0; }
		public static byte CNWClass_CCLASS_ARCANE_SCHOLAR_get() { return 0; }
		public static byte CNWClass_CCLASS_SPIRIT_SHAMAN_get() { return 0; }
		public static byte CNWClass_CCLASS_STORMLORD_get() { return 0; }
		public static byte CNWClass_CCLASS_INVISIBLE_BLADE_get() { return 0; }
		public static byte CNWClass_CCLASS_FAVORED_SOUL_get() { return 0; }
		public static byte CNWClass_CCLASS_EXPANSION_2_get() { return 0; }
		public static byte CNWClass_CCLASS_SWASHBUCKLER_get() { return 0; }
		public static byte CNWClass_CCLASS_DOOMGUIDE_get() { return 0; }
		public static byte CNWClass_CCLASS_HELLFIRE_WARLOCK_get() { return 0; }
		/// <summary>
		/// MAX, MAX_OFFICIAL, INVALID and EXPANSION_3 also answer 0: a loop from 0 up to MAX runs
		/// no times, and a test against INVALID matches any class value of 0.
		/// </summary>
		public static byte CNWClass_CCLASS_MAX_get() { return 0; }
		public static byte CNWClass_CCLASS_MAX_OFFICIAL_get() { return 0; }
		public static byte CNWClass_CCLASS_INVALID_get() { return 0; }
		public static byte CNWClass_CCLASS_EXPANSION_3_get() { return 0; }
		/// <summary>
		/// As with the other _set/_get pairs, the class feat fields drop what is set and read back
		/// 0.
		/// </summary>
		public static void delete_CNWClass_Feat(HandleRef a0) { }
		public static IntPtr new_CNWClass_Feat() { return IntPtr.Zero; }
		public static void CNWClass_Feat_nFeat_set(HandleRef a0, ushort a1) { }
		public static ushort CNWClass_Feat_nFeat_get(HandleRef a0) { return 0; }
		public static void CNWClass_Feat_nLevelGranted_set(HandleRef a0, byte a1) { }
		public static byte CNWClass_Feat_nLevelGranted_get(HandleRef a0) { return 0; }
		public static void CNWClass_Feat_nListType_set(HandleRef a0, byte a1) { }
		public static byte CNWClass_Feat_nListType_get(HandleRef a0) { return 0; }
		public static void CNWClass_Feat_bOnClassRadial_set(HandleRef a0, int a1) { }
		public static int CNWClass_Feat_bOnClassRadial_get(HandleRef a0) { return 0; }
		public static void CNWClass_Feat_nGrantedPrereq_set(HandleRef a0, ushort a1) { }
		public static ushort CNWClass_Feat_nGrantedPrereq_get(HandleRef a0) { return 0; }
		/// <summary>
		/// Craft entries (breakdown, distill, potion) keep nothing: names and descriptions answer 0
		/// or IntPtr.Zero, skill rank, cost and DC answer 0, and setters drop their argument.
		/// </summary>
		public static void delete_CNWCraftBreakDown(HandleRef a0) { }
		public static IntPtr new_CNWCraftBreakDown() { return IntPtr.Zero; }
		public static int CNWCraftBreakDown_GetSkillRank(HandleRef a0) { return 0; }
		public static void CNWCraftBreakDown_SetSkillRank(HandleRef a0, int a1) { }
		public static int CNWCraftBreakDown_GetMaxItemValue(HandleRef a0) { return 0; }
		public static void CNWCraftBreakDown_SetMaxItemValue(HandleRef a0, int a1) { }
		public static void delete_CNWCraftDistill(HandleRef a0) { }
		public static IntPtr new_CNWCraftDistill() { return IntPtr.Zero; }
		public static int CNWCraftDistill_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWCraftDistill_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftDistill_SetName(HandleRef a0, int a1) { }
		public static int CNWCraftDistill_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWCraftDistill_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftDistill_SetDescription(HandleRef a0, int a1) { }
		public static IntPtr CNWCraftDistill_GetSrcItemName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftDistill_SetSrcItemName(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWCraftDistill_GetEssenceItemName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftDistill_SetEssenceItemName(HandleRef a0, HandleRef a1) { }
		public static int CNWCraftDistill_GetDCValue(HandleRef a0) { return 0; }
		public static void CNWCraftDistill_SetDCValue(HandleRef a0, int a1) { }
		public static void delete_CNWCraftPotion(HandleRef a0) { }
		public static IntPtr new_CNWCraftPotion() { return IntPtr.Zero; }
		public static int CNWCraftPotion_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWCraftPotion_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftPotion_SetName(HandleRef a0, int a1) { }
		public static int CNWCraftPotion_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWCraftPotion_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftPotion_SetDescription(HandleRef a0, int a1) { }
		public static IntPtr CNWCraftPotion_GetItemName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftPotion_SetItemName(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWCraftPotion_GetItemMaxedName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWCraftPotion_SetItemMaxedName(HandleRef a0, HandleRef a1) { }
		public static int CNWCraftPotion_GetSkillRank(HandleRef a0) { return 0; }
		public static void CNWCraftPotion_SetSkillRank(HandleRef a0, int a1) { }
		public static int CNWCraftPotion_GetCost(HandleRef a0) { return 0; }
		public static void CNWCraftPotion_SetCost(HandleRef a0, int a1) { }
		public static int CNWCraftPotion_GetCanBeFound(HandleRef a0) { return 0; }
		public static void CNWCraftPotion_SetCanBeFound(HandleRef a0, int a1) { }
		/// <summary>
		/// GetIngredient answers IntPtr.Zero and GetIngredientCnt answers 0 for any index, so every
		/// potion reads as having no ingredients.
		/// </summary>
		public static IntPtr CNWCraftPotion_GetIngredient(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static void CNWCraftPotion_SetIngredient(HandleRef a0, int a1, HandleRef a2) { }
		public static int CNWCraftPotion_GetIngredientCnt(HandleRef a0, int a1) { return 0; }
		public static void CNWCraftPotion_SetIngredientCnt(HandleRef a0, int a1, int a2) { }
		public static int CNWCraftPotion_GetSpellcraftIDRank(HandleRef a0) { return 0; }
		public static void CNWCraftPotion_SetSpellcraftIDRank(HandleRef a0, int a1) { }
		/// <summary>
		/// The damage reduction list answers IntPtr.Zero for its entries, Load and Save read and
		/// write nothing and answer 0, and AsString writes nothing through a2.
		/// </summary>
		public static void delete_CNWDmgReduction_InfoList(HandleRef a0) { }
		public static void CNWDmgReduction_InfoList_aDRList_set(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWDmgReduction_InfoList_aDRList_get(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWDmgReduction_InfoList_Load(HandleRef a0, HandleRef a1, HandleRef a2, string a3) { return 0; }
		public static int CNWDmgReduction_InfoList_Save(HandleRef a0, HandleRef a1, HandleRef a2, string a3) { return 0; }
		public static void CNWDmgReduction_InfoList_AsString(HandleRef a0, int a1, HandleRef a2) { }
		public static IntPtr new_CNWDmgReduction_InfoList() { return IntPtr.Zero; }
		/// <summary>
		/// Domains keep nothing: GetIsValidDomain answers 0, and each spell slot still reads 0
		/// after SetSpell.
		/// </summary>
		public static void delete_CNWDomain(HandleRef a0) { }
		public static IntPtr new_CNWDomain() { return IntPtr.Zero; }
		public static int CNWDomain_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWDomain_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWDomain_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWDomain_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWDomain_GetIcon(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWDomain_GetIsValidDomain(HandleRef a0) { return 0; }
		public static int CNWDomain_GetCastableFeat(HandleRef a0) { return 0; }
		public static void CNWDomain_SetName(HandleRef a0, int a1) { }
		public static void CNWDomain_SetDescription(HandleRef a0, int a1) { }
		public static void CNWDomain_SetIcon(HandleRef a0, HandleRef a1) { }
		public static void CNWDomain_SetInvalidDomain(HandleRef a0) { }
		public static void CNWDomain_SetCastableFeat(HandleRef a0, int a1) { }
		public static ushort CNWDomain_GetSpell(HandleRef a0, byte a1) { return 0; }
		public static void CNWDomain_SetSpell(HandleRef a0, byte a1, ushort a2) { }
		public static byte CNWDomain_GetLevelSpellIsGranted(HandleRef a0, ushort a1) { return 0; }
		public static ushort CNWDomain_GetGrantedFeat(HandleRef a0) { return 0; }
		public static void CNWDomain_SetGrantedFeat(HandleRef a0, ushort a1) { }
		public static ushort CNWDomain_GetEpithetFeat(HandleRef a0) { return 0; }
		public static void CNWDomain_SetEpithetFeat(HandleRef a0, ushort a1) { }
		/// <summary>
		/// Feat getters answer 0 or IntPtr.Zero and setters drop their argument; GetIsValidFeat
		/// answers 0 for every feat, and prerequisite and successor fields read 0, the same number
		/// as feat 0.
		/// </summary>
		public static void delete_CNWFeat(HandleRef a0) { }
		public static IntPtr new_CNWFeat() { return IntPtr.Zero; }
		public static byte CNWFeat_GetMinAttribute(HandleRef a0, int a1) { return 0; }
		public static void CNWFeat_SetMinAttribute(HandleRef a0, int a1, byte a2) { }
		public static byte CNWFeat_GetMaxAttribute(HandleRef a0, int a1) { return 0; }
		public static void CNWFeat_SetMaxAttribute(HandleRef a0, int a1, byte a2) { }
		public static int CNWFeat_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWFeat_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWFeat_GetDescription(HandleRef a0) { return 0; }
		public static int CNWFeat_GetTalentCategory(HandleRef a0) { return 0; }
		public static int CNWFeat_GetTalentMaxCR(HandleRef a0) { return 0; }
		public static IntPtr CNWFeat_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWFeat_GetIcon(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWFeat_GetIsValidFeat(HandleRef a0) { return 0; }
		public static int CNWFeat_GetIsMissingFeat(HandleRef a0) { return 0; }
		public static void CNWFeat_SetName(HandleRef a0, int a1) { }
		public static void CNWFeat_SetDescription(HandleRef a0, int a1) { }
		public static void CNWFeat_SetTalentCategory(HandleRef a0, int a1) { }
		public static void CNWFeat_SetTalentMaxCR(HandleRef a0, int a1) { }
		public static void CNWFeat_SetIcon(HandleRef a0, HandleRef a1) { }
		public static void CNWFeat_SetInvalidFeat(HandleRef a0) { }
		public static void CNWFeat_SetMissingFeat(HandleRef a0) { }
		public static sbyte CNWFeat_GetMasterFeat(HandleRef a0) { return 0; }
		public static void CNWFeat_SetMasterFeat(HandleRef a0, sbyte a1) { }
		public static int CNWFeat_CanGainMultiple(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMinAttackBonus(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMinSpellLevel(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMinCasterLevel(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetFirstPrereqFeat(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetSecondPrereqFeat(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetOrPrereqFeat(HandleRef a0, byte a1) { return 0; }
		public static ushort CNWFeat_GetRequiredSkill(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetMinRequiredSkillRank(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetRequiredSkill2(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetMinRequiredSkillRank2(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetMaxRequiredSkillRank(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetMaxRequiredSkillRank2(HandleRef a0) { return 0; }
		public static int CNWFeat_GetAllClassesCanUse(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetSpellId(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetSuccessor(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetPredecessor(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetUsesPerDay(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetUsesPerDayMappedFeat(HandleRef a0) { return 0; }
		public static int CNWFeat_GetTargetSelf(HandleRef a0) { return 0; }
		public static int CNWFeat_GetHostileFeat(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMaxLevel(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMaxLevelClass(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMinLevel(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMinLevelClass(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetMinFortSave(HandleRef a0) { return 0; }
		public static int CNWFeat_GetRequiresEpic(HandleRef a0) { return 0; }
		public static int CNWFeat_GetFeatCategory(HandleRef a0) { return 0; }
		public static int CNWFeat_GetIsActive(HandleRef a0) { return 0; }
		public static int CNWFeat_GetToggleMode(HandleRef a0) { return 0; }
		public static int CNWFeat_GetHasCooldown(HandleRef a0) { return 0; }
		public static float CNWFeat_GetCooldownTime(HandleRef a0) { return 0; }
		public static ushort CNWFeat_GetFeatID(HandleRef a0) { return 0; }
		public static int CNWFeat_GetIsDMFeat(HandleRef a0) { return 0; }
		public static byte CNWFeat_GetAlignRestrict(HandleRef a0) { return 0; }
		public static int CNWFeat_GetIsInstantFeat(HandleRef a0) { return 0; }
		public static void CNWFeat_SetGainMultiple(HandleRef a0, int a1) { }
		public static void CNWFeat_SetMinAttackBonus(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetMinSpellLevel(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetMinCasterLevel(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetFirstPrereqFeat(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetSecondPrereqFeat(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetOrPrereqFeat(HandleRef a0, byte a1, ushort a2) { }
		public static void CNWFeat_SetRequiredSkill(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetMinRequiredSkillRank(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetMaxRequiredSkillRank(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetRequiredSkill2(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetMinRequiredSkillRank2(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetMaxRequiredSkillRank2(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetAllClassesCanUse(HandleRef a0, int a1) { }
		public static void CNWFeat_SetSpellId(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetSuccessor(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetPredecessor(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetUsesPerDay(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetUsesPerDayMappedFeat(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetTargetSelf(HandleRef a0, int a1) { }
		public static void CNWFeat_SetHostileFeat(HandleRef a0, int a1) { }
		public static void CNWFeat_SetMaxLevel(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetMaxLevelClass(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetMinLevel(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetMinLevelClass(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetMinFortSave(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetRequiresEpic(HandleRef a0, int a1) { }
		public static void CNWFeat_SetFeatCategory(HandleRef a0, int a1) { }
		public static void CNWFeat_SetIsActive(HandleRef a0, int a1) { }
		public static void CNWFeat_SetToggleMode(HandleRef a0, int a1) { }
		public static void CNWFeat_SetCooldownTime(HandleRef a0, float a1) { }
		public static void CNWFeat_SetFeatID(HandleRef a0, ushort a1) { }
		public static void CNWFeat_SetIsDMFeat(HandleRef a0, int a1) { }
		public static void CNWFeat_SetAlignRestrict(HandleRef a0, byte a1) { }
		public static void CNWFeat_SetIsInstantFeat(HandleRef a0, int a1) { }
		/// <summary>
		/// The static category and metamagic lookups answer 0 for any argument, and PassesFilters
		/// answers false for every filter.
		/// </summary>
		public static uint CNWFeat_LookupFeatCategoryStrRef(int a0) { return 0; }
		public static uint CNWFeat_GetFeatCategoryStrRef(HandleRef a0) { return 0; }
		public static IntPtr CNWFeat_GetFeatCategoryText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWFeat_SetConstant(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWFeat_GetConstant(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWFeat_GetMetaMagicFeatTypeByFeat(uint a0) { return 0; }
		public static bool CNWFeat_PassesFilters(HandleRef a0, int a1) { return false; }
		public static void CNWFeat_SetIsPersistent(HandleRef a0, int a1) { }
		public static int CNWFeat_IsPersistent(HandleRef a0) { return 0; }
		public static int CNWFeat_IgnoreValidation(HandleRef a0) { return 0; }
		/// <summary>
		/// Feat category info binds, sorts and clears nothing; GetCnt stays 0 after IncCnt, and
		/// GetFeatByIdx answers 0 for any index.
		/// </summary>
		public static void delete_CNWFeatCategoryInfo(HandleRef a0) { }
		public static IntPtr new_CNWFeatCategoryInfo() { return IntPtr.Zero; }
		public static void CNWFeatCategoryInfo_Bind(HandleRef a0, HandleRef a1, int a2, int a3) { }
		public static void CNWFeatCategoryInfo_Sort(HandleRef a0, HandleRef a1) { }
		public static void CNWFeatCategoryInfo_Clear(HandleRef a0) { }
		public static void delete_CNWFeatCategorySubInfo(HandleRef a0) { }
		public static IntPtr new_CNWFeatCategorySubInfo() { return IntPtr.Zero; }
		public static void CNWFeatCategorySubInfo_Bind(HandleRef a0, HandleRef a1, int a2, int a3) { }
		public static void CNWFeatCategorySubInfo_Sort(HandleRef a0, HandleRef a1) { }
		public static void CNWFeatCategorySubInfo_Clear(HandleRef a0) { }
		public static int CNWFeatCategorySubInfo_GetCnt(HandleRef a0) { return 0; }
		public static void CNWFeatCategorySubInfo_IncCnt(HandleRef a0) { }
		public static ushort CNWFeatCategorySubInfo_GetFeatByIdx(HandleRef a0, int a1) { return 0; }
		/// <summary>
		/// Item calls keep nothing: SetBaseItemID is dropped and GetBaseItemID answers 0, and the
		/// IsBaseType checks answer 0 for shield, armor and weapon alike.
		/// </summary>
		public static void delete_CNWItem(HandleRef a0) { }
		public static IntPtr new_CNWItem() { return IntPtr.Zero; }
		public static int CNWItem_GetBaseItemID(HandleRef a0) { return 0; }
		public static void CNWItem_SetBaseItemID(HandleRef a0, int a1) { }
		public static IntPtr CNWItem_GetArmorSet__SWIG_0(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWItem_GetArmorRulesType(HandleRef a0) { return 0; }
		public static void CNWItem_SetArmorRulesType(HandleRef a0, int a1) { }
		public static IntPtr CNWItem_GetTint(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWItem_SetTint(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWItem_GetUVScroll(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWItem_SetUVScroll(HandleRef a0, HandleRef a1) { }
		public static int CNWItem_IsBaseTypeSheild(HandleRef a0) { return 0; }
		public static int CNWItem_IsBaseTypeArmor(HandleRef a0) { return 0; }
		public static int CNWItem_IsBaseTypeWeapon(HandleRef a0) { return 0; }
		public static int CNWItem_IsBaseTypeValidMonkWeapon(HandleRef a0) { return 0; }
		public static int CNWItem_IsBaseTypeStormlordWeapon(HandleRef a0) { return 0; }
		public static int CNWItem_GetArmorClassBonus(HandleRef a0) { return 0; }
		public static int CNWItem_GetArmorMaxDexBonus(HandleRef a0) { return 0; }
		public static int CNWItem_GetArmorClassCheckPenalty(HandleRef a0) { return 0; }
		public static float CNWItem_GetArmorArcaneFailurePct(HandleRef a0) { return 0; }
		public static float CNWItem_GetArmorWeight(HandleRef a0) { return 0; }
		public static int CNWItem_GetArmorRank(HandleRef a0) { return 0; }
		public static int CNWItem_GetWeaponWield(HandleRef a0) { return 0; }
		public static int CNWItem_GetWeaponType(HandleRef a0) { return 0; }
		public static int CNWItem_GetMaxStackSize(HandleRef a0) { return 0; }
		public static void CNWItem_m_nGMaterialType_set(HandleRef a0, int a1) { }
		public static int CNWItem_m_nGMaterialType_get(HandleRef a0) { return 0; }
		public static void CNWItem_m_dmgReductionList_set(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWItem_m_dmgReductionList_get(HandleRef a0) { return IntPtr.Zero; }
		/// <summary>
		/// Item property setters drop their value and getters answer 0, so every property reads as
		/// name 0, subtype 0 and cost table 0.
		/// </summary>
		public static void delete_CNWItemProperty(HandleRef a0) { }
		public static ushort CNWItemProperty_GetPropertyName(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetPropertyName(HandleRef a0, ushort a1) { }
		public static ushort CNWItemProperty_GetSubType(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetSubType(HandleRef a0, ushort a1) { }
		public static byte CNWItemProperty_GetCostTable(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetCostTable(HandleRef a0, byte a1) { }
		public static ushort CNWItemProperty_GetCostTableValue(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetCostTableValue(HandleRef a0, ushort a1) { }
		public static byte CNWItemProperty_GetParam1(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetParam1(HandleRef a0, byte a1) { }
		public static byte CNWItemProperty_GetParam1Value(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetParam1Value(HandleRef a0, byte a1) { }
		public static byte CNWItemProperty_GetChanceOfAppearing(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetChanceOfAppearing(HandleRef a0, byte a1) { }
		public static int CNWItemProperty_GetUseable(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetUseable(HandleRef a0, int a1) { }
		public static byte CNWItemProperty_GetUsesPerDay(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetUsesPerDay(HandleRef a0, byte a1) { }
		public static byte CNWItemProperty_GetDurationType(HandleRef a0) { return 0; }
		public static void CNWItemProperty_SetDurationType(HandleRef a0, byte a1) { }
		public static IntPtr new_CNWItemProperty() { return IntPtr.Zero; }
		/// <summary>
		/// Metamagic entries answer 0 for bits and exclusions, so no two types differ by their
		/// bits; the array reports 0 metamagics, answers IntPtr.Zero for any entry and loads
		/// nothing.
		/// </summary>
		public static void delete_CNWMetamagic(HandleRef a0) { }
		public static IntPtr new_CNWMetamagic() { return IntPtr.Zero; }
		public static int CNWMetamagic_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWMetamagic_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWMetamagic_SetName(HandleRef a0, int a1) { }
		public static byte CNWMetamagic_GetLevelAdjustment(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetLevelAdjustment(HandleRef a0, byte a1) { }
		public static ushort CNWMetamagic_GetFeatRequired(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetFeatRequired(HandleRef a0, ushort a1) { }
		public static uint CNWMetamagic_GetSpellRequired(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetSpellRequired(HandleRef a0, uint a1) { }
		public static ushort CNWMetamagic_GetAssociatedSpell(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetAssociatedSpell(HandleRef a0, ushort a1) { }
		public static ushort CNWMetamagic_GetImprovedMetamagicFeat(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetImprovedMetamagicFeat(HandleRef a0, ushort a1) { }
		public static byte CNWMetamagic_GetImprovedLevelAdjustment(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetImprovedLevelAdjustment(HandleRef a0, byte a1) { }
		public static uint CNWMetamagic_GetBits(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetBits(HandleRef a0, uint a1) { }
		public static uint CNWMetamagic_GetMetaExcludes(HandleRef a0) { return 0; }
		public static void CNWMetamagic_SetMetaExcludes(HandleRef a0, uint a1) { }
		public static IntPtr CNWMetamagic_GetIconPrefix(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWMetamagic_SetIconPrefix(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWMetamagic_GetIconSuffix(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWMetamagic_SetIconSuffix(HandleRef a0, HandleRef a1) { }
		public static void delete_CNWMetamagicArray(HandleRef a0) { }
		public static IntPtr new_CNWMetamagicArray() { return IntPtr.Zero; }
		public static IntPtr CNWMetamagicArray_GetMetamagic(HandleRef a0, uint a1) { return IntPtr.Zero; }
		public static IntPtr CNWMetamagicArray_GetMetamagicIdx(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static void CNWMetamagicArray_Load(HandleRef a0) { }
		public static int CNWMetamagicArray_GetNumMetamagics(HandleRef a0) { return 0; }
		/// <summary>
		/// Race setters drop their value and getters answer 0 or IntPtr.Zero, so every race reads
		/// as not humanoid, not a player race, with no subraces and no attribute adjustments.
		/// </summary>
		public static void delete_CNWRace(HandleRef a0) { }
		public static IntPtr new_CNWRace() { return IntPtr.Zero; }
		public static int CNWRace_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetConverName(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetConverNameText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetConverNameLower(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetConverNameLowerText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetNamePlural(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetNamePluralText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetNameLower(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetNameLowerText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetNamePluralLower(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetNamePluralLowerText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetDefaultBiography(HandleRef a0) { return 0; }
		public static IntPtr CNWRace_GetDefaultBiographyText(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetAge(HandleRef a0) { return 0; }
		public static void CNWRace_SetName(HandleRef a0, int a1) { }
		public static void CNWRace_SetConverName(HandleRef a0, int a1) { }
		public static void CNWRace_SetConverNameLower(HandleRef a0, int a1) { }
		public static void CNWRace_SetNamePlural(HandleRef a0, int a1) { }
		public static void CNWRace_SetNameLower(HandleRef a0, int a1) { }
		public static void CNWRace_SetNamePluralLower(HandleRef a0, int a1) { }
		public static void CNWRace_SetDescription(HandleRef a0, int a1) { }
		public static void CNWRace_SetDefaultBiography(HandleRef a0, int a1) { }
		public static void CNWRace_SetAge(HandleRef a0, int a1) { }
		public static void CNWRace_SetFavoredClass(HandleRef a0, byte a1) { }
		public static byte CNWRace_GetFavoredClass(HandleRef a0) { return 0; }
		public static void CNWRace_SetHasFavoredClass(HandleRef a0, int a1) { }
		public static int CNWRace_GetHasFavoredClass(HandleRef a0) { return 0; }
		public static void CNWRace_SetIsHumanoid(HandleRef a0, int a1) { }
		public static int CNWRace_GetIsHumanoid(HandleRef a0) { return 0; }
		public static void CNWRace_SetDefaultSubRace(HandleRef a0, int a1) { }
		public static int CNWRace_GetDefaultSubRace(HandleRef a0) { return 0; }
		public static sbyte CNWRace_GetAttributeAdjust(HandleRef a0, int a1) { return 0; }
		public static void CNWRace_SetAttributeAdjust(HandleRef a0, int a1, sbyte a2) { }
		public static byte CNWRace_GetEndurance(HandleRef a0) { return 0; }
		public static void CNWRace_SetEndurance(HandleRef a0, byte a1) { }
		public static int CNWRace_IsFirstLevelGrantedFeat(HandleRef a0, ushort a1) { return 0; }
		public static void CNWRace_LoadFeatsTable(HandleRef a0, HandleRef a1, HandleRef a2) { }
		public static int CNWRace_IsPlayerRace(HandleRef a0) { return 0; }
		public static void CNWRace_SetIsPlayerRace(HandleRef a0, int a1) { }
		public static IntPtr CNWRace_GetSubRace(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static int CNWRace_GetSubRaceIndex(HandleRef a0, ushort a1) { return 0; }
		public static void CNWRace_AddSubRace(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWRace_GetSubRaces(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRace_GetRaceID(HandleRef a0) { return 0; }
		public static void CNWRace_SetRaceID(HandleRef a0, int a1) { }
		public static IntPtr CNWRace_GetRaceIconName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWRace_SetRaceIconName(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWRace_GetRaceConstant(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWRace_SetRaceConstant(HandleRef a0, HandleRef a1) { }
		public static ushort CNWRace_GetFavoredEnemyFeat(HandleRef a0) { return 0; }
		public static void CNWRace_SetFavoredEnemyFeat(HandleRef a0, ushort a1) { }
		public static ushort CNWRace_GetImprovedFavoredEnemyFeat(HandleRef a0) { return 0; }
		public static void CNWRace_SetImprovedFavoredEnemyFeat(HandleRef a0, ushort a1) { }
		public static ushort CNWRace_GetFavoredPowerAttackFeat(HandleRef a0) { return 0; }
		public static void CNWRace_SetFavoredPowerAttackFeat(HandleRef a0, ushort a1) { }
		public static ushort CNWRace_GetIgnoreCritImmunityFeat(HandleRef a0) { return 0; }
		public static void CNWRace_SetIgnoreCritImmunityFeat(HandleRef a0, ushort a1) { }
		/// <summary>
		/// The rules object answers empty: every GetNum count is 0, every lookup such as GetClass,
		/// GetRace, GetFeat or GetSpell answers IntPtr.Zero, and every GetIs...Valid check answers
		/// 0.
		/// </summary>
		public static void delete_CNWRules(HandleRef a0) { }
		public static IntPtr new_CNWRules() { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetBaseItem(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetArmorRulesStats(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static uint CNWRules_GetExperienceLevel(HandleRef a0, byte a1) { return 0; }
		public static IntPtr CNWRules_GetSpell(HandleRef a0, uint a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetSpellFromMetaType(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWRules_GetNumSpells(HandleRef a0) { return 0; }
		public static void CNWRules_SortSpells(HandleRef a0) { }
		public static ushort CNWRules_GetSortedSpellID(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetNumSortedSpellIDs(HandleRef a0) { return 0; }
		public static int CNWRules_GetGroupedSpellListSize(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetGroupedSpellListAtIndex(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetGroupedSpellList(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetSpellTargetingUI(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWRules_GetSpellcraftRequiredToScribeSpell(HandleRef a0, ushort a1) { return 0; }
		/// <summary>
		/// The spell level and name comparers answer 0 for any pair, so a sort that uses them sees
		/// all entries as equal.
		/// </summary>
		public static int CNWRules_CompareSpellLevelForClass(byte a0, ushort a1, ushort a2) { return 0; }
		public static int CNWRules_CompareSpellBardLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellClericLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellDruidLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellPaladinLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellRangerLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellSorcererLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellWizardLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellWarlockLevel(ushort a0, ushort a1) { return 0; }
		public static int CNWRules_CompareSpellInnateLevel(ushort a0, ushort a1) { return 0; }
		public static void CNWRules_CacheDifficultySettingFromServer(HandleRef a0, int a1) { }
		public static int CNWRules_GetCacheDifficultySettingFromServer(HandleRef a0) { return 0; }
		public static byte CNWRules_GetNumClasses(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetClass(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumRaces(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetRace(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumSubRaces(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetSubRace(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static int CNWRules_GetNumSubRacesForRace(HandleRef a0, ushort a1) { return 0; }
		public static IntPtr CNWRules_GetSubRaceOfRace(HandleRef a0, ushort a1, ushort a2) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumSkills(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetSkill(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static sbyte CNWRules_GetAttributeRaceAdj(HandleRef a0, int a1, ushort a2, ushort a3) { return 0; }
		public static byte CNWRules_GetSpellLevelMinAbilityScore(HandleRef a0, byte a1) { return 0; }
		public static sbyte CNWRules_GetAttributeModifier(HandleRef a0, sbyte a1) { return 0; }
		public static IntPtr CNWRules_GetCraftPotion(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumCraftPotions(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetCraftDistill(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumCraftDistills(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetCraftBreakdown(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumCraftBreakdowns(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetCharBackground(HandleRef a0, uint a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumCharBackgrounds(HandleRef a0) { return 0; }
		public static ushort CNWRules_GetFeatFromCharBackground(HandleRef a0, uint a1) { return 0; }
		public static IntPtr CNWRules_GetSkillMounted(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumSkillMounteds(HandleRef a0) { return 0; }
		public static ushort CNWRules_GetSkillMountedMatch(HandleRef a0, HandleRef a1) { return 0; }
		public static byte CNWRules_CalcPointCost(HandleRef a0, sbyte a1) { return 0; }
		public static IntPtr CNWRules_GetDomain(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static byte CNWRules_GetNumDomains(HandleRef a0) { return 0; }
		public static byte CNWRules_GetFeatExpansionLevel(ushort a0) { return 0; }
		public static byte CNWRules_GetSkillExpansionLevel(ushort a0) { return 0; }
		public static byte CNWRules_GetClassExpansionLevel(byte a0) { return 0; }
		public static byte CNWRules_GetSpellExpansionLevel(uint a0) { return 0; }
		public static byte CNWRules_GetFamiliarExpansionLevel(byte a0, int a1) { return 0; }
		public static void CNWRules_SetMaxLevel(HandleRef a0, byte a1) { }
		public static byte CNWRules_GetMaxLevel(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetFeat(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetUnsafeFeat(HandleRef a0, ushort a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetFeatByConstant(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static ushort CNWRules_GetNumFeats(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetMasterFeatNameText(HandleRef a0, sbyte a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetMasterFeatDescriptionText(HandleRef a0, sbyte a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetMasterFeatIcon(HandleRef a0, sbyte a1) { return IntPtr.Zero; }
		public static ushort CNWRules_GetMasterFeatFirstSubFeat(HandleRef a0, sbyte a1) { return 0; }
		public static ushort CNWRules_GetMasterFeatNextSubFeat(HandleRef a0) { return 0; }
		public static ushort CNWRules_GetSortedFeatID(HandleRef a0, ushort a1) { return 0; }
		public static ushort CNWRules_GetNumSortedFeats(HandleRef a0) { return 0; }
		public static void CNWRules_SortFeats(HandleRef a0) { }
		public static int CNWRules_GetNumMetamagics(HandleRef a0) { return 0; }
		public static byte CNWRules_GetMetaMagicLevelCost(HandleRef a0, uint a1, HandleRef a2) { return 0; }
		public static IntPtr CNWRules_GetMetaMagicInfo(HandleRef a0, uint a1) { return IntPtr.Zero; }
		public static uint CNWRules_GetFirstMetaMagicType(HandleRef a0, uint a1) { return 0; }
		public static uint CNWRules_GetNextMetaMagicType(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetMetaMagicIconPrefix(HandleRef a0, uint a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetMetaMagicIconSuffix(HandleRef a0, uint a1) { return IntPtr.Zero; }
		public static int CNWRules_CompareFeatName(HandleRef a0, HandleRef a1) { return 0; }
		public static ushort CNWRules_GetFirstFeatIdxByCategory(HandleRef a0, int a1) { return 0; }
		public static ushort CNWRules_GetNextFeatIdxByCategory(HandleRef a0) { return 0; }
		public static ushort CNWRules_GetCosmopolitanFeatFromSkill(HandleRef a0, int a1) { return 0; }
		public static ushort CNWRules_GetExtraSpellSlotFeat(HandleRef a0, byte a1, int a2) { return 0; }
		public static ushort CNWRules_GetPracticedSpellcasterFeat(HandleRef a0, byte a1) { return 0; }
		public static ushort CNWRules_GetArmoredCasterFeat(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetPowerAtkDmgFeatIdx(HandleRef a0, ushort a1) { return 0; }
		public static int CNWRules_IsFeatUseable(HandleRef a0, byte a1, ushort a2) { return 0; }
		/// <summary>
		/// RollDice answers 0 for any dice, e.g. two six-sided dice give 0, below the least total
		/// of 2 that two such dice can roll.
		/// </summary>
		public static ushort CNWRules_RollDice(HandleRef a0, byte a1, byte a2) { return 0; }
		public static int CNWRules_GetDieRollMode(HandleRef a0) { return 0; }
		public static void CNWRules_SetDieRollMode(HandleRef a0, int a1) { }
		public static float CNWRules_GetSpellRange(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetDifficultyOption(HandleRef a0, int a1, int a2) { return 0; }
		public static int CNWRules_GetWeightedDamageAmount(HandleRef a0, int a1, int a2, int a3, int a4, int a5) { return 0; }
		public static ushort CNWRules_GetHighestAvailableLevelOfFeat(HandleRef a0, ushort a1) { return 0; }
		public static ushort CNWRules_GetLowestAvailableLevelOfFeat(HandleRef a0, ushort a1) { return 0; }
		public static IntPtr CNWRules_GetFeatSpell(HandleRef a0, ushort a1, ushort a2) { return IntPtr.Zero; }
		public static IntPtr CNWRules_Get2DArrays(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWRules_GetDeityIndex(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr CNWRules_GetDeityText(HandleRef a0, int a1) { return IntPtr.Zero; }
		/// <summary>
		/// ReloadAll reloads nothing.
		/// </summary>
		public static void CNWRules_ReloadAll(HandleRef a0) { }
		public static int CNWRules_GetDamageIndexFromFlags(HandleRef a0, uint a1) { return 0; }
		public static int CNWRules_GetACModForCreatureSize(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetAttackModForCreatureSize(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetNumClassPackages(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetClassPackage(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWRules_GetNumBloodTypes(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetBloodType(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWRules_GetBloodEffect(HandleRef a0, int a1, int a2, int a3) { return IntPtr.Zero; }
		public static int CNWRules_GetNumDamageLevels(HandleRef a0) { return 0; }
		public static IntPtr CNWRules_GetDamageLevelInfo(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWRules_GetIsSpellLevelValid(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetIsSpellSchoolValid(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetIsClassValid(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetIsExperienceLevelValid(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetIsRaceValid(HandleRef a0, ushort a1) { return 0; }
		public static int CNWRules_GetIsSubRaceValid(HandleRef a0, ushort a1) { return 0; }
		public static int CNWRules_GetIsSkillValid(HandleRef a0, ushort a1) { return 0; }
		public static int CNWRules_GetIsSpellValid(HandleRef a0, uint a1) { return 0; }
		public static int CNWRules_GetIsFeatValid(HandleRef a0, ushort a1) { return 0; }
		public static int CNWRules_GetIsDomainValid(HandleRef a0, ushort a1) { return 0; }
		public static int CNWRules_GetIsDomainIndexValid(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetIsBaseItemValid(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsArmorRuleStatsIDValid(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsClassPackageValid(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsBloodTypeValid(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsDamageLevelValid(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetFeatHasCombatStyleAltFeat(HandleRef a0, ushort a1, HandleRef a2, HandleRef a3) { return 0; }
		public static uint CNWRules_CalculateProjecileTravelTime(HandleRef a0, byte a1, HandleRef a2, HandleRef a3) { return 0; }
		public static byte CNWRules_GetProjectileTypeFromDamageType(HandleRef a0, byte a1) { return 0; }
		public static int CNWRules_GetDamageTypeFromDamageTypeFlag(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetDamageTypeFlagFromDamageType(HandleRef a0, int a1) { return 0; }
		public static uint CNWRules_CalculateMundaneProjectileTimeToTarget(HandleRef a0, HandleRef a1, HandleRef a2, int a3) { return 0; }
		public static int CNWRules_GetIsToggleModeValid(HandleRef a0, int a1) { return 0; }
		public static ushort CNWRules_GetToggleModeFeatID(HandleRef a0, int a1) { return 0; }
		public static ushort CNWRules_GetToggleModeSkillID(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsToggleModeTypeFeat(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsToggleModeTypeSkill(HandleRef a0, int a1) { return 0; }
		public static void CNWRules_SetToggleModeFeatID(HandleRef a0, int a1, ushort a2) { }
		public static void CNWRules_SetToggleModeSkillID(HandleRef a0, int a1, ushort a2) { }
		public static void CNWRules_GetToggleModeIcon(HandleRef a0, int a1, HandleRef a2) { }
		public static void CNWRules_GetToggleModeToolTipText(HandleRef a0, int a1, HandleRef a2) { }
		public static int CNWRules_GetToggleModeForCombatMode(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetCombatModeForToggleMode(HandleRef a0, int a1) { return 0; }
		public static int CNWRules_GetIsCombatModeUsedInRoundInitialization(HandleRef a0, int a1) { return 0; }
		/// <summary>
		/// Skill setters drop their value and getters answer 0 or IntPtr.Zero, so GetIsValidSkill
		/// answers 0 for every skill.
		/// </summary>
		public static void delete_CNWSkill(HandleRef a0) { }
		public static IntPtr new_CNWSkill() { return IntPtr.Zero; }
		public static int CNWSkill_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWSkill_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSkill_SetName(HandleRef a0, int a1) { }
		public static int CNWSkill_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWSkill_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSkill_SetDescription(HandleRef a0, int a1) { }
		public static IntPtr CNWSkill_GetIconName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSkill_SetIconName(HandleRef a0, HandleRef a1) { }
		public static int CNWSkill_GetUntrained(HandleRef a0) { return 0; }
		public static void CNWSkill_SetUntrained(HandleRef a0, int a1) { }
		public static int CNWSkill_GetKeyAbility(HandleRef a0) { return 0; }
		public static void CNWSkill_SetKeyAbility(HandleRef a0, int a1) { }
		public static int CNWSkill_GetArmorCheckPenalty(HandleRef a0) { return 0; }
		public static void CNWSkill_SetArmorCheckPenalty(HandleRef a0, int a1) { }
		public static int CNWSkill_GetAllClassesCanUse(HandleRef a0) { return 0; }
		public static void CNWSkill_SetAllClassesCanUse(HandleRef a0, int a1) { }
		public static int CNWSkill_GetTalentCategory(HandleRef a0) { return 0; }
		public static void CNWSkill_SetTalentCategory(HandleRef a0, int a1) { }
		public static int CNWSkill_GetTalentMaxCR(HandleRef a0) { return 0; }
		public static void CNWSkill_SetTalentMaxCR(HandleRef a0, int a1) { }
		public static int CNWSkill_GetHostileSkill(HandleRef a0) { return 0; }
		public static void CNWSkill_SetHostileSkill(HandleRef a0, int a1) { }
		public static int CNWSkill_GetCosmopolitanFeat(HandleRef a0) { return 0; }
		public static void CNWSkill_SetCosmopolitanFeat(HandleRef a0, int a1) { }
		public static int CNWSkill_GetIsAnActiveSkill(HandleRef a0) { return 0; }
		public static void CNWSkill_SetIsAnActiveSkill(HandleRef a0, int a1) { }
		public static int CNWSkill_GetToggleMode(HandleRef a0) { return 0; }
		public static void CNWSkill_SetToggleMode(HandleRef a0, int a1) { }
		public static int CNWSkill_GetIsValidSkill(HandleRef a0) { return 0; }
		public static void CNWSkill_SetIsValidSkill(HandleRef a0, int a1) { }
		public static int CNWSkill_GetIsPlayerOnly(HandleRef a0) { return 0; }
		public static void CNWSkill_SetIsPlayerOnly(HandleRef a0, int a1) { }
		public static void delete_CNWSkillMounted(HandleRef a0) { }
		public static IntPtr new_CNWSkillMounted() { return IntPtr.Zero; }
		public static int CNWSkillMounted_GetName(HandleRef a0) { return 0; }
		public static IntPtr CNWSkillMounted_GetNameText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSkillMounted_SetName(HandleRef a0, int a1) { }
		public static int CNWSkillMounted_GetDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWSkillMounted_GetDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSkillMounted_SetDescription(HandleRef a0, int a1) { }
		public static IntPtr CNWSkillMounted_GetCritterRef(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSkillMounted_SetCritterRef(HandleRef a0, HandleRef a1) { }
		public static int CNWSkillMounted_GetRideRanks(HandleRef a0) { return 0; }
		public static void CNWSkillMounted_SetRideRanks(HandleRef a0, int a1) { }
		public static int CNWSkillMounted_GetSpeed(HandleRef a0) { return 0; }
		public static void CNWSkillMounted_SetSpeed(HandleRef a0, int a1) { }
		public static int CNWSkillMounted_GetHeartiness(HandleRef a0) { return 0; }
		public static void CNWSkillMounted_SetHeartiness(HandleRef a0, int a1) { }
		/// <summary>
		/// Spell getters answer 0 or IntPtr.Zero for every field: IsValid is 0, every class level
		/// is 0, and no script, sound or visual name comes back.
		/// </summary>
		public static void delete_CNWSpell(HandleRef a0) { }
		public static IntPtr new_CNWSpell() { return IntPtr.Zero; }
		public static int CNWSpell_IsValid(HandleRef a0) { return 0; }
		public static void CNWSpell_Invalidate(HandleRef a0) { }
		public static int CNWSpell_IsMissing(HandleRef a0) { return 0; }
		public static void CNWSpell_SetMissing(HandleRef a0) { }
		public static int CNWSpell_nNUM_SPELL_VISUALS_PER_SPELL_get() { return 0; }
		public static IntPtr CNWSpell_GetSpellLabel(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWSpell_GetSpellName(HandleRef a0) { return 0; }
		public static uint CNWSpell_GetSpellDescription(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellNameText(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellDescriptionText(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellIcon(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellSchoolString(HandleRef a0) { return IntPtr.Zero; }
		public static byte CNWSpell_GetSpellSchool(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellRangeType(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellComponent(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWSpell_GetSpellHasVerbalComponent(HandleRef a0) { return 0; }
		public static int CNWSpell_GetSpellHasSomaticComponent(HandleRef a0) { return 0; }
		public static ushort CNWSpell_GetSpellTargetType(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellImpactScript(HandleRef a0) { return IntPtr.Zero; }
		public static byte CNWSpell_GetSpellLevel(HandleRef a0, byte a1) { return 0; }
		public static byte CNWSpell_GetSpellBardLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellClericLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellDruidLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellPaladinLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellRangerLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellSorcererLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellWizardLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellWarlockLevel(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellInnateLevel(HandleRef a0) { return 0; }
		public static int CNWSpell_GetIsStandardSpell(HandleRef a0) { return 0; }
		public static uint CNWSpell_GetSpellConjureTime(HandleRef a0) { return 0; }
		public static ushort CNWSpell_GetSpellConjureAnimation(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellConjureSoundMale(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellConjureSoundFemale(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellConjureSoundVFX(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellConjureSoundOverride(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellConjureVisual(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellConjureVisuals(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellLowConjureVisuals(HandleRef a0) { return IntPtr.Zero; }
		public static uint CNWSpell_GetSpellCastTime(HandleRef a0) { return 0; }
		public static ushort CNWSpell_GetSpellCastAnimation(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellCastVisual(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellCastVisuals(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellLowCastVisuals(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellCastSound(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWSpell_GetSpellProjectileSpawn(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellProjectileModel(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellProjectileSEF(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellLowProjectileSEF(HandleRef a0) { return IntPtr.Zero; }
		public static uint CNWSpell_GetSpellProjectileType(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellProjectileSound(HandleRef a0) { return IntPtr.Zero; }
		public static byte CNWSpell_GetSpellProjectileOrientationType(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellProjectileSpawnPoint(HandleRef a0) { return 0; }
		public static IntPtr CNWSpell_GetSpellImpactSEF(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpell_GetSpellLowImpactSEF(HandleRef a0) { return IntPtr.Zero; }
		public static byte CNWSpell_GetSpellImmunityType(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpellImmunityItem(HandleRef a0) { return 0; }
		public static int CNWSpell_GetTalentCategory(HandleRef a0) { return 0; }
		public static int CNWSpell_GetTalentMaxCR(HandleRef a0) { return 0; }
		public static ushort CNWSpell_GetSubRadialSpell(HandleRef a0, byte a1) { return 0; }
		public static IntPtr CNWSpell_GetSubRadialSpellPtr(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static byte CNWSpell_GetSubRadialSpellCount(HandleRef a0) { return 0; }
		public static int CNWSpell_GetSpellUseConcentration(HandleRef a0) { return 0; }
		public static uint CNWSpell_GetSpellMasterSpell(HandleRef a0) { return 0; }
		public static uint CNWSpell_GetCounterSpell1(HandleRef a0) { return 0; }
		public static uint CNWSpell_GetCounterSpell2(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetUserType(HandleRef a0) { return 0; }
		public static int CNWSpell_GetSpontaneouslyCastable(HandleRef a0) { return 0; }
		public static byte CNWSpell_GetSpontaneouslyCastableClassReq(HandleRef a0) { return 0; }
		public static int CNWSpell_GetMetamagicAllowed(HandleRef a0, uint a1) { return 0; }
		public static uint CNWSpell_GetAsMetamagic(HandleRef a0) { return 0; }
		public static uint CNWSpell_GetAltMessage(HandleRef a0) { return 0; }
		public static int CNWSpell_GetIsEldritchInvocation(HandleRef a0) { return 0; }
		public static int CNWSpell_GetIsEldritchShape(HandleRef a0) { return 0; }
		public static int CNWSpell_GetIsEldritchEssence(HandleRef a0) { return 0; }
		public static int CNWSpell_GetSpellHostile(HandleRef a0) { return 0; }
		public static int CNWSpell_GetSpellFeatRaw(HandleRef a0) { return 0; }
		public static ushort CNWSpell_GetSpellFeatID(HandleRef a0) { return 0; }
		public static ushort CNWSpell_GetSpellSubFeatID(HandleRef a0) { return 0; }
		public static int CNWSpell_GetSpellHasSubFeatID(HandleRef a0) { return 0; }
		public static int CNWSpell_GetHasProjectile(HandleRef a0) { return 0; }
		/// <summary>
		/// The static target-flag conversions answer 0 in both directions, and
		/// IsSpellRangeTypeValid answers false for every range type.
		/// </summary>
		public static byte CNWSpell_GetObjectTypeForSpellTargetFlag(ushort a0) { return 0; }
		public static ushort CNWSpell_GetSpellTargetFlagForObjectType(byte a0) { return 0; }
		public static byte CNWSpell_GetTargetingUI(HandleRef a0) { return 0; }
		public static void CNWSpell_SetTargetingUI(HandleRef a0, byte a1) { }
		public static float CNWSpell_GetSpellRangeDistance(HandleRef a0) { return 0; }
		public static bool CNWSpell_IsSpellRangeTypeValid(byte a0) { return false; }
		public static byte CNWSpell_GetSpellRangeTypeFromString(HandleRef a0) { return 0; }
		public static bool CNWSpell_GetIsCastableOnDeadObjects(HandleRef a0) { return false; }
		public static void CNWSpell_SetIsCastableOnDeadObjects(HandleRef a0, bool a1) { }
		/// <summary>
		/// The spell array holds nothing: 0 spells, 0 sorted IDs, IntPtr.Zero for any entry or
		/// grouped list, and Load and BuildSortedSpellIDList do nothing.
		/// </summary>
		public static void delete_CNWSpellArray(HandleRef a0) { }
		public static IntPtr new_CNWSpellArray() { return IntPtr.Zero; }
		public static IntPtr CNWSpellArray_GetSpell(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWSpellArray_GetSpellFromMetaType(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWSpellArray_GetIsSpellValid(HandleRef a0, int a1) { return 0; }
		public static void CNWSpellArray_Load(HandleRef a0) { }
		public static int CNWSpellArray_GetNumSpells(HandleRef a0) { return 0; }
		public static IntPtr CNWSpellArray_GetTargetingUI(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static int CNWSpellArray_GetNumSortedSpellIDs(HandleRef a0) { return 0; }
		public static ushort CNWSpellArray_GetSortedSpellID(HandleRef a0, int a1) { return 0; }
		public static int CNWSpellArray_CompareSpellName(HandleRef a0, HandleRef a1) { return 0; }
		public static void CNWSpellArray_BuildSortedSpellIDList(HandleRef a0) { }
		public static int CNWSpellArray_GetGroupedSpellListSize(HandleRef a0) { return 0; }
		public static IntPtr CNWSpellArray_GetGroupedSpellListAtIndex(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CNWSpellArray_GetGroupedSpellList(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		/// <summary>
		/// Targeting UI shape, width and length answer 0 and texture names answer IntPtr.Zero.
		/// </summary>
		public static void delete_CNWSpellTargetingUI(HandleRef a0) { }
		public static IntPtr new_CNWSpellTargetingUI__SWIG_0() { return IntPtr.Zero; }
		public static IntPtr new_CNWSpellTargetingUI__SWIG_1(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWSpellTargetingUI_GetShape(HandleRef a0) { return 0; }
		public static float CNWSpellTargetingUI_GetWidth(HandleRef a0) { return 0; }
		public static float CNWSpellTargetingUI_GetLength(HandleRef a0) { return 0; }
		public static IntPtr CNWSpellTargetingUI_GetTextureName(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSpellTargetingUI_GetHostileTextureName(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CNWSubRaceUpcast(IntPtr a0) { return IntPtr.Zero; }
		public static void delete_CNWSubRace(HandleRef a0) { }
		public static IntPtr new_CNWSubRace() { return IntPtr.Zero; }
		public static int CNWSubRace_GetBaseRace(HandleRef a0) { return 0; }
		public static void CNWSubRace_SetBaseRace(HandleRef a0, int a1) { }
		public static int CNWSubRace_GetECL(HandleRef a0) { return 0; }
		public static void CNWSubRace_SetECL(HandleRef a0, int a1) { }
		public static int CNWSubRace_GetSubraceID(HandleRef a0) { return 0; }
		public static void CNWSubRace_SetSubraceID(HandleRef a0, int a1) { }
		public static void CNWSubRace_SetColor2DAName(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWSubRace_GetColor2DAName(HandleRef a0) { return IntPtr.Zero; }
		public static int CNWSubRace_GetAppearanceIndex(HandleRef a0) { return 0; }
		public static void CNWSubRace_SetAppearanceIndex(HandleRef a0, int a1) { }
		public static IntPtr CNWSubRace_GetSubRaceIconName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSubRace_SetSubRaceIconName(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWSubRace_GetSubRaceBannerName(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSubRace_SetSubRaceBannerName(HandleRef a0, HandleRef a1) { }
		public static IntPtr CNWSubRace_GetSubRaceConstant(HandleRef a0) { return IntPtr.Zero; }
		public static void CNWSubRace_SetSubRaceConstant(HandleRef a0, HandleRef a1) { }
		/// <summary>
		/// The shim resource manager repeats the resource manager calls above with the same empty
		/// answers.
		/// </summary>
		public static IntPtr COEIShimResManUpcast(IntPtr a0) { return IntPtr.Zero; }
		public static void delete_COEIShimResMan(HandleRef a0) { }
		public static IntPtr new_COEIShimResMan() { return IntPtr.Zero; }
		public static IntPtr COEIShimResMan_GetResObject(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static void COEIShimResMan_SetResObject(HandleRef a0, HandleRef a1, HandleRef a2, HandleRef a3) { }
		public static IntPtr COEIShimResMan_Demand(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static void COEIShimResMan_Dump__SWIG_0(HandleRef a0, HandleRef a1, int a2) { }
		public static void COEIShimResMan_Dump__SWIG_1(HandleRef a0, HandleRef a1) { }
		public static int COEIShimResMan_Release(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_Request(HandleRef a0, HandleRef a1) { return 0; }
		public static void COEIShimResMan_Update(HandleRef a0, uint a1) { }
		public static int COEIShimResMan_ReleaseResObject(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_GetKeyEntry(HandleRef a0, HandleRef a1, HandleRef a2, uint a3, HandleRef a4, HandleRef a5) { return 0; }
		public static void COEIShimResMan_UpdateCacheAfterWAVDecompression(HandleRef a0, HandleRef a1, HandleRef a2, uint a3) { }
		public static int COEIShimResMan_AddEncapsulatedResourceFile(HandleRef a0, HandleRef a1, bool a2, HandleRef a3, uint a4) { return 0; }
		public static int COEIShimResMan_AddZipResourceFile(HandleRef a0, HandleRef a1, uint a2) { return 0; }
		public static int COEIShimResMan_AddFixedKeyTableFile(HandleRef a0, HandleRef a1, uint a2) { return 0; }
		public static int COEIShimResMan_AddResourceDirectory(HandleRef a0, HandleRef a1, bool a2, HandleRef a3, uint a4) { return 0; }
		public static void COEIShimResMan_DumpAll(HandleRef a0) { }
		public static void COEIShimResMan_FreeResourceData(HandleRef a0, HandleRef a1) { }
		public static int COEIShimResMan_Exists__SWIG_0(HandleRef a0, HandleRef a1, HandleRef a2, HandleRef a3) { return 0; }
		public static int COEIShimResMan_Exists__SWIG_1(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static IntPtr COEIShimResMan_GetEncapsulatedFileDescription(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr COEIShimResMan_GetResOfType__SWIG_0(HandleRef a0, HandleRef a1, int a2) { return IntPtr.Zero; }
		public static IntPtr COEIShimResMan_GetResOfType__SWIG_1(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static IntPtr COEIShimResMan_GetResOfType__SWIG_2(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static IntPtr COEIShimResMan_GetResID(HandleRef a0, HandleRef a1, HandleRef a2) { return IntPtr.Zero; }
		public static uint COEIShimResMan_GetTotalPhysicalMemory(HandleRef a0) { return 0; }
		public static int COEIShimResMan_RemoveEncapsulatedResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_RemoveZipResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_RemoveFixedKeyTableFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_RemoveResourceDirectory__SWIG_0(HandleRef a0, HandleRef a1, bool a2) { return 0; }
		public static int COEIShimResMan_RemoveResourceDirectory__SWIG_1(HandleRef a0, HandleRef a1) { return 0; }
		public static void COEIShimResMan_ResumeServicing(HandleRef a0) { }
		public static int COEIShimResMan_SetTotalResourceMemory(HandleRef a0, int a1) { return 0; }
		public static void COEIShimResMan_SuspendServicing(HandleRef a0) { }
		public static int COEIShimResMan_UpdateEncapsulatedResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_UpdateZipResourceFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_UpdateFixedKeyTableFile(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_UpdateResourceDirectory(HandleRef a0, HandleRef a1) { return 0; }
		public static IntPtr COEIShimResMan_GetResTypeFromFile(HandleRef a0, HandleRef a1) { return IntPtr.Zero; }
		public static void COEIShimResMan_GetResRefFromFile(HandleRef a0, HandleRef a1, HandleRef a2) { }
		public static int COEIShimResMan_CancelRequest(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_ReadRaw(HandleRef a0, HandleRef a1, int a2, HandleRef a3) { return 0; }
		public static int COEIShimResMan_CreateDirectory(HandleRef a0, HandleRef a1) { return 0; }
		public static int COEIShimResMan_NukeDirectory(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int COEIShimResMan_CleanDirectory(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int COEIShimResMan_RemoveFile(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int COEIShimResMan_GetFreeDiskSpace(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int COEIShimResMan_ServiceCurrentAsyncRes(HandleRef a0) { return 0; }
		public static int COEIShimResMan_GetTableCount(HandleRef a0, HandleRef a1, int a2) { return 0; }
		/// <summary>
		/// The acquire and release callbacks are dropped, so native code never calls back into the
		/// managed side through them.
		/// </summary>
		public static void COEIShimResMan_SetAcquireResourceCallback(HandleRef a0, HandleRef a1) { }
		public static void COEIShimResMan_SetReleaseResourceCallback(HandleRef a0, HandleRef a1) { }
		/// <summary>
		/// Resource objects give no data: GetData answers IntPtr.Zero, GetSize stays 0 even after
		/// SetSize, and Request, Demand and Release count nothing.
		/// </summary>
		public static void delete_CRes(HandleRef a0) { }
		public static IntPtr new_CRes__SWIG_0() { return IntPtr.Zero; }
		public static IntPtr new_CRes__SWIG_1(HandleRef a0) { return IntPtr.Zero; }
		public static int CRes_CancelRequest(HandleRef a0) { return 0; }
		public static IntPtr CRes_Demand(HandleRef a0) { return IntPtr.Zero; }
		public static int CRes_ReadRaw(HandleRef a0, int a1, HandleRef a2) { return 0; }
		public static void CRes_Dump__SWIG_0(HandleRef a0, int a1) { }
		public static void CRes_Dump__SWIG_1(HandleRef a0) { }
		public static IntPtr CRes_GetData(HandleRef a0) { return IntPtr.Zero; }
		public static void CRes_SetData(HandleRef a0, HandleRef a1) { }
		public static int CRes_GetDemands(HandleRef a0) { return 0; }
		public static int CRes_GetFixedResourceSize(HandleRef a0) { return 0; }
		public static int CRes_GetFixedResourceDataOffset(HandleRef a0) { return 0; }
		public static int CRes_GetRequests(HandleRef a0) { return 0; }
		public static IntPtr CRes_GetResID(HandleRef a0) { return IntPtr.Zero; }
		public static int CRes_GetSize(HandleRef a0) { return 0; }
		public static int CRes_OnResourceFreed(HandleRef a0) { return 0; }
		public static int CRes_OnResourceServiced(HandleRef a0) { return 0; }
		public static int CRes_Release(HandleRef a0) { return 0; }
		public static int CRes_Request(HandleRef a0) { return 0; }
		public static void CRes_SetResID(HandleRef a0, HandleRef a1) { }
		public static void CRes_SetSize(HandleRef a0, uint a1) { }
		/// <summary>
		/// GetCRC answers 0 whether or not GenerateCRC was called.
		/// </summary>
		public static short CRes_GetCRC(HandleRef a0) { return 0; }
		public static void CRes_GenerateCRC(HandleRef a0) { }
		/// <summary>
		/// Resource references are never built: every constructor answers IntPtr.Zero, IsValid and
		/// GetLength answer 0, and CopyToString writes nothing.
		/// </summary>
		public static void delete_CResRef(HandleRef a0) { }
		public static IntPtr new_CResRef__SWIG_0() { return IntPtr.Zero; }
		public static IntPtr new_CResRef__SWIG_1(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr new_CResRef__SWIG_2(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr new_CResRef__SWIG_3(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr new_CResRef__SWIG_4(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static IntPtr CResRef_EmptyResref() { return IntPtr.Zero; }
		public static void CResRef_CopyToString__SWIG_0(HandleRef a0, HandleRef a1) { }
		public static void CResRef_CopyToString__SWIG_1(HandleRef a0, HandleRef a1) { }
		public static IntPtr CResRef_GetResRef(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CResRef_GetResRefStr(HandleRef a0) { return IntPtr.Zero; }
		public static int CResRef_IsValid(HandleRef a0) { return 0; }
		public static byte CResRef_GetLength(HandleRef a0) { return 0; }
		/// <summary>
		/// Every table getter answers IntPtr.Zero, so no 2DA is reachable through this object, and
		/// Load2DArrays and UnLoad2DArrays read nothing and answer 0.
		/// </summary>
		public static void delete_CTwoDimArrays(HandleRef a0) { }
		public static byte CTwoDimArrays_GetEpicFortSaveBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CTwoDimArrays_GetEpicRefSaveBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CTwoDimArrays_GetEpicWillSaveBonus(HandleRef a0, byte a1) { return 0; }
		public static byte CTwoDimArrays_GetEpicAttackBonus(HandleRef a0, byte a1) { return 0; }
		public static IntPtr new_CTwoDimArrays() { return IntPtr.Zero; }
		public static int CTwoDimArrays_Load2DArrays(HandleRef a0) { return 0; }
		public static int CTwoDimArrays_UnLoad2DArrays(HandleRef a0) { return 0; }
		public static IntPtr CTwoDimArrays_GetTable(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIPRPCostTable(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAppearanceTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetGenderTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetSurfaceMaterialTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetVisualEffectTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPersistentVisualEffectTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetCreatureSpeedTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDoorTypesTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetGenericDoorsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPlaceablesTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAreaTransitionTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIPRPSpells(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetLightTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIPRPColor(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIPRPMelee(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemPropDefTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemPropsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetCreatureSizeTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetEncumbranceTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPortraitTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsChest(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetSpellSchoolTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTrapTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetLightColorTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDamageTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsRobe(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemValueTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetArmorVisualsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetArmorRulesTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDmgReductionsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemPropsMaterialsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemPropsDmgTypesTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemPropsAlignGroupsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetItemPropsVisualFXTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetEffectIconsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTileColorTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetReplaceTextureTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTailModelTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetWingModelTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetCursorTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetActionsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAmbientMusicTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAmbientSoundTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetFootstepSoundsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAppearanceSoundsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetWeaponSoundsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDefaultACSoundsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAmmunitionTypesTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetKeymapTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPlaceableSoundsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetLoadHintsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetSwearFilterTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetFloatingTextStyles(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetStateScriptsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPoisonTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDiseaseTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetRepAdjustmentsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetFractionalCRTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetEncounterDifficultyTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetCategoryTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetExcitedDurationTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetRestDurationTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsBelt(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsBicep(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsFoot(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsForearm(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsHand(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsLegs(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsNeck(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsPelvis(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsShin(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPartsShoulder(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetXpBase(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAssociatesAnimalCompanionTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetAssociatesFamiliarTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetSkillVsItemCostTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetRangesTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetPolymorphTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDamageHitVisualTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetBodyBagTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIPRPFeatsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetMonsterDamageTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetOnHitTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetOnHitSpellTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetOnHitDurationTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetACModTypeTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetWeightIncTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetArcaneSpellFailureTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIPRPBonusHP(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetScriptSets(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetCombatAnimations(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetStandardAnimations(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTiles(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetMetaTiles(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTrees(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetIconsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetColorsTable(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetSkyRing(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetEmotes(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetDeities2DA(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTexturesTileFloor2DA(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTexturesTileCeiling2DA(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr CTwoDimArrays_GetTexturesTileWall2DA(HandleRef a0) { return IntPtr.Zero; }
		/// <summary>
		/// These struct field pairs for damage levels and damage reduction drop what is set and
		/// read back 0 or IntPtr.Zero.
		/// </summary>
		public static void delete_DamageLevelInfo(HandleRef a0) { }
		public static uint DamageLevelInfo_m_nStringRef_get(HandleRef a0) { return 0; }
		public static void DamageLevelInfo_m_nStringRef_set(HandleRef a0, uint a1) { }
		public static IntPtr DamageLevelInfo_m_sColor_get(HandleRef a0) { return IntPtr.Zero; }
		public static void DamageLevelInfo_m_sColor_set(HandleRef a0, HandleRef a1) { }
		public static int DamageLevelInfo_m_bBolded_get(HandleRef a0) { return 0; }
		public static void DamageLevelInfo_m_bBolded_set(HandleRef a0, int a1) { }
		public static float DamageLevelInfo_m_fDamageLevel_get(HandleRef a0) { return 0; }
		public static void DamageLevelInfo_m_fDamageLevel_set(HandleRef a0, float a1) { }
		public static IntPtr new_DamageLevelInfo() { return IntPtr.Zero; }
		public static void delete_DmgReduction_ExtInfo(HandleRef a0) { }
		public static int DmgReduction_ExtInfo_nDmgAmt_get(HandleRef a0) { return 0; }
		public static void DmgReduction_ExtInfo_nDmgAmt_set(HandleRef a0, int a1) { }
		public static IntPtr DmgReduction_ExtInfo_drSubList_get(HandleRef a0) { return IntPtr.Zero; }
		public static void DmgReduction_ExtInfo_drSubList_set(HandleRef a0, HandleRef a1) { }
		public static int DmgReduction_ExtInfo_nFlags_get(HandleRef a0) { return 0; }
		public static void DmgReduction_ExtInfo_nFlags_set(HandleRef a0, int a1) { }
		public static int DmgReduction_ExtInfo_nLimitAmt_get(HandleRef a0) { return 0; }
		public static void DmgReduction_ExtInfo_nLimitAmt_set(HandleRef a0, int a1) { }
		public static int DmgReduction_ExtInfo_nEffectIdx_get(HandleRef a0) { return 0; }
		public static void DmgReduction_ExtInfo_nEffectIdx_set(HandleRef a0, int a1) { }
		public static IntPtr new_DmgReduction_ExtInfo() { return IntPtr.Zero; }
		public static void delete_DmgReduction_Info(HandleRef a0) { }
		public static short DmgReduction_Info_nDmgAmt_get(HandleRef a0) { return 0; }
		public static void DmgReduction_Info_nDmgAmt_set(HandleRef a0, short a1) { }
		public static IntPtr DmgReduction_Info_drSubList_get(HandleRef a0) { return IntPtr.Zero; }
		public static void DmgReduction_Info_drSubList_set(HandleRef a0, HandleRef a1) { }
		public static short DmgReduction_Info_nFlags_get(HandleRef a0) { return 0; }
		public static void DmgReduction_Info_nFlags_set(HandleRef a0, short a1) { }
		public static IntPtr new_DmgReduction_Info() { return IntPtr.Zero; }
		public static void delete_DmgReduction_SubType(HandleRef a0) { }
		public static int DmgReduction_SubType_nType_get(HandleRef a0) { return 0; }
		public static void DmgReduction_SubType_nType_set(HandleRef a0, int a1) { }
		public static byte DmgReduction_SubType_nSubType_get(HandleRef a0) { return 0; }
		public static void DmgReduction_SubType_nSubType_set(HandleRef a0, byte a1) { }
		public static IntPtr new_DmgReduction_SubType() { return IntPtr.Zero; }
		/// <summary>
		/// Constant getters from here on answer 0, or null for strings, so any two of these
		/// constants compare equal here.
		/// </summary>
		public static int MAX_PLAYER_REPOSITORY_POSITION_get() { return 0; }
		public static int MAX_STORE_REPOSITORY_POSITION_get() { return 0; }
		public static int MESMERIZE_BREAK_ON_ATTACKED_get() { return 0; }
		public static int MESMERIZE_BREAK_ON_NEARBY_COMBAT_get() { return 0; }
		public static IntPtr s_pszATTACKRESULTLABELS_get() { return IntPtr.Zero; }
		public static float CRULES_TRACKING_BASE_RADIUS_get() { return 0; }
		public static float CRULES_TRACKING_SURVIVAL_RANK_DIST_get() { return 0; }
		public static float CRULES_DETECT_UNDEAD_RADIUS_get() { return 0; }
		public static float CRULES_DETECT_SPIRITS_RADIUS_get() { return 0; }
		public static int CRULES_EPITHET_MERCHANTS_FRIEND_DISCOUNT_get() { return 0; }
		public static int CRULES_NW9_MERCHANT_DISCOUNT_get() { return 0; }
		public static int CRULES_BLESSED_OF_WAUKEEN_SAVE_BONUS_get() { return 0; }
		public static sbyte CRULES_RACIAL_LIGHT_BLINDNESS_PENALTY_get() { return 0; }
		public static sbyte CRULES_RACIAL_LIGHT_SENSITIVITY_PENALTY_get() { return 0; }
		public static sbyte CRULES_SHADOWTHIEFAMN_REPUTATION_DISCOUNT_get() { return 0; }
		public static float PROJECTILE_DEFAULT_GRAVITY_ACCEL_get() { return 0; }
		public static uint PROJECTILE_PATH_HIGH_BALLISTIC_TRAVEL_TIME_get() { return 0; }
		public static uint PROJECTILE_PATH_LOW_ORBIT_TRAVEL_TIME_get() { return 0; }
		public static float PROJECTILE_PATH_LOW_ORBIT_INITIAL_DIST_get() { return 0; }
		public static float PROJECTILE_PATH_LOW_ORBIT_GRAVITY_ACCEL_get() { return 0; }
		public static float PROJECTILE_PATH_LOW_ORBIT_MAX_HEIGHT_get() { return 0; }
		public static float FAMILIAR_LOSE_POSSESSION_DIST_get() { return 0; }
		public static float FAMILIAR_LOSE_POSSESSION_WARNING_DIST_get() { return 0; }
		public static float FAMILIAR_TAKE_POSSESSION_MAX_DIST_get() { return 0; }
		public static uint FAMILIAR_LOSE_POSSESSION_WARNING_TIME_get() { return 0; }
		public static int REPUTATION_BUMP_THRESHOLD_get() { return 0; }
		public static int CBKGD_NUM_ORPREREQCLASSES_get() { return 0; }
		/// <summary>
		/// g_pRules_set drops its handle and g_pRules_get answers IntPtr.Zero, while
		/// GetInstance_CNWRules below answers a nonzero handle, so the two ways of reaching the
		/// rules object disagree here.
		/// </summary>
		public static void g_pRules_set(HandleRef a0) { }
		public static IntPtr g_pRules_get() { return IntPtr.Zero; }
		/// <summary>
		/// GetShimResourceManager answers 0 and InitializeShimResourceManager does nothing.
		/// </summary>
		public static uint GetShimResourceManager() { return 0; }
		public static void InitializeShimResourceManager() { }
		/// <summary>
		/// Both invalid-ID constants are 0, so any object or player ID of 0 equals them.
		/// </summary>
		public static uint INVALID_OBJECT_ID_get() { return 0; }
		public static uint INVALID_PLAYER_ID_get() { return 0; }
		/// <summary>
		/// InitializeRulesLib does nothing, so calling it before or after other calls makes no
		/// difference here.
		/// </summary>
		public static void InitializeRulesLib() { }
		// A handle that is not null, so the own code gets a rules object whose calls answer defaults (no feats, classes...).
		public static IntPtr GetInstance_CNWRules() { return new IntPtr(1); }
		/// <summary>
		/// The invalid resource ID and the global resource manager are both IntPtr.Zero, and their
		/// setters drop the handle.
		/// </summary>
		public static void RESID_INVALID_set(HandleRef a0) { }
		public static IntPtr RESID_INVALID_get() { return IntPtr.Zero; }
		public static void g_pExoResMan_set(HandleRef a0) { }
		public static IntPtr g_pExoResMan_get() { return IntPtr.Zero; }
		/// <summary>
		/// Every metamagic flag, including NONE, ANY and INVALID, is 0, so a test such as (flags
		/// &amp; SPELL_METAMAGIC_EMPOWER) != 0 is false for any flags, and NONE equals ANY.
		/// </summary>
		public static int METAMAGIC_NUM_BITS_get() { return 0; }
		public static uint SPELL_METAMAGIC_NONE_get() { return 0; }
		public static uint SPELL_METAMAGIC_ANY_get() { return 0; }
		public static uint SPELL_METAMAGIC_EMPOWER_get() { return 0; }
		public static uint SPELL_METAMAGIC_EXTEND_get() { return 0; }
		public static uint SPELL_METAMAGIC_MAXIMIZE_get() { return 0; }
		public static uint SPELL_METAMAGIC_QUICKEN_get() { return 0; }
		public static uint SPELL_METAMAGIC_SILENT_get() { return 0; }
		public static uint SPELL_METAMAGIC_STILL_get() { return 0; }
		public static uint SPELL_METAMAGIC_PERSISTENT_get() { return 0; }
		public static uint SPELL_METAMAGIC_PERMANENT_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_DRAINING_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_SPEAR_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_FRIGHTFUL_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_HIDEOUS_BLOW_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_BESHADOWED_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_BRIMSTONE_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_CHAIN_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_HELLRIME_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_BEWITCHING_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_CONE_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_NOXIOUS_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_VITRIOLIC_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_DOOM_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_UTTERDARK_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_HINDERING_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVOC_BINDING_BLAST_get() { return 0; }
		public static uint SPELL_METAMAGIC_FEATS_get() { return 0; }
		public static uint SPELL_METAMAGIC_ELDRITCH_ESSENCES_get() { return 0; }
		public static uint SPELL_METAMAGIC_ELDRITCH_SHAPES_get() { return 0; }
		public static uint SPELL_METAMAGIC_ELDRITCH_MODIFIERS_get() { return 0; }
		public static uint SPELL_METAMAGIC_VALID_FLAGS_get() { return 0; }
		public static uint SPELL_METAMAGIC_INVALID_get() { return 0; }
		public static int SPELL_METAMAGIC_NUM_get() { return 0; }
		public static int SPELL_INFINITE_CAST_MAGIC_NUMBER_get() { return 0; }
		/// <summary>
		/// The attribute and gender value tables answer IntPtr.Zero and their setters drop the
		/// handle.
		/// </summary>
		public static void m_AttributeValue_set(HandleRef a0) { }
		public static IntPtr m_AttributeValue_get() { return IntPtr.Zero; }
		public static void m_PrePolyAttributeValue_set(HandleRef a0) { }
		public static IntPtr m_PrePolyAttributeValue_get() { return IntPtr.Zero; }
		public static void m_AttributeAdjustValue_set(HandleRef a0) { }
		public static IntPtr m_AttributeAdjustValue_get() { return IntPtr.Zero; }
		public static void m_MinAttributeValue_set(HandleRef a0) { }
		public static IntPtr m_MinAttributeValue_get() { return IntPtr.Zero; }
		public static void m_MaxAttributeValue_set(HandleRef a0) { }
		public static IntPtr m_MaxAttributeValue_get() { return IntPtr.Zero; }
		public static void m_GenderValue_set(HandleRef a0) { }
		public static IntPtr m_GenderValue_get() { return IntPtr.Zero; }
		/// <summary>
		/// CalcStatModifier answers 0 for any score, e.g. 18 gives 0; IsAttributeValid and
		/// IsBaseAttributeValueValid answer false for every input, and GetAttributeForString
		/// answers 0 for any name.
		/// </summary>
		public static int CalcStatModifier(byte a0) { return 0; }
		public static bool IsAttributeValid(int a0) { return false; }
		public static bool IsBaseAttributeValueValid(byte a0) { return false; }
		public static int GetAttributeForString(string a0, bool a1) { return 0; }
		/// <summary>
		/// The invalid feat and spell IDs are 0, the same number as feat 0 and spell 0, so ID 0
		/// equals the invalid value.
		/// </summary>
		public static ushort INVALID_FEAT_ID_get() { return 0; }
		public static ushort FEAT_INVALID_get() { return 0; }
		public static ushort INVALID_SPELL_ID_get() { return 0; }
		public static ushort SPELL_INVALID_get() { return 0; }
		/// <summary>
		/// All DAMAGE_TYPE and DAMAGE_FLAG values are 0, including ALL and PHYSICAL, so a mask
		/// built by OR-ing flags stays 0 and every test of a flag against a mask is false.
		/// </summary>
		public static int DAMAGE_TYPE_ALL_get() { return 0; }
		public static int DAMAGE_TYPE_BLUDGEONING_get() { return 0; }
		public static int DAMAGE_TYPE_PIERCING_get() { return 0; }
		public static int DAMAGE_TYPE_SLASHING_get() { return 0; }
		public static int DAMAGE_TYPE_MAGICAL_get() { return 0; }
		public static int DAMAGE_TYPE_ACID_get() { return 0; }
		public static int DAMAGE_TYPE_COLD_get() { return 0; }
		public static int DAMAGE_TYPE_DIVINE_get() { return 0; }
		public static int DAMAGE_TYPE_ELECTRICAL_get() { return 0; }
		public static int DAMAGE_TYPE_FIRE_get() { return 0; }
		public static int DAMAGE_TYPE_NEGATIVE_get() { return 0; }
		public static int DAMAGE_TYPE_POSITIVE_get() { return 0; }
		public static int DAMAGE_TYPE_SONIC_get() { return 0; }
		public static int DAMAGE_TYPE_BASE_DAMAGE_get() { return 0; }
		public static int DAMAGE_TYPE_MAX_get() { return 0; }
		public static int DAMAGE_FLAG_BLUDGEONING_get() { return 0; }
		public static int DAMAGE_FLAG_PIERCING_get() { return 0; }
		public static int DAMAGE_FLAG_SLASHING_get() { return 0; }
		public static int DAMAGE_FLAG_MAGICAL_get() { return 0; }
		public static int DAMAGE_FLAG_ACID_get() { return 0; }
		public static int DAMAGE_FLAG_COLD_get() { return 0; }
		public static int DAMAGE_FLAG_DIVINE_get() { return 0; }
		public static int DAMAGE_FLAG_ELECTRICAL_get() { return 0; }
		public static int DAMAGE_FLAG_FIRE_get() { return 0; }
		public static int DAMAGE_FLAG_NEGATIVE_get() { return 0; }
		public static int DAMAGE_FLAG_POSITIVE_get() { return 0; }
		public static int DAMAGE_FLAG_SONIC_get() { return 0; }
		public static int DAMAGE_FLAG_BASE_DAMAGE_get() { return 0; }
		public static int DAMAGE_FLAG_PHYSICAL_get() { return 0; }
		public static int DAMAGE_FLAG_ALL_get() { return 0; }
		/// <summary>
		/// Both toggle mode checks answer false for every mode.
		/// </summary>
		public static bool ToggleModeIsStandardMode(int a0) { return false; }
		public static bool ToggleModeIsBardMode(int a0) { return false; }
		/// <summary>
		/// The spell range constants are all 0, so FIRST equals LAST and INVALID equals PERSONAL; a
		/// loop from FIRST to LAST inclusive visits the single value 0.
		/// </summary>
		public static byte CRULES_SPELL_RANGE_PERSONAL_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_TOUCH_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_SHORT_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_MEDIUM_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_LONG_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_INFINITE_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_MAX_RANGES_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_INVALID_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_FIRST_get() { return 0; }
		public static byte CRULES_SPELL_RANGE_LAST_get() { return 0; }
		/// <summary>
		/// Every string reference constant below answers 0, so all of them point at the same entry.
		/// </summary>
		public static uint STRREF_SPELLLEVEL_0_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_1_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_2_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_3_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_4_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_5_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_6_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_7_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_8_get() { return 0; }
		public static uint STRREF_SPELLLEVEL_9_get() { return 0; }
		public static uint STRREF_NORMAL_TAG_get() { return 0; }
		public static uint STRREF_EMPOWER_TAG_get() { return 0; }
		public static uint STRREF_EXTEND_TAG_get() { return 0; }
		public static uint STRREF_MAXIMIZE_TAG_get() { return 0; }
		public static uint STRREF_QUICKEN_TAG_get() { return 0; }
		public static uint STRREF_SILENT_TAG_get() { return 0; }
		public static uint STRREF_STILL_TAG_get() { return 0; }
		public static uint STRREF_PERSISTENT_TAG_get() { return 0; }
		public static uint STRREF_PERMANENT_TAG_get() { return 0; }
		public static uint STRREF_ELDRITCH_ESSENCE_TAG_get() { return 0; }
		public static uint STRREF_ELDRITCH_SHAPE_TAG_get() { return 0; }
		/// <summary>
		/// The feat filter values are all 0, so OR-ing them gives 0, the same as EXCLUDE_NONE.
		/// </summary>
		public static int FEATFILTER_EXCLUDE_NONE_get() { return 0; }
		public static int FEATFILTER_EXCLUDE_PASSIVE_get() { return 0; }
		public static int FEATFILTER_EXCLUDE_HOSTILE_get() { return 0; }
		public static int FEATFILTER_EXCLUDE_NONHOSTILE_get() { return 0; }
		public static int FEATFILTER_EXCLUDE_TOGGLEMODE_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_MISC_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_GENERAL_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_PROFICIENCY_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_SPELLCASTING_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_METAMAGIC_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_ITEMCREATION_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_DIVINE_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_SKILLNSAVE_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_HISTORY_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_BACKGROUND_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_RACIALABILITY_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_CLASSABILITY_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_EPIC_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_HERITAGE_get() { return 0; }
		public static uint FEAT_CATEGORY_STRREF_TEAMWORK_get() { return 0; }
		/// <summary>
		/// SKILL_VALUE_MIN and SKILL_VALUE_MAX are both 0, so clamping a rank between them gives 0
		/// for any rank.
		/// </summary>
		public static sbyte SKILL_VALUE_MIN_get() { return 0; }
		public static sbyte SKILL_VALUE_MAX_get() { return 0; }
		public static uint STRREF_THIEVES_TOOLS_get() { return 0; }
		public static uint STRREF_TRAP_KIT_get() { return 0; }
		public static uint STRREF_HEALERS_KIT_get() { return 0; }
		/// <summary>
		/// INVALID_REPOSITORY_POSITION is 0, the same number as MAX_ITEM_REPOSITORY_POSITION and
		/// the other repository limits above.
		/// </summary>
		public static int INVALID_REPOSITORY_POSITION_get() { return 0; }
		public static int MAX_ITEM_REPOSITORY_POSITION_get() { return 0; }
		public static int CNUMMULTICLASS_get() { return 0; }
		public static int NWCREATURE_SIZE_MEDIUM_get() { return 0; }
		/// <summary>
		/// TWODA_SPELLKNOWN_LABEL answers null rather than a label string.
		/// </summary>
		public static string TWODA_SPELLKNOWN_LABEL_get() { return null; }
		public static int CNWITEM_PROPERTY_AC_BONUS_get() { return 0; }
		public static int CNWITEM_PROPERTY_DECREASE_AC_get() { return 0; }
		public static int CRULES_ARMOR_CLASS_BASE_get() { return 0; }
		/// <summary>
		/// Armor pieces and class packages keep nothing: GetChest answers IntPtr.Zero, GetClassID
		/// answers 0, GetSpellPref2DA answers null and SetArmorVisualType drops its value.
		/// </summary>
		public static void delete_NWN2_ArmorAccessorySet(HandleRef a0) { }
		public static IntPtr NWN2_ArmorAccessorySet_GetChest(HandleRef a0) { return IntPtr.Zero; }
		public static void delete_NWN2_ArmorPiece(HandleRef a0) { }
		public static void NWN2_ArmorPiece_SetArmorVisualType(HandleRef a0, byte a1) { }
		public static void delete_NWN2_ClassPackage(HandleRef a0) { }
		public static byte NWN2_ClassPackage_GetClassID(HandleRef a0) { return 0; }
		public static string NWN2_ClassPackage_GetSpellPref2DA(HandleRef a0) { return null; }
		/// <summary>
		/// Creature stats keep nothing: every Set, Add, Remove and Clear call drops its input and
		/// every getter answers 0, false or IntPtr.Zero, so a creature reads as level 0 with no
		/// classes, feats, skills, spells or experience, whatever was set.
		/// </summary>
		public static void delete_NWN2_CreatureStatsCore(HandleRef a0) { }
		public static IntPtr new_NWN2_CreatureStatsCore() { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetCoreClassInfo__SWIG_0(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_SetAllBaseAttributes(HandleRef a0, int a1) { }
		public static byte NWN2_CreatureStatsCore_GetAttribute(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetAttributeRaceAdj(HandleRef a0, int a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetPersistantAttribute(HandleRef a0, int a1) { return 0; }
		public static void NWN2_CreatureStatsCore_SetBaseAttribute(HandleRef a0, int a1, byte a2) { }
		public static byte NWN2_CreatureStatsCore_GetBaseAttribute(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetAttributeModifier(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetAttributeModifierWithBonus(HandleRef a0, int a1, int a2) { return 0; }
		public static sbyte NWN2_CreatureStatsCore_GetSavingThrowAbilityMod(HandleRef a0, int a1) { return 0; }
		public static sbyte NWN2_CreatureStatsCore_CalcSavingThrowClassLevelMod(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcSavingThrowFeatMod(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcMaxHitpointsFromHitDice(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcHalfHitpointsFromHitDice(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcHitPointModsFromStats(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcHitPointModsFromFeats(HandleRef a0, int a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetHitDie(HandleRef a0, byte a1, byte a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetMaxHitPoints(HandleRef a0, int a1) { return 0; }
		public static void NWN2_CreatureStatsCore_SetRace(HandleRef a0, ushort a1) { }
		public static void NWN2_CreatureStatsCore_SetSubRace(HandleRef a0, ushort a1) { }
		public static void NWN2_CreatureStatsCore_SetLightModifier(HandleRef a0, sbyte a1) { }
		public static void NWN2_CreatureStatsCore_SetSpiritOverride(HandleRef a0, int a1) { }
		public static ushort NWN2_CreatureStatsCore_GetRace(HandleRef a0) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetSubRace(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetSubRaceIndex(HandleRef a0) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_GetSubRacePtr(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetRacePtr(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetBaseRacePtr(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetRaceString(HandleRef a0) { return IntPtr.Zero; }
		public static sbyte NWN2_CreatureStatsCore_GetLightModifier(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_IsSpirit(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetNumClasses(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetNumClasses(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_GetLevel__SWIG_0(HandleRef a0, int a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetLevel__SWIG_1(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetEffectiveLevel__SWIG_0(HandleRef a0, int a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetEffectiveLevel__SWIG_1(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetClass(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetClassLevel__SWIG_0(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetClassLevel__SWIG_1(HandleRef a0, byte a1, int a2) { return 0; }
		public static void NWN2_CreatureStatsCore_SetClass(HandleRef a0, byte a1, byte a2) { }
		public static void NWN2_CreatureStatsCore_SetClassLevel(HandleRef a0, byte a1, byte a2) { }
		public static byte NWN2_CreatureStatsCore_GetClassIndex(HandleRef a0, byte a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetHasClass(HandleRef a0, byte a1) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_GetClassesString(HandleRef a0, sbyte a1) { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetClassString(HandleRef a0, byte a1, bool a2) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_ResetNegativeLevels(HandleRef a0) { }
		public static byte NWN2_CreatureStatsCore_GetClassNegativeLevels(HandleRef a0, byte a1) { return 0; }
		public static void NWN2_CreatureStatsCore_SetClassNegativeLevels(HandleRef a0, byte a1, byte a2) { }
		public static void NWN2_CreatureStatsCore_ClearClasses(HandleRef a0) { }
		public static byte NWN2_CreatureStatsCore_GetEffectiveImprovedUncannyDodgeLevels(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetPrcCasterIndexByIndex(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetPrcCasterIdByIndex(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetPrcCasterIndexById(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetPrcCasterIdById(HandleRef a0, byte a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CanChooseDeity(HandleRef a0, int a1, HandleRef a2, int a3, int a4, int a5, int a6, int a7, int a8) { return 0; }
		public static void NWN2_CreatureStatsCore_GrantDeityFavoredWeaponFeats(HandleRef a0, byte a1, int a2, ushort a3) { }
		public static int NWN2_CreatureStatsCore_IsGrantedDeityFavoredWeaponFeat(HandleRef a0, ushort a1, byte a2, int a3) { return 0; }
		public static int NWN2_CreatureStatsCore_GetSneakAttackDice(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_ClassPrereqsMet(HandleRef a0, HandleRef a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClearFeats(HandleRef a0) { }
		public static ushort NWN2_CreatureStatsCore_GetHighestLevelOfFeat(HandleRef a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CompareFeatIDs(ushort a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CompareFeatIDNames(ushort a0, ushort a1) { return 0; }
		public static void NWN2_CreatureStatsCore_AddFeat(HandleRef a0, ushort a1) { }
		public static void NWN2_CreatureStatsCore_RemoveFeat(HandleRef a0, ushort a1) { }
		/// <summary>
		/// HasFeat answers 0 for every feat, even straight after AddFeat of that feat.
		/// </summary>
		public static int NWN2_CreatureStatsCore_HasFeat__SWIG_0(HandleRef a0, ushort a1, int a2, int a3) { return 0; }
		public static int NWN2_CreatureStatsCore_HasFeat__SWIG_1(HandleRef a0, ushort a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_HasFeat__SWIG_2(HandleRef a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetFeat(HandleRef a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetNumberFeats(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetIsFeatIndexValid(HandleRef a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetFeatCount(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcFeatChecksum(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_AddBonusFeat(HandleRef a0, ushort a1) { }
		public static void NWN2_CreatureStatsCore_RemoveBonusFeat(HandleRef a0, ushort a1) { }
		public static int NWN2_CreatureStatsCore_HasBonusFeat(HandleRef a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetBonusFeat(HandleRef a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetNumberBonusFeats(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetIsBonusFeatIndexValid(HandleRef a0, ushort a1) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_GetFeatsArray(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetBonusFeatsArray(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_GetMatchingFeats(HandleRef a0, HandleRef a1, int a2, int a3, int a4) { }
		public static int NWN2_CreatureStatsCore_CanAccessToggleMode(HandleRef a0, int a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetLevelOfFeatSourceClass(HandleRef a0, ushort a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetFeatSourceClass(HandleRef a0, ushort a1) { return 0; }
		public static float NWN2_CreatureStatsCore_GetFeatCooldownTime(HandleRef a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetBaseAttackBonus(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetOverrideBABMinimum(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetOverrideBABMinimum(HandleRef a0, byte a1) { }
		public static int NWN2_CreatureStatsCore_GetCoreModifiedAttackValue(HandleRef a0, int a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetNumberBonusFlurryAttacksPerRound(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcBaseAttacksPerRound(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcAttacksPerRound(HandleRef a0, int a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetCoreUnarmedDamageDice(HandleRef a0, int a1, int a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetCoreUnarmedDamageDie(HandleRef a0, int a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetPowerAtkDmgModifier(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcBaseAttackBonus(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcMeleeAttackStatMod(HandleRef a0, HandleRef a1, int a2, int a3) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcMeleeAttackFeatMod(HandleRef a0, HandleRef a1, HandleRef a2, int a3, int a4, uint a5) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcMeleeAttackTwoWeaponMod(HandleRef a0, HandleRef a1, HandleRef a2, int a3, int a4) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcRangedAttackStatMod(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcRangedAttackFeatMod(HandleRef a0, HandleRef a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcRangedAttackClassRaceMod(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcRelativeWeaponSize(HandleRef a0, HandleRef a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetAttackBonusFromNaturalLeader(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetAttackBonusFromNaturalLeader(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_GetSaveBonusFromSpellKnowledge(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetSaveBonusFromSpellKnowledge(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_GetWeaponFinesse(HandleRef a0, HandleRef a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetWeaponFocus(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetWeaponSpecialization(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetWeaponImprovedCritical(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetEpicWeaponFocus(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetEpicWeaponSpecialization(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetEpicWeaponOverwhelmingCritical(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetCodeOfConduct(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetGreaterWeaponFocus(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetGreaterWeaponSpecialization(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetWeaponPowerCritical(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetIsWeaponOfChoice(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetACDodgeModFromFeats(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetIsCombatStyleActive(HandleRef a0, ushort a1) { return 0; }
		public static void NWN2_CreatureStatsCore_SetCombatStyleActive(HandleRef a0, ushort a1) { }
		public static void NWN2_CreatureStatsCore_SetCombatStyleInactive(HandleRef a0, ushort a1) { }
		public static void NWN2_CreatureStatsCore_ClearActiveCombatStyles(HandleRef a0) { }
		public static int NWN2_CreatureStatsCore_GetActiveCombatStyleCount(HandleRef a0) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetActiveCombatStyle(HandleRef a0, int a1) { return 0; }
		public static void NWN2_CreatureStatsCore_GetActiveCombatStyles(HandleRef a0, HandleRef a1) { }
		public static ushort NWN2_CreatureStatsCore_GetSkillPointsRemaining(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetSkillPointsRemaining(HandleRef a0, ushort a1) { }
		/// <summary>
		/// Increment and decrement of skill points answer 0 whatever the amount, e.g.
		/// IncrementSkillPointsRemaining(5) gives 0.
		/// </summary>
		public static ushort NWN2_CreatureStatsCore_IncrementSkillPointsRemaining(HandleRef a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_DecrementSkillPointsRemaining(HandleRef a0, ushort a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClearSkills(HandleRef a0) { }
		public static void NWN2_CreatureStatsCore_SetSkillRank(HandleRef a0, ushort a1, sbyte a2) { }
		public static sbyte NWN2_CreatureStatsCore_GetSkillRank(HandleRef a0, ushort a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClearSkillRank(HandleRef a0, ushort a1) { }
		public static int NWN2_CreatureStatsCore_IsSkillClassSkill(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcSkillStatMod(HandleRef a0, ushort a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcSkillFeatMod(HandleRef a0, ushort a1, uint a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetCanUseSkill(HandleRef a0, byte a1) { return 0; }
		public static sbyte NWN2_CreatureStatsCore_GetSkillAlteringRank(HandleRef a0, ushort a1) { return 0; }
		public static void NWN2_CreatureStatsCore_SetSkillAlteringRank(HandleRef a0, ushort a1, sbyte a2) { }
		public static int NWN2_CreatureStatsCore_CalcACFeatBonuses(HandleRef a0, int a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcACClassRaceBonuses(HandleRef a0, HandleRef a1, HandleRef a2) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcACStatMods(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcACSkillMod(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetStartingPackage(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetStartingPackage(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_GetPreferredPackageForClass(HandleRef a0, byte a1) { return 0; }
		public static void NWN2_CreatureStatsCore_CalcNumberFeatsForClassAtLevel(HandleRef a0, byte a1, byte a2, byte a3, HandleRef a4, HandleRef a5) { }
		public static void NWN2_CreatureStatsCore_AddClassRaceGrantedFeats(HandleRef a0, int a1) { }
		public static void NWN2_CreatureStatsCore_GetClassRaceGrantedFeatList(HandleRef a0, HandleRef a1) { }
		public static int NWN2_CreatureStatsCore_IsFeatClassRaceGranted(HandleRef a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_CountClassRaceGrantedFeats(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_GetFeatsGrantedForClassLevel(HandleRef a0, HandleRef a1, byte a2, byte a3) { }
		public static int NWN2_CreatureStatsCore_CanChooseFeat(HandleRef a0, ushort a1, byte a2, byte a3, byte a4, HandleRef a5) { return 0; }
		public static int NWN2_CreatureStatsCore_FeatRequirementsMet(HandleRef a0, ushort a1, HandleRef a2) { return 0; }
		public static void NWN2_CreatureStatsCore_SetNormalBonusFlags(HandleRef a0, ushort a1, byte a2, HandleRef a3, HandleRef a4) { }
		public static int NWN2_CreatureStatsCore_FeatIsChosenOrPossessed(HandleRef a0, ushort a1, HandleRef a2, int a3) { return 0; }
		public static int NWN2_CreatureStatsCore_CanChooseSpell(HandleRef a0, ushort a1, byte a2, byte a3, int a4) { return 0; }
		public static void NWN2_CreatureStatsCore_GetLevelingSkillsLists(HandleRef a0, byte a1, HandleRef a2) { }
		public static int NWN2_CreatureStatsCore_AddFeatsFromStartingPackage(HandleRef a0, byte a1, byte a2, byte a3, int a4) { return 0; }
		public static void NWN2_CreatureStatsCore_AddSkillsFromStartingPackage(HandleRef a0, byte a1, int a2) { }
		public static int NWN2_CreatureStatsCore_AddSpellsFromStartingPackage(HandleRef a0, byte a1, byte a2, int a3) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetPreferedFeatsFromStartingPackage(HandleRef a0, byte a1, byte a2, int a3, byte a4, byte a5, HandleRef a6) { return 0; }
		public static int NWN2_CreatureStatsCore_ComputeSkillPointGain(HandleRef a0, byte a1, byte a2, byte a3) { return 0; }
		public static int NWN2_CreatureStatsCore_AttemptIncreaseSkillRank(HandleRef a0, ushort a1, byte a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetNumFeatBonusSkillPts(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CanIncreaseSkillRank(HandleRef a0, ushort a1, byte a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetMaxSkillRanks__SWIG_0(HandleRef a0, ushort a1, byte a2, byte a3) { return 0; }
		public static int NWN2_CreatureStatsCore_GetMaxSkillRanks__SWIG_1(HandleRef a0, ushort a1, byte a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetSkillPointCost(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static void NWN2_CreatureStatsCore_ResetFromStartingPackage(HandleRef a0) { }
		public static void NWN2_CreatureStatsCore_ResetSpellsFromStartingPackage(HandleRef a0) { }
		/// <summary>
		/// The reset and level-up calls change nothing and answer 0.
		/// </summary>
		public static int NWN2_CreatureStatsCore_ResetForExperience(HandleRef a0, uint a1, int a2) { return 0; }
		public static int NWN2_CreatureStatsCore_LevelUpAutomatic(HandleRef a0, byte a1, byte a2) { return 0; }
		public static int NWN2_CreatureStatsCore_ResetToFirstLevelForPackage(HandleRef a0, byte a1) { return 0; }
		public static uint NWN2_CreatureStatsCore_GetExperience(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetExperience(HandleRef a0, uint a1) { }
		public static float NWN2_CreatureStatsCore_GetDesignerExperienceMod(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetDesignerExperienceMod(HandleRef a0, float a1) { }
		public static uint NWN2_CreatureStatsCore_GetTotalExperienceForNextLevel(HandleRef a0) { return 0; }
		public static uint NWN2_CreatureStatsCore_GetExperienceNeededForLevelUp(HandleRef a0) { return 0; }
		public static float NWN2_CreatureStatsCore_GetExperienceModForFavoredClass(HandleRef a0, ushort a1, ushort a2) { return 0; }
		public static float NWN2_CreatureStatsCore_GetTotalExperienceMod(HandleRef a0, ushort a1, ushort a2) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_GetLevelStats(HandleRef a0, byte a1) { return IntPtr.Zero; }
		public static int NWN2_CreatureStatsCore_GetLevelStatsCount(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_AddKnownSpell(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static int NWN2_CreatureStatsCore_AddKnownSpellAtLevel(HandleRef a0, byte a1, ushort a2, byte a3) { return 0; }
		public static void NWN2_CreatureStatsCore_RemoveKnownSpell(HandleRef a0, byte a1, ushort a2) { }
		public static void NWN2_CreatureStatsCore_ClearKnownSpells__SWIG_0(HandleRef a0) { }
		public static void NWN2_CreatureStatsCore_ClearKnownSpells__SWIG_1(HandleRef a0, byte a1) { }
		public static int NWN2_CreatureStatsCore_HasKnownSpell(HandleRef a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetHasInvocations(HandleRef a0) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetNumberKnownSpells(HandleRef a0, byte a1, byte a2) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetKnownSpell(HandleRef a0, byte a1, byte a2, byte a3) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetHighestLevelKnown(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcMaxSpellLevelAvailable__SWIG_0(HandleRef a0, byte a1, int a2, int a3) { return 0; }
		public static int NWN2_CreatureStatsCore_CalcMaxSpellLevelAvailable__SWIG_1(HandleRef a0, byte a1, int a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_ComputeNumberKnownSpellsLeft(HandleRef a0, byte a1, byte a2) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetAllKnownSpell(HandleRef a0, byte a1, byte a2, byte a3) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetNumberAllKnownSpells(HandleRef a0, byte a1, byte a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetSpellGainWithBonus__SWIG_0(HandleRef a0, byte a1, byte a2, int a3) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetSpellGainWithBonus__SWIG_1(HandleRef a0, byte a1, byte a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetSchool(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetNumberCasterLevelsFromFeats(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcBonusSpellsPerDayFromAttributes(HandleRef a0, byte a1, byte a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcBonusSpellsPerDayFromFeats(HandleRef a0, byte a1, byte a2) { return 0; }
		public static void NWN2_CreatureStatsCore_GetSpellCastingAttributes(HandleRef a0, byte a1, HandleRef a2, HandleRef a3, HandleRef a4) { }
		public static byte NWN2_CreatureStatsCore_CalcMaxKnownSpellsAtLevel__SWIG_0(HandleRef a0, byte a1, byte a2, byte a3, int a4) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcMaxKnownSpellsAtLevel__SWIG_1(HandleRef a0, byte a1, byte a2, byte a3) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcMaxSpellsPerDayAtLevel__SWIG_0(HandleRef a0, byte a1, byte a2, byte a3, int a4) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcMaxSpellsPerDayAtLevel__SWIG_1(HandleRef a0, byte a1, byte a2, byte a3) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetBaseCasterLevel(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetCasterLevelWithMods(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static int NWN2_CreatureStatsCore_GetIsSpellMinAbilityMet(HandleRef a0, byte a1, byte a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetSpellProgressionLevel(HandleRef a0, byte a1, int a2) { return 0; }
		public static byte NWN2_CreatureStatsCore_CalcBonusCasterLevelsFromPrestigeClasses(HandleRef a0, byte a1) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetBonusSpellcasterLevels(HandleRef a0, byte a1, byte a2) { return 0; }
		public static int NWN2_CreatureStatsCore_ConfirmDomainSpell(HandleRef a0, byte a1, byte a2, ushort a3) { return 0; }
		public static void NWN2_CreatureStatsCore_GetDomainSpellList(HandleRef a0, byte a1, byte a2, HandleRef a3) { }
		public static byte NWN2_CreatureStatsCore_GetSpellDomainLevel(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetNextRecommendedSpellToLearn(HandleRef a0, byte a1, byte a2) { return 0; }
		public static ushort NWN2_CreatureStatsCore_GetSpontaneousConversionSpell(HandleRef a0, byte a1, byte a2) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_GetSpontaneousConversionIcon(HandleRef a0, byte a1, byte a2) { return IntPtr.Zero; }
		public static bool NWN2_CreatureStatsCore_GetCanUseMetaMagicType(HandleRef a0, uint a1) { return false; }
		public static bool NWN2_CreatureStatsCore_GetCanUseAllMetaMagicTypes(HandleRef a0, uint a1) { return false; }
		public static int NWN2_CreatureStatsCore_BuildAvailableMetamagicList(HandleRef a0, uint a1, HandleRef a2) { return 0; }
		public static void NWN2_CreatureStatsCore_SetCharBackground(HandleRef a0, uint a1) { }
		public static uint NWN2_CreatureStatsCore_GetCharBackground(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_CanChooseCharBackground(HandleRef a0, uint a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ApplyCharBackground(HandleRef a0, uint a1, int a2) { }
		public static void NWN2_CreatureStatsCore_RemoveCharBackground(HandleRef a0, uint a1) { }
		public static short NWN2_CreatureStatsCore_GetAlignmentGoodEvil(HandleRef a0) { return 0; }
		public static short NWN2_CreatureStatsCore_GetAlignmentLawChaos(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetSimpleAlignmentGoodEvil(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetSimpleAlignmentLawChaos(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetFullAlignment(HandleRef a0) { return 0; }
		public static uint NWN2_CreatureStatsCore_GetAlignmentStringRef__SWIG_0(HandleRef a0, int a1) { return 0; }
		public static uint NWN2_CreatureStatsCore_GetAlignmentStringRef__SWIG_1(HandleRef a0) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_GetAlignmentString__SWIG_0(HandleRef a0, int a1) { return IntPtr.Zero; }
		public static IntPtr NWN2_CreatureStatsCore_GetAlignmentString__SWIG_1(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_SetAlignmentGoodEvil(HandleRef a0, short a1) { }
		public static void NWN2_CreatureStatsCore_SetAlignmentLawChaos(HandleRef a0, short a1) { }
		public static void NWN2_CreatureStatsCore_SetSimpleAlignmentLawChaos(HandleRef a0, byte a1) { }
		public static void NWN2_CreatureStatsCore_SetSimpleAlignmentGoodEvil(HandleRef a0, byte a1) { }
		public static IntPtr NWN2_CreatureStatsCore_GetDeity(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_SetDeity(HandleRef a0, HandleRef a1) { }
		public static IntPtr NWN2_CreatureStatsCore_GetConjureSoundTag(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_SetConjureSoundTag(HandleRef a0, HandleRef a1) { }
		public static float NWN2_CreatureStatsCore_GetChallengeRating(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetChallengeRating(HandleRef a0, float a1) { }
		public static void NWN2_CreatureStatsCore_SetGender(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_GetGender(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetHasSpellcastingClasses(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetFeyHeritageFeatNumber(HandleRef a0) { return 0; }
		public static byte NWN2_CreatureStatsCore_GetFiendishHeritageFeatNumber(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetObjectValidity(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_GetObjectValidForCampaign(HandleRef a0, HandleRef a1) { return 0; }
		public static int NWN2_CreatureStatsCore_GetIsPC(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetIsPC(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_GetIsDM(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetIsDM(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_GetIsDMManifest(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SetIsDMManifest(HandleRef a0, int a1) { }
		/// <summary>
		/// Per-class info keeps nothing either: class, level, school and domains read 0, known
		/// spell counts are 0 and spells per day stay 0 after the increment and decrement calls.
		/// </summary>
		public static void delete_NWN2_CreatureStatsCore_ClassInfo(HandleRef a0) { }
		public static IntPtr new_NWN2_CreatureStatsCore_ClassInfo() { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_ClassInfo_Clear(HandleRef a0) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetClass(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetClass(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetLevel(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetLevel(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetNegativeLevels(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetNegativeLevels(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetSchool(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetSchool(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetDomain1(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetDomain1(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetDomain2(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetDomain2(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetDomain(HandleRef a0, byte a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetDomain(HandleRef a0, byte a1, byte a2) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetNumDomains(HandleRef a0) { return 0; }
		public static int NWN2_CreatureStatsCore_ClassInfo_GetObjectValidity(HandleRef a0) { return 0; }
		public static IntPtr NWN2_CreatureStatsCore_ClassInfo_GetStats(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetStats(HandleRef a0, HandleRef a1) { }
		public static int NWN2_CreatureStatsCore_ClassInfo_HasKnownSpell__SWIG_0(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static int NWN2_CreatureStatsCore_ClassInfo_HasKnownSpell__SWIG_1(HandleRef a0, ushort a1) { return 0; }
		public static int NWN2_CreatureStatsCore_ClassInfo_HasAllKnownSpell(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static int NWN2_CreatureStatsCore_ClassInfo_AddKnownSpell(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static int NWN2_CreatureStatsCore_ClassInfo_CompareSpellName(ushort a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_ClassInfo_GetAllKnownSpell(HandleRef a0, byte a1, byte a2) { return 0; }
		public static ushort NWN2_CreatureStatsCore_ClassInfo_GetKnownSpell(HandleRef a0, byte a1, byte a2) { return 0; }
		public static ushort NWN2_CreatureStatsCore_ClassInfo_GetNumberAllKnownSpells(HandleRef a0, byte a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_RemoveKnownSpell(HandleRef a0, byte a1, ushort a2) { }
		public static void NWN2_CreatureStatsCore_ClassInfo_ClearKnownSpells(HandleRef a0) { }
		public static ushort NWN2_CreatureStatsCore_ClassInfo_GetNumberKnownSpells(HandleRef a0, byte a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_BuildMatchingKnownSpellList(HandleRef a0, byte a1, uint a2, HandleRef a3) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetSpellsPerDayLeft(HandleRef a0, byte a1) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_SetSpellsPerDayLeft(HandleRef a0, byte a1, byte a2) { }
		public static void NWN2_CreatureStatsCore_ClassInfo_DecrementSpellsPerDayLeft(HandleRef a0, byte a1) { }
		public static void NWN2_CreatureStatsCore_ClassInfo_IncrementSpellsPerDayLeft(HandleRef a0, byte a1) { }
		public static int NWN2_CreatureStatsCore_ClassInfo_ConfirmDomainSpell(HandleRef a0, byte a1, ushort a2) { return 0; }
		public static void NWN2_CreatureStatsCore_ClassInfo_GetDomainSpellList(HandleRef a0, byte a1, HandleRef a2) { }
		public static byte NWN2_CreatureStatsCore_ClassInfo_GetSpellDomainLevel(HandleRef a0, ushort a1) { return 0; }
		public static ushort NWN2_CreatureStatsCore_ClassInfo_GetNextRecommendedSpellToLearn(HandleRef a0, byte a1, byte a2, byte a3, int a4) { return 0; }
		public static void delete_NWN2_CreatureStatsCore_Spell(HandleRef a0) { }
		public static IntPtr new_NWN2_CreatureStatsCore_Spell() { return IntPtr.Zero; }
		/// <summary>
		/// The spell and spell-like ability field pairs drop what is set and read back 0.
		/// </summary>
		public static void NWN2_CreatureStatsCore_Spell_m_nSpellId_set(HandleRef a0, ushort a1) { }
		public static ushort NWN2_CreatureStatsCore_Spell_m_nSpellId_get(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_Spell_m_bReadied_set(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_Spell_m_bReadied_get(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_Spell_m_bDomainSpell_set(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_Spell_m_bDomainSpell_get(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_Spell_m_nMetaType_set(HandleRef a0, uint a1) { }
		public static uint NWN2_CreatureStatsCore_Spell_m_nMetaType_get(HandleRef a0) { return 0; }
		public static void delete_NWN2_CreatureStatsCore_SpellLikeAbility(HandleRef a0) { }
		public static IntPtr new_NWN2_CreatureStatsCore_SpellLikeAbility() { return IntPtr.Zero; }
		public static void NWN2_CreatureStatsCore_SpellLikeAbility_m_nSpellId_set(HandleRef a0, ushort a1) { }
		public static ushort NWN2_CreatureStatsCore_SpellLikeAbility_m_nSpellId_get(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SpellLikeAbility_m_bReadied_set(HandleRef a0, int a1) { }
		public static int NWN2_CreatureStatsCore_SpellLikeAbility_m_bReadied_get(HandleRef a0) { return 0; }
		public static void NWN2_CreatureStatsCore_SpellLikeAbility_m_nCasterLevel_set(HandleRef a0, byte a1) { }
		public static byte NWN2_CreatureStatsCore_SpellLikeAbility_m_nCasterLevel_get(HandleRef a0) { return 0; }
		/// <summary>
		/// Grouped spell sublists are never built: constructors and Group answer IntPtr.Zero, and
		/// AddSpell records nothing.
		/// </summary>
		public static void delete_NWN2_GroupedSpellSublist(HandleRef a0) { }
		public static IntPtr new_NWN2_GroupedSpellSublist__SWIG_0() { return IntPtr.Zero; }
		public static IntPtr new_NWN2_GroupedSpellSublist__SWIG_1(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr new_NWN2_GroupedSpellSublist__SWIG_2(HandleRef a0) { return IntPtr.Zero; }
		public static IntPtr NWN2_GroupedSpellSublist_Group__SWIG_0(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_GroupedSpellSublist_Group__SWIG_1(HandleRef a0, HandleRef a1) { }
		public static IntPtr NWN2_GroupedSpellSublist_SpellList(HandleRef a0) { return IntPtr.Zero; }
		public static void NWN2_GroupedSpellSublist_AddSpell(HandleRef a0, ushort a1) { }
		/// <summary>
		/// Resource ID flags answer false and IDs answer 0, even for an ID built by
		/// new_RESID__SWIG_1 from nonzero values, since that constructor also answers IntPtr.Zero.
		/// </summary>
		public static void delete_RESID(HandleRef a0) { }
		public static IntPtr new_RESID__SWIG_0() { return IntPtr.Zero; }
		public static IntPtr new_RESID__SWIG_1(uint a0, uint a1, uint a2, bool a3, bool a4, bool a5, bool a6) { return IntPtr.Zero; }
		public static bool RESID_IsLocal(HandleRef a0) { return false; }
		public static void RESID_SetLocal(HandleRef a0, bool a1) { }
		public static bool RESID_IsDirectory(HandleRef a0) { return false; }
		public static void RESID_SetDirectory(HandleRef a0, bool a1) { }
		public static bool RESID_IsEncapsulated(HandleRef a0) { return false; }
		public static void RESID_SetEncapsulated(HandleRef a0, bool a1) { }
		public static bool RESID_IsZip(HandleRef a0) { return false; }
		public static void RESID_SetZip(HandleRef a0, bool a1) { }
		public static uint RESID_GetResFileID(HandleRef a0) { return 0; }
		public static void RESID_SetResFileID(HandleRef a0, uint a1) { }
		public static uint RESID_GetResTableID(HandleRef a0) { return 0; }
		public static void RESID_SetResTableID(HandleRef a0, uint a1) { }
		public static uint RESID_GetResItemID(HandleRef a0) { return 0; }
		public static void RESID_SetResItemID(HandleRef a0, uint a1) { }
		/// <summary>
		/// The fixed header fields drop what is set and read back 0, so type, version, count, size
		/// and table offset are all 0.
		/// </summary>
		public static void delete_RES_FIXED_HEADER(HandleRef a0) { }
		public static void RES_FIXED_HEADER_nFileType_set(HandleRef a0, uint a1) { }
		public static uint RES_FIXED_HEADER_nFileType_get(HandleRef a0) { return 0; }
		public static void RES_FIXED_HEADER_nFileVersion_set(HandleRef a0, uint a1) { }
		public static uint RES_FIXED_HEADER_nFileVersion_get(HandleRef a0) { return 0; }
		public static void RES_FIXED_HEADER_nNumber_set(HandleRef a0, uint a1) { }
		public static uint RES_FIXED_HEADER_nNumber_get(HandleRef a0) { return 0; }
		public static void RES_FIXED_HEADER_nSize_set(HandleRef a0, uint a1) { }
		public static uint RES_FIXED_HEADER_nSize_get(HandleRef a0) { return 0; }
		public static void RES_FIXED_HEADER_nTableOffset_set(HandleRef a0, uint a1) { }
		public static uint RES_FIXED_HEADER_nTableOffset_get(HandleRef a0) { return 0; }
		public static IntPtr new_RES_FIXED_HEADER() { return IntPtr.Zero; }
	}
}
