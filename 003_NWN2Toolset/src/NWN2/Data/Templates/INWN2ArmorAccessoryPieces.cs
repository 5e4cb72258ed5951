/*
 * Defines two contracts for armor pieces. INWN2ArmorPiece holds a variation, a base tint, a
 * visual-type reference, a mandatory flag and a change delegate, and it can copy from another
 * piece or load and save through a GFFStruct. INWN2ArmorPieceWithAccessories adds twenty-two named
 * accessory slots plus an AllArmorAccessories list. Both use ExpandableObjectConverter, so a
 * property grid shows their members as nested rows.
 */
using System;
#region GameNameSpace
using ManagedNWScript;
#pragma warning disable 1591
#endregion
using System.ComponentModel;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.UI;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public interface INWN2ArmorPiece
	{
		void CopyArmorFrom(INWN2ArmorPiece cSet);
		void LoadFromStruct(GFFStruct cStruct);
		void SaveIntoStruct(GFFStruct cStruct);

		byte ArmorVariation { get; set; }
		OEITintSet BaseTint { get; set; }

		OEIShared.IO.TwoDA.TwoDAReference ArmorVisualType { get; set; }

		bool Mandatory { get; set; }

		/// <summary>
		/// Changed is a settable delegate property rather than an event, so assigning to it
		/// replaces every existing subscriber instead of adding one.
		/// </summary>
		EventHandler<AppearanceChangeEventArgs> Changed { get; set; }
	}

	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public interface INWN2ArmorPieceWithAccessories : INWN2ArmorPiece
	{
		/// <summary>
		/// AllArmorAccessories has only a getter, while each individual slot below can be replaced.
		/// </summary>
		System.Collections.Generic.List<NWN2ArmorAccessory> AllArmorAccessories {get;}

		NWN2ArmorAccessory AccessoryLeftShoulder { get; set; }
		NWN2ArmorAccessory AccessoryRightShoulder { get; set; }
		NWN2ArmorAccessory AccessoryLeftBracer { get; set; }
		NWN2ArmorAccessory AccessoryRightBracer { get; set; }
		NWN2ArmorAccessory AccessoryLeftElbow { get; set; }
		NWN2ArmorAccessory AccessoryRightElbow { get; set; }
		NWN2ArmorAccessory AccessoryLeftArm { get; set; }
		NWN2ArmorAccessory AccessoryRightArm { get; set; }
		NWN2ArmorAccessory AccessoryLeftHip { get; set; }
		NWN2ArmorAccessory AccessoryRightHip { get; set; }
		NWN2ArmorAccessory AccessoryFrontHip { get; set; }
		NWN2ArmorAccessory AccessoryBackHip { get; set; }
		NWN2ArmorAccessory AccessoryLeftLeg { get; set; }
		NWN2ArmorAccessory AccessoryRightLeg { get; set; }
		NWN2ArmorAccessory AccessoryLeftShin { get; set; }
		NWN2ArmorAccessory AccessoryRightShin { get; set; }
		NWN2ArmorAccessory AccessoryLeftKnee { get; set; }
		NWN2ArmorAccessory AccessoryRightKnee { get; set; }
		NWN2ArmorAccessory AccessoryLeftFoot { get; set; }
		NWN2ArmorAccessory AccessoryRightFoot { get; set; }
		NWN2ArmorAccessory AccessoryLeftAnkle { get; set; }
		NWN2ArmorAccessory AccessoryRightAnkle { get; set; }
	}
}
