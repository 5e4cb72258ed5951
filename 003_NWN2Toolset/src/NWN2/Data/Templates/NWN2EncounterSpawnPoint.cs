/*
 * Holds a spawn point's position, orientation and lock flags in one NWN2SituatedInstanceData, and
 * moves them to and from a GFF struct. Each setter that changes state first stores the value, then
 * calls this point's own handler and then a static handler shared by every spawn point, so a
 * listener can follow one point or all of them. The handlers are not serialized, so after
 * deserialization only the data object remains. Orientation is kept as a quaternion in memory but
 * saved as one angle about the Z axis. NWN2EncounterSpawnPointCollection is a typed list of these
 * points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared;
using OEIShared.OEIMath;
using OEIShared.UI;
using Microsoft.DirectX;
using OEIShared.IO;
using DirectX = Microsoft.DirectX;
using System.Drawing.Design;
using System.ComponentModel.Design;
using NWN2Toolset.NWN2.Data.Instances;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2EncounterSpawnPoint : NWN2Toolset.NWN2.Data.Instances.INWN2SituatedInstance
	{
		public NWN2EncounterSpawnPoint()
		{
		}
		
		public override string ToString()
		{
			// Gives "(X, Y, Z)" from each component's own ToString, so the decimal separator
			// follows the current culture.
			return "(" + m_Data.Position.X.ToString() + ", " + m_Data.Position.Y.ToString() + ", " + m_Data.Position.Z.ToString() + ")";
		}

		public bool HeightLock
		{
			get { return m_Data.HeightLock; }
			set
			{
				// The value is stored before either handler runs, so handlers read the new state;
				// both handlers always receive all three flags, not just the one that changed.
				m_Data.HeightLock = value;

				// A delegate field with no subscribers is null, and calling it would throw, so
				// each call is guarded.
				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged(this, m_Data.HeightLock, m_Data.PositionLock, m_Data.Stackable);
				if (s_encounterLockPropertiesChanged != null)
					s_encounterLockPropertiesChanged(this, m_Data.HeightLock, m_Data.PositionLock, m_Data.Stackable);
			}
		}


		public bool PositionLock
		{
			get { return m_Data.PositionLock; }
			set
			{
				m_Data.PositionLock = value;

				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged(this, m_Data.HeightLock, m_Data.PositionLock, m_Data.Stackable);
				if (s_encounterLockPropertiesChanged != null)
					s_encounterLockPropertiesChanged(this, m_Data.HeightLock, m_Data.PositionLock, m_Data.Stackable);
			}
		}

		[Browsable(false)]
		public bool Stackable
		{
			get { return m_Data.Stackable; }
			set
			{
				m_Data.Stackable = value;

				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged(this, m_Data.HeightLock, m_Data.PositionLock, m_Data.Stackable);
				if (s_encounterLockPropertiesChanged != null)
					s_encounterLockPropertiesChanged(this, m_Data.HeightLock, m_Data.PositionLock, m_Data.Stackable);
			}
		}

		[Browsable(false)]
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Position
		{
			get { return m_Data.Position; }
			set
			{
				// The old position is kept before overwriting so the event can carry both old and
				// new values.
				Vector3 vOldPos = m_Data.Position;
				m_Data.Position = value;

				// The third event argument is the inverse of HeightLock, so with HeightLock true
				// it is false, and with HeightLock false it is true.
				if (this.InstancePositionChanged != null)
					this.InstancePositionChanged(this, new PositionChangedEventArgs(vOldPos, m_Data.Position, !this.HeightLock));

				if (s_encounterPositionChanged != null)
					s_encounterPositionChanged(this, new PositionChangedEventArgs(vOldPos, m_Data.Position, !this.HeightLock));
			}
		}

		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 PositionNoSnap
		{
			get { return m_Data.Position; }
			set
			{
				Vector3 vOldPos = m_Data.Position;
				m_Data.Position = value;

				// Same as Position except the third event argument is always false, whatever
				// HeightLock holds.
				if (this.InstancePositionChanged != null)
					this.InstancePositionChanged(this, new PositionChangedEventArgs(vOldPos, m_Data.Position, false));

				if (s_encounterPositionChanged != null)
					s_encounterPositionChanged(this, new PositionChangedEventArgs(vOldPos, m_Data.Position, false));
			}
		}

		/// <summary>
		/// ReadOnly applies only to the property grid; CreateFromStruct still sets orientation
		/// through this setter.
		/// </summary>
		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get { return m_Data.Orientation; }
			set
			{
				RHQuaternion qOld = m_Data.Orientation;
				m_Data.Orientation = value;

				if (this.InstanceOrientationChanged != null)
					this.InstanceOrientationChanged(this, new OrientationChangedEventArgs(qOld, m_Data.Orientation));

				if (s_encounterOrientationChanged != null)
					s_encounterOrientationChanged(this, new OrientationChangedEventArgs(qOld, m_Data.Orientation));
			}
		}

		public void SyncPosition(Vector3 cPosition)
		{
			// Writes the position without raising any event, so neither instance nor static
			// listeners hear of this change.
			m_Data.Position = cPosition;
		}

		/// <summary>
		/// NonSerialized keeps subscribers out of the serialized point; after deserialization this
		/// handler is null until set again.
		/// </summary>
		[NonSerialized()]
		private PositionChangedHandler encounterPositionChanged = null;

		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get { return encounterPositionChanged; }
			set { encounterPositionChanged = value; }
		}


		[NonSerialized()]
		private OrientationChangedHandler encounterOrientationChanged = null;

		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return encounterOrientationChanged; }
			set { encounterOrientationChanged = value; }
		}

		[NonSerialized()]
		private LockPropertiesChangedHandler encounterLockPropertiesChanged = null;

		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return encounterLockPropertiesChanged; }
			set { encounterLockPropertiesChanged = value; }
		}

		/// <summary>
		/// Static handlers are shared by every spawn point and are raised after the instance
		/// handler in each setter.
		/// </summary>
		private static PositionChangedHandler s_encounterPositionChanged;
		private static OrientationChangedHandler s_encounterOrientationChanged;
		private static LockPropertiesChangedHandler s_encounterLockPropertiesChanged;
		
		public static event PositionChangedHandler StaticPositionChanged
		{
			// Synchronized on a static accessor locks on the type, so concurrent subscribe and
			// unsubscribe calls run one at a time.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { s_encounterPositionChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { s_encounterPositionChanged -= value; }
		}

		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { s_encounterOrientationChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { s_encounterOrientationChanged -= value; }
		}

		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { s_encounterLockPropertiesChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { s_encounterLockPropertiesChanged -= value; }
		}

		/// <summary>
		/// Assigning through any instance replaces the whole static chain, including other
		/// subscribers, for every spawn point, without taking the lock the event accessors use.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get { return s_encounterPositionChanged; }
			set { s_encounterPositionChanged = value; }
		}

		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get { return s_encounterOrientationChanged; }
			set { s_encounterOrientationChanged = value; }
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get { return s_encounterLockPropertiesChanged; }
			set { s_encounterLockPropertiesChanged = value; }
		}

		/// <summary>
		/// Not serialized, so the group link is null after deserialization.
		/// </summary>
		[NonSerialized()]
		[Browsable(false)]
		private NWN2Toolset.NWN2.Groups.NWN2Group m_cGroup = null;

		public NWN2Toolset.NWN2.Groups.NWN2Group Group
		{
			get { return m_cGroup; }
			set { m_cGroup = value; }
		}

		/// <summary>
		/// The only serialized state of the point; all position, orientation and lock properties
		/// read and write through it.
		/// </summary>
		private NWN2SituatedInstanceData m_Data = new NWN2SituatedInstanceData();

		public static NWN2EncounterSpawnPoint CreateFromStruct(GFFStruct cStruct)
		{
			NWN2EncounterSpawnPoint cEncouterPoint = new NWN2EncounterSpawnPoint();

			// Going through the Position and Orientation setters means the static handlers fire
			// while loading; the new point has no instance handlers yet.
			cEncouterPoint.Position = GFFStruct.GetVector3(cStruct, "XPosition", "YPosition", "ZPosition");
			// A missing "Orientation" field reads as 0, which gives the identity rotation below.
			float fOrientation = cStruct.GetFloatSafe("Orientation", 0.0f);
			//Hack.  Store as a normal quaternion.
			cEncouterPoint.Orientation = RHQuaternion.RotationAxis(new Vector3(0, 0, -1), (float)fOrientation);

			return cEncouterPoint;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = GFFStruct.SaveVector3(Position, "XPosition", "YPosition", "ZPosition");

			// Rotating +Y by the stored quaternion and taking its angle reverses the load step:
			// for the identity, (0,1,0) stays put, Atan2(1, 0) is π/2, and subtracting π/2 saves
			// 0.
			Vector3 vOrientationTest = new Vector3(0, 1, 0);
			vOrientationTest = Orientation.TransformCoordinate(vOrientationTest);
			// Atan2 returns a value in (-π, π], so the saved angle lies in (-3π/2, π/2].
			float fOrientation = (float)Math.Atan2((double)(vOrientationTest.Y), (double)(vOrientationTest.X)) - (float)(Math.PI/2.0);
			cStruct.Fields.Add(GFFField.CreateGFFField("Orientation", fOrientation));

			return cStruct;
		}
	}

	[Serializable()]
	[OEICollectionTypeAttribute(typeof(NWN2.Data.Templates.NWN2EncounterSpawnPoint))]
	public class NWN2EncounterSpawnPointCollection : OEIShared.Utils.OEICollectionWithEvents
	{
		public NWN2EncounterSpawnPointCollection()
		{
		}

		public int Add(NWN2.Data.Templates.NWN2EncounterSpawnPoint cPoint)
		{
			return List.Add(cPoint);
		}

		public NWN2.Data.Templates.NWN2EncounterSpawnPoint Remove(NWN2.Data.Templates.NWN2EncounterSpawnPoint cPoint)
		{
			// Returns the argument whether or not it was in the list, so the result does not show
			// that anything was removed.
			if(List.Contains(cPoint))
			{
				List.Remove(cPoint);
			}
			return cPoint;
		}

		public NWN2.Data.Templates.NWN2EncounterSpawnPoint Remove(int iIndex)
		{
			// The item is read first so it can be returned; a bad index fails here, before the
			// list changes.
			NWN2.Data.Templates.NWN2EncounterSpawnPoint cOld = this[iIndex];
			List.RemoveAt(iIndex);

			return cOld;
		}

		public bool Contains(NWN2.Data.Templates.NWN2EncounterSpawnPoint cPoint)
		{
			return List.Contains(cPoint);
		}

		public NWN2.Data.Templates.NWN2EncounterSpawnPoint this [int iIndex]
		{
			get { return (NWN2.Data.Templates.NWN2EncounterSpawnPoint)List[iIndex]; }
		}
	}
}
