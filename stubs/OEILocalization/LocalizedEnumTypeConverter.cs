// OEILocalization.LocalizedEnumTypeConverter/LocalizedEnumUITypeEditor: working replacement of the maker's localization library (enums shown by localized name)
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace OEILocalization
{
	public class LocalizedEnumTypeConverter : EnumConverter
	{
		public LocalizedEnumTypeConverter(Type cType) : base(cType)
		{
		}

		// The value's name looked up in the resource set of its enum type.
		public static string GetLocalizedEnumString(Enum eValue)
		{
			return RMManager.GetString(eValue.GetType(), eValue.ToString());
		}

		public override object ConvertTo(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue, Type cDestType)
		{
			if (cDestType == typeof(string) && oValue is Enum)
				return GetLocalizedEnumString((Enum)oValue);
			return base.ConvertTo(cContext, cCulture, oValue, cDestType);
		}

		public override object ConvertFrom(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue)
		{
			string sValue = oValue as string;
			if (sValue != null)
			{
				foreach (Enum eValue in Enum.GetValues(EnumType))
				{
					if (GetLocalizedEnumString(eValue) == sValue)
						return eValue;
				}
			}
			return base.ConvertFrom(cContext, cCulture, oValue);
		}
	}

	public class LocalizedEnumUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext cContext)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext cContext, IServiceProvider cProvider, object oValue)
		{
			IWindowsFormsEditorService cService = cProvider == null ? null : (IWindowsFormsEditorService)cProvider.GetService(typeof(IWindowsFormsEditorService));
			Type cType = oValue != null ? oValue.GetType() : (cContext != null && cContext.PropertyDescriptor != null ? cContext.PropertyDescriptor.PropertyType : null);
			if (cService == null || cType == null || !cType.IsEnum)
				return oValue;
			ListBox cList = new ListBox();
			cList.BorderStyle = BorderStyle.None;
			foreach (Enum eValue in Enum.GetValues(cType))
			{
				int iIndex = cList.Items.Add(new EnumItem(eValue));
				if (eValue.Equals(oValue))
					cList.SelectedIndex = iIndex;
			}
			cList.Height = Math.Min(cList.ItemHeight * (cList.Items.Count + 1), 200);
			cList.Click += delegate { cService.CloseDropDown(); };
			cService.DropDownControl(cList);
			return cList.SelectedItem != null ? ((EnumItem)cList.SelectedItem).Value : oValue;
		}

		private class EnumItem
		{
			public Enum Value;

			public EnumItem(Enum eValue)
			{
				Value = eValue;
			}

			public override string ToString()
			{
				return LocalizedEnumTypeConverter.GetLocalizedEnumString(Value);
			}
		}
	}
}
