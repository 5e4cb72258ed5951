// plain stand-in for the OEIShared.NetDisplay scene model (objects, scenes, windows, slots): plain fields (an object's name, place and visibility are properties for the property grid), nothing is drawn
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using OEIShared.Utils;
using OEIShared.Effects;
using ManagedElectron;
using NWN2_GameModelEnums;

namespace OEIShared.NetDisplay
{
	public enum NetDisplayType { Object, Model, Polygon, Sef, Sound, LightPoint, Sphere, Connector, Tile }

	public class NetDisplayObject
	{
		public int ID;
		public object Tag;
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Position { get; set; }
		[TypeConverter(typeof(QuaternionTypeConverter))]
		public RHQuaternion Orientation { get; set; } = RHQuaternion.Identity;
		public bool Visible { get; set; } = true;
		public bool Selectable = true;
		public int UserIndex;
		public int HookedToID;
		public string DisplayName { get; set; }
		public NetDisplayScene Scene;

		public virtual NetDisplayType GetDisplayType() { return NetDisplayType.Object; }
		public void SyncPosition(Vector3 vPosition) { Position = vPosition; }
	}

	public class NetDisplayModel : NetDisplayObject
	{
		public Vector3 Scale = new Vector3(1, 1, 1);
		public bool AffectsWalkmesh;
		public OEIGenericCollectionWithEvents<AttachmentObjectMatrixTuple>[] Attachments = new OEIGenericCollectionWithEvents<AttachmentObjectMatrixTuple>[Enum.GetValues(typeof(NWN2_Attach)).Length];
		public event PositionChangedHandler PositionChanged;

		public NetDisplayModel()
		{
			for (int i = 0; i < Attachments.Length; i++)
				Attachments[i] = new OEIGenericCollectionWithEvents<AttachmentObjectMatrixTuple>();
		}

		public override NetDisplayType GetDisplayType() { return NetDisplayType.Model; }
		public void Update(NetDisplayModelSlot[] aModels, NetDisplaySkeletonSlot[] aSkeletons) { }
	}

	public class NetDisplayPolygon : NetDisplayObject
	{
		public Vector3Collection VertexList = new Vector3Collection();
		public bool IsAffectingWalkmesh;

		public int VertexCount { get { return VertexList.Count; } }
		public void AddVertex(Vector3 vVertex) { VertexList.Add(vVertex); }
		public override NetDisplayType GetDisplayType() { return NetDisplayType.Polygon; }
	}

	public class NetDisplaySEF : NetDisplayObject
	{
		public SEFGroup SEF;

		public void SetVisibleOnSEF(bool bVisible) { Visible = bVisible; }
		public void RemoveSEF() { }
		public override NetDisplayType GetDisplayType() { return NetDisplayType.Sef; }
	}

	public class NetDisplaySound : NetDisplayObject
	{
		public bool Active, Continuous, Looping, Positional, Random;
		public uint Interval, IntervalVariation;
		public float MaxDistance, MinDistance, PitchVariation;
		public byte Priority, Volume, VolumeVariation;
		public ArrayList Sounds = new ArrayList();
	}

	public class NetDisplayLightPoint : NetDisplayObject
	{
		public float Range, LerpPeriod, FlickerVariance, FlickerRate, ShadowIntensity;
		public bool SwitchOn, Lerp, Flicker, CastsShadow;
		public LightIntensityPair Color, LerpTargetColor;
		public NWN2_LightFlickerType FlickerType;
	}

	public class NetDisplaySphere : NetDisplayObject
	{
		public float Radius;
		public Color color;
	}

	public class NetDisplayConnector : NetDisplayObject
	{
		public NetDisplayObject FirstObject, SecondObject;
		public bool DrawArrowhead;
	}

	public class NetDisplayTile : NetDisplayModel
	{
	}

	public class AttachmentObjectMatrixTuple
	{
		public NetDisplayObject AttachmentObject;
		public RHMatrix Matrix;

		public AttachmentObjectMatrixTuple(NetDisplayObject cObject, RHMatrix mMatrix) { AttachmentObject = cObject; Matrix = mMatrix; }
	}

	public class NetDisplayModelSlot
	{
		public string ModelName, PacketName;
		public NWN2_AnimatableSlot AnimatableSlot;
		public ModelPacketType PacketType;
		public NWN2_Attach Attach;

		public string AttachBone;

		public NetDisplayModelSlot(string sModelName, string sPacketName, NWN2_AnimatableSlot eSlot, ModelPacketType eType, NWN2_Attach eAttach)
		{
			ModelName = sModelName; PacketName = sPacketName; AnimatableSlot = eSlot; PacketType = eType; Attach = eAttach;
		}

		public NetDisplayModelSlot(string sModelName, string sPacketName, NWN2_AnimatableSlot eSlot, ModelPacketType eType, string sAttachBone)
		{
			ModelName = sModelName; PacketName = sPacketName; AnimatableSlot = eSlot; PacketType = eType; AttachBone = sAttachBone;
		}
	}

	public class NetDisplaySkeletonSlot
	{
		public string SkeletonName;

		public NetDisplaySkeletonSlot(string sSkeletonName, bool bUseParent, string sOther, byte nFlags, string sAnimation, string sExtra) { SkeletonName = sSkeletonName; }
	}

	public class NetDisplayWaterProperties
	{
		public class TextureProperties
		{
			public string m_sNormalMapName;
			public Vector2 m_fScrollDirection;
			public float m_fScrollRate, m_fAngle;
		}

