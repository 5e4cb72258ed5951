// plain stand-in for the OEIShared.NetDisplay effect objects the effect editor opens and saves: the properties the property grid shows go to and from the XML file
using System.ComponentModel;
using System.Xml;
using OEIShared.IO;

namespace OEIShared.NetDisplay
{
	public abstract class NetDisplayEffect : NetDisplayObject, IOEIXmlSerializable
	{
		public void XmlSerialize(string sFilename)
		{
			XmlDocument cDocument = new XmlDocument();
			XmlElement cRoot = cDocument.CreateElement(GetType().Name);
			foreach (PropertyDescriptor cProperty in TypeDescriptor.GetProperties(this))
				cRoot.SetAttribute(cProperty.Name, cProperty.Converter.ConvertToInvariantString(cProperty.GetValue(this)));
			cDocument.AppendChild(cRoot);
			cDocument.Save(sFilename);
		}

		public void XmlUnserialize(string sFilename)
		{
			XmlDocument cDocument = new XmlDocument();
			cDocument.Load(sFilename);
			foreach (PropertyDescriptor cProperty in TypeDescriptor.GetProperties(this))
				if (cDocument.DocumentElement.HasAttribute(cProperty.Name))
					cProperty.SetValue(this, cProperty.Converter.ConvertFromInvariantString(cDocument.DocumentElement.GetAttribute(cProperty.Name)));
		}
	}

	public class NetDisplayParticleSystem : NetDisplayEffect { }
	public class NetDisplayLineParticleSystem : NetDisplayEffect { }
	public class NetDisplayLightning : NetDisplayEffect { }
	public class NetDisplayBeam : NetDisplayEffect { }
	public class NetDisplayBillboard : NetDisplayEffect { }
	public class NetDisplayTrail : NetDisplayEffect { }
}
