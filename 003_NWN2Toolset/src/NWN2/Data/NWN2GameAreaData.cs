/*
 * Holds the plain data behind a game area and a saved script location. NWN2ScriptVarLocation
 * converts between a GFF struct, which stores an area ID, a position and an orientation direction,
 * and an in-memory quaternion orientation. NWN2GameAreaData is a field bag that NWN2GameArea
 * reads, writes and exposes as properties; its constructor fills the day-night stage array from
 * built-in defaults and an XML file under the resource base directory.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;

using Microsoft.DirectX;

using OEIShared.Utils;
using OEIShared.IO.GFF;
using Sano.PersonalProjects.ColorPicker.Controls;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.IO;
using NWN2Toolset.NWN2.Views;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;

namespace NWN2Toolset.NWN2.Data
{
	[Serializable()]
	public class NWN2ScriptVarLocation
	{
		/// <summary>
		/// Read by CreateFromStruct; SaveToStruct writes only orientation and position.
		/// </summary>
		private uint				m_nAreaID;
		private RHQuaternion		m_cOrientation = RHQuaternion.Identity;
		private Vector3				m_cPosition = new Vector3();

		public NWN2ScriptVarLocation()
		{
		}

		/// <summary>
		/// Turns the stored direction into a quaternion by building a right-handed look-at matrix
		/// from the origin toward that direction with +Z as up, then converting the matrix. Missing
		/// fields read as 0.
		/// </summary>
		public static NWN2ScriptVarLocation CreateFromStruct(GFFStruct cStruct)
		{
			NWN2ScriptVarLocation		cNewLocation = new NWN2ScriptVarLocation();

			cNewLocation.m_nAreaID					= cStruct.GetDwordSafe("AreaID", 0);
			cNewLocation.m_cPosition.X				= cStruct.GetFloatSafe("PositionX", 0f);
			cNewLocation.m_cPosition.Y				= cStruct.GetFloatSafe("PositionY", 0f);
			cNewLocation.m_cPosition.Z				= cStruct.GetFloatSafe("PositionZ", 0f);

			Vector3			cOrientationVector 		= new Vector3();
			cOrientationVector.X					= cStruct.GetFloatSafe("OrientationX", 0f);
			cOrientationVector.Y					= cStruct.GetFloatSafe("OrientationY", 0f);
			cOrientationVector.Z					= cStruct.GetFloatSafe("OrientationZ", 0f);
			
			cNewLocation.m_cOrientation				= RHQuaternion.RotationMatrix(RHMatrix.LookAtRH(Vector3.Empty, cOrientationVector, new Vector3(0.0f, 0.0f, 1.0f)));

			return cNewLocation;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct						cStruct		= new GFFStruct();

			Vector3							cRealOrientation	= new Vector3(0, 1, 0);
			// Recovers a direction by rotating +Y by the stored orientation; that vector is what
			// is written as OrientationX/Y/Z.
			cRealOrientation = RHMatrix.RotationQuaternion(Orientation).TransformCoordinate(cRealOrientation);

			cStruct.Fields.Add(GFFField.CreateGFFField("OrientationX",		(object)cRealOrientation.X));
			cStruct.Fields.Add(GFFField.CreateGFFField("OrientationY",		(object)cRealOrientation.Y));
			cStruct.Fields.Add(GFFField.CreateGFFField("OrientationZ",		(object)cRealOrientation.Z));

			cStruct.Fields.Add(GFFField.CreateGFFField("PositionX",			(object)Position.X));
			cStruct.Fields.Add(GFFField.CreateGFFField("PositionY",			(object)Position.Y));
			cStruct.Fields.Add(GFFField.CreateGFFField("PositionZ",			(object)Position.Z));

			return cStruct;
		}

		public uint AreaID
		{
			get { return m_nAreaID; }
			set{ m_nAreaID = value; }
		}

		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get { return m_cOrientation; }
			set{ m_cOrientation = value; }
		}

		public Vector3 Position
		{
			get { return m_cPosition; }
			set{ m_cPosition = value; }
		}

	}

	/// <summary>
	/// Defaults of a new area: medium power for all three weather types, day-night cycle and
	/// directional light on, directional shadows on, a 4 by 4 size and north along +Y.
	/// </summary>
	internal class NWN2GameAreaData
	{
		public WeatherPower					PowerLightning = WeatherPower.Medium;
		public WeatherPower					PowerRain			= WeatherPower.Medium;
		public WeatherPower					PowerSnow			= WeatherPower.Medium;
		public WeatherChance				ChanceLightning;
		public WeatherChance				ChanceRain;
		public WeatherChance				ChanceSnow;
		public WeatherVariation				VariationLightning;
		public WeatherVariation				VariationRain;
		public WeatherVariation				VariationSnow;
		
		//empty string is no comment
		public string						Comments			= string.Empty;
		public AreaTerrainTypes				TerrainFlags;
		public bool							OverlandMap;
		public float						OverlandCameraDistance;
		public float						OverlandCameraPitch;
		public float						OverlandCameraYaw;
		
		public bool							DayNightCycle		= true;
		public bool							IsAlwaysNight;
		public TwoDAReference				LoadScreen			= new TwoDAReference("loadscreens.2da", "****", true);
		public OEIExoLocString				Name				= new OEIExoLocString();
		public TwoDAReference				PVPSetting			= new TwoDAReference("pvpsettings.2da", "****", true);
		public TwoDAReference				Skybox				= new TwoDAReference("skyboxes.2da", "****", true);


		//type of wind in this area
		public WindType						WindPower;
		public System.Drawing.Size			Size				= new System.Drawing.Size(4, 4);
		public int							ModListenCheck;
		public int							ModSpotCheck;
		public string						Tag					= "";
		public bool							NoRest;
		public bool							HasDirectionalLight	= true;
		public bool							DirectionalLightCastsShadows = true;
		
		
		public IResourceEntry				OnEnterScript;
		public IResourceEntry				OnClientEnterScript;
		public IResourceEntry				OnExitScript;
		public IResourceEntry				HeartbeatScript;
		public IResourceEntry				UserDefinedScript;

		public uint							Version;

		/// <summary>
		/// One slot per DayNightStageType value; slot i is initialised as stage
		/// (DayNightStageType)i.
		/// </summary>
		public DayNightStage[]				DayNightStages = new DayNightStage[Enum.GetValues(typeof(DayNightStageType)).Length];
		public NWN2SkyRing					SkyRing				= new NWN2SkyRing();

		public Vector2						NorthDirection		= new Vector2(0, 1);

		/// <summary>
		/// Can't call this externally, we need to create it for an area to have any use
		/// </summary>
		internal NWN2GameAreaData()
		{
			InitDayNightStageArray();
		}

		public void InitDayNightStageArray()
		{
			// Reads areas\AreaData.xml under ResourceManager's base directory.
			LoadDayNightStageArrayFromFile(Path.Combine(ResourceManager.Instance.BaseDirectory, "areas\\AreaData.xml"));
		}

		/// <summary>
		/// Every stage is first reset to defaults: interior values, or Init for its type. For
		/// exterior areas each stage then takes values from the root's child element named after
		/// its stage type, and a stage without such an element keeps its defaults. Any exception,
		/// such as a missing or malformed file, resets every stage to defaults again, dropping
		/// values already read from the XML.
		/// </summary>
		public void LoadDayNightStageArrayFromFile(string fullPath)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// A null XmlResolver keeps the document from fetching external resources such as DTDs
			// while loading.
			xmlDoc.XmlResolver = null;

			int i;
			for (i = 0; i < DayNightStages.Length; ++i)
			{
				DayNightStages[i] = new DayNightStage();
				
				if (Interior)
				{
					DayNightStages[i].SetToDefaultInteriorValues();
				}
				else
				{
					DayNightStages[i].Init((DayNightStageType)i);
				}				
			}

			try
			{
				xmlDoc.Load( fullPath );

				foreach(DayNightStage stage in DayNightStages)
				{
					if (Interior)
					{
						stage.SetToDefaultInteriorValues();
					}
					else
					{
						string name = stage.Stage.ToString();

						XmlElement stageElement = xmlDoc.DocumentElement[name];

						if (stageElement != null)
						{
							stage.LoadFromXML(xmlDoc, stageElement);
						}
					}
				}
			}
			catch (Exception)
			{
				for (i = 0; i < DayNightStages.Length; ++i)
				{
					DayNightStages[i] = new DayNightStage();

					if (Interior)
					{
						DayNightStages[i].SetToDefaultInteriorValues();
					}
					else
					{
						DayNightStages[i].Init((DayNightStageType)i);
					}
				}
			}
		}

		/// <summary>
		/// Interior, Underground and Natural are single bits of TerrainFlags; e.g. setting Interior
		/// true clears that bit and ORs it back in, leaving the other bits unchanged.
		/// </summary>
		public bool Interior
		{
			get{ return (TerrainFlags & AreaTerrainTypes.Interior) != 0; }
			set{ TerrainFlags = (TerrainFlags & ~AreaTerrainTypes.Interior) | (value ? AreaTerrainTypes.Interior : 0); }
		}
		public bool Underground
		{
			get{ return (TerrainFlags & AreaTerrainTypes.Underground) != 0; }
			set{ TerrainFlags = (TerrainFlags & ~AreaTerrainTypes.Underground) | (value ? AreaTerrainTypes.Underground : 0); }
		}
		public bool Natural
		{
			get{ return (TerrainFlags & AreaTerrainTypes.Natural) != 0; }
			set{ TerrainFlags = (TerrainFlags & ~AreaTerrainTypes.Natural) | (value ? AreaTerrainTypes.Natural : 0); }
		}
		/// <summary>
		/// Plain fields, unlike the flag properties above; HasTerrain is saved as DefaultEnvMap and
		/// UseDayNightFogColor as ShadowOpacity.
		/// </summary>
		public bool HasTerrain;
		public bool UseDayNightFogColor;
	}
}
