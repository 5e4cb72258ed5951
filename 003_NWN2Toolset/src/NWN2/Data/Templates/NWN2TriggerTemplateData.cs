/*
 * Holds the editable properties of a trigger template as public fields and maps them to and from a
 * GFF struct. SaveIntoGFFStruct writes each field under a fixed label: flags become bytes 1 or 0,
 * table references become their row as a byte or 16-bit word, and scripts become resrefs.
 * LoadFromGFFStruct reads the same labels back and turns each script resref into an "ncs" resource
 * entry through ResourceManager. Several labels differ from the field names, for example
 * FactionId, LinkedToTag, LoadScreenID, OnObjEnter, OnObjExit, OnHeartbeatScript and Type. Both
 * methods must therefore be changed together.
 */
using System;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable]
    public class NWN2TriggerTemplateData
    {
        public bool                 AutoRemoveKey       = false;
        /// <summary>
        /// Saved only as a single-byte row index (RowByte), so rows above 255 cannot be stored.
        /// </summary>
        public TwoDAReference       Cursor              = new TwoDAReference("cursors", "0x", false);
        /// <summary>
        /// Default used only for a new object. When "DisarmDC" is missing on load, the value
        /// becomes 1, not 0.
        /// </summary>
        public byte                 DisarmDC            = 0;
        public uint                 FactionID           = 0;
        public float                HighlightHeight     = 0.0f;
        public string               LinkedTo            = string.Empty;
        /// <summary>
        /// Saved as a byte under the label "LinkedToTag".
        /// </summary>
        public DoorTransitionType   LinkedToType        = DoorTransitionType.NoLink;
        /// <summary>
        /// Saved as a 16-bit row index under "LoadScreenID".
        /// </summary>
        public TwoDAReference       LoadScreen          = new TwoDAReference("loadscreens", "BMPResRef", true);
        /// <summary>
        /// Script fields may be null. On save, SafeResRef supplies the resref for each, and on load
        /// each is looked up as a compiled "ncs" script.
        /// </summary>
        public IResourceEntry       OnClick             = null;
        public IResourceEntry       OnDisarm            = null;
        public IResourceEntry       OnTrapTriggered     = null;
        public IResourceEntry       OnHeartbeat         = null;
        public IResourceEntry       OnEnter             = null;
        public IResourceEntry       OnExit              = null;
        public IResourceEntry       OnUserDefined       = null;
        public bool                 TrapDetectable      = false;
        public byte                 TrapDetectDC        = 0;
        public bool                 TrapDisarmable      = false;
        public bool                 TrapFlag            = false;
        public bool                 TrapOneShot         = false;
        public bool                 PartyTransition     = false;
        /// <summary>
        /// Saved as a single-byte row index, like Cursor.
        /// </summary>
        public TwoDAReference       TrapType            = new TwoDAReference("traps", "pszTrapTexture", true);
        /// <summary>
        /// Saved as an int under the label "Type".
        /// </summary>
        public TriggerResultType    TriggerType         = TriggerResultType.Generic;
        /// <summary>
        /// Field default is false, but a struct lacking "TrapRecoverable" loads as true.
        /// </summary>
        public bool                 TrapRecoverable     = false;

        /// <summary>
        /// Appends fields to cStruct without clearing it, so the caller supplies a struct that does
        /// not already hold these labels. "KeyName" is always written as an empty string, and the
        /// load method never reads it back.
        /// </summary>
        public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // AutoRemoveKey
            cStruct.Fields.Add(GFFField.CreateGFFField("AutoRemoveKey",     (byte)((AutoRemoveKey) ? 1 : 0)));

            // Cursor
            cStruct.Fields.Add(GFFField.CreateGFFField("Cursor",            Cursor.RowByte));

            // DisarmDC
            cStruct.Fields.Add(GFFField.CreateGFFField("DisarmDC",          DisarmDC));

            // FactionId
            cStruct.Fields.Add(GFFField.CreateGFFField("FactionId",         FactionID));
            
            // HighlightHeight
            cStruct.Fields.Add(GFFField.CreateGFFField("HighlightHeight",   HighlightHeight));

            // KeyName
            cStruct.Fields.Add(GFFField.CreateGFFField("KeyName",           string.Empty));

            // LinkedTo
            cStruct.Fields.Add(GFFField.CreateGFFField("LinkedTo",          LinkedTo));

            // LinkedToTag
            cStruct.Fields.Add(GFFField.CreateGFFField("LinkedToTag",       (byte)LinkedToType));
            // LoadScreen
            cStruct.Fields.Add(GFFField.CreateGFFField("LoadScreenID",      LoadScreen.RowWORD));

            // OnClick
            cStruct.Fields.Add(GFFField.CreateGFFField("OnClick",           ResourceEntry.SafeResRef(OnClick)));

            // OnDisarm
            cStruct.Fields.Add(GFFField.CreateGFFField("OnDisarm",          ResourceEntry.SafeResRef(OnDisarm)));

            // OnTrapTriggered
            cStruct.Fields.Add(GFFField.CreateGFFField("OnTrapTriggered",   ResourceEntry.SafeResRef(OnTrapTriggered)));

            // OnHeartbeat
            cStruct.Fields.Add(GFFField.CreateGFFField("_OnHeartbeat",      (byte)0));
            // Only this script field is read back on load. The "_OnHeartbeat" byte is always
            // written as 0 and never read.
            cStruct.Fields.Add(GFFField.CreateGFFField("OnHeartbeatScript", ResourceEntry.SafeResRef(OnHeartbeat)));

            // OnEnter
            cStruct.Fields.Add(GFFField.CreateGFFField("OnObjEnter",        ResourceEntry.SafeResRef(OnEnter)));

            // OnExit
            cStruct.Fields.Add(GFFField.CreateGFFField("OnObjExit",         ResourceEntry.SafeResRef(OnExit)));

            // OnUserDefined
            cStruct.Fields.Add(GFFField.CreateGFFField("OnUserDefined",     ResourceEntry.SafeResRef(OnUserDefined)));

            // TrapDetectable
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapDetectable",    (byte)((TrapDetectable) ? 1 : 0)));

            // TrapDetectDC
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapDetectDC",      TrapDetectDC));
            
            // TrapDisarmable
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapDisarmable",    (byte)((TrapDisarmable) ? 1 : 0)));

            // TrapFlag
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapFlag",          (byte)((TrapFlag) ? 1 : 0)));

            // TrapOneShot
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapOneShot",       (byte)((TrapOneShot) ? 1 : 0)));

            // TrapType
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapType",          TrapType.RowByte));

            // Type
            cStruct.Fields.Add(GFFField.CreateGFFField("Type",              (int)TriggerType));
            
            // TrapRecoverable
            cStruct.Fields.Add(GFFField.CreateGFFField("TrapRecoverable",    (byte)((TrapRecoverable) ? 1 : 0)));

            // PartyTransition
            cStruct.Fields.Add(GFFField.CreateGFFField("PartyTransition",    (PartyTransition) ? 1 : 0));
        }

        /// <summary>
        /// Overwrites every field from cStruct. When a label is missing, most values fall back to 0
        /// or false, but DisarmDC falls back to 1 and TrapRecoverable to true.
        /// </summary>
        public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // Any nonzero byte reads as true, so the 1/0 written by save round-trips. A stored 5
            // would also load as true.
            AutoRemoveKey    = (cStruct.GetByteSafe("AutoRemoveKey",     0) != 0);

            Cursor.RowByte   = cStruct.GetByteSafe("Cursor",             0);

            DisarmDC         = cStruct.GetByteSafe("DisarmDC",           1);

            FactionID        = cStruct.GetDwordSafe("FactionId",         0);

            HighlightHeight  = cStruct.GetFloatSafe("HighlightHeight",   0.0f);
        
            LinkedTo         = cStruct.GetStringSafe("LinkedTo");

            // The byte is cast straight to the enum, so a value with no named member is kept as
            // that raw number.
            LinkedToType     = (DoorTransitionType) cStruct.GetByteSafe("LinkedToTag", 0);

            // Reads the 16-bit row written from RowWORD. For example, a stored 300 restores row
            // 300, which a byte field could not hold.
            LoadScreen.RowWORD = cStruct.GetWordSafe("LoadScreenID",     0);

            // Pairs the resref with the "ncs" resource type, so only compiled script entries are
            // resolved.
            OnClick          = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnClick"),           BWResourceTypes.GetResourceType("ncs"));

            OnDisarm         = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnDisarm"),          BWResourceTypes.GetResourceType("ncs"));

            OnTrapTriggered  = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnTrapTriggered"),   BWResourceTypes.GetResourceType("ncs"));

            OnHeartbeat      = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnHeartbeatScript"), BWResourceTypes.GetResourceType("ncs"));

            OnEnter          = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnObjEnter"),        BWResourceTypes.GetResourceType("ncs"));

            OnExit           = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnObjExit"),         BWResourceTypes.GetResourceType("ncs"));

            OnUserDefined    = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnUserDefined"),     BWResourceTypes.GetResourceType("ncs"));

            TrapDetectable   = (cStruct.GetByteSafe("TrapDetectable",    0) != 0);

            TrapDetectDC     = cStruct.GetByteSafe("TrapDetectDC",       0);

            TrapDisarmable   = (cStruct.GetByteSafe("TrapDisarmable",    0) != 0);

            TrapFlag         = (cStruct.GetByteSafe("TrapFlag",          0) != 0);

            TrapOneShot      = (cStruct.GetByteSafe("TrapOneShot",       0) != 0);

            TrapType.RowByte = cStruct.GetByteSafe("TrapType",           0);

            TriggerType      = (TriggerResultType) cStruct.GetIntSafe("Type",0);

            // Unlike the other flags, this one is written as an int, not a byte, so it is read
            // with GetIntSafe.
            PartyTransition  = (cStruct.GetIntSafe("PartyTransition", 0)!= 0) ;

            TrapRecoverable  = (cStruct.GetByteSafe("TrapRecoverable",   1) != 0);

        }
    }
}
