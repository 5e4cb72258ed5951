/*
 * Lists the properties shared by placed objects that have locks, traps, saves and hit points.
 * These include lock and disarm difficulty numbers, trap flags and type, saving throws, faction, a
 * conversation, and a resource for each event hook.
 */
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2SituatedObject
	{
		byte AnimationState { get; set; }

		TwoDAReference Appearance { get; set; }

		bool AutoRemoveKey { get; set; }

		/// <summary>
		/// Difficulty numbers and saves are bytes, ranging from 0 to 255, while CurrentHP and
		/// HitPoints are signed shorts.
		/// </summary>
		byte CloseLockDC { get; set; }

		IResourceEntry Conversation { get; set; }

		short CurrentHP { get; set; }

		byte DisarmDC { get; set; }

		uint Faction { get; set; }

		byte FortitudeSave { get; set; }

		byte Hardness { get; set; }

		short HitPoints { get; set; }

		bool Interruptable { get; set; }

		bool Lockable { get; set; }
		bool Locked { get; set; }

		/// <summary>
		/// Each On member is an IResourceEntry resource reference, not a delegate, so it is set by
		/// choosing a resource.
		/// </summary>
		IResourceEntry OnClosed { get; set; }
		IResourceEntry OnDamaged { get; set; }
		IResourceEntry OnDeath { get; set; }
		IResourceEntry OnDisarm { get; set; }
		IResourceEntry OnHeartbeat { get; set; }
		IResourceEntry OnLock { get; set; }
		IResourceEntry OnMeleeAttacked { get; set; }
		IResourceEntry OnOpen { get; set; }
		IResourceEntry OnSpellCastAt { get; set; }
		IResourceEntry OnTrapTriggered { get; set; }
		IResourceEntry OnUnlock { get; set; }
		IResourceEntry OnUserDefined { get; set; }

		byte OpenLockDC { get; set; }

		bool Plot { get; set; }

		byte ReflexSave { get; set; }

		bool TrapDetectable { get; set; }
		byte TrapDetectDC { get; set; }

		bool TrapDisarmable { get; set; }
		bool TrapFlag { get; set; }

		bool TrapOneShot { get; set; }
		bool TrapRecoverable { get; set; }

		bool TrapActive { get; set; }

		TwoDAReference TrapType { get; set; }

		byte WillSave { get; set; }

		string KeyRequiredFeedbackMessage { get; set; }
	}
}
