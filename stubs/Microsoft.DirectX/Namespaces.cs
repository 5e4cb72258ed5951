// plain stand-in for the Microsoft.DirectX.Direct3D and Microsoft.VisualC namespaces (imported, no member used)
namespace Microsoft.DirectX.Direct3D
{
	internal static class Direct3DNamespace { }
}

namespace Microsoft.VisualC
{
	internal static class VisualCNamespace { }
}
