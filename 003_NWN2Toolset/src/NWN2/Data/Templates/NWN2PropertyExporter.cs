/*
 * Copies selected public properties of an object to an XML file and reads them back onto another
 * object. Properties carry a NWN2ExportablePropertyAttribute; SplitProperties sorts those matching
 * the requested type flags into script, spell, variable and tint lists. ExportProperties writes
 * each list as a child group of an NWN2ExportData root. ImportProperties enters the same groups
 * for each requested flag and hands every child element to SetPropertyValue, which matches the
 * element name to a property. Scripts are stored as plain values, while variable and tint values
 * are XML-serialized and stored as text inside their element.
 */
using System;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.IO;
using OEIShared.Utils;
using System.Xml.Serialization;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using NWN2Toolset;
using NWN2Toolset.NWN2.Views;
using System.Windows.Forms;


namespace NWN2Toolset.NWN2.Data.Templates
{
    public abstract class NWN2PropertyExporter
    {

        /// <summary>
        /// Writes one group per non-empty category, in the order Scripts, Spells, Variables, Tints.
        /// The Spells group gets no children, so it carries only the fact that spell properties
        /// were selected.
        /// </summary>
        public static void ExportProperties(string sFilePath, Object oValue, NWN2ExportablePropertyType eTypes)
        {
            XmlDocument cDocument = new XmlDocument();
            XmlElement xmlRoot = cDocument.CreateElement("NWN2ExportData");
            cDocument.AppendChild(xmlRoot);

            // The writer is opened before the document is built and closed only after Save, so the
            // target file is created up front.
            XmlTextWriter cWriter = new XmlTextWriter(sFilePath, null);
            cWriter.Formatting = Formatting.Indented;

            ArrayList aScripts;
            ArrayList aSpells;
            ArrayList aVariables;
            ArrayList aTints;

            SplitProperties(oValue, eTypes, out aScripts, out aSpells, out aVariables, out aTints);

            if (aScripts.Count > 0)
            {

                XmlElement xmlScriptRoot = cDocument.CreateElement("Scripts");
                xmlRoot.AppendChild(xmlScriptRoot);

                foreach (PropertyInfo cProperty in aScripts)
                {
                    XmlUtils.WriteValue(cDocument, xmlScriptRoot, cProperty.Name, cProperty.GetValue(oValue, null));
                }
            }

            if (aSpells.Count > 0)
            {

                XmlElement xmlSpellRoot = cDocument.CreateElement("Spells");
                xmlRoot.AppendChild(xmlSpellRoot);
            }

            if (aVariables.Count > 0)
            {

                XmlElement xmlVariablesRoot = cDocument.CreateElement("Variables");
                xmlRoot.AppendChild(xmlVariablesRoot);

                foreach (PropertyInfo cProperty in aVariables)
                {

                    // Each serializer is built from the property's declared type, not the runtime
                    // type of its value, so ImportProperties can rebuild it from the same declared
                    // type.
                    XmlSerializer cSerializer = new XmlSerializer(cProperty.PropertyType);

                    MemoryStream cStream = new MemoryStream();

                    cSerializer.Serialize(cStream, cProperty.GetValue(oValue, null));
                    // The stream is rewound so ReadToEnd returns the whole serialized document
                    // rather than an empty string.
                    cStream.Seek(0, System.IO.SeekOrigin.Begin);

                    StreamReader cReader = new StreamReader(cStream);

                    // The serialized XML is stored as a string value, so it lands in the file as
                    // text inside the element and not as nested elements.
                    XmlUtils.WriteValue(cDocument, xmlVariablesRoot, cProperty.Name, cReader.ReadToEnd());
                }
            }

            if (aTints.Count > 0)
            {
                XmlElement xmlTintRoot = cDocument.CreateElement("Tints");
                xmlRoot.AppendChild(xmlTintRoot);

                foreach (PropertyInfo cProperty in aTints)
                {

                    XmlSerializer cSerializer = new XmlSerializer(cProperty.PropertyType);

                    MemoryStream cStream = new MemoryStream();

                    cSerializer.Serialize(cStream, cProperty.GetValue(oValue, null));
                    cStream.Seek(0, System.IO.SeekOrigin.Begin);

                    StreamReader cReader = new StreamReader(cStream);

                    XmlUtils.WriteValue(cDocument, xmlTintRoot, cProperty.Name, cReader.ReadToEnd());
                }
            }

            cDocument.Save(cWriter);

            cWriter.Close();
        }