		public Vector3 m_Color;
		public Vector2 m_Ripple;
		public float m_fSmoothness, m_fRefractBias, m_fRefractPower;
		public TextureProperties[] m_TextureProperties = { new TextureProperties(), new TextureProperties(), new TextureProperties() };
	}

	public class NetDisplayObjectCollection : OEICollectionWithEvents
	{
		public NetDisplayObjectCollection() { }

		public NetDisplayObjectCollection(params object[] aObjects)
		{
			foreach (object o in aObjects)
				if (o is NetDisplayObject)
					Add(o);
		}

		public new NetDisplayObject this[int iIndex] { get { return (NetDisplayObject)List[iIndex]; } }

		public NetDisplayObject Remove(NetDisplayObject cObject)
		{
			if (!Contains(cObject))
				return null;
			base.Remove(cObject);
			return cObject;
		}

		public NetDisplayObject GetObjectByID(int nID)
		{
			foreach (NetDisplayObject o in this)
				if (o.ID == nID)
					return o;
			return null;
		}

		public NetDisplayObject GetObjectByTag(object oTag) { return GetObjectByTag(oTag, 0); }

		public NetDisplayObject GetObjectByTag(object oTag, int nIndex)
		{
			NetDisplayObjectCollection cObjects = GetObjectsByTag(oTag);
			return nIndex < cObjects.Count ? cObjects[nIndex] : null;
		}

		public NetDisplayObjectCollection GetObjectsByTag(object oTag)
		{
			NetDisplayObjectCollection cObjects = new NetDisplayObjectCollection();
			foreach (NetDisplayObject o in this)
				if (o.Tag != null && o.Tag.Equals(oTag))
					cObjects.Add(o);
			return cObjects;
		}

		public ArrayList GetTags()
		{
			ArrayList aTags = new ArrayList();
			foreach (NetDisplayObject o in this)
				aTags.Add(o.Tag);
			return aTags;
		}

		public void MergeCollection(NetDisplayObjectCollection cObjects)
		{
			foreach (NetDisplayObject o in cObjects)
				if (!Contains(o))
					Add(o);
		}
	}

	public class NetDisplaySceneCollection : Collection<NetDisplayScene>
	{
		public object SyncRoot { get { return ((ICollection)this).SyncRoot; } }

		public NetDisplayScene GetSceneByID(int nID)
		{
			foreach (NetDisplayScene s in this)
				if (s.ID == nID)
					return s;
			return null;
		}

		public NetDisplayScene GetSceneByTag(object oTag)
		{
			foreach (NetDisplayScene s in this)
				if (s.Tag != null && s.Tag.Equals(oTag))
					return s;
			return null;
		}
	}

	public class NetDisplayScene
	{
		public int ID;
		public object Tag;
		public NetDisplayObjectCollection Objects = new NetDisplayObjectCollection();
		public NetDisplayObjectCollection Selection = new NetDisplayObjectCollection();
		public DayNightStage[] DayNightCycleStages = new DayNightStage[Enum.GetValues(typeof(DayNightStageType)).Length];
		public Color GroundPlaneColor, BackdropColor;
		public bool ShowGroundPlane = true, ShowSky = true;
		public string AmbientSoundDaytime, AmbientSoundNight, MusicBattle, MusicDay, MusicNight;
		public int AmbientSoundDaytimeVolume, AmbientSoundNightVolume, EnvironmentalAudio, MusicDelay;
		public SEFManager SpecialEffectsManager = new SEFManager();
		public event EventHandler SceneOptionsChanged;
		internal event EventHandler SelectionSet;

		public NetDisplayScene()
		{
			for (int i = 0; i < DayNightCycleStages.Length; i++)
				DayNightCycleStages[i] = new DayNightStage();
			// An object added to the scene's objects belongs to that scene until it is removed.
			Objects.Inserted += delegate(OEICollectionWithEvents cList, int iIndex, object oValue) { ((NetDisplayObject)oValue).Scene = this; };
			Objects.Removed += delegate(OEICollectionWithEvents cList, int iIndex, object oValue) { ((NetDisplayObject)oValue).Scene = null; };
		}

		public void SetSelection(object[] aTags)
		{
			Selection.Clear();
			// One display object per selected tag, as the renderer reports a selected instance once.
			foreach (object oTag in aTags)
			{
				NetDisplayObject cObject = Objects.GetObjectByTag(oTag);
				if (cObject != null)
					Selection.Add(cObject);
			}
			if (SelectionSet != null)
				SelectionSet(this, EventArgs.Empty);
		}

		public void AddDayNightStageEventHandlers() { }
		public void RemoveDayNightStageEventHandlers() { }
		public void RefreshDayNightCycleToRenderer() { }
	}

	public class SEFManager
	{
		public ArrayList Groups = ArrayList.Synchronized(new ArrayList());

		public void BeginUpdating() { }
		public void EndUpdating() { }
	}

	public class NetDisplayWindowCollection : Collection<NetDisplayWindow>
	{
		public object SyncRoot { get { return ((ICollection)this).SyncRoot; } }

		public NetDisplayWindow GetWindowByHandle(IntPtr hHandle)
		{
			foreach (NetDisplayWindow w in this)
				if (w.Handle == hHandle)
					return w;
			return null;
		}
	}

	public class NetDisplayWindow
	{
		public IntPtr Handle;
		public NetDisplayScene Scene;
		public bool DrawMarquee, ActiveWindow;
		public Rectangle MarqueeRectangle;

		public NetDisplayWindow(IntPtr hHandle, NetDisplayScene cScene) { Handle = hHandle; Scene = cScene; }
	}
}
