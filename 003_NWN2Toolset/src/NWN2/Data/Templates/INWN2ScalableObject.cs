/*
 * Exposes a three-axis scale as a DirectX Vector3 for objects that can be resized.
 */
using Microsoft.DirectX;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2ScalableObject
	{
		Vector3 Scale { get; set; }
	}
}
