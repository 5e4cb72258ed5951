/*
 * Holds placeable-specific template settings (inventory, usability, scripts, shadow behaviour,
 * walkability, collisions and 2DA row references) and writes them into or reads them from a GFF
 * struct. Booleans are stored as bytes of 1 or 0, except ConversationAllowed, which is written as
 * an int and read with GetIntSafe. Script and effect references are saved as resrefs and resolved
 * again through ResourceManager on load, with the ncs or sef resource type. Save and load use
 * matching field labels, so renaming a label means changing both methods.
 */
using System;
using Microsoft.DirectX;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2PlaceableTemplateData
	{
		/// <summary>
		/// Saved as a single byte in the DefaultAction field, so the stored values follow
		/// declaration order: Automatic is 0, Use 1, Bash 2, DisableTrap 3 and Examine 4.
		/// </summary>
		[System.ComponentModel.TypeConverterAttribute( typeof( OEILocalization.LocalizedEnumTypeConverter ) ), System.ComponentModel.Editor( typeof( OEILocalization.LocalizedEnumUITypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public enum DefaultAction : int
		{
			Automatic,
			Use,
			Bash,
			DisableTrap,
			Examine,
		}

		public NWN2PlaceableTemplateData()
		{
		}

		public void SaveIntoGFFStruct( OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint )
		{
			cStruct.Fields.Add( GFFField.CreateGFFField( @"BodyBag", BodyBag.RowByte ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"HasInventory", (byte)( (HasInventory == true) ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"OnInvDisturbed", ResourceEntry.SafeResRef( OnInvDisturbed ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Static", (byte)( (Static == true) ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Useable", (byte)( (Usable == true) ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"ConversationAllowed", ( (CanTalkToNonPlayerOwnedCreatures == true) ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"AppearanceSEF", ResourceEntry.SafeResRef( AppearanceSEF ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Container_UI_ID", ContainerUI.RowByte ) );
			// The enum is narrowed to a byte here and load casts the byte straight back, so any
			// byte read becomes a DefaultAction value, even one with no named member.
			cStruct.Fields.Add( GFFField.CreateGFFField( @"DefaultAction", ( byte)DefaultActionPreference ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"SHADOW_CAST", (byte)m_bCastsShadow ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"SHADOW_RECEIVE", (byte)m_bReceivesShadow ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Walkable", (byte)( (m_bIsWalkable == true) ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Inventory_Size", InventorySize ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"DynamicCollisions", (byte)( (DynamicCollisions == true) ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"OnLeftClick", ResourceEntry.SafeResRef( OnLeftClick ) ) );
		}

		public void LoadFromGFFStruct( OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint )
		{
			BodyBag.RowByte = cStruct.GetByteSafe( @"BodyBag" );
			HasInventory = ( cStruct.GetByteSafe( @"HasInventory" ) != 0 ) ? true : false;
			OnInvDisturbed = ResourceManager.Instance.GetEntry( cStruct.GetResRefSafe( @"OnInvDisturbed" ),
				BWResourceTypes.GetResourceType( @"ncs" ) );
			Static = ( cStruct.GetByteSafe( @"Static" ) != 0 ) ? true : false;
			Usable = ( cStruct.GetByteSafe( @"Useable" ) != 0 ) ? true : false;
			CanTalkToNonPlayerOwnedCreatures = ( cStruct.GetIntSafe( @"ConversationAllowed" ) != 0 ) ? true : false;
			AppearanceSEF = ResourceManager.Instance.GetEntry( cStruct.GetResRefSafe( @"AppearanceSEF" ),
				BWResourceTypes.GetResourceType( @"sef" ) );
			ContainerUI.RowByte = cStruct.GetByteSafe( @"Container_UI_ID" );
			DefaultActionPreference = (DefaultAction)cStruct.GetByteSafe( @"DefaultAction" );

			// Both shadow fields pass 1 as the fallback value, while the boolean fields above and
			// below pass none.
			byte bShadowCast = cStruct.GetByteSafe( @"SHADOW_CAST", 1 );
			m_bCastsShadow = (NWN2_SHADOW_CAST)bShadowCast;
			byte bShadowRecv = cStruct.GetByteSafe( @"SHADOW_RECEIVE", 1 );
			m_bReceivesShadow = (NWN2_SHADOW_RECEIVE)bShadowRecv;
			m_bIsWalkable = ( cStruct.GetByteSafe( @"Walkable" ) != 0 ) ? true : false;

			// The fallback on load is 136, but a newly constructed object starts at 32, so a
			// missing field and a fresh object end up with different sizes.
			InventorySize = cStruct.GetShortSafe( @"Inventory_Size", 136 );

			DynamicCollisions = ( cStruct.GetByteSafe( @"DynamicCollisions" ) != 0 ) ? true : false;
			OnLeftClick = ResourceManager.Instance.GetEntry( cStruct.GetResRefSafe( @"OnLeftClick" ),
				BWResourceTypes.GetResourceType( @"ncs" ) );
		}

		public bool HasInventory = false;
		public IResourceEntry OnInvDisturbed = null;
		public bool Static = false;
		public bool Usable = false;
		public bool CanTalkToNonPlayerOwnedCreatures = false;
		public bool DynamicCollisions = false;

		public IResourceEntry AppearanceSEF = null;

		/// <summary>
		/// Only the row byte of each reference is written to and read from the GFF struct; the
		/// table and column names come from these initialisers.
		/// </summary>
		public TwoDAReference BodyBag = new TwoDAReference( @"placeables", @"BodyBag", true );
		public TwoDAReference ContainerUI = new TwoDAReference( @"container_ui_ids", @"Type", false );

		public short InventorySize = 32;

		public DefaultAction DefaultActionPreference = DefaultAction.Automatic;

		/// <summary>
		/// These starting values stay in place until LoadFromGFFStruct overwrites them with the
		/// stored bytes.
		/// </summary>
		public NWN2_SHADOW_CAST m_bCastsShadow = NWN2_SHADOW_CAST.CAST_ANY;
		public NWN2_SHADOW_RECEIVE m_bReceivesShadow = NWN2_SHADOW_RECEIVE.RECEIVE_ANY;

		public bool m_bIsWalkable = false;

		public IResourceEntry OnLeftClick = null;
	}
}
