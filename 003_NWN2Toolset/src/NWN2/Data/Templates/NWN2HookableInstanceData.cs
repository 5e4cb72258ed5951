/*
 * Records which hook point of which object an instance is attached to, and restores that link in
 * two steps. Saving writes the target's ObjectID GUID and the hook point's name. Loading only
 * stores that GUID and name in private fields. FixupHookedTo must run afterwards, once the
 * instance and tile collections exist, to turn them back into live HookedTo and HookedToPoint
 * references.
 */
using System;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable]
    public class NWN2HookableInstanceData
    {
        public NWN2HookableInstanceData()
        {
        }
        #region Save / Load

        /// <summary>
        /// Writes nothing when the object is not hooked. Only instances and area tiles can supply
        /// the GUID; any other container type throws.
        /// </summary>
        public void SaveEverythingIntoGFFStruct ( GFFStruct cStruct, bool bIsBlueprint )
        {

            if ( this.HookedTo == null )
            {
                return;
            }

            NWN2Toolset.NWN2.Data.Instances.INWN2Instance cInstance = this.HookedTo as NWN2Toolset.NWN2.Data.Instances.INWN2Instance;
            Guid clGuid;
            if ( cInstance != null )
            {
                clGuid = cInstance.ObjectID;
            }
            else if ( this.HookedTo is NWN2GameAreaTileData )
            {
                NWN2GameAreaTileData clTmp = this.HookedTo as NWN2GameAreaTileData;
                clGuid = clTmp.ObjectID;
            }
            else
            {
                throw new Exception( "NWN2HookableInstanceData.SaveIntoGFFStruct fell through on object type" );
            }


            cStruct.Fields.Add( GFFField.CreateGFFField( "AttachObjectTo", clGuid.ToByteArray() ) );
            cStruct.Fields.Add( GFFField.CreateGFFField( "AttachPoint", this.HookedToPoint.Name ) );
        }

        public void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint, ushort usResourceType )
        {
            if ( bIsBlueprint )
            {
                return;
            }

            // Reset first, so reloading an object without the field does not keep an earlier
            // request to attach.
            m_bWantsAttach = false;

            GFFField cAttachTo = cStruct.GetFieldSafe( "AttachObjectTo" );

            // Only a Void (raw byte) field is read as the GUID; a field of any other type leaves
            // the request off.
            if ( cAttachTo.Type == GFFFieldType.Void )
            {
                m_guidReference = new Guid( cAttachTo.Value as byte[] );
                m_bWantsAttach = true;
            }

            m_strHookedToPoint = cStruct.GetStringSafe( "AttachPoint" );
        }

		/// <summary>
		/// Looks the saved GUID up among instances first and, if that yields no hook point
		/// container, among tiles. The point is then found by its saved name in the target's
		/// HookPoints. If neither collection yields a container, HookedTo ends null.
		/// </summary>
		public void FixupHookedTo(
			Data.TypedCollections.NWN2InstanceCollection cInstances,
			Data.TypedCollections.NWN2GameAreaTileDataCollection cTiles
			)
		{
			if ( m_bWantsAttach )
			{
				this.HookedTo = cInstances[ m_guidReference ] as INWN2HookPointContainer;
				if ( this.HookedTo == null )
				{
					this.HookedTo = cTiles[ m_guidReference ];
				}
				if ( this.HookedTo != null )
				{
					this.HookedToPoint = (OEIHookPoint) this.HookedTo.HookPoints[ m_strHookedToPoint ];
				}
			}
		}
		#endregion

		#region Runtime Properties

		[NonSerialized]
		private INWN2HookPointContainer m_cHookedTo = null;

		public INWN2HookPointContainer HookedTo
		{
			get { return m_cHookedTo; }
			// Assigning null also resets HookedToPoint, so clearing the container does not leave
			// its old point behind.
			set { m_cHookedTo = value; if (HookedTo == null) { HookedToPoint = default(OEIHookPoint); } }
		}

		
		private OEIHookPoint m_cHookedToPoint;

		public OEIHookPoint HookedToPoint
		{
		    get { return m_cHookedToPoint; }
		    set { m_cHookedToPoint = value; }
		}


		// Calculated from disk.
		private bool m_bWantsAttach = false;
		private Guid m_guidReference = new Guid();
		private string m_strHookedToPoint = String.Empty;

		#endregion
	}
}
