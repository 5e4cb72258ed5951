// plain stand-in for the engine's resource interface, script compiler and network namespaces (does nothing, answers none)
namespace ManagedResourceInterface
{
	public static class ManagedResourceInterfaceManager
	{
		public static void SetUseMegaBlockAllocator() { }
		public static void SetMegaBlockAllocatorSize(uint nSize) { }
		public static void SetUseMspace() { }
		public static void SetMspaceSize(uint nSize) { }
		public static void SetupShimResourceManager(uint nShim) { }
	}
}

namespace ManagedNWScript
{
	public class ManagedScriptCompiler : OEIShared.Utils.IScriptCompiler, System.IDisposable
	{
		public bool GenerateDebugInfo { get; set; }
		public void Dispose() { }
		public string CompileFile(string sName, string sDirectory) { return string.Empty; }
		public OEIShared.Utils.NWN2ScriptParameterCollection GetParametersForScript(string sName, string sDirectory) { return null; }
	}

	public class TypeData { }
	public class FunctionData { }
	public class ParameterData { }
}

namespace ExoNet
{
	internal static class ExoNetNamespace { }
}

namespace ExoNet.Common
{
	internal static class ExoNetCommonNamespace { }
}
