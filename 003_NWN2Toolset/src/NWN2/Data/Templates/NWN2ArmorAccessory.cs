/*
 * Holds one creature armor accessory's model byte, tint set and UV scroll set, and reports edits
 * through the Changed delegate with an AppearanceChangeType. Replacing Accessory raises All, Tint
 * raises Tint and Scroll raises UVScroll, each only when the new value differs. Edits made inside
 * the tint or scroll objects reach Changed only after SetEventHandlers subscribes to them.
 * SaveToStruct and LoadFromStruct write and read the same three GFF fields, and the accessory kind
 * fixed by the constructor picks the name in the model part prefix.
 */
using NWN2Game;
using OEIShared.IO.GFF;
using Demeanor;
using OEIShared.Utils;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	public class NWN2ArmorAccessory : INWN2ModelPartPrefixer
	{
		/// <summary>
		/// Not serialized, so a deserialized instance starts with no subscribers until one is
		/// attached again.
		/// </summary>
		[NonSerialized]
		public EventHandler<AppearanceChangeEventArgs> Changed = null;

		private byte m_bAccessory;

		private NWN2_CreatureAccessory m_eType;

		private OEITintSet m_cTint = new OEITintSet();

		private OEIUVScrollSet m_cScroll = new OEIUVScrollSet();

		public byte Accessory
		{
			get
			{
				return this.m_bAccessory;
			}
			set
			{
				if (this.m_bAccessory != value)
				{
					this.m_bAccessory = value;
					if (this.Changed != null)
					{
						this.Changed(this, new AppearanceChangeEventArgs(AppearanceChangeType.All));
					}
				}
			}
		}

		public OEITintSet Tint
		{
			get
			{
				return this.m_cTint;
			}
			set
			{
				if (this.m_cTint != value)
				{
					this.m_cTint = value;
					if (this.Changed != null)
					{
						this.Changed(this, new AppearanceChangeEventArgs(AppearanceChangeType.Tint));
					}
				}
			}
		}

		public OEIUVScrollSet Scroll
		{
			get
			{
				return this.m_cScroll;
			}
			set
			{
				if (this.m_cScroll != value)
				{
					this.m_cScroll = value;
					if (this.Changed != null)
					{
						this.Changed(this, new AppearanceChangeEventArgs(AppearanceChangeType.UVScroll));
					}
				}
			}
		}

		[Browsable(false)]
		public NWN2_CreatureAccessory AccessoryType
		{
			get
			{
				return this.m_eType;
			}
		}

		public NWN2ArmorAccessory(NWN2_CreatureAccessory eType)
		{
			this.m_eType = eType;
		}

		/// <summary>
		/// Indexes g_pcAccessoryNames by this accessory kind's enum value, so a value past that
		/// array's length throws IndexOutOfRangeException.
		/// </summary>
		public string GetModelPartPrefix(string sUserString)
		{
			return StringEncryptor.Decrypt("ᒪᓈ") + sUserString + StringEncryptor.Decrypt("ᓈ") + NWN2GameGlobals.g_pcAccessoryNames[(int)this.m_eType];
		}

		public override string ToString()
		{
			return this.Accessory.ToString() + StringEncryptor.Decrypt("ᒕᒉ") + this.Tint.ToString();
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct gFFStruct = new GFFStruct();
			gFFStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decrypt("ᒪᓌᓌᓎᓜᓜᓘᓛᓢ"), this.Accessory));
			gFFStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decrypt("ᒽᓒᓗᓝᓊᓋᓕᓎ"), this.Tint.SaveToStruct()));
			gFFStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decrypt("ᒾᒿᒼᓌᓛᓘᓕᓕ"), this.Scroll.SaveToStruct()));
			return gFFStruct;
		}

		/// <summary>
		/// Assigns Accessory through its setter, so Changed fires with All when the loaded byte
		/// differs from the stored one; 0 is passed as the fallback.
		/// </summary>
		public void LoadFromStruct(GFFStruct cStruct)
		{
			this.Accessory = cStruct.GetByteSafe(StringEncryptor.Decrypt("ᒪᓌᓌᓎᓜᓜᓘᓛᓢ"), 0);
			this.Tint.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.Decrypt("ᒽᓒᓗᓝᓊᓋᓕᓎ")));
			this.Scroll.LoadFromStruct(cStruct.GetStructSafe(StringEncryptor.Decrypt("ᒾᒿᒼᓌᓛᓘᓕᓕ")));
		}

		/// <summary>
		/// Hooks only the tint and scroll objects held at the time of the call.
		/// </summary>
		public void SetEventHandlers()
		{
			this.m_cTint.TintChanged += OnTint_Changed;
			this.m_cScroll.UVScrollChanged += OnScroll_Changed;
		}

		private void OnTint_Changed(object sender, EventArgs args)
		{
			if (this.Changed != null)
			{
				this.Changed(this, new AppearanceChangeEventArgs(AppearanceChangeType.Tint));
			}
		}

		private void OnScroll_Changed(object sender, EventArgs args)
		{
			if (this.Changed != null)
			{
				this.Changed(this, new AppearanceChangeEventArgs(AppearanceChangeType.UVScroll));
			}
		}
	}
}
