// OEIShared.Utils.OEITintSet/OEIUVScrollSet/LightIntensityPair/OEIHookPoint/HookPointCollection/Vector3Collection: working replacement of the maker's shared library
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.DirectX;
using OEIShared.IO.GFF;
using OEIShared.IO.MDB;
using OEIShared.OEIMath;

namespace OEIShared.Utils
{
	// Three tint colours; saved as a struct of fields "1", "2", "3", each a struct of r, g, b, a floats.
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class OEITintSet
	{
		private Color m_cColor1 = Color.White;
		private Color m_cColor2 = Color.White;
		private Color m_cColor3 = Color.White;

		[field: NonSerialized] public event EventHandler TintChanged;

		public OEITintSet()
		{
		}

		public OEITintSet(Color cColor1, Color cColor2, Color cColor3)
		{
			m_cColor1 = cColor1;
			m_cColor2 = cColor2;
			m_cColor3 = cColor3;
		}

		public Color Color1 { get { return m_cColor1; } set { m_cColor1 = value; OnChanged(); } }
		public Color Color2 { get { return m_cColor2; } set { m_cColor2 = value; OnChanged(); } }
		public Color Color3 { get { return m_cColor3; } set { m_cColor3 = value; OnChanged(); } }

		// Colour 0, 1 or 2.
		public Color this[int iIndex]
		{
			get { return iIndex == 0 ? m_cColor1 : iIndex == 1 ? m_cColor2 : m_cColor3; }
			set
			{
				if (iIndex == 0) Color1 = value;
				else if (iIndex == 1) Color2 = value;
				else Color3 = value;
			}
		}

		private void OnChanged()
		{
			if (TintChanged != null)
				TintChanged(this, EventArgs.Empty);
		}

		public void CopyFrom(OEITintSet cOther)
		{
			m_cColor1 = cOther.m_cColor1;
			m_cColor2 = cOther.m_cColor2;
			m_cColor3 = cOther.m_cColor3;
			OnChanged();
		}

		public GFFStruct SaveToStructBare()
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("1", SaveColor(m_cColor1)));
			cStruct.Fields.Add(GFFField.CreateGFFField("2", SaveColor(m_cColor2)));
			cStruct.Fields.Add(GFFField.CreateGFFField("3", SaveColor(m_cColor3)));
			return cStruct;
		}

		public void LoadFromStructBare(GFFStruct cStruct)
		{
			m_cColor1 = LoadColor(cStruct.GetStructSafe("1"));
			m_cColor2 = LoadColor(cStruct.GetStructSafe("2"));
			m_cColor3 = LoadColor(cStruct.GetStructSafe("3"));
			OnChanged();
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("Tint", SaveToStructBare()));
			return cStruct;
		}

		public void LoadFromStruct(GFFStruct cStruct)
		{
			LoadFromStructBare(cStruct.GetStructSafe("Tint"));
		}

		internal static GFFStruct SaveColor(Color cColor)
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("r", cColor.R / 255f));
			cStruct.Fields.Add(GFFField.CreateGFFField("g", cColor.G / 255f));
			cStruct.Fields.Add(GFFField.CreateGFFField("b", cColor.B / 255f));
			cStruct.Fields.Add(GFFField.CreateGFFField("a", cColor.A / 255f));
			return cStruct;
		}

		internal static Color LoadColor(GFFStruct cStruct)
		{
			Func<string, int> dPart = delegate(string s) { return Math.Max(0, Math.Min(255, (int)Math.Round(cStruct.GetFloatSafe(s, 1f) * 255))); };
			return Color.FromArgb(dPart("a"), dPart("r"), dPart("g"), dPart("b"));
		}

		public override string ToString()
		{
			return ColorTranslator.ToHtml(m_cColor1) + ", " + ColorTranslator.ToHtml(m_cColor2) + ", " + ColorTranslator.ToHtml(m_cColor3);
		}
	}

	// Texture scrolling speeds; saved as fields "Scroll" (byte), "U" and "V" (floats).
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class OEIUVScrollSet
	{
		private float m_fU;
		private float m_fV;
		private bool m_bScroll;

		[field: NonSerialized] public event EventHandler UVScrollChanged;

		public OEIUVScrollSet()
		{
		}

		public OEIUVScrollSet(float fU, float fV, bool bScroll)
		{
			m_fU = fU;
			m_fV = fV;
			m_bScroll = bScroll;
		}

		public bool Scroll { get { return m_bScroll; } set { m_bScroll = value; OnChanged(); } }
		public float U { get { return m_fU; } set { m_fU = value; OnChanged(); } }
		public float V { get { return m_fV; } set { m_fV = value; OnChanged(); } }

		private void OnChanged()
		{
			if (UVScrollChanged != null)
				UVScrollChanged(this, EventArgs.Empty);
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("Scroll", m_bScroll));
			cStruct.Fields.Add(GFFField.CreateGFFField("U", m_fU));
			cStruct.Fields.Add(GFFField.CreateGFFField("V", m_fV));
			return cStruct;
		}

		public void LoadFromStruct(GFFStruct cStruct)
		{
			m_bScroll = cStruct.GetByteSafe("Scroll") != 0;
			m_fU = cStruct.GetFloatSafe("U");
			m_fV = cStruct.GetFloatSafe("V");
			OnChanged();
		}

		public override string ToString()
		{
			return m_bScroll + ", " + m_fU + ", " + m_fV;
		}
	}

	// A light's colours and intensity.
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class LightIntensityPair
	{
		private Color m_cDiffuse = Color.White;
		private Color m_cSpecular = Color.White;
		private Color m_cAmbient = Color.Black;
		private float m_fIntensity = 1f;

		[field: NonSerialized] public event EventHandler ValueChanged;

		public Color DiffuseColor { get { return m_cDiffuse; } set { m_cDiffuse = value; OnChanged(); } }
		public Color SpecularColor { get { return m_cSpecular; } set { m_cSpecular = value; OnChanged(); } }
		public Color AmbientColor { get { return m_cAmbient; } set { m_cAmbient = value; OnChanged(); } }
		public float Intensity { get { return m_fIntensity; } set { m_fIntensity = value; OnChanged(); } }

		private void OnChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		public override string ToString()
		{
			return ColorTranslator.ToHtml(m_cDiffuse) + ", " + m_fIntensity;
		}
	}

	// A point on a model where other objects hook on.
	[Serializable]
	public class OEIHookPoint
	{
		private string m_sName = string.Empty;
		private HookPointType m_eHookType;
		private HookPointSize m_eHookSize;
		private Vector3 m_vPosition;
		private RHQuaternion m_qOrientation = RHQuaternion.Identity;

		public OEIHookPoint()
		{
		}

		public OEIHookPoint(MDBHookPoint cPacket)
		{
			m_sName = cPacket.Name;
			m_eHookType = cPacket.HookType;
			m_eHookSize = cPacket.HookSize;
			m_vPosition = cPacket.Position;
			m_qOrientation = cPacket.Orientation;
		}

		public string Name { get { return m_sName; } set { m_sName = value; } }
		public HookPointType HookType { get { return m_eHookType; } set { m_eHookType = value; } }
		public HookPointSize HookSize { get { return m_eHookSize; } set { m_eHookSize = value; } }
		public Vector3 Position { get { return m_vPosition; } set { m_vPosition = value; } }
		public RHQuaternion Orientation { get { return m_qOrientation; } set { m_qOrientation = value; } }

		// The default item for this hook point in a 2DA cell: either one plain resref, or
		// "HookPointName=ResRef" entries separated by ';' or ','. Empty when none applies.
		public string GetDefaultHookableThingNameForHookPoint(string sCell)
		{
			if (string.IsNullOrEmpty(sCell) || sCell == "****")
				return string.Empty;
			if (sCell.IndexOf('=') < 0)
				return sCell.Trim();
			foreach (string sEntry in sCell.Split(';', ','))
			{
				string[] aParts = sEntry.Split('=');
				if (aParts.Length == 2 && string.Compare(aParts[0].Trim(), m_sName, StringComparison.OrdinalIgnoreCase) == 0)
					return aParts[1].Trim();
			}
			return string.Empty;
		}

		public bool Equals(OEIHookPoint cOther)
		{
			return cOther != null && cOther.m_sName == m_sName && cOther.m_eHookType == m_eHookType && cOther.m_vPosition == m_vPosition && cOther.m_qOrientation == m_qOrientation;
		}

		public override bool Equals(object oOther)
		{
			return Equals(oOther as OEIHookPoint);
		}

		public override int GetHashCode()
		{
			return (m_sName ?? string.Empty).GetHashCode() ^ m_vPosition.GetHashCode();
		}

		public override string ToString()
		{
			return m_sName;
		}
	}

	// The corners of a trigger's or encounter's outline.
	[Serializable]
	public class Vector3Collection : OEIGenericCollectionWithEvents<Vector3>
	{
		public void Remove(int iIndex)
		{
			RemoveAt(iIndex);
		}
	}

	[Serializable]
	public class HookPointCollection : OEIGenericCollectionWithEvents<OEIHookPoint>
	{
		public OEIHookPoint this[string sName]
		{
			get
			{
				foreach (OEIHookPoint cHookPoint in this)
				{
					if (string.Compare(cHookPoint.Name, sName, StringComparison.OrdinalIgnoreCase) == 0)
						return cHookPoint;
				}
				return null;
			}
		}
	}
}
