// Model files (OEIShared.IO.MDB: packets, hook points) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using OEIShared.Utils;

namespace OEIShared.IO.MDB
{
	public enum FourCC
	{
		RigidType = 0x44474952,
		SkinType = 0x4E494B53,
		HelmType = 0x4D4C4548,
		HookPointType = 0x4B4F4F48,
	}

	[Flags]
	public enum MDBFileLoadFlags
	{
		HeaderOnly = 0x01,
		NoAnimations = 0x02,
		AnyPacket = 0x04,
		UseResMan = 0x08,
		HookPoints = 0x10,
		PropertyList = 0x20,
	}

	public enum HookPointType
	{
		Generic,
		Door,
		Placeable,
		Free,
		Stackable,
		Snapped,
		LockedObject,
	}

	public enum HookPointSize
	{
		None,
		Small,
	}

	public class MDBPacket
	{
		private readonly FourCC m_ePacketType;

		public MDBPacket(FourCC ePacketType)
		{
			m_ePacketType = ePacketType;
		}

		public FourCC PacketType
		{
			get { return m_ePacketType; }
		}
	}

	public class MDBNamedPacket : MDBPacket
	{
		private readonly string m_sName;

		public MDBNamedPacket(FourCC ePacketType, string sName)
			: base(ePacketType)
		{
			m_sName = sName ?? string.Empty;
		}

		public string Name
		{
			get { return m_sName; }
		}
	}

	public class MDBPacketCollection : List<MDBPacket>
	{
		/// <summary>True when a packet has that name (any case).</summary>
		public bool Contains(string sName)
		{
			foreach (MDBPacket cPacket in this)
			{
				MDBNamedPacket cNamed = cPacket as MDBNamedPacket;
				if (cNamed != null && string.Compare(cNamed.Name, sName, true) == 0)
					return true;
			}
			return false;
		}
	}

	/// <summary>A named point of a model to which other objects are hooked.</summary>
	public class MDBHookPoint : MDBNamedPacket
	{
		public HookPointType HookType;
		public HookPointSize HookSize;
		public Vector3 Position;
		public RHQuaternion Orientation;

		public MDBHookPoint(string sName)
			: base(FourCC.HookPointType, sName)
		{
		}
	}

	/// <summary>
	/// A model's packets, read through the resource manager from this library's own layout: "OMDB",
	/// the packet count, then per packet its four-character type (as an int), its name and, for hook
	/// points, type, size, position (3 floats) and orientation (4 floats). Only packets of the asked
	/// types are kept (all when none is asked for); a model no repository holds has no packets.
	/// </summary>
	public class MDBFile : IDisposable
	{
		private readonly MDBPacketCollection m_cPackets = new MDBPacketCollection();

		public MDBFile(OEIResRef cResRef, MDBFileLoadFlags eFlags, params FourCC[] aPacketTypes)
		{
			IResourceEntry cEntry = ResourceManager.Instance.GetEntry(cResRef, BWResourceTypes.GetResourceType("mdb"));
			if (cEntry is MissingResourceEntry)
				return;
			try
			{
				using (BinaryReader cReader = new BinaryReader(cEntry.GetStream(false), Encoding.UTF8))
				{
					if (Encoding.ASCII.GetString(cReader.ReadBytes(4)) != "OMDB")
						throw new InvalidDataException("Not a model file of this library: " + cEntry.FullName);
					for (int i = cReader.ReadInt32(); i > 0; i--)
					{
						FourCC eType = (FourCC)cReader.ReadInt32();
						MDBNamedPacket cPacket;
						if (eType == FourCC.HookPointType)
						{
							MDBHookPoint cHook = new MDBHookPoint(cReader.ReadString());
							cHook.HookType = (HookPointType)cReader.ReadByte();
							cHook.HookSize = (HookPointSize)cReader.ReadByte();
							cHook.Position = new Vector3(cReader.ReadSingle(), cReader.ReadSingle(), cReader.ReadSingle());
							cHook.Orientation = new RHQuaternion(cReader.ReadSingle(), cReader.ReadSingle(), cReader.ReadSingle(), cReader.ReadSingle());
							cPacket = cHook;
						}
						else
							cPacket = new MDBNamedPacket(eType, cReader.ReadString());
						if (aPacketTypes == null || aPacketTypes.Length == 0 || Array.IndexOf(aPacketTypes, eType) >= 0)
							m_cPackets.Add(cPacket);
					}
				}
			}
			finally
			{
				cEntry.Release();
			}
		}

		public MDBPacketCollection Packets
		{
			get { return m_cPackets; }
		}

		/// <summary>The name of the first packet named after that part and variation (e.g. "Body" and 1 match "..._Body01"), or null.</summary>
		public string GetPartName(string sPart, int iVariation)
		{
			string sWanted = sPart + iVariation.ToString("00");
			foreach (MDBPacket cPacket in m_cPackets)
			{
				MDBNamedPacket cNamed = cPacket as MDBNamedPacket;
				if (cNamed != null && cNamed.Name.IndexOf(sWanted, StringComparison.OrdinalIgnoreCase) >= 0)
					return cNamed.Name;
			}
			return null;
		}

		public void Dispose()
		{
			m_cPackets.Clear();
		}
	}

	public static class MDBUtils
	{
		/// <summary>The level of detail a packet name gives with a "_L" and number ending; 0 without one.</summary>
		public static int GetLODForPacketName(string sName)
		{
			Match cMatch = Regex.Match(sName ?? string.Empty, "_L([0-9]+)$", RegexOptions.IgnoreCase);
			return cMatch.Success ? int.Parse(cMatch.Groups[1].Value) : 0;
		}

		/// <summary>
		/// The variation numbers of a model part, sorted: sFileFormat is a pattern ({0} prefix, {1} part,
		/// group VariantNumber) matched against the names of the model files (bSeparateFiles) or of the
		/// packets of the model named by sPacketFormat.
		/// </summary>
		public static List<int> GetNumPartVariations(string sPrefix, string sPart, string sFileFormat, string sPacketFormat, bool bSeparateFiles)
		{
			Regex cPattern = new Regex("^" + string.Format(sFileFormat, Regex.Escape(sPrefix), Regex.Escape(sPart)) + "$", RegexOptions.IgnoreCase);
			List<string> cNames = new List<string>();
			if (bSeparateFiles)
			{
				foreach (IResourceEntry cEntry in ResourceManager.Instance.FindEntriesByType(BWResourceTypes.GetResourceType("mdb"), ResourceSearchRestriction.All))
					cNames.Add(cEntry.ResRef.Value);
			}
			else
			{
				using (MDBFile cFile = new MDBFile(new OEIResRef(string.Format(sPacketFormat, sPrefix, sPart, 0)), MDBFileLoadFlags.HeaderOnly))
				{
					foreach (MDBPacket cPacket in cFile.Packets)
					{
						if (cPacket is MDBNamedPacket)
							cNames.Add(((MDBNamedPacket)cPacket).Name);
					}
				}
			}
			List<int> cVariations = new List<int>();
			foreach (string sName in cNames)
			{
				Match cMatch = cPattern.Match(sName);
				int iVariation;
				if (cMatch.Success && int.TryParse(cMatch.Groups["VariantNumber"].Value, out iVariation) && !cVariations.Contains(iVariation))
					cVariations.Add(iVariation);
			}
			cVariations.Sort();
			return cVariations;
		}
	}
}
