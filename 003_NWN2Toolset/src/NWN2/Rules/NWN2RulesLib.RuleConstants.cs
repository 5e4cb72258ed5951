using System;

namespace NWN2Toolset.NWN2.Rules
{
    /// <summary>
    /// Backing class for NWN2Toolset rules engine access.
    /// </summary>
    public partial class NWN2RulesLib
    {
        /// <summary>
        /// The maximum valid index for the player repository pose array.
        /// </summary>
        public static int MAX_PLAYER_REPOSITORY_POSITION { get { int ret = NWN2RulesLibPINVOKE.MAX_PLAYER_REPOSITORY_POSITION_get(); return ret; } }

        /// <summary>
        /// The maximum valid index for the store repository pose array.
        /// </summary>
        public static int MAX_STORE_REPOSITORY_POSITION { get { int ret = NWN2RulesLibPINVOKE.MAX_STORE_REPOSITORY_POSITION_get(); return ret; } }

        /// <summary>
        /// Break on attacked flag for mesmerize
        /// </summary>
        public static int MESMERIZE_BREAK_ON_ATTACKED { get { int ret = NWN2RulesLibPINVOKE.MESMERIZE_BREAK_ON_ATTACKED_get(); return ret; } }

        /// <summary>
        /// Break on nearby combat flag for mesmerize
        /// </summary>
        public static int MESMERIZE_BREAK_ON_NEARBY_COMBAT { get { int ret = NWN2RulesLibPINVOKE.MESMERIZE_BREAK_ON_NEARBY_COMBAT_get(); return ret; } }

        /// <summary>
        /// Pointer to the hard-coded list of attack result labels
        /// </summary>
        public static SWIGTYPE_p_p_char s_pszATTACKRESULTLABELS { get { IntPtr cPtr = NWN2RulesLibPINVOKE.s_pszATTACKRESULTLABELS_get(); SWIGTYPE_p_p_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_p_char(cPtr, false); return ret; } }

        /// <summary>
        /// The base radius (in meters) of the circle for a tracking ability
        /// </summary>
        public static float CRULES_TRACKING_BASE_RADIUS { get { float ret = NWN2RulesLibPINVOKE.CRULES_TRACKING_BASE_RADIUS_get(); return ret; } }

        /// <summary>
        /// The maximum distance before a survival rank will be calculated (in meters)
        /// </summary>
        public static float CRULES_TRACKING_SURVIVAL_RANK_DIST { get { float ret = NWN2RulesLibPINVOKE.CRULES_TRACKING_SURVIVAL_RANK_DIST_get(); return ret; } }

        /// <summary>
        /// The distance around the player a nondetector can detect undead
        /// </summary>
        public static float CRULES_DETECT_UNDEAD_RADIUS { get { float ret = NWN2RulesLibPINVOKE.CRULES_DETECT_UNDEAD_RADIUS_get(); return ret; } }

        /// <summary>
        /// The distance around the player a nondetector can detect spirits
        /// </summary>
        public static float CRULES_DETECT_SPIRITS_RADIUS { get { float ret = NWN2RulesLibPINVOKE.CRULES_DETECT_SPIRITS_RADIUS_get(); return ret; } }

        /// <summary>
        /// The amount of discount (in percent) a merchant friend gets from a character's assets
        /// </summary>
        public static int CRULES_EPITHET_MERCHANTS_FRIEND_DISCOUNT { get { int ret = NWN2RulesLibPINVOKE.CRULES_EPITHET_MERCHANTS_FRIEND_DISCOUNT_get(); return ret; } }

        /// <summary>
        /// The amount of discount (in percent) an NW9 merchant receives from a character's assets
        /// </summary>
        public static int CRULES_NW9_MERCHANT_DISCOUNT { get { int ret = NWN2RulesLibPINVOKE.CRULES_NW9_MERCHANT_DISCOUNT_get(); return ret; } }

        /// <summary>
        /// The amount of bonus given on a save to a blessed of waukeen
        /// </summary>
        public static int CRULES_BLESSED_OF_WAUKEEN_SAVE_BONUS { get { int ret = NWN2RulesLibPINVOKE.CRULES_BLESSED_OF_WAUKEEN_SAVE_BONUS_get(); return ret; } }

        /// <summary>
        /// The amount of daytime penalty to creatures subject to light blindness
        /// </summary>
        public static sbyte CRULES_RACIAL_LIGHT_BLINDNESS_PENALTY { get { sbyte ret = NWN2RulesLibPINVOKE.CRULES_RACIAL_LIGHT_BLINDNESS_PENALTY_get(); return ret; } }

        /// <summary>
        /// The amount of daytime penalty to creatures subject to light sensitivity
        /// </summary>
        public static sbyte CRULES_RACIAL_LIGHT_SENSITIVITY_PENALTY { get { sbyte ret = NWN2RulesLibPINVOKE.CRULES_RACIAL_LIGHT_SENSITIVITY_PENALTY_get(); return ret; } }

        /// <summary>
        /// The amount of discount (in percent) a shadowthief of amn receives from a character's assets and the required positive reputation category
        /// </summary>
        public static sbyte CRULES_SHADOWTHIEFAMN_REPUTATION_DISCOUNT { get { sbyte ret = NWN2RulesLibPINVOKE.CRULES_SHADOWTHIEFAMN_REPUTATION_DISCOUNT_get(); return ret; } }

        /// <summary>
        /// default gravity acceleration (in meters/second^2) for projectile paths with gravity
        /// </summary>
        public static float PROJECTILE_DEFAULT_GRAVITY_ACCEL { get { float ret = NWN2RulesLibPINVOKE.PROJECTILE_DEFAULT_GRAVITY_ACCEL_get(); return ret; } }

