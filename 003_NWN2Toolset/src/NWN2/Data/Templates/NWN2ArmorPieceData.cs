/*
 * Holds the look of one armor piece: a variation byte, a 2DA row reference for the visual type,
 * and a three-color tint set. The setters raise Changed only when the value actually changes.
 * LoadFromStruct, SaveIntoStruct and CopyArmorFrom instead write the fields or sub-objects
 * directly, so they raise nothing from this class.
 */
using System;

using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2ArmorPieceData : INWN2ArmorPiece
	{
        private byte m_iVariation = 0;
		private bool m_bMandatory = false;

        /// <summary>
        /// Only this reference's row number is loaded, saved and copied, so the same object is kept
        /// for the piece's whole life unless the ArmorVisualType setter replaces it.
        /// </summary>
        private TwoDAReference m_cTypeRef = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓊᓛᓖᓘᓛᓟᓒᓜᓞᓊᓕᓍᓊᓝᓊ"), Demeanor.StringEncryptor.ᐁ("ᒽᓘᓘᓕᓜᓎᓝᒷᓊᓖᓎ"), true);
        private OEITintSet m_cTint = new OEITintSet();

        private EventHandler<AppearanceChangeEventArgs> m_cChanged;


		public NWN2ArmorPieceData(bool bMandatory)
		{
			m_bMandatory = bMandatory;
		}


        /// <summary>
        /// Sets the row and the tint colors on the existing sub-objects and writes the variation
        /// field directly, so none of the setters below run and Changed is not raised here.
        /// </summary>
        public void CopyArmorFrom(INWN2ArmorPiece cSet)
		{
			this.ArmorVisualType.Row = cSet.ArmorVisualType.Row;

			this.BaseTint.Color1 = cSet.BaseTint.Color1;
			this.BaseTint.Color2 = cSet.BaseTint.Color2;
			this.BaseTint.Color3 = cSet.BaseTint.Color3;

            this.m_iVariation = cSet.ArmorVariation;
        }



		public virtual void LoadFromStruct(GFFStruct cStruct)
		{
			// A missing variation defaults to 1 for a mandatory piece and to 0 otherwise.
			this.m_iVariation = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒿᓊᓛᓒᓊᓝᓒᓘᓗ"), this.Mandatory ? (byte) 1 : (byte) 0);

            // The value under this key only serves as the fallback for the next read, so an older
            // struct that has just this key still loads its visual type.
            byte iDefault = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓛᓖᓘᓛᒽᓢᓙᓎ"), (byte) 0);

            this.ArmorVisualType.RowDWORD = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓛᓖᓘᓛᒿᓒᓜᓞᓊᓕᒽᓢᓙᓎ"), iDefault);

			this.BaseTint.LoadFromStructBare(cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓛᓖᓘᓛᒽᓒᓗᓝ")));
		}



		public virtual void SaveIntoStruct(GFFStruct cStruct)
		{
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒿᓊᓛᓒᓊᓝᓒᓘᓗ"), this.ArmorVariation));

			// Only the key read second on load is written; the fallback key read first is not
			// saved.
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓛᓖᓘᓛᒿᓒᓜᓞᓊᓕᒽᓢᓙᓎ"), this.ArmorVisualType.RowByte));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓛᓖᓘᓛᒽᓒᓗᓝ"), this.BaseTint.SaveToStructBare()));
		}



		public TwoDAReference ArmorVisualType
		{
			get
			{
				return this.m_cTypeRef;
			}
			set
			{
				// The event types differ: a new visual type or variation reports All, while a new
				// tint reports only Tint.
				if( this.m_cTypeRef == value )
				{
					return;
				}

				this.m_cTypeRef = value;

				if( this.Changed != null )
				{
					this.Changed( this, new AppearanceChangeEventArgs( AppearanceChangeType.All ) );
				}
			}
		}



		public OEITintSet BaseTint
		{
			get
			{
				return this.m_cTint;
			}
			set
			{
                if (this.m_cTint == value)
				{
					return;
				}

				this.m_cTint = value;

				if( this.Changed != null )
				{
					this.Changed( this, new AppearanceChangeEventArgs( AppearanceChangeType.Tint ) );
				}
			}
		}



		public byte ArmorVariation
		{
			get
			{
				return this.m_iVariation;
			}
			set
			{
				if( this.m_iVariation == value )
				{
					return;
				}

				this.m_iVariation = value;

				if( this.Changed != null )
				{
					this.Changed( this, new AppearanceChangeEventArgs( AppearanceChangeType.All ) );
				}
			}
		}


        [System.ComponentModel.Browsable(false)]
		public bool Mandatory
		{
			get
			{
				return this.m_bMandatory;
			}
			set
			{
				this.m_bMandatory = value;
			}
		}



        /// <summary>
        /// This is a plain delegate property rather than an event, so assigning it replaces every
        /// handler already set, while += reads, combines and stores the result.
        /// </summary>
        public EventHandler<AppearanceChangeEventArgs> Changed
        {
            get
            {
                return this.m_cChanged;
            }
            set
            {
                this.m_cChanged = value;
            }
        }
    }
}
