/*
 * Holds a light's color, range, on state, lerp, flicker and shadow settings, and writes them to or
 * reads them from a GFF struct. Color is a LightIntensityPair whose ValueChanged event is passed
 * on through ColorChanged. Loading replaces Color with a new object, so the handler is attached
 * again after each load. Lerp and flicker details are written only when their flag is set and read
 * back under the same flag, so otherwise those fields keep their current values.
 */
using System;
using System.Linq;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using ManagedElectron;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2LightTemplateData
	{
		/// <summary>
		/// Skipped by serialization, so a deserialized copy starts with no subscribers.
		/// </summary>
		[NonSerialized] public EventHandler ColorChanged;

		public LightIntensityPair Color = new LightIntensityPair();
		public bool Lerp;
		public float LerpPeriod = 1;
		public LightIntensityPair LerpTargetColor = new LightIntensityPair();
		public bool Flicker = false;
		public float FlickerVariance = 1f;
		public float FlickerRate = 1f;
		public NWN2_LightFlickerType FlickerType;
		public float Range = 10f;
		public bool IsOn = true;

		public bool m_bCastsShadow = true;
		public float m_fShadowIntensity = 1f;

		public NWN2LightTemplateData()
		{
			// Hooks the initial Color so that edits to it raise ColorChanged.
			AddColorEventHandlers();
		}

		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{

			cStruct.Fields.Add(GFFField.CreateGFFField("Color", GFFStruct.SaveLightIntensityPair(Color)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Range", (float)Range));
			cStruct.Fields.Add(GFFField.CreateGFFField("IsOn", (byte)(IsOn ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Lerp", (byte)(Lerp ? 1 : 0)));
			// LightLerpSpeed and LightLerpColor are written only while lerping, matching the
			// conditional read in LoadFromGFFStruct.
			if (Lerp)
			{
				cStruct.Fields.Add(GFFField.CreateGFFField("LightLerpSpeed", LerpPeriod));
				cStruct.Fields.Add(GFFField.CreateGFFField("LightLerpColor", GFFStruct.SaveLightIntensityPair(LerpTargetColor)));
			}
			cStruct.Fields.Add(GFFField.CreateGFFField("FlickerEnabled", (byte)(Flicker ? 1 : 0)));
			if (Flicker)
			{
				cStruct.Fields.Add(GFFField.CreateGFFField("LightFlickerVariance", FlickerVariance));
				cStruct.Fields.Add(GFFField.CreateGFFField("LightFlickerRate", FlickerRate));
				cStruct.Fields.Add(GFFField.CreateGFFField("LightFlickerType", (int)FlickerType));
			}
			cStruct.Fields.Add(GFFField.CreateGFFField("CastShadows", (byte)(m_bCastsShadow ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("ShadowIntensity", (float)m_fShadowIntensity));
		}

		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{

			// A struct with ColorRed holds separate diffuse and specular byte channels; each
			// missing channel defaults to 255, so an absent ColorGreen gives full green. Otherwise
			// the nested Color struct is read.
			if (cStruct.Contains("ColorRed"))
			{
				byte r = cStruct.GetByteSafe("ColorRed", 255);
				byte g = cStruct.GetByteSafe("ColorGreen", 255);
				byte b = cStruct.GetByteSafe("ColorBlue", 255);
				byte rs = cStruct.GetByteSafe("SpecColorRed", 255);
				byte gs = cStruct.GetByteSafe("SpecColorGreen", 255);
				byte bs = cStruct.GetByteSafe("SpecColorBlue", 255);
				Color = new LightIntensityPair();
				Color.DiffuseColor = System.Drawing.Color.FromArgb(r, g, b);
				Color.SpecularColor = System.Drawing.Color.FromArgb(rs, gs, bs);
			}
			else
			{
				Color = GFFStruct.GetLightIntensityPair(cStruct.GetStructSafe("Color"));
			}
			// Color is now a new object, so without this ColorChanged would stop firing.
			AddColorEventHandlers();
			Range = cStruct.GetFloatSafe("Range", 10.0f);
			// Any nonzero byte counts as true; a missing IsOn means the light is on.
			IsOn = (cStruct.GetByteSafe("IsOn", 1) == 0) ? false : true;
			Lerp = (cStruct.GetByteSafe("Lerp", 0) == 0) ? false : true;
			if (Lerp)
			{
				LerpTargetColor = GFFStruct.GetLightIntensityPair(cStruct.GetStructSafe("LightLerpColor"));
				LerpPeriod = cStruct.GetFloatSafe("LightLerpSpeed", 1.0f);
			}
			Flicker = (cStruct.GetByteSafe("FlickerEnabled", 0) == 0) ? false : true;
			if (Flicker)
			{
				FlickerVariance = cStruct.GetFloatSafe("LightFlickerVariance", 1.0f);
				FlickerRate = cStruct.GetFloatSafe("LightFlickerRate", 1.0f);
				FlickerType = (NWN2_LightFlickerType)cStruct.GetIntSafe("LightFlickerType", 0);
			}
			m_bCastsShadow = (cStruct.GetByteSafe("CastShadows", 1) == 0) ? false : true;
			m_fShadowIntensity = (float)cStruct.GetFloatSafe("ShadowIntensity", 1);

		}

		public void AddColorEventHandlers()
		{
			Color.ValueChanged += new EventHandler(LightTemplateData_ValueChanged);
		}

		void LightTemplateData_ValueChanged(object sender, EventArgs e)
		{
			// Checked because there may be no subscribers; the sender passed on is the color pair,
			// not this object.
			if (ColorChanged != null)
			{
				ColorChanged(sender, e);
			}
		}
	}
}
