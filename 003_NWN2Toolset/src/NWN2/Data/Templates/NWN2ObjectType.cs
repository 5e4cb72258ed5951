/*
 * Kinds of objects the toolset handles, numbered in declaration order from Creature at 0 to Prefab
 * at 14.
 */
using System;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public enum NWN2ObjectType
	{
		Creature,
		Door,
		Encounter,
		Item,
		Placeable,
		Sound,
		StaticCamera,
		Store,
		Trigger,
		Waypoint,

		Environment,
		Tree,
		Light,
		PlacedEffect,
		Prefab
	}
}
