// OEIShared.Utils property-grid attributes and type converters: working replacement of the maker's shared library
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using Microsoft.DirectX;
using OEIShared.IO.TwoDA;
using OEIShared.OEIMath;

namespace OEIShared.Utils
{
	// The resource type (file extension) a resource property holds.
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ResourceEntryAttribute : Attribute
	{
		private string m_sExtension;

		public ResourceEntryAttribute(string sExtension)
		{
			m_sExtension = sExtension;
		}

		public string Extension
		{
			get { return m_sExtension; }
		}
	}

	// The item type a collection holds, and the arguments its new items are built with.
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
	public class OEICollectionTypeAttribute : Attribute
	{
		private Type m_cType;
		private object[] m_aArguments;

		public OEICollectionTypeAttribute(Type cType, params object[] aArguments)
		{
			m_cType = cType;
			m_aArguments = aArguments;
		}

		public Type CollectionType
		{
			get { return m_cType; }
		}

		public object CreateItem()
		{
			if (m_aArguments == null || m_aArguments.Length == 0 || (m_aArguments.Length == 1 && m_aArguments[0] == null))
				return Activator.CreateInstance(m_cType);
			return Activator.CreateInstance(m_cType, m_aArguments);
		}
	}

	// The properties aDependents show only while property sProperty has the value oValue;
	// otherwise they are hidden (bHide) or shown read-only.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class GroupEnablerAttribute : Attribute
	{
		public string Property;
		public bool Hide;
		public object Value;
		public string[] Dependents;

		public GroupEnablerAttribute(string sProperty, bool bHide, object oValue, params string[] aDependents)
		{
			Property = sProperty;
			Hide = bHide;
			Value = oValue;
			Dependents = aDependents;
		}

		public virtual bool IsEnabled(object oInstance)
		{
			PropertyDescriptor cProperty = TypeDescriptor.GetProperties(oInstance)[Property];
			if (cProperty == null)
				return true;
			object oCurrent = cProperty.GetValue(oInstance);
			return object.Equals(oCurrent, Value) || (oCurrent != null && Value != null && oCurrent.ToString() == Value.ToString());
		}

		public override object TypeId
		{
			get { return this; }
		}
	}

	// Like GroupEnabler, but the condition is the column sColumn of the 2DA row the TwoDAReference property sProperty points at.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class TwoDAIndirectEnablerAttribute : GroupEnablerAttribute
	{
		public string Column;
		public object[] Values;

		public TwoDAIndirectEnablerAttribute(string sProperty, string sColumn, bool bHide, object[] aValues, string[] aDependents)
			: base(sProperty, bHide, null, aDependents)
		{
			Column = sColumn;
			Values = aValues;
		}

		public override bool IsEnabled(object oInstance)
		{
			PropertyDescriptor cProperty = TypeDescriptor.GetProperties(oInstance)[Property];
			TwoDAReference cRef = cProperty == null ? null : cProperty.GetValue(oInstance) as TwoDAReference;
			if (cRef == null)
				return true;
			TwoDAFile cFile = TwoDAManager.Instance.Get(cRef.TwoDAName);
			if (cFile == null)
				return true;
			TwoDAColumn cColumn = cFile.Columns[Column];
			string sValue = cColumn == null || cRef.Row < 0 || cRef.Row >= cColumn.Count ? null : cColumn[cRef.Row];
			foreach (object oValue in Values)
			{
				if (oValue != null && oValue.ToString() == sValue)
					return true;
			}
			return false;
		}
	}

