// OEIShared.Effects: working replacement of the maker's shared library (special-effect groups and their events, saved as XML)
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.DirectX;
using OEIShared.IO;
using OEIShared.Utils;

namespace OEIShared.Effects
{
	public interface ISEFEvent
	{
		string Name { get; set; }
		event EventHandler Triggered;
		event EventHandler Ended;
	}

	// One timed part of an effect; its public read-write properties are what the file keeps.
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class SEFEvent : ISEFEvent
	{
		private string m_sName;
		private float m_fStartTime;
		private float m_fEndTime = 1f;
		private Vector3 m_vPosition;
		private string m_sResource = string.Empty;
		[NonSerialized] private bool m_bActive;

		[field: NonSerialized] public event EventHandler Triggered;
		[field: NonSerialized] public event EventHandler Ended;

		protected SEFEvent()
		{
			m_sName = GetType().Name.Substring(3);
		}

		public string Name { get { return m_sName; } set { m_sName = value; } }
		public float StartTime { get { return m_fStartTime; } set { m_fStartTime = value; } }
		public float EndTime { get { return m_fEndTime; } set { m_fEndTime = value; } }
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Position { get { return m_vPosition; } set { m_vPosition = value; } }
		public string Resource { get { return m_sResource; } set { m_sResource = value ?? string.Empty; } }

		[Browsable(false)]
		public bool Active
		{
			get { return m_bActive; }
		}

		// Starts or ends the event at the group's time fTime.
		public void Update(float fTime)
		{
			bool bActive = fTime >= m_fStartTime && fTime < m_fEndTime;
			if (bActive == m_bActive)
				return;
			m_bActive = bActive;
			EventHandler dHandler = bActive ? Triggered : Ended;
			if (dHandler != null)
				dHandler(this, EventArgs.Empty);
		}

		internal void Reset()
		{
			m_bActive = false;
		}

		public override string ToString()
		{
			return m_sName + " (" + GetType().Name.Substring(3) + ")";
		}
	}

	[Serializable] public class SEFParticleSystem : SEFEvent { }
	[Serializable] public class SEFLineParticleSystem : SEFEvent { }
	[Serializable] public class SEFParticleMesh : SEFEvent { }
	[Serializable] public class SEFLightning : SEFEvent { }
	[Serializable] public class SEFBeam : SEFEvent { }
	[Serializable] public class SEFBillboard : SEFEvent { }
	[Serializable] public class SEFModel : SEFEvent { }
	[Serializable] public class SEFSound : SEFEvent { }
	[Serializable] public class SEFTrail : SEFEvent { }
	[Serializable] public class SEFProjectedTexture : SEFEvent { }
	[Serializable] public class SEFGameModelEffect : SEFEvent { }

	[Serializable]
	public class SEFLight : SEFEvent
	{
		private System.Drawing.Color m_cColor = System.Drawing.Color.White;
		private float m_fRange = 5f;

		public System.Drawing.Color Color { get { return m_cColor; } set { m_cColor = value; } }
		public float Range { get { return m_fRange; } set { m_fRange = value; } }
	}

	[Serializable]
	public class SEFEventCollection : OEICollectionWithEvents
	{
	}

	// An effect: named events placed relative to a first and second object (display objects of the scene).
	[Serializable]
	public class SEFGroup : IOEIXmlSerializable
	{
		private string m_sName = "NewEffect";
		private SEFEventCollection m_cEvents = new SEFEventCollection();
		private Vector3 m_vPosition;
		[NonSerialized] private object m_oFirstObject;
		[NonSerialized] private object m_oSecondObject;
		[NonSerialized] private object m_oTag;

		public string Name { get { return m_sName; } set { m_sName = value; } }
		[Browsable(false)]
		public SEFEventCollection Events { get { return m_cEvents; } }
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Position { get { return m_vPosition; } set { m_vPosition = value; } }
		[Browsable(false)]
		public object FirstObject { get { return m_oFirstObject; } set { m_oFirstObject = value; } }
		[Browsable(false)]
		public object SecondObject { get { return m_oSecondObject; } set { m_oSecondObject = value; } }
		[Browsable(false)]
		public object Tag { get { return m_oTag; } set { m_oTag = value; } }

		// Returns every event to its not-started state.
		public void Reset()
		{
			foreach (SEFEvent cEvent in m_cEvents)
				cEvent.Reset();
		}

		public void XmlSerialize(string sFilename)
		{
			XmlDocument cDocument = new XmlDocument();
			XmlElement cRoot = cDocument.CreateElement("SEFGroup");
			cDocument.AppendChild(cRoot);
			WriteProperties(cRoot, this);
			foreach (SEFEvent cEvent in m_cEvents)
			{
				XmlElement cElement = cDocument.CreateElement("Event");
				cElement.SetAttribute("Type", cEvent.GetType().Name);
				WriteProperties(cElement, cEvent);
				cRoot.AppendChild(cElement);
			}
			cDocument.Save(sFilename);
		}

		public void XmlUnserialize(string sFilename)
		{
			using (FileStream cStream = File.OpenRead(sFilename))
				XmlUnserialize(cStream);
		}

		public void XmlUnserialize(Stream cStream)
		{
			XmlDocument cDocument = new XmlDocument();
			cDocument.Load(cStream);
			m_cEvents.Clear();
			ReadProperties(cDocument.DocumentElement, this);
			foreach (XmlElement cElement in cDocument.DocumentElement.SelectNodes("Event"))
			{
				Type cType = typeof(SEFGroup).Assembly.GetType("OEIShared.Effects." + cElement.GetAttribute("Type"));
				if (cType == null || !typeof(SEFEvent).IsAssignableFrom(cType))
					continue;
				SEFEvent cEvent = (SEFEvent)Activator.CreateInstance(cType);
				ReadProperties(cElement, cEvent);
				m_cEvents.Add(cEvent);
			}
		}

		private static void WriteProperties(XmlElement cElement, object oObject)
		{
			foreach (PropertyDescriptor cProperty in TypeDescriptor.GetProperties(oObject))
			{
				if (cProperty.IsReadOnly || !cProperty.IsBrowsable)
					continue;
				cElement.SetAttribute(cProperty.Name, cProperty.Converter.ConvertToInvariantString(cProperty.GetValue(oObject)));
			}
		}

		private static void ReadProperties(XmlElement cElement, object oObject)
		{
			foreach (PropertyDescriptor cProperty in TypeDescriptor.GetProperties(oObject))
			{
				if (cProperty.IsReadOnly || !cProperty.IsBrowsable || !cElement.HasAttribute(cProperty.Name))
					continue;
				cProperty.SetValue(oObject, cProperty.Converter.ConvertFromInvariantString(cElement.GetAttribute(cProperty.Name)));
			}
		}

		public override string ToString()
		{
			return m_sName;
		}
	}

	public class SEFGroupCollection : OEIGenericCollectionWithEvents<SEFGroup>
	{
		public SEFGroupCollection()
		{
		}

		public SEFGroupCollection(SEFGroup[] aGroups) : base(aGroups)
		{
		}
	}
}
