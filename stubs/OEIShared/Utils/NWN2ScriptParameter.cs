// OEIShared.Utils.NWN2ScriptParameter/NWN2ScriptParameterCollection: working replacement of the maker's shared library (script call arguments; written from the callers by h6)
using System;
using OEIShared.IO.GFF;

namespace OEIShared.Utils
{
	public enum NWN2ScriptParameterType
	{
		String,
		Int,
		Float,
		Object
	}

	/// <summary>
	/// One argument of a script call: its type and its value, saved as a struct.
	/// </summary>
	[Serializable]
	public class NWN2ScriptParameter
	{
		private NWN2ScriptParameterType m_eParameterType = NWN2ScriptParameterType.String;
		private object m_oValue = string.Empty;

		public NWN2ScriptParameter()
		{
		}

		public NWN2ScriptParameterType ParameterType
		{
			get { return m_eParameterType; }
			set { m_eParameterType = value; }
		}

		public object Value
		{
			get { return m_oValue; }
		}

		public int ValueInt
		{
			get { return Convert.ToInt32(m_oValue); }
			set { m_oValue = value; }
		}

		public float ValueFloat
		{
			get { return Convert.ToSingle(m_oValue); }
			set { m_oValue = value; }
		}

		public string ValueString
		{
			get { return Convert.ToString(m_oValue); }
			set { m_oValue = value; }
		}

		public static NWN2ScriptParameter CreateFromStruct(GFFStruct cStruct)
		{
			NWN2ScriptParameter cParameter = new NWN2ScriptParameter();
			cParameter.m_eParameterType = (NWN2ScriptParameterType)cStruct.GetIntSafe("Type", 0);
			string sValue = cStruct.GetStringSafe("Value");
			switch (cParameter.m_eParameterType)
			{
				// A value that does not read as the parameter's type (e.g. kept from before a type
				// change) loads as 0.
				case NWN2ScriptParameterType.Int:
					int iValue;
					int.TryParse(sValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out iValue);
					cParameter.m_oValue = iValue;
					break;
				case NWN2ScriptParameterType.Float:
					float fValue;
					float.TryParse(sValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fValue);
					cParameter.m_oValue = fValue;
					break;
				default:
					cParameter.m_oValue = sValue;
					break;
			}
			return cParameter;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("Type", (int)m_eParameterType));
			cStruct.Fields.Add(GFFField.CreateGFFField("Value", Convert.ToString(m_oValue, System.Globalization.CultureInfo.InvariantCulture)));
			return cStruct;
		}

		public override string ToString()
		{
			return Convert.ToString(m_oValue);
		}
	}

	/// <summary>
	/// The arguments of a script call, in order.
	/// </summary>
	[Serializable]
	public class NWN2ScriptParameterCollection : OEICollectionWithEvents
	{
		public NWN2ScriptParameterCollection()
		{
		}

		public int Add(NWN2ScriptParameter cParameter)
		{
			return List.Add(cParameter);
		}

		public NWN2ScriptParameter Remove(int iIndex)
		{
			NWN2ScriptParameter cParameter = this[iIndex];
			List.RemoveAt(iIndex);
			return cParameter;
		}

		public NWN2ScriptParameter this[int iIndex]
		{
			get { return List[iIndex] as NWN2ScriptParameter; }
		}
	}
}
