/*
 * Bit flags that select instance kinds, combined with bitwise OR. All is 0xFFFF, which sets the
 * low sixteen bits and so covers every single flag from 0x1 through 0x8000.
 */
using System;

namespace NWN2Toolset.NWN2.NetDisplay
{
	[Flags]
	public enum NWN2InstanceFilter
	{
		None = 0,

		Creature			= 0x00000001,
		Door				= 0x00000002,
		Encounter			= 0x00000004,
		Item				= 0x00000008,
		Placeable			= 0x00000010,
		Sound				= 0x00000020,
		StaticCamera		= 0x00000040,
		Store				= 0x00000080,
		Treasure			= 0x00000100,
		Trigger				= 0x00000200,
		Waypoint			= 0x00000400,
		Environment			= 0x00000800,
		Tree				= 0x00001000,
		Light				= 0x00002000,
		PlacedEffect		= 0x00004000,
		PlacedEffectHelper	= 0x00008000,

		All					= 0x0000FFFF
	}
}
