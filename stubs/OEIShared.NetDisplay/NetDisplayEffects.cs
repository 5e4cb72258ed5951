// plain stand-in for the OEIShared.NetDisplay effect objects the effect editor opens and saves: only the display name goes to and from the XML file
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
			cRoot.SetAttribute("DisplayName", DisplayName ?? string.Empty);
			cDocument.AppendChild(cRoot);
			cDocument.Save(sFilename);
		}

		public void XmlUnserialize(string sFilename)
		{
			XmlDocument cDocument = new XmlDocument();
			cDocument.Load(sFilename);
			DisplayName = cDocument.DocumentElement.GetAttribute("DisplayName");
		}
	}

	public class NetDisplayParticleSystem : NetDisplayEffect { }
	public class NetDisplayLineParticleSystem : NetDisplayEffect { }
	public class NetDisplayLightning : NetDisplayEffect { }
	public class NetDisplayBeam : NetDisplayEffect { }
	public class NetDisplayBillboard : NetDisplayEffect { }
	public class NetDisplayTrail : NetDisplayEffect { }
}
