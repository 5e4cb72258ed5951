/*
 * Sets up the native rules library once and hands out its CNWRules instance. Initialize creates
 * the shim resource manager, passes it to the managed interface, initializes the rules library and
 * caches the rules object. GetRules runs that setup on first use.
 */
using ManagedResourceInterface;

namespace NWN2Toolset.NWN2.Rules
{
	/// <summary>
	/// Summary description for NWN2RulesMgr.
	/// </summary>
	internal class NWN2RulesMgr
	{
        static bool m_bInitialized = false;
        // for shorthand, just keep a pointer to the real one
        static CNWRules m_oRules;

        public static void Initialize()
        {
            if(m_bInitialized == true)
                return;
            NWN2RulesLib.InitializeShimResourceManager();

            ManagedResourceInterfaceManager.SetupShimResourceManager(NWN2RulesLib.GetShimResourceManager());

            NWN2RulesLib.InitializeRulesLib();

            m_oRules = NWN2RulesLib.GetInstance_CNWRules();

            // The flag is set only after every step returns. An exception leaves it false, so the
            // next GetRules call runs all steps again.
            m_bInitialized = true;
        }

        public static CNWRules GetRules()
        {
            if(!Initialized)
                Initialize();

            return m_oRules;
        }

        public static bool Initialized
        {
            get
            {
                return m_bInitialized;
            }
            // Setting this to false makes the next GetRules call rerun the whole setup.
            set
            {
                m_bInitialized = value;
            }
        }
	}
}
