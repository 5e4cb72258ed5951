/*
 * Models a named script variable whose value is held as an object and tagged with a variable type,
 * plus a table of such variables that loads from and saves to GFF lists. Setting Value picks the
 * type from the value's runtime type, and setting VariableType converts the held value, falling
 * back to that type's default when conversion throws. The typed Value properties read through
 * Convert with zero or empty fallbacks. The table keeps variables in list order, finds them by
 * case-insensitive name, and maps the five types to the numbers 1 to 5, so the switches in load
 * and save must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

using OEIShared.Utils;
using OEIShared.IO.GFF;


namespace NWN2Toolset.NWN2.Data
{
    /// <summary>
    /// Each GroupEnablerAttribute links one VariableType value to the typed value property of the
    /// same kind, for example Float to ValueFloat.
    /// </summary>
    [Serializable]
	[GroupEnablerAttribute("VariableType", true, NWN2ScriptVariableType.Float, "ValueFloat")]
    [GroupEnablerAttribute("VariableType", true, NWN2ScriptVariableType.String, "ValueString")]
    [GroupEnablerAttribute("VariableType", true, NWN2ScriptVariableType.Unsigned, "ValueUnsigned")]
    [GroupEnablerAttribute("VariableType", true, NWN2ScriptVariableType.Location, "ValueLocation")]
    [TypeConverter(typeof(GroupEnablerTypeConverter))]
	[GroupEnablerAttribute("VariableType", true, NWN2ScriptVariableType.Int, "ValueInt")]
    public class NWN2ScriptVariable
	{
		private NWN2ScriptVariableType m_nVariableType;
		private string m_sName = string.Empty;
		/// <summary>
		/// Starts as an empty string while the type field keeps the enum's default value, so a new
		/// variable's value and type need not agree until one of them is set.
		/// </summary>
		private object m_oValue = string.Empty;

		public NWN2ScriptVariable()
		{
		}

		/// <summary>
		/// Name is assigned before Value, and the Value setter picks the type; a value that is not
		/// one of the five recognized kinds leaves the default type in place.
		/// </summary>
		public NWN2ScriptVariable(string sName, object oValue)
		{
			Name = sName;
			Value = oValue;
		}

		public override string ToString()
		{
            try
            {
                // Value.ToString throws when Value is null, as it is after the type is set to
                // None; the catch then returns the name followed by the same decrypted suffix
                // alone.
                return Name + Demeanor.StringEncryptor.Decrypt("ᒉᒦᒉ") + Value.ToString();
            }
            catch (Exception)
            {
            }
            return Name + Demeanor.StringEncryptor.Decrypt("ᒉᒦᒉ");
        }

        public override bool Equals(object obj)
        {
            NWN2ScriptVariable cOther = obj as NWN2ScriptVariable;

            if (cOther == null) return false;
            // check the name first and only check the value if it's the same name
            if (cOther.Name.Equals(this.Name) && cOther.Value.Equals(this.Value)) return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

		public string Name 
		{
			get 
			{
				return m_sName;
			}
			set 
			{
				m_sName = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		public NWN2ScriptVariableType VariableType 
		{
			get 
			{
				return m_nVariableType;
			}
			set 
			{
				// The field is set before the switch so the conversions below aim at the new type;
				// for example, switching the string "12" to Int stores 12, while "abc" makes
				// Convert throw and the catch stores 0.
				m_nVariableType = value;

                try
                {
                    switch (m_nVariableType)
                    {
                        case NWN2ScriptVariableType.None:
                            m_oValue = null;
                            break;
                        case NWN2ScriptVariableType.Int:
                            m_oValue = Convert.ToInt32(m_oValue);
                            break;
                        case NWN2ScriptVariableType.Float:
                            m_oValue = Convert.ToSingle(m_oValue);
                            break;
                        case NWN2ScriptVariableType.String:
                            // If the value is null, for instance after a switch to None, ToString
                            // throws and the catch stores an empty string.
                            m_oValue = m_oValue.ToString();
                            break;
                        case NWN2ScriptVariableType.Unsigned:
                            // A negative int such as -1 overflows here, so the catch stores 0u.
                            m_oValue = Convert.ToUInt32(m_oValue);
                            break;
                        // Location keeps the value if it already holds a location, and otherwise
                        // starts from a new empty location.
                        case NWN2ScriptVariableType.Location:
                            if (!(m_oValue is NWN2ScriptVarLocation))
                                m_oValue = new NWN2ScriptVarLocation();
                            break;

                    }
                }
                catch (Exception)
                {
                    // Each fallback has the runtime type that matches the type just set, so after
                    // this setter the value and VariableType agree for every type listed here.
                    switch (m_nVariableType)
                    {
                        case NWN2ScriptVariableType.None:
                            m_oValue = null;
                            break;
                        case NWN2ScriptVariableType.Int:
                            m_oValue = 0;
                            break;
                        case NWN2ScriptVariableType.Float:
                            m_oValue = 0.0f;
                            break;
                        case NWN2ScriptVariableType.String:
                            m_oValue = String.Empty;
                            break;
                        case NWN2ScriptVariableType.Unsigned:
                            m_oValue = 0u;
                            break;
                        case NWN2ScriptVariableType.Location:
                            m_oValue = new NWN2ScriptVarLocation();
                            break;

                    }
                }
			}
		}

		[Browsable(false)]
		public object Value 
		{
			get 
			{
				return m_oValue;
			}
			set 
			{
				// The value is stored first so the VariableType setter converts this very value.
				// An int, float, string, uint or location sets the matching type, while any other
				// value, null included, is stored with the type left as it was.
				m_oValue = value;

				if(m_oValue is int)
					VariableType = NWN2ScriptVariableType.Int;
				else if(m_oValue is float)
					VariableType = NWN2ScriptVariableType.Float;
				else if(m_oValue is string)
					VariableType = NWN2ScriptVariableType.String;
				else if(m_oValue is uint)
					VariableType = NWN2ScriptVariableType.Unsigned;
				else if(m_oValue is NWN2ScriptVarLocation)
					VariableType = NWN2ScriptVariableType.Location;
			}
		}

		/// <summary>
		/// Reads convert the stored object on demand, so a float of 2.7 reads as 3 through
		/// Convert's rounding, and anything Convert rejects reads as 0.
		/// </summary>
		[XmlIgnore]
		public int ValueInt
		{
			get
			{
                try
                {
                    return Convert.ToInt32(m_oValue);
                }
                catch (Exception)
                {
                }
                return 0;
			}
            set
            {
                
                try
                {
                    // The int is stored before the type is set, so the Int case in the
                    // VariableType setter converts an int it already holds.
                    m_oValue = value;
                    VariableType = NWN2ScriptVariableType.Int;
                }
                catch (Exception)
                {
                    m_oValue = 0;
                }
            }
		}

        [XmlIgnore]
		public float ValueFloat 
		{
			get 
			{
                try
                {
                    return (float)Convert.ToSingle(m_oValue);
                }
                catch (Exception)
                {
                }
                return 0.0f;
			}
			set 
			{
                
                try
                {
                    m_oValue = value;
                    VariableType = NWN2ScriptVariableType.Float;
                }
                catch (Exception)
                {
                    m_oValue = 0.0f;
                }
			}
		}

        [XmlIgnore]
		public string ValueString 
		{
			get 
			{
                try
                {
                    // Any stored value reads as its text form; a null value throws inside the try
                    // and reads as an empty string.
                    return m_oValue.ToString();
                }
                catch (Exception)
                {
                }
                return string.Empty;
			}
			set 
			{
                
                try
                {
                    m_oValue = value;
                    VariableType = NWN2ScriptVariableType.String;
                }
                catch (Exception)
                {
                    m_oValue = string.Empty;
                }
			}
		}

        [XmlIgnore]
        public uint ValueUnsigned
		{
			get 
			{
                try
                {
                    // A stored negative int makes Convert.ToUInt32 throw, so it reads as 0.
                    return Convert.ToUInt32(m_oValue);
                }
                catch (Exception)
                {
                }
                return 0;
			}
            set
            {
                
                try
                {
                    m_oValue = value;
                    VariableType = NWN2ScriptVariableType.Unsigned;
                }
                catch (Exception)
                {
                    m_oValue = 0u;
                }
            }
		}

        [XmlIgnore]
		public NWN2ScriptVarLocation ValueLocation
		{
			get
			{
                try
                {
                    // The as cast gives null for a stored value that is not a location, so such a
                    // value reads as null.
                    return m_oValue as NWN2ScriptVarLocation;
                }
                catch (Exception)
                {
                }
                return null;
			}
			set
			{
				// Unlike the other typed setters this one has no catch. A null location is stored,
				// and the Location case then replaces it with a new empty location.
				m_oValue = value;
				VariableType = NWN2ScriptVariableType.Location;
			}
		}
	}

	/// <summary>
	/// Keeps script variables in list order. Add does not enforce unique names, and name lookups
	/// return the first case-insensitive match.
	/// </summary>
	[Serializable]
	[OEICollectionTypeAttribute(typeof(NWN2ScriptVariable))]
	public class NWN2ScriptVarTable : OEICollectionWithEvents
    {
        public NWN2ScriptVarTable()
		{	
		}

		public new int Add(NWN2ScriptVariable cVar)
		{
			return List.Add(cVar);
		}

		public NWN2ScriptVariable Remove(NWN2ScriptVariable cVar)
		{
			if (List.Contains(cVar))
				List.Remove(cVar);
			return cVar;
		}

		public NWN2ScriptVariable Remove(int iIndex)
		{
			NWN2ScriptVariable cTemp = this[iIndex];
			List.RemoveAt(iIndex);
			return cTemp;
		}

		public bool Contains(NWN2ScriptVariable cVar)
		{
			return List.Contains(cVar);
		}

		public void LoadFromGFFList(GFFList cList)
		{
			// Clearing first makes a load replace the table's contents rather than add to them.
			Clear();
			foreach(GFFStruct cStruct in cList.StructList)
			{
				string sName = cStruct.GetStringSafe(Demeanor.StringEncryptor.Decrypt("ᒷᓊᓖᓎ"));
				// The type number picks the getter for the value field: 1 int, 2 float, 3 string,
				// 4 uint, 5 location. A 0, which is also the default when the field is missing, or
				// any other number skips the struct, so that variable is not loaded.
				uint nType = cStruct.GetDwordSafe(Demeanor.StringEncryptor.Decrypt("ᒽᓢᓙᓎ"), 0u);
				switch(nType)
				{
					case 1:
						Add(new NWN2ScriptVariable(sName, cStruct.GetIntSafe(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ"), 0)));
						break;
					case 2:
						Add(new NWN2ScriptVariable(sName, cStruct.GetFloatSafe(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ"), 0f)));
						break;
					case 3:
						Add(new NWN2ScriptVariable(sName, cStruct.GetStringSafe(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ"))));
						break;
					case 4:
						Add(new NWN2ScriptVariable(sName, cStruct.GetDwordSafe(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ"), 0u)));
						break;
					case 5:
						// A location value is rebuilt from a nested struct rather than read as a
						// single field.
						Add(new NWN2ScriptVariable(sName, NWN2ScriptVarLocation.CreateFromStruct(cStruct.GetStructSafe(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ")))));
						break;
				}
			}
			return;
		}

		public GFFList SaveToGFFList()
		{
			GFFList cList = new GFFList();
			foreach(NWN2ScriptVariable cVar in InnerList)
			{
				GFFStruct cStruct = new GFFStruct();
				cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒷᓊᓖᓎ"), cVar.Name));
				// Stays 0 for a type outside the five in the switch, such as None, and
				// LoadFromGFFList skips type 0, so such a variable does not come back after a save
				// and reload.
				uint nType = 0;
				object oValue = cVar.Value;			
				switch(cVar.VariableType)
				{
					case NWN2ScriptVariableType.Int:
						nType = 1;
						break;
					case NWN2ScriptVariableType.Float:
						nType = 2;
						break;
					case NWN2ScriptVariableType.String:
						nType = 3;
						break;
					case NWN2ScriptVariableType.Unsigned:
						nType = 4;
						break;
					case NWN2ScriptVariableType.Location:
						nType = 5;
						break;
				}
				cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒽᓢᓙᓎ"), nType));
				// Strings are passed as a string-typed argument, and every other type as the boxed
				// object.
				if(cVar.VariableType == NWN2ScriptVariableType.String)
				{
					cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ"), oValue as string));
				}
				else
				{
					cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒿᓊᓕᓞᓎ"), oValue));
				}
				cList.StructList.Add(cStruct);
			}
			return cList;
		}

		public NWN2ScriptVariable GetVariable(string sName)
		{
			foreach(NWN2ScriptVariable cVar in InnerList)
			{
				// The true argument makes the comparison ignore case, so "Foo" finds a variable
				// named "FOO"; when names repeat, the first one in list order wins.
				if(string.Compare(sName, cVar.Name, true) == 0)
					return cVar;
			}
			return null;
		}

		/// <summary>
		/// Reading a missing name returns null, and so does reading a variable whose value is null.
		/// Writing updates the first match through its Value setter, which can retype it, or adds a
		/// new variable when no name matches.
		/// </summary>
		public object this[string sName]
		{
			get
			{
				NWN2ScriptVariable cVar = GetVariable(sName);
				if(cVar != null)
					return cVar.Value;
				return null;
			}
			set
			{
				NWN2ScriptVariable cVar = GetVariable(sName);
				if(cVar != null)
				{
					cVar.Value = value;
				}
				else
				{
					this.Add(new NWN2ScriptVariable(sName, value));
				}
			}
		}

		public NWN2ScriptVariable this[int iIndex]
		{
			get
			{
				return List[iIndex] as NWN2ScriptVariable;
			}
		}
	}

	/// <summary>
	/// Holds exportable items behind the same typed add, remove and index members as the other
	/// collections; the indexer's as cast gives null for an item that does not implement
	/// INWN2Exportable.
	/// </summary>
	[OEICollectionTypeAttribute(typeof(INWN2Exportable))]
	public class NWN2ExportableCollection : OEICollectionWithEvents
    {
        public NWN2ExportableCollection()
		{
		}

		public new int Add(INWN2Exportable cExportable)
		{
			return List.Add(cExportable);
		}

		public INWN2Exportable Remove(INWN2Exportable cExportable)
		{
			if (List.Contains(cExportable))
				List.Remove(cExportable);
			return cExportable;
		}

		public INWN2Exportable Remove(int iIndex)
		{
			// The item is read before RemoveAt so it can be returned; an index that is out of
			// range fails here, before anything is removed.
			INWN2Exportable cTemp = this[iIndex];
			List.RemoveAt(iIndex);
			return cTemp;
		}

		public bool Contains(INWN2Exportable cExportable)
		{
			return List.Contains(cExportable);
		}

		public INWN2Exportable this[int iIndex]
		{
			get
			{
				return List[iIndex] as INWN2Exportable;
			}
		}
	}
}
