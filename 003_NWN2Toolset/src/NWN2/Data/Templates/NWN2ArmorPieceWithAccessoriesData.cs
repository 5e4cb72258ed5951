/*
 * Extends the armor piece with 22 accessory slots, stored in a list whose index i holds the
 * accessory built for NWN2_CreatureAccessory value i. Each slot has a named property, and its
 * setter detaches the old accessory before attaching the new one. While an accessory is attached,
 * its Changed calls are forwarded through this piece's Changed. LoadFromStruct and SaveIntoStruct
 * call the base versions first and then handle one nested struct per slot, each under a fixed key.
 * The explicit INWN2ArmorPiece members forward to the inherited ones, except CopyArmorFrom, which
 * also copies the accessories when the source has them.
 */
using System;
using System.Collections.Generic;

using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2ArmorPieceWithAccessoriesData : NWN2ArmorPieceData, INWN2ArmorPieceWithAccessories, INWN2ArmorPiece, IRunOnSerializationClone
	{
		/// <summary>
		/// The capacity only reserves room; the list stays empty until InitCtorData fills indexes 0
		/// to 21, which every named property and loop below relies on.
		/// </summary>
		private List<NWN2ArmorAccessory> m_cAccessories = new List<NWN2ArmorAccessory>(22);


		public NWN2ArmorPieceWithAccessoriesData(bool bMandatory) : base(bMandatory)
		{
			this.InitCtorData();
		}



		/// <summary>
		/// Each call appends 22 more accessories and subscribes to them, while the named properties
		/// and loops use only indexes 0 to 21.
		/// </summary>
		public void InitCtorData()
		{
			for (int i = 0; i < 22; i++)
			{
				// Casting the loop counter ties list position to the enum value, so index 0 is the
				// accessory built with value 0, and so on up to 21.
				this.m_cAccessories.Add(new NWN2ArmorAccessory((NWN2Game.NWN2_CreatureAccessory) i));

				// Subscribing here lets an edit to any accessory reach this piece's Changed with
				// no further setup.
				this.AttachAccessory(this.m_cAccessories[i]);
			}
		}



		/// <summary>
		/// Returns the live list itself, so code that replaces entries through it skips the attach
		/// and detach done by the named setters.
		/// </summary>
		List<NWN2ArmorAccessory> INWN2ArmorPieceWithAccessories.AllArmorAccessories
		{
			get
			{
				return this.m_cAccessories;
			}
		}



		/// <summary>
		/// All 22 slot setters follow this order: unsubscribe the old accessory so it stops
		/// forwarding, store the new one, then subscribe it. A null value is stored and left
		/// unsubscribed.
		/// </summary>
		public NWN2ArmorAccessory AccessoryLeftShoulder
		{
			get
			{
				return this.m_cAccessories[0];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[0]);

				this.m_cAccessories[0] = value;

				this.AttachAccessory(this.m_cAccessories[0]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightShoulder
		{
			get
			{
				return this.m_cAccessories[1];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[1]);

				this.m_cAccessories[1] = value;

				this.AttachAccessory(this.m_cAccessories[1]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftBracer
		{
			get
			{
				return this.m_cAccessories[2];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[2]);

				this.m_cAccessories[2] = value;

				this.AttachAccessory(this.m_cAccessories[2]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightBracer
		{
			get
			{
				return this.m_cAccessories[3];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[3]);

				this.m_cAccessories[3] = value;

				this.AttachAccessory(this.m_cAccessories[3]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftElbow
		{
			get
			{
				return this.m_cAccessories[4];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[4]);

				this.m_cAccessories[4] = value;

				this.AttachAccessory(this.m_cAccessories[4]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightElbow
		{
			get
			{
				return this.m_cAccessories[5];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[5]);

				this.m_cAccessories[5] = value;

				this.AttachAccessory(this.m_cAccessories[5]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftArm
		{
			get
			{
				return this.m_cAccessories[6];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[6]);

				this.m_cAccessories[6] = value;

				this.AttachAccessory(this.m_cAccessories[6]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightArm
		{
			get
			{
				return this.m_cAccessories[7];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[7]);

				this.m_cAccessories[7] = value;

				this.AttachAccessory( this.m_cAccessories[7] );
			}
		}


		public NWN2ArmorAccessory AccessoryLeftHip
		{
			get
			{
				return this.m_cAccessories[8];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[8]);

				this.m_cAccessories[8] = value;

				this.AttachAccessory(this.m_cAccessories[8]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightHip
		{
			get
			{
				return this.m_cAccessories[9];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[9]);

				this.m_cAccessories[9] = value;

				this.AttachAccessory(this.m_cAccessories[9]);
			}
		}


		/// <summary>
		/// The front and back hip slots, at indexes 10 and 11, are the only ones without a left and
		/// right pair.
		/// </summary>
		public NWN2ArmorAccessory AccessoryFrontHip
		{
			get
			{
				return this.m_cAccessories[10];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[10]);

				this.m_cAccessories[10] = value;

				this.AttachAccessory(this.m_cAccessories[10]);
			}
		}


		public NWN2ArmorAccessory AccessoryBackHip
		{
			get
			{
				return this.m_cAccessories[11];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[11]);

				this.m_cAccessories[11] = value;

				this.AttachAccessory(this.m_cAccessories[11]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftLeg
		{
			get
			{
				return this.m_cAccessories[12];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[12]);

				this.m_cAccessories[12] = value;

				this.AttachAccessory(this.m_cAccessories[12]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightLeg
		{
			get
			{
				return this.m_cAccessories[13];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[13]);
				
				this.m_cAccessories[13] = value;

				this.AttachAccessory(this.m_cAccessories[13]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftShin
		{
			get
			{
				return this.m_cAccessories[14];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[14]);

				this.m_cAccessories[14] = value;

				this.AttachAccessory(this.m_cAccessories[14]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightShin
		{
			get
			{
				return this.m_cAccessories[15];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[15]);

				this.m_cAccessories[15] = value;

				this.AttachAccessory(this.m_cAccessories[15]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftKnee
		{
			get
			{
				return this.m_cAccessories[16];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[16]);

				this.m_cAccessories[16] = value;

				this.AttachAccessory(this.m_cAccessories[16]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightKnee
		{
			get
			{
				return this.m_cAccessories[17];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[17]);
				
				this.m_cAccessories[17] = value;
				
				this.AttachAccessory(this.m_cAccessories[17]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftFoot
		{
			get
			{
				return this.m_cAccessories[18];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[18]);

				this.m_cAccessories[18] = value;

				this.AttachAccessory(this.m_cAccessories[18]);
			}
		}


		public NWN2ArmorAccessory AccessoryRightFoot
		{
			get
			{
				return this.m_cAccessories[19];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[19]);

				this.m_cAccessories[19] = value;

				this.AttachAccessory(this.m_cAccessories[19]);
			}
		}


		public NWN2ArmorAccessory AccessoryLeftAnkle
		{
			get
			{
				return this.m_cAccessories[20];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[20]);

				this.m_cAccessories[20] = value;

				this.AttachAccessory(this.m_cAccessories[20]);
			}
		}


		/// <summary>
		/// Index 21 is the last slot, matching the 22 entries created by InitCtorData.
		/// </summary>
		public NWN2ArmorAccessory AccessoryRightAnkle
		{
			get
			{
				return this.m_cAccessories[21];
			}
			set
			{
				this.DetachAccessory(this.m_cAccessories[21]);

				this.m_cAccessories[21] = value;

				this.AttachAccessory(this.m_cAccessories[21]);
			}
		}



		/// <summary>
		/// This explicit version runs only through an INWN2ArmorPiece reference; a call through the
		/// class type reaches the inherited public CopyArmorFrom, which copies no accessories.
		/// </summary>
		void INWN2ArmorPiece.CopyArmorFrom(INWN2ArmorPiece cSet)
		{
			// This resolves to the inherited public method, which copies the variation, visual
			// type row and base tint.
			this.CopyArmorFrom(cSet);

			if (cSet is INWN2ArmorPieceWithAccessories)
			{
				INWN2ArmorPieceWithAccessories cSource = cSet as INWN2ArmorPieceWithAccessories;

				// The source's accessory list needs at least 22 entries, since it is indexed in
				// step with this one.
				for (int i = 0; i < 22; i++)
				{
					// The accessory type and tint colors are written into this piece's own
					// accessory objects, so their subscriptions to OnAccessoryChanged stay in
					// place.
					this.m_cAccessories[i].Accessory = cSource.AllArmorAccessories[i].Accessory;

					this.m_cAccessories[i].Tint.Color1 = cSource.AllArmorAccessories[i].Tint.Color1;
					this.m_cAccessories[i].Tint.Color2 = cSource.AllArmorAccessories[i].Tint.Color2;
					this.m_cAccessories[i].Tint.Color3 = cSource.AllArmorAccessories[i].Tint.Color3;
				}
			}
		}



		/// <summary>
		/// These explicit members forward to the inherited properties, so the same change check and
		/// Changed call apply through either route.
		/// </summary>
		byte INWN2ArmorPiece.ArmorVariation
		{
			get
			{
				return this.ArmorVariation;
			}
			set
			{
				this.ArmorVariation = value;
			}
		}



		OEITintSet INWN2ArmorPiece.BaseTint
		{
			get
			{
				return this.BaseTint;
			}
			set
			{
				this.BaseTint = value;
			}
		}



		TwoDAReference INWN2ArmorPiece.ArmorVisualType
		{
			get
			{
				return this.ArmorVisualType;
			}
			set
			{
				this.ArmorVisualType = value;
			}
		}



		EventHandler<AppearanceChangeEventArgs> INWN2ArmorPiece.Changed
		{
			get
			{
				return this.Changed;
			}
			set
			{
				this.Changed = value;
			}
		}



		/// <summary>
		/// The accessory is passed on as the sender instead of this piece, and the event arguments
		/// go through unchanged.
		/// </summary>
		private void OnAccessoryChanged(object cSender, AppearanceChangeEventArgs e)
		{
			if (this.Changed != null)
			{
				this.Changed(cSender, e);
			}
		}


		/// <summary>
		/// Base fields load first; then each accessory reads its own nested struct into the
		/// existing object, keeping its subscription. GetStructSafe is used for every key, so
		/// loading depends on how that call handles a key the struct lacks.
		/// </summary>
		public override void LoadFromStruct(GFFStruct cStruct)
		{
			base.LoadFromStruct(cStruct);

			this.AccessoryLeftShoulder.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒼᓑᓘᓞᓕᓍᓎᓛ") ) );
			this.AccessoryRightShoulder.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒼᓑᓘᓞᓕᓍᓎᓛ" ) ) );

			this.AccessoryLeftBracer.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒫᓛᓊᓌᓎᓛ") ) );
			this.AccessoryRightBracer.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒫᓛᓊᓌᓎᓛ") ) );

			this.AccessoryLeftElbow.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒮᓕᓋᓘᓠ") ) );
			this.AccessoryRightElbow.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒮᓕᓋᓘᓠ" ) ) );

			this.AccessoryLeftArm.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒪᓛᓖ") ) );
			this.AccessoryRightArm.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒪᓛᓖ" ) ) );

			this.AccessoryLeftHip.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒱᓒᓙ") ) );
			this.AccessoryRightHip.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒱᓒᓙ") ) );
			this.AccessoryFrontHip.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒯᓝᒱᓒᓙ" ) ) );
			this.AccessoryBackHip.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒫᓔᒱᓒᓙ" ) ) );

			this.AccessoryLeftLeg.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒵᓎᓐ") ) );
			this.AccessoryRightLeg.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒵᓎᓐ" ) ) );
			
			this.AccessoryLeftShin.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒼᓑᓒᓗ") ) );
			this.AccessoryRightShin.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒼᓑᓒᓗ" ) ) );

			this.AccessoryLeftKnee.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒴᓗᓎᓎ") ) );
			this.AccessoryRightKnee.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒴᓗᓎᓎ" ) ) );

			this.AccessoryLeftFoot.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒯᓘᓘᓝ") ) );
			this.AccessoryRightFoot.LoadFromStruct( cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒪᒬᒻᓝᒯᓘᓘᓝ" ) ) );

            this.AccessoryLeftAnkle.LoadFromStruct(cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒪᓗᓔᓕᓎ")));
            this.AccessoryRightAnkle.LoadFromStruct(cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒪᓗᓔᓕᓎ")));
		}



		/// <summary>
		/// After the base fields, one nested struct is written per slot under the same key
		/// LoadFromStruct reads for that slot. Any change to a slot's key has to be made in both
		/// methods, or a saved piece will not load back into the same slot.
		/// </summary>
		public override void SaveIntoStruct(GFFStruct cStruct)
		{
			base.SaveIntoStruct(cStruct);

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒼᓑᓘᓞᓕᓍᓎᓛ"), this.AccessoryLeftShoulder.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒼᓑᓘᓞᓕᓍᓎᓛ"), this.AccessoryRightShoulder.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒫᓛᓊᓌᓎᓛ"), this.AccessoryLeftBracer.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒫᓛᓊᓌᓎᓛ"), this.AccessoryRightBracer.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒮᓕᓋᓘᓠ"), this.AccessoryLeftElbow.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒮᓕᓋᓘᓠ"), this.AccessoryRightElbow.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒪᓛᓖ"), this.AccessoryLeftArm.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒪᓛᓖ"), this.AccessoryRightArm.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒱᓒᓙ"), this.AccessoryLeftHip.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒱᓒᓙ"), this.AccessoryRightHip.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒯᓝᒱᓒᓙ"), this.AccessoryFrontHip.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒫᓔᒱᓒᓙ"), this.AccessoryBackHip.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒵᓎᓐ"), this.AccessoryLeftLeg.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒵᓎᓐ"), this.AccessoryRightLeg.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒼᓑᓒᓗ"), this.AccessoryLeftShin.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒼᓑᓒᓗ"), this.AccessoryRightShin.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒴᓗᓎᓎ"), this.AccessoryLeftKnee.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒴᓗᓎᓎ"), this.AccessoryRightKnee.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒯᓘᓘᓝ"), this.AccessoryLeftFoot.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒯᓘᓘᓝ"), this.AccessoryRightFoot.SaveToStruct()));

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒵᓝᒪᓗᓔᓕᓎ"), this.AccessoryLeftAnkle.SaveToStruct()));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᒬᒻᓝᒪᓗᓔᓕᓎ"), this.AccessoryRightAnkle.SaveToStruct()));
		}



		/// <summary>
		/// Every call adds one more subscription, so attaching the same accessory twice would
		/// forward each of its changes twice.
		/// </summary>
		private void AttachAccessory(NWN2ArmorAccessory value)
		{
			if (value == null)
			{
				return;
			}

			value.Changed += new EventHandler<AppearanceChangeEventArgs>(this.OnAccessoryChanged);
		}



		private void DetachAccessory( NWN2ArmorAccessory value )
		{
			if (value == null)
			{
				return;
			}

			// Removing a new delegate instance works because .NET compares delegates by target and
			// method, and this removes one matching subscription.
			value.Changed -= new EventHandler<AppearanceChangeEventArgs>(this.OnAccessoryChanged);
		}
	}
}
