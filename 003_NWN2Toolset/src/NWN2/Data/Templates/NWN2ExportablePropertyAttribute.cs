using System;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Attribute used to determine whether or not a given member is supposed to be exported, and with what export type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class NWN2ExportablePropertyAttribute : Attribute
	{
		/// <summary>
		/// The export type
		/// </summary>
		private NWN2ExportablePropertyType propertyType = NWN2ExportablePropertyType.Script;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="eType">NWN2ExportablePropertyType</param>
		public NWN2ExportablePropertyAttribute(NWN2ExportablePropertyType eType)
		{
			// The field's Script default applies only to code that bypasses this constructor; here
			// the passed type always replaces it.
			propertyType = eType;
		}

		/// <summary>
		/// Constructor used with two further arguments, which carry nothing the export reads.
		/// </summary>
		public NWN2ExportablePropertyAttribute(NWN2ExportablePropertyType eType, object oUnused1, object oUnused2)
			: this(eType)
		{
		}

		/// <summary>
		/// Type of the export.
		/// </summary>
		public NWN2ExportablePropertyType PropertyType
		{
			get
			{
				return propertyType;
			}
			// The settable property also lets the type be given as a named argument in attribute
			// usage.
			set
			{
				propertyType = value;
			}
		}
	}
}
