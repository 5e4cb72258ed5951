using System;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	/// <summary>
	/// This class stores information about a blueprint type: its object type, the type used to
	/// construct blueprints of it, and the extension of the blueprint resource it uses.
	/// </summary>  
	public class NWN2BlueprintSetInfoTuple
	{
		/// <summary>
		/// Constructor for NWN2BlueprintSetInfoTuple.
		/// </summary>
		/// <param name="cObjectType">The type of object for this blueprint type.</param>
		/// <param name="cConstructorType">The type used to create blueprints of this kind.</param>
		/// <param name="sResourceExtension">The extension of the resource this tuple refers to.</param>
		public NWN2BlueprintSetInfoTuple( Templates.NWN2ObjectType cObjectType, Type cConstructorType, string sResourceExtension )
		{
			// Fixes the object kind, builder type and file extension that describe one blueprint
			// type.
			m_eElementType = cObjectType;
			m_cElementConstructorType = cConstructorType;
			m_sResourceExtension = sResourceExtension;
		}

		/// <summary>
		/// Property returing the ObjectType enum value.
		/// </summary>
		public Templates.NWN2ObjectType ObjectType
		{
			get { return m_eElementType; }
			set { m_eElementType = value; }
		}

		/// <summary>
		/// Property returing the object which owns this tuple.
		/// </summary>
		public object Owner
		{
			// Never set here; stays null until a caller assigns it.
			get { return m_cOwner; }
			set { m_cOwner = value; }
		}

		/// <summary>
		/// Property returning the constructor type for building blueprints.
		/// </summary>
		public Type ConstructorType
		{
			get { return m_cElementConstructorType; }
			set { m_cElementConstructorType = value; }
		}

		/// <summary>
		/// Property returning the extension of the resource referenced by this tuple.
		/// </summary>
		public string ResourceExtension
		{
			get { return m_sResourceExtension; }
			set { m_sResourceExtension = value; }
		}

		private Templates.NWN2ObjectType	m_eElementType;
		private object						m_cOwner;
		private Type						m_cElementConstructorType;
		/// <summary>
		/// Starts empty rather than null, but the constructor always overwrites it with the passed
		/// extension, which may itself be null.
		/// </summary>
		private string						m_sResourceExtension = string.Empty;
	}
}
