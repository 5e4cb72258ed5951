// VisualHint.SmartPropertyGrid: working replacement of the SmartPropertyGrid attributes; they record a property's value range and editor look for the grid that reads them.
using System;

namespace VisualHint.SmartPropertyGrid
{
	/// <summary>Names the validator class of a property and the arguments it is built with.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyValidatorAttribute : Attribute
	{
		private Type m_cValidatorType;
		private object[] m_aArguments;

		public PropertyValidatorAttribute(Type cValidatorType, params object[] aArguments)
		{
			m_cValidatorType = cValidatorType;
			m_aArguments = aArguments;
		}

		public Type ValidatorType
		{
			get { return m_cValidatorType; }
		}

		public object[] Arguments
		{
			get { return m_aArguments; }
		}
	}

	/// <summary>Names the editor look ("feel") of a property, such as "trackbaredit".</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyFeelAttribute : Attribute
	{
		private string m_sFeelName;

		public PropertyFeelAttribute(string sFeelName)
		{
			m_sFeelName = sFeelName;
		}

		public string FeelName
		{
			get { return m_sFeelName; }
		}
	}

	/// <summary>Accepts values between a minimum and a maximum, both included.</summary>
	public class PropertyValidatorMinMax
	{
		private IComparable m_cMin;
		private IComparable m_cMax;

		public PropertyValidatorMinMax(IComparable cMin, IComparable cMax)
		{
			m_cMin = cMin;
			m_cMax = cMax;
		}

		public bool Check(object oValue)
		{
			return m_cMin.CompareTo(oValue) <= 0 && m_cMax.CompareTo(oValue) >= 0;
		}
	}
}
