/*
 * Holds which version-control plugin is active and persists that choice as the plugin's full type
 * name. It can be saved through ISerializable or as an XML file with one root attribute. Both load
 * paths scan NWN2ToolsetMainForm.PluginHost.Plugins for a version-control plugin whose type full
 * name matches the stored text. Plugins must therefore be loaded before any load runs, or no
 * provider is matched. The plugin object itself is never written, only its type name.
 */
using System;
using System.IO;
using System.Text;
using System.Xml; // XmlDocument
using System.Xml.Serialization; // XmlIgnore
using System.Runtime.Serialization; // ISerializable
using System.ComponentModel;
using System.Drawing.Design; // UITypeEditor

using OEIShared.IO;
using OEIShared.Utils;

namespace NWN2Toolset.Plugins
{
    [Serializable]
    public class NWN2VersionControlManagerPreferences : ISerializable, IOEISerializable
    {
#region ISerializable Members
        public NWN2VersionControlManagerPreferences()
        {
        }

        /// <summary>
        /// This is the deserialization constructor. GetString throws if the ActiveProvider key is
        /// absent, which is why GetObjectData always writes that key. When no plugin matches the
        /// stored name, the field keeps its null initial value.
        /// </summary>
        public NWN2VersionControlManagerPreferences(SerializationInfo cInfo, StreamingContext cContext)
        {
            string sTypeName = cInfo.GetString("ActiveProvider");

            foreach (INWN2Plugin cPlugin in NWN2ToolsetMainForm.PluginHost.Plugins)
            {
                INWN2VersionControlPlugin cExtensionPoint = cPlugin as INWN2VersionControlPlugin;

                if (cExtensionPoint != null)
                {
                    Type cType = cExtensionPoint.GetType();
                    // String == compares ordinally and case-sensitively, so the stored name must
                    // match FullName exactly.
                    if (cType.FullName == sTypeName)
                    {
                        m_cActiveProvider = cExtensionPoint;
                        // The first matching plugin wins. Any later plugin with the same type name
                        // is never chosen.
                        break;
                    }
                }
            }
        }
#endregion

#region ISerializable Members
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (m_cActiveProvider != null)
            {
                Type cType = m_cActiveProvider.GetType();
                info.AddValue("ActiveProvider", cType.FullName);
            }
            else
            {
                // Writing an empty string keeps the ActiveProvider key present, so the
                // deserialization constructor's GetString call still finds it when no provider was
                // set.
                info.AddValue("ActiveProvider", String.Empty);
            }
        }
#endregion

#region IOEISerializable Members
        public void OEIUnserialize(string sFilename)
        {
            using (FileStream sr = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                OEIUnserialize(sr);
            }
        }

        public void OEIUnserialize(Stream cStream)
        {
            XmlDocument cDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            cDoc.XmlResolver = null;

            cDoc.Load(cStream);

            // A missing root element or attribute leaves m_cActiveProvider at its current value
            // rather than resetting it to null.
            if (cDoc.DocumentElement != null && cDoc.DocumentElement.HasAttribute("ActiveProvider"))
            {
                string sTypeName = cDoc.DocumentElement.GetAttribute("ActiveProvider");

                foreach (INWN2Plugin cPlugin in NWN2ToolsetMainForm.PluginHost.Plugins)
                {
                    INWN2VersionControlPlugin cExtensionPoint = cPlugin as INWN2VersionControlPlugin;

                    if (cExtensionPoint != null)
                    {
                        Type cType = cExtensionPoint.GetType();
                        if (cType.FullName == sTypeName)
                        {
                            m_cActiveProvider = cExtensionPoint;
                            break;
                        }
                    }
                }
            }
        }

        public void OEISerialize(string sFilename)
        {
            // FileMode.Create truncates an existing file. FileShare.None blocks other opens until
            // the using block disposes the stream.
            using (FileStream sw = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                OEISerialize(sw);
            }
        }
        public void OEISerialize(Stream cStream)
        {
            XmlDocument cDoc = new XmlDocument();
            cDoc.AppendChild(cDoc.CreateElement("VersionControlManagerPreferences"));

            // The attribute is omitted when no provider is set. On reload that leaves the current
            // provider unchanged instead of clearing it.
            if (m_cActiveProvider != null)
            {
                cDoc.DocumentElement.SetAttribute("ActiveProvider", m_cActiveProvider.GetType().FullName);
            }
            
            cDoc.Save(cStream);
        }
#endregion

#region Properties
        /// <summary>
        /// Editor supplies the property-grid picker for this property. XmlIgnore keeps
        /// XmlSerializer from writing the plugin object, because persistence goes through the type
        /// name instead.
        /// </summary>
        [Editor(typeof(VersionControlProviderUITypeEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [TypeConverter(typeof(ToStringTypeConverter))]
        public INWN2VersionControlPlugin ActiveProvider
        {
            get
            {
                return m_cActiveProvider;
            }
            set
            {
                m_cActiveProvider = value;
            }
        }
#endregion

#region Events
        public static EventHandler PreferencesChanged;
#endregion

#region Member Variables
        /// <summary>
        /// The field is marked NonSerialized because the plugin instance is never stored.
        /// GetObjectData records only its type name, which the constructor resolves back to a live
        /// plugin.
        /// </summary>
        [NonSerialized] private INWN2VersionControlPlugin m_cActiveProvider = null;
#endregion
    }
}
