/*
 * Groups a whole outfit: a chest piece with accessories, plus helm, boots, gloves, belt and cloak,
 * together with a read-only base tint and a change delegate.
 */
using System;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.UI;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2ArmorAccessorySet
	{
		void CopyArmorFrom(INWN2ArmorAccessorySet cSet);

		INWN2ArmorPieceWithAccessories Chest { get; set; }

		/// <summary>
		/// Each optional piece has its own Has flag, so whether the piece is present is set
		/// separately from the piece object itself.
		/// </summary>
		bool HasHelm { get; set; }
		INWN2ArmorPiece Helm { get; set; }

		bool HasBoots { get; set; }
		INWN2ArmorPiece Boots { get; set; }

		bool HasGloves { get; set; }
		INWN2ArmorPiece Gloves { get; set; }

		bool HasBelt { get; set; }
		INWN2ArmorPiece Belt { get; set; }

		bool HasCloak { get; set; }
		INWN2ArmorPiece Cloak { get; set; }

		OEITintSet BaseTint { get; }

		EventHandler<AppearanceChangeEventArgs> Changed { get; set; }
	}
}