        /// <summary>
        /// Sorts the public properties of oValue's runtime type into four lists by the first export
        /// attribute each one carries, inherited ones included. A property is kept when its
        /// attribute shares any flag with eTypes.
        /// </summary>
        private static void SplitProperties(Object oValue, NWN2ExportablePropertyType eTypes, out ArrayList aScripts, out ArrayList aSpells, out ArrayList aVariables, out ArrayList aTints)
        {
            Type cType = oValue.GetType();
            aScripts = new ArrayList();
            aSpells = new ArrayList();
            aVariables = new ArrayList();
            aTints = new ArrayList();
            foreach (PropertyInfo cProperty in cType.GetProperties())
            {
                object[] attrs = cProperty.GetCustomAttributes(typeof(NWN2ExportablePropertyAttribute), true);
                if (attrs != null && attrs.Length > 0)
                {
                    NWN2ExportablePropertyAttribute cExportAttribute = attrs[0] as NWN2ExportablePropertyAttribute;
                    
                    if ((cExportAttribute.PropertyType & eTypes) != 0)
                    {
                        // The switch compares the exact attribute value, so an attribute that
                        // combines several flags passes the mask test above but reaches the
                        // default branch and throws.
                        switch (cExportAttribute.PropertyType)
                        {
                            case NWN2ExportablePropertyType.Script:
                                aScripts.Add(cProperty);
                                break;
                            case NWN2ExportablePropertyType.Spell:
                                aSpells.Add(cProperty);
                                break;
                            case NWN2ExportablePropertyType.Variables:
                                aVariables.Add(cProperty);
                                break;
                            case NWN2ExportablePropertyType.Tint:
                                aTints.Add(cProperty);
                                break;
                            default:
                                throw new Exception("need to handle this situation, need to handle the NWN2ExportablePropertyType");
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Reads a file written by ExportProperties and applies each stored value to oValue. Only
        /// groups whose flag is set in eTypes are read, and groups absent from the file are skipped
        /// because EnterGroup returns false.
        /// </summary>
        public static void ImportProperties(string sFilePath, Object oValue, NWN2ExportablePropertyType eTypes)
        {
            XmlTextReader reader = new XmlTextReader(sFilePath);
            // With the resolver cleared, external resources referenced by the document are not
            // resolved while it loads.
            reader.XmlResolver = null;

            XmlDocument cDocument = new XmlDocument();
            cDocument.Load(reader);
            OEIXmlReader cInputFile = new OEIXmlReader(cDocument, cDocument.DocumentElement);

            cInputFile.EnterGroup("NWN2ExportData");

            if ((eTypes & NWN2ExportablePropertyType.Script) != 0)
            {

                if (cInputFile.EnterGroup("Scripts"))
                {
                    XmlNode node = cInputFile.CurrentNode;
                    // Each child element is named after the property it fills, as written by
                    // ExportProperties.
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        SetPropertyValue(oValue, cNode, cInputFile, NWN2ExportablePropertyType.Script);
                    }
                }
            }
            
            if ((eTypes & NWN2ExportablePropertyType.Spell) != 0)
            {
                // A Spells group is entered when present, but nothing inside it is read.
                if (cInputFile.EnterGroup("Spells"))
                {
                
                }
            }

            if ((eTypes & NWN2ExportablePropertyType.Variables) != 0)
            {

                if (cInputFile.EnterGroup("Variables"))
                {
                    XmlNode node = cInputFile.CurrentNode;
                    foreach(XmlNode cNode in node.ChildNodes)
                    {
                        SetPropertyValue(oValue, cNode, cInputFile, NWN2ExportablePropertyType.Variables);
                    }
                }
            }

            if ((eTypes & NWN2ExportablePropertyType.Tint) != 0)
            {

                if (cInputFile.EnterGroup("Tints"))
                {
                    XmlNode node = cInputFile.CurrentNode;
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        SetPropertyValue(oValue, cNode, cInputFile, NWN2ExportablePropertyType.Tint);
                    }
                }
            }


            cInputFile.ExitGroup();
            reader.Close();
        }

        /// <summary>
        /// Applies one stored element to the same-named public property of oValue. Elements with no
        /// matching property are ignored, so files holding properties the target type lacks still
        /// import.
        /// </summary>
        private static void SetPropertyValue(Object oValue, XmlNode cNode, OEIXmlReader cInputFile, NWN2ExportablePropertyType eType)
        {
            Type cType = oValue.GetType();

            PropertyInfo cProperty = cType.GetProperty(cNode.Name);

            if (cProperty == null)
            {
                return;
            }


            switch (eType)
            {
                case NWN2ExportablePropertyType.Script:
                    {
                        // Script values are applied only to properties whose type implements
                        // IResourceEntry; any other property is left unchanged.
                        if (CommonUtils.ImplementsInterface(cProperty.PropertyType, typeof(IResourceEntry)) == false)
                        {
                            return;
                        }
                        // The stored string becomes a resource reference, and the property
                        // receives the resource manager's entry for that name with the script type
                        // "nss".
                        cProperty.SetValue(oValue, ResourceManager.Instance.GetEntry(new OEIResRef(cInputFile.ReadString(cNode.Name)), BWResourceTypes.GetResourceType("nss")), null);
                    }
                    break;
                case NWN2ExportablePropertyType.Variables:
                    {
                        // The target's current variable table is cloned before the property is
                        // overwritten, so variables missing from the file can be restored
                        // afterwards. Only the three listed object kinds get a backup; for any
                        // other type the backup stays an empty table.
                        NWN2ScriptVarTable cBackupTable = new NWN2ScriptVarTable();
                        if (oValue is INWN2Object)
                        {
                            cBackupTable = (NWN2ScriptVarTable) CommonUtils.SerializationClone((oValue as INWN2Object).Variables);
                        }
                        else if (oValue is NWN2GameArea)
                        {
                            cBackupTable = (NWN2ScriptVarTable) CommonUtils.SerializationClone((oValue as NWN2GameArea).Variables);
                        }
                        else if (oValue is NWN2ModuleInformation)
                        {
                            cBackupTable = (NWN2ScriptVarTable) CommonUtils.SerializationClone((oValue as NWN2ModuleInformation).Variables);
                        }


                        XmlSerializer cSerializer = new XmlSerializer(cProperty.PropertyType);
                        // The element's first child holds the serialized text written on export,
                        // so an element without content has no first child to read.
                        cProperty.SetValue(oValue, cSerializer.Deserialize(new StringReader(cNode.FirstChild.Value)), null);

                        NWN2ScriptVarTable cSetTable = null;

                        if (oValue is INWN2Object)
                        {
                            cSetTable = (oValue as INWN2Object).Variables;
                        }
                        else if (oValue is NWN2GameArea)
                        {
                            cSetTable = (oValue as NWN2GameArea).Variables;
                        }
                        else if (oValue is NWN2ModuleInformation)
                        {
                            cSetTable = (oValue as NWN2ModuleInformation).Variables;
                        }

                        if (cSetTable != null)
                        {
                            // Merges rather than replaces: imported variables come first, and each
                            // backed-up variable that the new table does not contain is appended.
                            // For example, a target holding A and B that imports a file containing
                            // only C ends with C, A, B.
                            foreach (NWN2ScriptVariable cVar in cBackupTable)
                            {
                                if (!cSetTable.Contains(cVar))
                                {
                                    cSetTable.Add(cVar);
                                }
                            }

                        }

                    }
                    break;
                case NWN2ExportablePropertyType.Tint:
                    {
                        XmlSerializer cSerializer = new XmlSerializer(cProperty.PropertyType);
                        // Tints are replaced outright, with no merge of the previous value.
                        cProperty.SetValue(oValue, cSerializer.Deserialize(new StringReader(cNode.FirstChild.Value)), null);
                    }
                    break;
                case NWN2ExportablePropertyType.Spell:
                    break;
                default:
                    throw new Exception("need to handle exportable type.");
                    
            }
        }
    }
}