	// Applies the object's GroupEnabler attributes to the properties a property grid shows.
	public class GroupEnablerTypeConverter : ExpandableObjectConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext cContext, object oValue, Attribute[] aAttributes)
		{
			PropertyDescriptorCollection cProperties = TypeDescriptor.GetProperties(oValue, aAttributes, true);
			List<PropertyDescriptor> cResult = new List<PropertyDescriptor>();
			object[] aEnablers = oValue.GetType().GetCustomAttributes(typeof(GroupEnablerAttribute), true);
			foreach (PropertyDescriptor cProperty in cProperties)
			{
				bool bHide = false, bReadOnly = false, bController = false;
				foreach (GroupEnablerAttribute cEnabler in aEnablers)
				{
					if (cEnabler.Property == cProperty.Name)
						bController = true;
					if (Array.IndexOf(cEnabler.Dependents, cProperty.Name) >= 0 && !cEnabler.IsEnabled(oValue))
					{
						if (cEnabler.Hide)
							bHide = true;
						else
							bReadOnly = true;
					}
				}
				if (bHide)
					continue;
				List<Attribute> cExtra = new List<Attribute>();
				if (bReadOnly)
					cExtra.Add(ReadOnlyAttribute.Yes);
				if (bController)
					cExtra.Add(RefreshPropertiesAttribute.All);
				cResult.Add(cExtra.Count == 0 ? cProperty : TypeDescriptor.CreateProperty(cProperty.ComponentType, cProperty, cExtra.ToArray()));
			}
			return new PropertyDescriptorCollection(cResult.ToArray());
		}
	}

	// Shows a value by its ToString and does not expand it.
	public class ToStringTypeConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue, Type cDestType)
		{
			if (cDestType == typeof(string))
				return oValue == null ? string.Empty : oValue.ToString();
			return base.ConvertTo(cContext, cCulture, oValue, cDestType);
		}
	}

	// Shows a collection as its items joined by commas and expands to the items.
	public class CollectionToStringConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue, Type cDestType)
		{
			IEnumerable cItems = oValue as IEnumerable;
			if (cDestType == typeof(string) && cItems != null && !(oValue is string))
			{
				List<string> cTexts = new List<string>();
				foreach (object oItem in cItems)
					cTexts.Add(oItem == null ? string.Empty : oItem.ToString());
				return string.Join(", ", cTexts.ToArray());
			}
			return base.ConvertTo(cContext, cCulture, oValue, cDestType);
		}
	}

	// Edits a struct of float components as text "a, b, c" or by its expanded parts.
	public abstract class FloatStructTypeConverter : ExpandableObjectConverter
	{
		protected abstract string[] Components { get; }
		protected abstract object Create(float[] aValues);

		public override bool CanConvertFrom(ITypeDescriptorContext cContext, Type cType)
		{
			return cType == typeof(string) || base.CanConvertFrom(cContext, cType);
		}

		public override object ConvertFrom(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue)
		{
			string sValue = oValue as string;
			if (sValue == null)
				return base.ConvertFrom(cContext, cCulture, oValue);
			string[] aParts = sValue.Split(new char[] { ',', ';' });
			if (aParts.Length != Components.Length)
				throw new FormatException(sValue);
			float[] aValues = new float[aParts.Length];
			for (int i = 0; i < aParts.Length; i++)
				aValues[i] = float.Parse(aParts[i].Trim(), CultureInfo.InvariantCulture);
			return Create(aValues);
		}

		public override object ConvertTo(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue, Type cDestType)
		{
			if (cDestType == typeof(string) && oValue != null)
			{
				PropertyDescriptorCollection cProps = TypeDescriptor.GetProperties(oValue);
				List<string> cTexts = new List<string>();
				foreach (string sName in Components)
				{
					object oPart = cProps[sName] != null ? cProps[sName].GetValue(oValue) : oValue.GetType().GetField(sName).GetValue(oValue);
					cTexts.Add(((float)oPart).ToString(CultureInfo.InvariantCulture));
				}
				return string.Join(", ", cTexts.ToArray());
			}
			return base.ConvertTo(cContext, cCulture, oValue, cDestType);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext cContext)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext cContext, IDictionary cValues)
		{
			float[] aValues = new float[Components.Length];
			for (int i = 0; i < aValues.Length; i++)
				aValues[i] = Convert.ToSingle(cValues[Components[i]]);
			return Create(aValues);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext cContext, object oValue, Attribute[] aAttributes)
		{
			List<PropertyDescriptor> cResult = new List<PropertyDescriptor>();
			foreach (string sName in Components)
				cResult.Add(new FieldOrPropertyDescriptor(oValue.GetType(), sName));
			return new PropertyDescriptorCollection(cResult.ToArray());
		}

		// A float part of a struct, field or property; the grid rebuilds the struct through CreateInstance.
		private class FieldOrPropertyDescriptor : PropertyDescriptor
		{
			private Type m_cType;

			public FieldOrPropertyDescriptor(Type cType, string sName) : base(sName, null)
			{
				m_cType = cType;
			}

			public override object GetValue(object oComponent)
			{
				System.Reflection.PropertyInfo cProp = m_cType.GetProperty(Name);
				return cProp != null ? cProp.GetValue(oComponent, null) : m_cType.GetField(Name).GetValue(oComponent);
			}

			public override void SetValue(object oComponent, object oValue)
			{
				System.Reflection.PropertyInfo cProp = m_cType.GetProperty(Name);
				if (cProp != null)
					cProp.SetValue(oComponent, oValue, null);
				else
					m_cType.GetField(Name).SetValue(oComponent, oValue);
			}

			public override Type ComponentType { get { return m_cType; } }
			public override Type PropertyType { get { return typeof(float); } }
			public override bool IsReadOnly { get { return false; } }
			public override bool CanResetValue(object oComponent) { return false; }
			public override void ResetValue(object oComponent) { }
			public override bool ShouldSerializeValue(object oComponent) { return true; }
		}
	}

	public class Vector3TypeConverter : FloatStructTypeConverter
	{
		protected override string[] Components { get { return new string[] { "X", "Y", "Z" }; } }
		protected override object Create(float[] a) { return new Vector3(a[0], a[1], a[2]); }
	}

	public class Vector2TypeConverter : FloatStructTypeConverter
	{
		protected override string[] Components { get { return new string[] { "X", "Y" }; } }
		protected override object Create(float[] a) { return new Vector2(a[0], a[1]); }
	}

	public class QuaternionTypeConverter : FloatStructTypeConverter
	{
		protected override string[] Components { get { return new string[] { "X", "Y", "Z", "W" }; } }
		protected override object Create(float[] a) { return new RHQuaternion(a[0], a[1], a[2], a[3]); }
	}

	// Edits a collection in the standard collection editor; new items are built as the collection's OEICollectionType says.
	public class OEICollectionUITypeEditor : CollectionEditor
	{
		public OEICollectionUITypeEditor() : base(typeof(IList))
		{
		}

		public OEICollectionUITypeEditor(Type cType) : base(cType)
		{
		}

		private OEICollectionTypeAttribute CollectionAttribute
		{
			get
			{
				Type cType = Context != null && Context.PropertyDescriptor != null ? Context.PropertyDescriptor.PropertyType : CollectionType;
				object[] aAttrs = cType.GetCustomAttributes(typeof(OEICollectionTypeAttribute), true);
				return aAttrs.Length > 0 ? (OEICollectionTypeAttribute)aAttrs[0] : null;
			}
		}

		protected override Type CreateCollectionItemType()
		{
			OEICollectionTypeAttribute cAttr = CollectionAttribute;
			return cAttr != null ? cAttr.CollectionType : base.CreateCollectionItemType();
		}

		protected override object CreateInstance(Type cItemType)
		{
			OEICollectionTypeAttribute cAttr = CollectionAttribute;
			return cAttr != null && cAttr.CollectionType == cItemType ? cAttr.CreateItem() : base.CreateInstance(cItemType);
		}
	}
}
