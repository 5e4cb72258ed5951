/*
 * Exposes the rules library's native constants, shared globals and helper functions as static
 * members of NWN2RulesLib. Each property getter forwards to a matching NWN2RulesLibPINVOKE call on
 * every read and keeps no copy in C#. Each setter writes its value straight back through the
 * matching native call, so all shared state lives on the native side. Getters that return an
 * object wrap a non-zero native pointer in a new wrapper on each read and return null for a zero
 * pointer. The const fields near the end are the only values fixed in the C# code itself.
 */
namespace NWN2Toolset.NWN2.Rules {
using System;

public partial class NWN2RulesLib {
  /// <summary>
  /// Sentinel object id, fetched from native code on every access with no cache here. Code that
  /// compares many ids in a loop can read it once into a local.
  /// </summary>
  public static uint INVALID_OBJECT_ID {
    get {
      uint ret = NWN2RulesLibPINVOKE.INVALID_OBJECT_ID_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Player ids have their own sentinel, separate from INVALID_OBJECT_ID even though both are uint.
  /// Compare each kind of id against its own property.
  /// </summary>
  public static uint INVALID_PLAYER_ID {
    get {
      uint ret = NWN2RulesLibPINVOKE.INVALID_PLAYER_ID_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Forwards to the native initializer with no guard in C#, so every call reaches native code.
  /// This class keeps no record of whether it has already run.
  /// </summary>
  public static void InitializeRulesLib() {
    NWN2RulesLibPINVOKE.InitializeRulesLib();
  }

  /// <summary>
  /// Returns null when the native call hands back a zero pointer, so callers must check the result
  /// before using it. Otherwise each call builds a new CNWRules wrapper around the pointer, so two
  /// calls give two distinct C# objects and reference equality between them is false.
  /// </summary>
  public static CNWRules GetInstance_CNWRules() {
    IntPtr cPtr = NWN2RulesLibPINVOKE.GetInstance_CNWRules();
    CNWRules ret = (cPtr == IntPtr.Zero) ? null : new CNWRules(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Unlike most sentinels here, this one also has a setter. Writing it changes the native global
  /// that every later read in the process sees.
  /// </summary>
  public static RESID RESID_INVALID {
    set {
      // Only the native pointer taken from value is passed on; this class stores no reference to
      // the C# object.
      NWN2RulesLibPINVOKE.RESID_INVALID_set(RESID.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.RESID_INVALID_get();
      // A fresh RESID wrapper is made per read, so the result cannot be compared by reference with
      // an earlier read.
      RESID ret = (cPtr == IntPtr.Zero) ? null : new RESID(cPtr, false);
      return ret;
    } 
  }
  
  /// <summary>
  /// Process-wide shared global: a set here replaces it for every reader, because the setter writes
  /// through and the getter rereads native code each time. A read returns null while the native
  /// pointer is zero.
  /// </summary>
  public static CExoResMan g_pExoResMan {
    set {
      NWN2RulesLibPINVOKE.g_pExoResMan_set(CExoResMan.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.g_pExoResMan_get();
      CExoResMan ret = (cPtr == IntPtr.Zero) ? null : new CExoResMan(cPtr, false);
      return ret;
    } 
  }
  
  /// <summary>
  /// Returned as int, while the metamagic values below are uint, so mixing this bit count with them
  /// in arithmetic or shifts needs an explicit cast.
  /// </summary>
  public static int METAMAGIC_NUM_BITS {
    get {
      int ret = NWN2RulesLibPINVOKE.METAMAGIC_NUM_BITS_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Each SPELL_METAMAGIC_* value is a uint read separately from native code. The shown code fixes
  /// neither their values nor how NONE, ANY, VALID_FLAGS and INVALID relate to the single entries.
  /// </summary>
  public static uint SPELL_METAMAGIC_NONE {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_NONE_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_ANY {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_ANY_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_EMPOWER {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_EMPOWER_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_EXTEND {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_EXTEND_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_MAXIMIZE {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_MAXIMIZE_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_QUICKEN {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_QUICKEN_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_SILENT {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_SILENT_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_STILL {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_STILL_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_PERSISTENT {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_PERSISTENT_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_PERMANENT {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_PERMANENT_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// The INVOC entries from here to BINDING_BLAST follow the same pattern as the earlier metamagic
  /// values: each read crosses into native code and returns a uint.
  /// </summary>
  public static uint SPELL_METAMAGIC_INVOC_DRAINING_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_DRAINING_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_SPEAR {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_ELDRITCH_SPEAR_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_FRIGHTFUL_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_FRIGHTFUL_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_HIDEOUS_BLOW {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_HIDEOUS_BLOW_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_BESHADOWED_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_BESHADOWED_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_BRIMSTONE_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_BRIMSTONE_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_CHAIN {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_ELDRITCH_CHAIN_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_HELLRIME_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_HELLRIME_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_BEWITCHING_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_BEWITCHING_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_CONE {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_ELDRITCH_CONE_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_NOXIOUS_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_NOXIOUS_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_VITRIOLIC_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_VITRIOLIC_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_ELDRITCH_DOOM {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_ELDRITCH_DOOM_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_UTTERDARK_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_UTTERDARK_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_HINDERING_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_HINDERING_BLAST_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVOC_BINDING_BLAST {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVOC_BINDING_BLAST_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// FEATS, ELDRITCH_ESSENCES, ELDRITCH_SHAPES and ELDRITCH_MODIFIERS are separate native reads.
  /// Whether they are unions of the single entries is decided natively, not in this class.
  /// </summary>
  public static uint SPELL_METAMAGIC_FEATS {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_FEATS_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_ELDRITCH_ESSENCES {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_ELDRITCH_ESSENCES_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_ELDRITCH_SHAPES {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_ELDRITCH_SHAPES_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_ELDRITCH_MODIFIERS {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_ELDRITCH_MODIFIERS_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_VALID_FLAGS {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_VALID_FLAGS_get();
      return ret;
    } 
  }
  
  public static uint SPELL_METAMAGIC_INVALID {
    get {
      uint ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_INVALID_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// This count is an int, unlike the uint metamagic values above, so a loop bounded by it that
  /// also handles those values needs casts.
  /// </summary>
  public static int SPELL_METAMAGIC_NUM {
    get {
      int ret = NWN2RulesLibPINVOKE.SPELL_METAMAGIC_NUM_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// The value is read from native code like the others. Compare cast counts against this property
  /// rather than a copied literal, because nothing in C# fixes its value.
  /// </summary>
  public static int SPELL_INFINITE_CAST_MAGIC_NUMBER {
    get {
      int ret = NWN2RulesLibPINVOKE.SPELL_INFINITE_CAST_MAGIC_NUMBER_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// The six SWIGTYPE_p_p_char properties from here to m_GenderValue are opaque handles to native
  /// globals. This class only passes their pointers across and never reads what they point at. Each
  /// one has a setter that overwrites the native global for the whole process.
  /// </summary>
  public static SWIGTYPE_p_p_char m_AttributeValue {
    set {
      NWN2RulesLibPINVOKE.m_AttributeValue_set(SWIGTYPE_p_p_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.m_AttributeValue_get();
      // A new handle object is built per read, and the getter returns null while the native
      // pointer is zero.
      SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false);
      return ret;
    } 
  }
  
  public static SWIGTYPE_p_p_char m_PrePolyAttributeValue {
    set {
      NWN2RulesLibPINVOKE.m_PrePolyAttributeValue_set(SWIGTYPE_p_p_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.m_PrePolyAttributeValue_get();
      SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false);
      return ret;
    } 
  }
  
  public static SWIGTYPE_p_p_char m_AttributeAdjustValue {
    set {
      NWN2RulesLibPINVOKE.m_AttributeAdjustValue_set(SWIGTYPE_p_p_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.m_AttributeAdjustValue_get();
      SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false);
      return ret;
    } 
  }
  
  public static SWIGTYPE_p_p_char m_MinAttributeValue {
    set {
      NWN2RulesLibPINVOKE.m_MinAttributeValue_set(SWIGTYPE_p_p_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.m_MinAttributeValue_get();
      SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false);
      return ret;
    } 
  }
  
  public static SWIGTYPE_p_p_char m_MaxAttributeValue {
    set {
      NWN2RulesLibPINVOKE.m_MaxAttributeValue_set(SWIGTYPE_p_p_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.m_MaxAttributeValue_get();
      SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false);
      return ret;
    } 
  }
  
  public static SWIGTYPE_p_p_char m_GenderValue {
    set {
      NWN2RulesLibPINVOKE.m_GenderValue_set(SWIGTYPE_p_p_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = NWN2RulesLibPINVOKE.m_GenderValue_get();
      SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false);
      return ret;
    } 
  }
  
  /// <summary>
  /// Takes the score as a byte, so only 0 to 255 can be passed. An int score must be narrowed by
  /// the caller, and an unchecked cast wraps: 300 becomes 44. The modifier itself is computed in
  /// native code and comes back as an int.
  /// </summary>
  public static int CalcStatModifier(byte nAttributeValue) {
    int ret = NWN2RulesLibPINVOKE.CalcStatModifier(nAttributeValue);
    return ret;
  }

  public static bool IsAttributeValid(ATTRIBUTE eAttribute) {
    // The enum is passed as its underlying int, so any int cast to ATTRIBUTE reaches the native
    // check, whether or not it is a named member.
    bool ret = NWN2RulesLibPINVOKE.IsAttributeValid((int)eAttribute);
    return ret;
  }

  /// <summary>
  /// The base score arrives as a byte, so the check only ever sees 0 to 255; the accepted range
  /// inside that is decided natively.
  /// </summary>
  public static bool IsBaseAttributeValueValid(byte nValue) {
    bool ret = NWN2RulesLibPINVOKE.IsBaseAttributeValueValid(nValue);
    return ret;
  }

  public static ATTRIBUTE GetAttributeForString(string strAttribute, bool bCaseless) {
    // The native int result is cast to ATTRIBUTE without any check, and a C# enum cast never
    // fails. A string that matches nothing can therefore yield a value that is not a named member,
    // so callers must validate the result before use. bCaseless is forwarded unchanged.
    ATTRIBUTE ret = (ATTRIBUTE)NWN2RulesLibPINVOKE.GetAttributeForString(strAttribute, bCaseless);
    return ret;
  }

  /// <summary>
  /// INVALID_FEAT_ID and FEAT_INVALID come from two different native exports, and nothing shown
  /// says they are equal. Use one of them consistently within any comparison.
  /// </summary>
  public static ushort INVALID_FEAT_ID {
    get {
      ushort ret = NWN2RulesLibPINVOKE.INVALID_FEAT_ID_get();
      return ret;
    } 
  }
  
  public static ushort FEAT_INVALID {
    get {
      ushort ret = NWN2RulesLibPINVOKE.FEAT_INVALID_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Spell ids are ushort like feat ids. Here too there are two sentinels, INVALID_SPELL_ID and
  /// SPELL_INVALID, read from separate native exports.
  /// </summary>
  public static ushort INVALID_SPELL_ID {
    get {
      ushort ret = NWN2RulesLibPINVOKE.INVALID_SPELL_ID_get();
      return ret;
    } 
  }
  
  public static ushort SPELL_INVALID {
    get {
      ushort ret = NWN2RulesLibPINVOKE.SPELL_INVALID_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// The DAMAGE_TYPE_* set runs from ALL to MAX, and all its values are int. The DAMAGE_FLAG_* set
  /// below repeats the thirteen names from BLUDGEONING to BASE_DAMAGE, adds PHYSICAL and ALL, and
  /// has no MAX. Nothing here maps a type to its flag, so any conversion must follow native rules.
  /// </summary>
  public static int DAMAGE_TYPE_ALL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_ALL_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_BLUDGEONING {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_BLUDGEONING_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_PIERCING {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_PIERCING_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_SLASHING {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_SLASHING_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_MAGICAL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_MAGICAL_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_ACID {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_ACID_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_COLD {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_COLD_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_DIVINE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_DIVINE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_ELECTRICAL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_ELECTRICAL_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_FIRE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_FIRE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_NEGATIVE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_NEGATIVE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_POSITIVE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_POSITIVE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_SONIC {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_SONIC_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_TYPE_BASE_DAMAGE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_BASE_DAMAGE_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Each access calls native code, so a loop bounded by MAX should read it once before iterating.
  /// </summary>
  public static int DAMAGE_TYPE_MAX {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_TYPE_MAX_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// The damage flags are int like the damage types. Their values, and whether they combine by
  /// bitwise OR, are set natively.
  /// </summary>
  public static int DAMAGE_FLAG_BLUDGEONING {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_BLUDGEONING_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_PIERCING {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_PIERCING_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_SLASHING {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_SLASHING_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_MAGICAL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_MAGICAL_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_ACID {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_ACID_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_COLD {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_COLD_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_DIVINE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_DIVINE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_ELECTRICAL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_ELECTRICAL_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_FIRE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_FIRE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_NEGATIVE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_NEGATIVE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_POSITIVE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_POSITIVE_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_SONIC {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_SONIC_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_BASE_DAMAGE {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_BASE_DAMAGE_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// PHYSICAL appears only in the flag set. Its value comes from native code; this class does not
  /// build it from the bludgeoning, piercing and slashing flags.
  /// </summary>
  public static int DAMAGE_FLAG_PHYSICAL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_PHYSICAL_get();
      return ret;
    } 
  }
  
  public static int DAMAGE_FLAG_ALL {
    get {
      int ret = NWN2RulesLibPINVOKE.DAMAGE_FLAG_ALL_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Both toggle-mode tests take a plain int and return the native answer independently. Nothing
  /// here stops a mode from making both tests true or both false.
  /// </summary>
  public static bool ToggleModeIsStandardMode(int nTogglemode) {
    bool ret = NWN2RulesLibPINVOKE.ToggleModeIsStandardMode(nTogglemode);
    return ret;
  }

  public static bool ToggleModeIsBardMode(int nTogglemode) {
    bool ret = NWN2RulesLibPINVOKE.ToggleModeIsBardMode(nTogglemode);
    return ret;
  }

  /// <summary>
  /// Spell range codes are byte values. FIRST, LAST, MAX_RANGES and INVALID are separate native
  /// reads, so a loop over ranges should take its bounds from these properties, not from literals.
  /// </summary>
  public static byte CRULES_SPELL_RANGE_PERSONAL {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_PERSONAL_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_TOUCH {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_TOUCH_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_SHORT {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_SHORT_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_MEDIUM {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_MEDIUM_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_LONG {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_LONG_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_INFINITE {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_INFINITE_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_MAX_RANGES {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_MAX_RANGES_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_INVALID {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_INVALID_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_FIRST {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_FIRST_get();
      return ret;
    } 
  }
  
  public static byte CRULES_SPELL_RANGE_LAST {
    get {
      byte ret = NWN2RulesLibPINVOKE.CRULES_SPELL_RANGE_LAST_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Ten separate string references cover spell levels 0 to 9, matching the value 10 of
  /// CNWSPELL_NUM_LEVELS and SPELL_NUMBER_OF_LEVELS. They are properties, not an array, so code
  /// that maps a level number to its reference has to switch over them.
  /// </summary>
  public static uint STRREF_SPELLLEVEL_0 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_0_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_1 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_1_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_2 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_2_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_3 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_3_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_4 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_4_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_5 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_5_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_6 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_6_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_7 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_7_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_8 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_8_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SPELLLEVEL_9 {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SPELLLEVEL_9_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// There is one tag reference for NORMAL and one for each named metamagic from EMPOWER to
  /// PERMANENT, plus ESSENCE and SHAPE tags. Unlike the SPELL_METAMAGIC_INVOC_* values, there is no
  /// per-invocation tag.
  /// </summary>
  public static uint STRREF_NORMAL_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_NORMAL_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_EMPOWER_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_EMPOWER_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_EXTEND_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_EXTEND_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_MAXIMIZE_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_MAXIMIZE_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_QUICKEN_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_QUICKEN_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_SILENT_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_SILENT_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_STILL_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_STILL_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_PERSISTENT_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_PERSISTENT_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_PERMANENT_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_PERMANENT_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_ELDRITCH_ESSENCE_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_ELDRITCH_ESSENCE_TAG_get();
      return ret;
    } 
  }
  
  public static uint STRREF_ELDRITCH_SHAPE_TAG {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_ELDRITCH_SHAPE_TAG_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Five feat filter values, all int and each fetched natively. The shown code fixes neither their
  /// values nor whether they may be combined.
  /// </summary>
  public static int FEATFILTER_EXCLUDE_NONE {
    get {
      int ret = NWN2RulesLibPINVOKE.FEATFILTER_EXCLUDE_NONE_get();
      return ret;
    } 
  }
  
  public static int FEATFILTER_EXCLUDE_PASSIVE {
    get {
      int ret = NWN2RulesLibPINVOKE.FEATFILTER_EXCLUDE_PASSIVE_get();
      return ret;
    } 
  }
  
  public static int FEATFILTER_EXCLUDE_HOSTILE {
    get {
      int ret = NWN2RulesLibPINVOKE.FEATFILTER_EXCLUDE_HOSTILE_get();
      return ret;
    } 
  }
  
  public static int FEATFILTER_EXCLUDE_NONHOSTILE {
    get {
      int ret = NWN2RulesLibPINVOKE.FEATFILTER_EXCLUDE_NONHOSTILE_get();
      return ret;
    } 
  }
  
  public static int FEATFILTER_EXCLUDE_TOGGLEMODE {
    get {
      int ret = NWN2RulesLibPINVOKE.FEATFILTER_EXCLUDE_TOGGLEMODE_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Fifteen feat category string references, MISC through TEAMWORK. Each is a uint read on demand,
  /// with nothing cached.
  /// </summary>
  public static uint FEAT_CATEGORY_STRREF_MISC {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_MISC_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_GENERAL {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_GENERAL_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_PROFICIENCY {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_PROFICIENCY_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_SPELLCASTING {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_SPELLCASTING_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_METAMAGIC {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_METAMAGIC_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_ITEMCREATION {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_ITEMCREATION_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_DIVINE {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_DIVINE_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_SKILLNSAVE {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_SKILLNSAVE_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_HISTORY {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_HISTORY_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_BACKGROUND {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_BACKGROUND_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_RACIALABILITY {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_RACIALABILITY_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_CLASSABILITY {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_CLASSABILITY_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_EPIC {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_EPIC_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_HERITAGE {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_HERITAGE_get();
      return ret;
    } 
  }
  
  public static uint FEAT_CATEGORY_STRREF_TEAMWORK {
    get {
      uint ret = NWN2RulesLibPINVOKE.FEAT_CATEGORY_STRREF_TEAMWORK_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// The skill bounds are sbyte, so they lie within -128 to 127. A skill total held in an int
  /// should be clamped between them before it is narrowed, because an unchecked cast wraps: 130
  /// becomes -126.
  /// </summary>
  public static sbyte SKILL_VALUE_MIN {
    get {
      sbyte ret = NWN2RulesLibPINVOKE.SKILL_VALUE_MIN_get();
      return ret;
    } 
  }
  
  public static sbyte SKILL_VALUE_MAX {
    get {
      sbyte ret = NWN2RulesLibPINVOKE.SKILL_VALUE_MAX_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Three more uint string references, read natively on each access like the other STRREF values.
  /// </summary>
  public static uint STRREF_THIEVES_TOOLS {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_THIEVES_TOOLS_get();
      return ret;
    } 
  }
  
  public static uint STRREF_TRAP_KIT {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_TRAP_KIT_get();
      return ret;
    } 
  }
  
  public static uint STRREF_HEALERS_KIT {
    get {
      uint ret = NWN2RulesLibPINVOKE.STRREF_HEALERS_KIT_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Repository positions are int. Both the invalid sentinel and the maximum come from native code,
  /// so a position check should compare against both instead of assuming a sign or range.
  /// </summary>
  public static int INVALID_REPOSITORY_POSITION {
    get {
      int ret = NWN2RulesLibPINVOKE.INVALID_REPOSITORY_POSITION_get();
      return ret;
    } 
  }
  
  public static int MAX_ITEM_REPOSITORY_POSITION {
    get {
      int ret = NWN2RulesLibPINVOKE.MAX_ITEM_REPOSITORY_POSITION_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Unlike the properties above, these are C# const values. The compiler copies them into each
  /// calling assembly, so changing one means rebuilding those callers, while the properties pick up
  /// native values at run time. TRUE and FALSE are the ints 1 and 0, not bool.
  /// </summary>
  public const int TRUE = 1;
  public const int FALSE = 0;
  /// <summary>
  /// Both level counts are 10, which covers levels 0 through 9 and matches the ten
  /// STRREF_SPELLLEVEL properties.
  /// </summary>
  public const int CNWSPELL_NUM_LEVELS = 10;
  public const int SPELL_NUMBER_OF_LEVELS = 10;
  /// <summary>
  /// A single-bit mask. Test it with (flags &amp; DMGREDUCTION_FLAG_USES_OR_LOGIC) != 0 so the
  /// result ignores any other bits in the value.
  /// </summary>
  public const int DMGREDUCTION_FLAG_USES_OR_LOGIC = 0x1;
  /// <summary>
  /// A literal string fixed in C#, whereas TWODA_SPELLKNOWN_LABEL below is read from native code on
  /// each access.
  /// </summary>
  public const string TWODA_APPEARANCE_RACIALTYPE = "RACIALTYPE";

  public static int CNUMMULTICLASS {
    get {
      int ret = NWN2RulesLibPINVOKE.CNUMMULTICLASS_get();
      return ret;
    } 
  }
  
  public static int NWCREATURE_SIZE_MEDIUM {
    get {
      int ret = NWN2RulesLibPINVOKE.NWCREATURE_SIZE_MEDIUM_get();
      return ret;
    } 
  }
  
  public static string TWODA_SPELLKNOWN_LABEL {
    get {
      // The native value comes back as a .NET string on each read, so two reads may give different
      // instances. Compare them with string equality, not by reference.
      string ret = NWN2RulesLibPINVOKE.TWODA_SPELLKNOWN_LABEL_get();
      return ret;
    } 
  }
  
  public static int CNWITEM_PROPERTY_AC_BONUS {
    get {
      int ret = NWN2RulesLibPINVOKE.CNWITEM_PROPERTY_AC_BONUS_get();
      return ret;
    } 
  }
  
  public static int CNWITEM_PROPERTY_DECREASE_AC {
    get {
      int ret = NWN2RulesLibPINVOKE.CNWITEM_PROPERTY_DECREASE_AC_get();
      return ret;
    } 
  }
  
  /// <summary>
  /// Like every property here, this value is read from native code on each access rather than
  /// stored in C#.
  /// </summary>
  public static int CRULES_ARMOR_CLASS_BASE {
    get {
      int ret = NWN2RulesLibPINVOKE.CRULES_ARMOR_CLASS_BASE_get();
      return ret;
    } 
  }
  
}

}