        /// <summary>
        /// the projectile travel time (in milliseconds) for the high ballistic projectile path
        /// </summary>
        public static uint PROJECTILE_PATH_HIGH_BALLISTIC_TRAVEL_TIME { get { uint ret = NWN2RulesLibPINVOKE.PROJECTILE_PATH_HIGH_BALLISTIC_TRAVEL_TIME_get(); return ret; } }

        /// <summary>
        /// the projectile travel time (in milliseconds) for the low orbit projectile path
        /// </summary>
        public static uint PROJECTILE_PATH_LOW_ORBIT_TRAVEL_TIME { get { uint ret = NWN2RulesLibPINVOKE.PROJECTILE_PATH_LOW_ORBIT_TRAVEL_TIME_get(); return ret; } }

        /// <summary>
        /// the initial distance (in meters) from the target for low orbit projectile paths
        /// </summary>
        public static float PROJECTILE_PATH_LOW_ORBIT_INITIAL_DIST { get { float ret = NWN2RulesLibPINVOKE.PROJECTILE_PATH_LOW_ORBIT_INITIAL_DIST_get(); return ret; } }

        /// <summary>
        /// default gravity acceleration (in meters/second^2) for low orbit projectile paths
        /// </summary>
        public static float PROJECTILE_PATH_LOW_ORBIT_GRAVITY_ACCEL { get { float ret = NWN2RulesLibPINVOKE.PROJECTILE_PATH_LOW_ORBIT_GRAVITY_ACCEL_get(); return ret; } }

        /// <summary>
        /// maximum height above target for low orbit projectile paths
        /// </summary>
        public static float PROJECTILE_PATH_LOW_ORBIT_MAX_HEIGHT { get { float ret = NWN2RulesLibPINVOKE.PROJECTILE_PATH_LOW_ORBIT_MAX_HEIGHT_get(); return ret; } }

        /// <summary>
        /// Familiar must be this distance or greater for the master to lose possession
        /// </summary>
        public static float FAMILIAR_LOSE_POSSESSION_DIST { get { float ret = NWN2RulesLibPINVOKE.FAMILIAR_LOSE_POSSESSION_DIST_get(); return ret; } }

        /// <summary>
        /// Familiar must be this distance or greater for the master to be warned if he remains possessed
        /// </summary>
        public static float FAMILIAR_LOSE_POSSESSION_WARNING_DIST { get { float ret = NWN2RulesLibPINVOKE.FAMILIAR_LOSE_POSSESSION_WARNING_DIST_get(); return ret; } }

        /// <summary>
        /// Maximum distance of the familiar at which the master can take possession
        /// </summary>
        public static float FAMILIAR_TAKE_POSSESSION_MAX_DIST { get { float ret = NWN2RulesLibPINVOKE.FAMILIAR_TAKE_POSSESSION_MAX_DIST_get(); return ret; } }

        /// <summary>
        /// Number of milliseconds between run-away-from-master warning and actual loss of control
        /// </summary>
        public static uint FAMILIAR_LOSE_POSSESSION_WARNING_TIME { get { uint ret = NWN2RulesLibPINVOKE.FAMILIAR_LOSE_POSSESSION_WARNING_TIME_get(); return ret; } }

        /// <summary>
        /// default charisma-based reputation threshold for bumping an npc
        /// </summary>
        public static int REPUTATION_BUMP_THRESHOLD { get { int ret = NWN2RulesLibPINVOKE.REPUTATION_BUMP_THRESHOLD_get(); return ret; } }

        /// <summary>
        /// Number of prereq class slots supported in .BKGD
        /// </summary>
        public static int CBKGD_NUM_ORPREREQCLASSES { get { int ret = NWN2RulesLibPINVOKE.CBKGD_NUM_ORPREREQCLASSES_get(); return ret; } }

        /// <summary>
        /// Exposes the single native rules object shared by the toolset and the native engine;
        /// every read and write goes straight to native memory, so nothing is cached on the managed
        /// side.
        /// </summary>
        public static CNWRules g_pRules
        {
            set
            {
                // Only the native pointer taken from the value is stored, so the native object
                // must outlive every later read of this property; a fresh wrapper is built on each
                // get, so two reads do not give the same managed reference even when they point at
                // the same native object.
                NWN2RulesLibPINVOKE.g_pRules_set(CNWRules.getCPtr(value));
            }

            get
            {
                // Reads the current native pointer on every call, so a value set elsewhere in
                // native code is seen at once.
                IntPtr cPtr = NWN2RulesLibPINVOKE.g_pRules_get();
                // A null native pointer comes back as null rather than a wrapper, so callers must
                // check for null before use; the wrapper is created with ownership false, so
                // disposing or collecting it never frees the native rules object.
                CNWRules ret = (cPtr == IntPtr.Zero) ? null : new CNWRules(cPtr, false);
                return ret;
            }
        }

        /// <summary>
        /// Returns the native resource manager handle as an unsigned integer rather than a wrapper
        /// object, so it carries no ownership and no null check applies.
        /// </summary>
        public static uint GetShimResourceManager()
        {
            // The handle comes straight from native code; its meaning is known only to the native
            // side, and it is not checked here.
            uint ret = NWN2RulesLibPINVOKE.GetShimResourceManager();
            return ret;
        }

        /// <summary>
        /// Initializes the shim resource manager used by the native rules code.
        /// </summary>
        public static void InitializeShimResourceManager()
        {
            // This is a direct native call with no managed guard against repeated calls, so any
            // protection against running it twice rests on the native side.
            NWN2RulesLibPINVOKE.InitializeShimResourceManager();
        }
    }
}
