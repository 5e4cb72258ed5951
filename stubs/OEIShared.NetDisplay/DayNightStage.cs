// working replacement for OEIShared.NetDisplay.DayNightStage: the day/night values the code sets, saved to and loaded from GFF and XML
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using OEIShared.IO.GFF;

namespace OEIShared.NetDisplay
{
	public enum DayNightStageType { Sunrise, Daytime, Sunset, Moonrise, Nighttime, Moonset, Transition, Default }

	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class DayNightStage
	{
		private DayNightStageType m_eStage = DayNightStageType.Default;
		private bool m_bSunMoonLightEnabled = true;
		private float m_fShadowIntensity = 1f;

		[field: NonSerialized]
		public event EventHandler ValueChanged;

		public DayNightStageType Stage { get { return m_eStage; } }

		public bool SunMoonLightEnabled
		{
			get { return m_bSunMoonLightEnabled; }
			set { m_bSunMoonLightEnabled = value; OnValueChanged(); }
		}

		public float ShadowIntensity
		{
			get { return m_fShadowIntensity; }
			set { m_fShadowIntensity = value; OnValueChanged(); }
		}

		public void Init(DayNightStageType eStage) { m_eStage = eStage; }

		public void SetToDefaultInteriorValues()
		{
			m_bSunMoonLightEnabled = false;
			m_fShadowIntensity = 0f;
			OnValueChanged();
		}

		public void CopyFrom(DayNightStage cOther)
		{
			m_eStage = cOther.m_eStage;
			m_bSunMoonLightEnabled = cOther.m_bSunMoonLightEnabled;
			m_fShadowIntensity = cOther.m_fShadowIntensity;
			OnValueChanged();
		}

		public GFFStruct SaveToGFFStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("Stage", (int)m_eStage));
			cStruct.Fields.Add(GFFField.CreateGFFField("SunMoonLightEnabled", m_bSunMoonLightEnabled));
			cStruct.Fields.Add(GFFField.CreateGFFField("ShadowIntensity", m_fShadowIntensity));
			return cStruct;
		}

		public void LoadFromGFFStruct(GFFStruct cStruct)
		{
			m_eStage = (DayNightStageType)cStruct.GetIntSafe("Stage", (int)m_eStage);
			m_bSunMoonLightEnabled = cStruct.GetByteSafe("SunMoonLightEnabled", m_bSunMoonLightEnabled ? 1 : 0) != 0;
			m_fShadowIntensity = cStruct.GetFloatSafe("ShadowIntensity", m_fShadowIntensity);
		}

		public void LoadFromXML(XmlDocument cDocument, XmlElement cElement)
		{
			XmlElement cValue = cElement["SunMoonLightEnabled"];
			if (cValue != null)
				m_bSunMoonLightEnabled = bool.Parse(cValue.InnerText);
			cValue = cElement["ShadowIntensity"];
			if (cValue != null)
				m_fShadowIntensity = float.Parse(cValue.InnerText, CultureInfo.InvariantCulture);
			OnValueChanged();
		}

		public void LoadFromXML(string sFilename)
		{
			XmlDocument cDocument = new XmlDocument();
			cDocument.Load(sFilename);
			LoadFromXML(cDocument, cDocument.DocumentElement);
		}

		public override string ToString() { return m_eStage.ToString(); }

		private void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}
	}
}
