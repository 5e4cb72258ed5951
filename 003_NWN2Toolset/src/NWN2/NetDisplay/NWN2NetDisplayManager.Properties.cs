/*
 * Extends the network display manager with access to the instance and selection filters, a table
 * of creature body-piece slots, handling for edited display objects and per-update redraw
 * requests. When a display object is modified, its position is copied back into the toolset
 * instance held in its Tag. For triggers and encounters, the polygon shape is copied back as well.
 * A moved start location is written into the module's entry position. Update runs the base update
 * before asking the renderer to redraw.
 */
namespace NWN2Toolset.NWN2.NetDisplay
{
    #region Namespaces

    using Microsoft.DirectX;
    using NWN2Toolset.NWN2.Data;
    using NWN2Toolset.NWN2.Data.Blueprints;
    using NWN2Toolset.NWN2.Data.Instances;
    using NWN2Toolset.NWN2.Data.TypedCollections;
    using NWN2Toolset.NWN2.IO;
    using NWN2Toolset.NWN2.Views;
    using OEIShared.IO;
    using OEIShared.NetDisplay;
    using OEIShared.UI;
    using OEIShared.Utils;
    using OEILocalization;
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using Demeanor;

    #endregion

    public partial class NWN2NetDisplayManager : SynchronousNetDisplayManager,
                                         IDisposable
    {
        #region Public Properties

        /// <summary>
        /// Returns null if the shared NetDisplayManager.Instance is not an NWN2NetDisplayManager,
        /// because the cast uses as.
        /// </summary>
        public new static NWN2NetDisplayManager Instance
        {
            get { return NetDisplayManager.Instance as NWN2NetDisplayManager; }
        }

        /// <summary>
        /// The getter reads the value kept in the graphics preferences, not a field of this class,
        /// while the setter goes through SetInstanceFilter, so a set value is seen by the getter
        /// only once it reaches those preferences.
        /// </summary>
        public NWN2InstanceFilter InstanceFilter
        {
            get
            {
                return NWN2ToolsetPreferences.Instance.Graphics.InstanceFilter;
            }
            set
            {
                SetInstanceFilter( value );
            }
        }

        /// <summary>
        /// Unlike InstanceFilter, this reads the m_InstanceFilter field and writes through
        /// SetFilter.
        /// </summary>
        public NWN2InstanceFilter SelectionFilter
        {
            get
            {
                return m_InstanceFilter;
            }
            set
            {
                SetFilter( value );
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Each entry pairs a body-piece slot with a name suffix, a mandatory flag and the
        /// animatable slot it belongs to; Helm, Belt and Cloak are the entries marked not
        /// mandatory, and Cloak is the only one attached to the Cloak animatable slot rather than
        /// Body.
        /// </summary>
        private static NWN2CreaturePacketNameSlotTuple[] creaturePacketNameSlots = new NWN2CreaturePacketNameSlotTuple[]
        {
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Body, StringEncryptor.ᐁ("ᓈᒫᓘᓍᓢ"), true, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Helm, StringEncryptor.ᐁ("ᓈᒱᓎᓕᓖ"), false, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Gloves, StringEncryptor.ᐁ("ᓈᒰᓕᓘᓟᓎᓜ"), true, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Boots, StringEncryptor.ᐁ("ᓈᒫᓘᓘᓝᓜ"), true, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Belt, StringEncryptor.ᐁ("ᓈᒫᓎᓕᓝ"), false, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Extra1, StringEncryptor.ᐁ("ᓈᒮᓡᓝᓛᓊᒪ"), true, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Extra2, StringEncryptor.ᐁ("ᓈᒮᓡᓝᓛᓊᒫ"), true, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Extra3, StringEncryptor.ᐁ("ᓈᒮᓡᓝᓛᓊᒬ"), true, NWN2_GameModelEnums.NWN2_AnimatableSlot.Body ),
            new NWN2CreaturePacketNameSlotTuple( NWN2_GameModelEnums.NWN2_BodyPieceSlot.Cloak, StringEncryptor.ᐁ("ᓈᒬᓕᓘᓊᓔ"), false, NWN2_GameModelEnums.NWN2_AnimatableSlot.Cloak )
        };
        #endregion

        #region Private Methods

        /// <summary>
        /// Handles a changed display object in two independent steps: the start location check,
        /// which does not return early, then the situated-instance sync.
        /// </summary>
        private void OnObjectModified( NetDisplayObject theObject )
        {
            NWN2AreaViewer vwr = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;

            // Applies only when the edited object is the start location of the currently active
            // area viewer.
            if ( (vwr != null) && (vwr.StartLocation != null) && (vwr.StartLocation == theObject) )
            {
                NWN2GameModule module = vwr.Area.Module as NWN2GameModule;

                if ( (module != null) && (module.ModuleInfo != null) )
                {
                    // The module entry position follows the moved marker, and the marker copies
                    // the object's position and orientation.
                    module.ModuleInfo.EntryPosition = theObject.Position;
                    vwr.StartLocation.Position = theObject.Position;
                    vwr.StartLocation.Orientation = theObject.Orientation;
                }
            }

            INWN2SituatedInstance instance = theObject.Tag as INWN2SituatedInstance;

            // Objects whose Tag holds no situated instance stop here, after the start location
            // step has already run.
            if ( instance == null )
                return;

            instance.SyncPosition( theObject.Position );

            if ( instance is NWN2TriggerInstance )
            {
                NWN2TriggerInstance trigger = instance as NWN2TriggerInstance;

                // Geometry is cleared and refilled in vertex-list order, so the trigger's outline
                // matches the edited polygon, including added or removed vertices; the object is
                // treated as a NetDisplayPolygon here.
                trigger.Geometry.Clear();
                foreach ( Vector3 vec in (theObject as NetDisplayPolygon).VertexList )
                    trigger.Geometry.Add( vec );
            }
            else if ( instance is NWN2EncounterInstance )
            {
                NWN2EncounterInstance encounter = instance as NWN2EncounterInstance;

                // Encounters get the same clear-and-refill treatment as triggers.
                encounter.Geometry.Clear();
                foreach ( Vector3 vec in (theObject as NetDisplayPolygon).VertexList )
                    encounter.Geometry.Add( vec );
            }
        }
        #endregion
        /// <summary>
        /// Requests a redraw each update, but not while a threaded progress dialog is running, and
        /// not before the renderer thread has set renderer.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (renderer != null)
            {
                if (ThreadedProgressDialog.RunningInstance == null)
                {
                    renderer.SetRenderFlag();
                }
            }

		}


    }
}
