// OEIShared.UI.PropertyGridSurrogate/CategoryTabPage: working replacement of the maker's shared library (property-grid stand-in object and category tab)
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace OEIShared.UI
{
	// Stands in a property grid for another object and shows that object's properties.
	public class PropertyGridSurrogate : ICustomTypeDescriptor
	{
		private object m_oOriginal;

		public PropertyGridSurrogate(object oOriginal)
		{
			m_oOriginal = oOriginal;
		}

		public object OriginalObject
		{
			get { return m_oOriginal; }
		}

		public PropertyDescriptor GetOriginalPropertyDescriptor(PropertyDescriptor cDescriptor)
		{
			return cDescriptor == null ? null : TypeDescriptor.GetProperties(m_oOriginal)[cDescriptor.Name];
		}

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(m_oOriginal); }
		public string GetClassName() { return TypeDescriptor.GetClassName(m_oOriginal); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(m_oOriginal); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(m_oOriginal); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(m_oOriginal); }
		public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(m_oOriginal); }
		public object GetEditor(Type cBaseType) { return TypeDescriptor.GetEditor(m_oOriginal, cBaseType); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(m_oOriginal); }
		public EventDescriptorCollection GetEvents(Attribute[] aAttributes) { return TypeDescriptor.GetEvents(m_oOriginal, aAttributes); }
		public PropertyDescriptorCollection GetProperties() { return TypeDescriptor.GetProperties(m_oOriginal); }
		public PropertyDescriptorCollection GetProperties(Attribute[] aAttributes) { return TypeDescriptor.GetProperties(m_oOriginal, aAttributes); }
		public object GetPropertyOwner(PropertyDescriptor cDescriptor) { return m_oOriginal; }
	}

	// A property tab that shows only the properties of one category.
	public abstract class CategoryTabPage : PropertyTab
	{
		public abstract string CategoryName { get; }

		public override PropertyDescriptorCollection GetProperties(object oComponent, Attribute[] aAttributes)
		{
			PropertyDescriptorCollection cAll = TypeDescriptor.GetProperties(oComponent, aAttributes);
			PropertyDescriptorCollection cResult = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor cProperty in cAll)
			{
				if (string.Compare(cProperty.Category, CategoryName, StringComparison.OrdinalIgnoreCase) == 0)
					cResult.Add(cProperty);
			}
			return cResult;
		}
	}
}
