/*
 * Models one connector in a conversation tree: a node that points at a conversation line, either
 * owning it or, as a link, reusing a line owned by another connector. Most editable properties
 * forward to that line and fall back to fixed defaults when none is attached. CreateFromStruct
 * builds a connector without a line, and FixupIndex then turns the stored list index into a line;
 * SaveToStruct writes the stored index, which UnfixupIndex refreshes from the line's current
 * position. Links are detached to a recorded connector ID by UnfixupLink and reattached by
 * FixupLink, and Replicate runs both around a serialization clone. OnChanged reports edits to the
 * link comment, the show-once setting and the camera info.
 */
using System;
using System.Collections.Generic;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using System.ComponentModel;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using ManagedElectron;
using GlacialComponents.Controls.GlacialTreeList;
using System.Drawing.Design;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
    /// <summary>
    /// A non-link connector becomes its line's OwningConnector in FixupIndex. A link connector
    /// (Link true) holds the same line object as that owner, so edits made through either one reach
    /// the same line.
    /// </summary>
    [Serializable]
    [GroupEnabler("Type", false, NWN2ConversationConnectorType.Reply, new string[] { "Speaker" })]
    [GroupEnabler("Link", true, false, new string[] { "Conditions", "Actions", "CameraInfo" })]
    [GroupEnabler("Speaker", false, "", new string[] { "SpeakerAppearance", "SpeakerHeadVariation", "SpeakerGender" })]
    [DefaultProperty("Text")]
    [TypeConverter( typeof( GroupEnablerTypeConverter ) )]
    public class NWN2ConversationConnector
    {
        public NWN2ConversationConnector()
        {
            // Each connector gets its own camera info, and this handler relays its changes through
            // OnChanged. The CameraInfo setter does not hook a replacement, so CreateFromStruct
            // subscribes to the one it loads itself.
            m_cCameraInfo = new NWN2ConversationCameraInfo();
            m_cCameraInfo.OnChanged += new NWN2ConversationCameraInfo.OnChangeEventHandler(CameraInfoOnChanged);
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_LinkComment" )]
        [BrowsableAttribute( false )]
        public NWN2ConditionalFunctorCollection Conditions
        {
            get
            {
                // Unlinked connectors, and links whose line is not yet attached or has no owner,
                // use their own list.
                if (m_bLink == false || m_cLine == null || m_cLine.OwningConnector == null)
                {
                    return m_cConditions;
                }
                // A resolved link reports its owner's conditions. SaveToStruct reads this
                // property, so a link also writes the owner's conditions, while the setter only
                // replaces this connector's own list.
                if (m_cLine.OwningConnector != this)
                {
                    return m_cLine.OwningConnector.Conditions;
                }
                return m_cConditions;
            }
            
            set
            {
                m_cConditions = value;
            }
        }

        [BrowsableAttribute( false )]
        public bool Link
        {
            get
            {
                // Saved as the GFF byte "Not". True means this connector reuses a line owned by
                // another connector instead of owning it.
                return m_bLink;
            }
            set
            {
                m_bLink = value;
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_ShowOnce")]
        public string LinkComment
        {
            get 
            {
                return m_strLinkComment;
            }
            set 
            {
                // Kept in the GFF data only while Link is true; CreateFromStruct and SaveToStruct
                // both skip it for owned lines.
                m_strLinkComment = value;
                // Only this setter, ShowOnce and camera changes raise OnChanged; the
                // line-forwarding properties further down do not.
                if (OnChanged != null)
                {
                    OnChanged();
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_CameraInfo" )]
        public NWN2ConversationShowOnceType ShowOnce
        {
            get
            {
                return m_eShowOnce;
            }
            set
            {
                // Stored in GFF as the int "Logic", which holds the enum's raw number.
                m_eShowOnce = value;
                if (OnChanged != null)
                {
                    OnChanged();
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_CameraInfo" )]
        public NWN2ConversationCameraInfo CameraInfo
        {
            get
            {
                return m_cCameraInfo;
            }
            set
            {
                // A camera info assigned here does not get the OnChanged relay.
                m_cCameraInfo = value;
            }
        }


        [BrowsableAttribute( false )]
        public NWN2ConversationConnector Parent
        {
            get
            {
                return m_cParent;
            }
            set
            {
                // Assigned by FixUpMQNParents from the owning line's children.
                m_cParent = value;
            }
        }

        [BrowsableAttribute( false )]
        public NWN2ConversationLine Line
        {
            get
            {
                return m_cLine;
            }
            set
            {
                m_cLine = value;
            }
        }

        [BrowsableAttribute( false )]
        public NWN2ConversationConnectorID ConnectorID
        {
            get
            {
                // Read-only here. Each connector starts with a fresh ID whose conversation hash is
                // 0, and RenumberIDsRecursive is the only place this class replaces it.
                return m_cConnectorID;
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Animation" )]
        public NWN2_ConversationAnimType Animation
        {
            get
            {
                // This and the following properties forward to the attached line. With no line,
                // the getter returns a fixed default and the setter drops the value. The two
                // animation enums convert by numeric value, so their numbering has to match.
                if (m_cLine != null)
                {
                    return (NWN2_ConversationAnimType)m_cLine.Animation;
                }
                return (NWN2_ConversationAnimType)0;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Animation = (NWN2_AnimType)value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Comment" )]
        public string Comment
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Comment;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Comment = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Delay" )]
        public float Delay
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Delay;
                }
                return 0.0f;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Delay = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Quest" )]
        public NWN2QuestTuple Quest
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Quest;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Quest = value;
                }
            }
        }
        
        [BrowsableAttribute( false )]
        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" )]
        public NWN2ScriptFunctorCollection Actions
        {
            get
            {
                if (m_cLine != null)
                {
                    // Returns the line's own collection, so a link and its owner share actions,
                    // unlike Conditions, which each connector holds itself.
                    return m_cLine.Actions;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Actions = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Sound" )]
        [ResourceEntry("WAV")]
        public IResourceEntry Sound
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Sound;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Sound = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
        [ResourceEntry("TGA")]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_TGAToDisplay" )]
        public IResourceEntry TGAToDisplay
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.TGAToDisplay;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.TGAToDisplay = value;
                }
            }
        }

        [RefreshPropertiesAttribute( RefreshProperties.All )]
        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [Editor( typeof( OEITagUITypeEditor ), typeof( UITypeEditor ) )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Speaker" )]
        public string Speaker
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Speaker;
                }
                return string.Empty;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Speaker = value;
                }
            }
        }

        [RefreshPropertiesAttribute( RefreshProperties.All )]
        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        public float VOPadding
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.VOPadding;
                }
                // Defaults used without a line: 0.5 here, head variation 1, gender Male, empty
                // strings for speaker and listener, and null for the reference-typed properties.
                return 0.5f;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.VOPadding = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_SpeakerAppearance" )]
        public TwoDAReference SpeakerAppearance
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.SpeakerAppearance;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.SpeakerAppearance = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_SpeakerHeadVariation" )]
        public int SpeakerHeadVariation
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.SpeakerHeadVariation;
                }
                return 1;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.SpeakerHeadVariation = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_SpeakerGender" )]
        public CreatureGender SpeakerGender
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.SpeakerGender;
                }
                return CreatureGender.Male;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.SpeakerGender = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_NeedsVO" )]
        public bool NeedsVO
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.NeedsVO;
                }
                return false;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.NeedsVO = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_VONeedsToBeRecorded" )]
        public bool VONeedsToBeRecorded
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.VONeedsToBeRecorded;
                }
                return false;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.VONeedsToBeRecorded = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Listener" )]
        [Editor( typeof( OEITagUITypeEditor ), typeof( UITypeEditor ) )]
        public string Listener
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Listener;
                }
                return string.Empty;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Listener = value;
                }
            }
        }

        [OEICategory( typeof( NWN2ToolsetResourceDummy ), "Line" )]
        [OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_ConversationData_NWN2ConversationConnector_Text" )]
        public OEIExoLocString Text
        {
            get
            {
                if (m_cLine != null)
                {
                    return m_cLine.Text;
                }
                return null;
            }
            set
            {
                if (m_cLine != null)
                {
                    m_cLine.Text = value;
                }
            }
        }

        [BrowsableAttribute( false )]
        public GTLTreeNode TreeNode
        {
            // The tree node is NonSerialized and so is left out of serialized copies.
            get { return m_sTreeNode; }
            set { m_sTreeNode = value; }
        }

        [BrowsableAttribute( false )]
        public bool AutomaticallyCreated
        {
            get { return m_bAutomaticallyCreated; }
            // Persisted as "CreatedByGenerator" only when true; a missing field loads as false.
            set { m_bAutomaticallyCreated = value; }
        }

        private void CameraInfoOnChanged()
        {
            if (OnChanged != null)
            {
                OnChanged();
            }
        }

        [RefreshPropertiesAttribute( RefreshProperties.All )]
        [BrowsableAttribute( false )]
        public NWN2ConversationConnectorType Type
        {
            get { return m_eType; }
            set { m_eType = value; }
        }

        public delegate void OnChangeEventHandler();
        // NonSerialized, so a serialized copy starts with no subscribers. Every raiser checks for
        // null before invoking.
        [NonSerialized]
        [BrowsableAttribute( false )]
        public OnChangeEventHandler OnChanged;

        public static NWN2ConversationConnector CreateFromStruct(GFFStruct cStruct, NWN2ConversationConnectorType eType)
        {
            // The new connector has no line yet; FixupIndex attaches one from m_uiIndex.
            NWN2ConversationConnector cThis = new NWN2ConversationConnector();

            cThis.m_eType = eType;

            // A single "Script" resref, when present, becomes the first condition, ahead of the
            // "AllConditions" entries. SaveToStruct writes every condition back under
            // "AllConditions" only.
            if (cStruct.Contains("Script"))
            {             
                NWN2ConditionalFunctor cFunctor = new NWN2ConditionalFunctor();
                cFunctor.Script = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("Script"), BWResourceTypes.GetResourceType("NCS"));
                cThis.m_cConditions.Add(cFunctor);
            }


            GFFList cList = cStruct.GetListSafe("AllConditions");
            foreach (GFFStruct cSubStruct in cList.StructList)
            {
                cThis.m_cConditions.Add(NWN2ConditionalFunctor.CreateFromStruct(cSubStruct));
            }

            cThis.m_uiIndex = cStruct.GetDwordSafe("Index", 0u);
            // Any nonzero "Not" byte marks a link, for example 1 or 255.
            cThis.m_bLink = (cStruct.GetByteSafe("Not", 0) == 0) ? false : true;

            if (cThis.Link == true)
            {
                cThis.m_strLinkComment = cStruct.GetStringSafe("Comment");
            }

            // ShowOnce goes through its setter, but OnChanged is still null on this new object, so
            // nothing is notified.
            cThis.ShowOnce = (NWN2ConversationShowOnceType)cStruct.GetIntSafe("Logic", 0);
            // Replaces the camera info made by the constructor, so the relay has to be attached
            // again to the loaded one.
            cThis.CameraInfo = NWN2ConversationCameraInfo.CreateFromStruct(cStruct.GetStructSafe("CameraInfo"));
            cThis.CameraInfo.OnChanged += new NWN2ConversationCameraInfo.OnChangeEventHandler(cThis.CameraInfoOnChanged);

            cThis.m_bAutomaticallyCreated = (cStruct.GetByteSafe("CreatedByGenerator", 0) == 0) ? false : true;

            return cThis;
        }

        public GFFStruct SaveToStruct()
        {
            GFFStruct cThis = new GFFStruct();
            GFFList cList = new GFFList();
            // Enumerates the Conditions property, so a resolved link writes its owner's
            // conditions.
            foreach (NWN2ConditionalFunctor cFunctor in Conditions)
            {
                cList.StructList.Add(cFunctor.SaveToStruct());
            }
            cThis.Fields.Add(GFFField.CreateGFFField("AllConditions", cList));
            // m_uiIndex is written as stored. It matches the line's current list position only
            // after UnfixupIndex has run.
            cThis.Fields.Add(GFFField.CreateGFFField("Index", m_uiIndex));
            cThis.Fields.Add(GFFField.CreateGFFField("Not", (byte)(m_bLink ? 1 : 0)));
            
            if (Link == true)
            {
                cThis.Fields.Add(GFFField.CreateGFFField("Comment", m_strLinkComment));
            }

            cThis.Fields.Add(GFFField.CreateGFFField("Logic", (int)ShowOnce));

            cThis.Fields.Add(GFFField.CreateGFFField("CameraInfo", CameraInfo.SaveToStruct()));

            if (m_bAutomaticallyCreated == true)
            {
                cThis.Fields.Add(GFFField.CreateGFFField("CreatedByGenerator", (byte)(1)));
            }

            return cThis;
        }

        public static NWN2ConversationConnector Replicate(NWN2ConversationConnector cConnector, NWN2GameConversation cConversation, bool bFixupLinks)
        {
            // With bFixupLinks true, link connectors in the subtree drop their shared line and
            // keep only the recorded target ID, so the clone does not copy lines owned elsewhere.
            cConnector.UnfixupLinkRecursive(bFixupLinks);

            NWN2ConversationConnector retVal = CommonUtils.SerializationClone(cConnector) as NWN2ConversationConnector;

            // Restores the original's links, with the clone's subtree as the peers in which
            // targets can also be found. The clone is returned with its recorded link IDs still
            // set and, when lines were removed, with line-less links.
            cConnector.FixupLinkRecursive(cConversation, NWN2ConversationConnectorCollection.FromSubtree(retVal));

            return retVal;
        }

        public bool FixupIndex(NWN2ConversationLineCollection cEntries, NWN2ConversationLineCollection cReplies)
        {
            bool bRetVal = true;
            // Reply connectors index the replies list; Entry, StartingEntry and any other type
            // index the entries list.
            if (m_eType == NWN2ConversationConnectorType.Reply)
            {
                // Example: m_uiIndex 3 with 3 replies fails the Count > index test, so the method
                // returns false and leaves m_cLine as it was.
                if (cReplies.Count > m_uiIndex)
                {
                    m_cLine = cReplies[(int)m_uiIndex];
                }
                else
                {
                    bRetVal = false;
                }
            }
            else
            {
                if (cEntries.Count > m_uiIndex)
                {
                    m_cLine = cEntries[(int)m_uiIndex];
                }
                else
                {
                    bRetVal = false;
                }
            }
            // Only a non-link claims ownership. A link leaves the line's OwningConnector pointing
            // at the connector that owns it.
            if (m_bLink == false)
            {
                if (m_cLine != null)
                {
                    m_cLine.OwningConnector = this;
                }
            }
            return bRetVal;
        }

        public void UnfixupIndex(NWN2ConversationLineCollection cEntries, NWN2ConversationLineCollection cReplies)
        {
            if (m_eType == NWN2ConversationConnectorType.Reply)
            {
                // If the line is not in the list, IndexOf's -1 casts to uint.MaxValue
                // (4294967295), which FixupIndex then rejects as out of range.
                m_uiIndex = (uint)cReplies.IndexOf(m_cLine);
            }
            else
            {
                m_uiIndex = (uint)cEntries.IndexOf(m_cLine);
            }
        }

        internal void FixUpMQNParents(bool bRecursive)
        {
            // Without a line there are no children to reparent.
            if (m_cLine == null)
            {
                return;
            }
            foreach (NWN2ConversationConnector c in m_cLine.Children)
            {
                c.Parent = this;
                // Only owned subtrees are descended. A link child's line is reached through its
                // owner, so a link pointing back up the tree cannot recurse forever.
                if (bRecursive && c.Link == false)
                {
                    c.FixUpMQNParents(bRecursive);
                }
            }
        }

        public void UnfixupLinkRecursive(bool bRemoveLines)
        {
            UnfixupLink(bRemoveLines);
            // Link children are unfixed by their parent's loop but not entered, so each owned
            // line's children are visited once.
            if (this.Link == false)
            {
                foreach (NWN2ConversationConnector cChild in this.Line.Children)
                {
                    cChild.UnfixupLinkRecursive(bRemoveLines);
                }
            }
        }

        // Records the owning connector's ID so FixupLink can later find the shared line again. A line
        // that no connector owns is dropped, and FixupLinkRecursive then removes the link.
        public void UnfixupLink(bool bRemoveLines)
        {
            if (this.Line.OwningConnector == null)
            {
                m_cLine = null;
                return;
            }
            // For an owned line this records the connector's own ID. For a link it records the
            // owner's ID, which is the target FixupLink looks up.
            m_cLinkedConnectorID = this.Line.OwningConnector.ConnectorID;
            if (this.Link == true)
            {
                // bRemoveLines affects only links; an owner keeps its line.
                if (bRemoveLines)
                {
                    m_cLine = null;
                }
            }
        }

        public bool FixupLinkRecursive(NWN2GameConversation cConversation, NWN2ConversationConnectorCollection cPeers)
        {
            // A link reports whether it can be resolved, and its parent removes it from the line's
            // children if not.
            if (this.Link == true)
            {
                if (CanFixupLink(cConversation, cPeers))
                {
                    FixupLink(cConversation, cPeers);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                NWN2ConversationConnectorCollection cToRemove = new NWN2ConversationConnectorCollection();
                // Failures are collected first and removed after the loop, so Children is not
                // changed while it is being enumerated.
                foreach (NWN2ConversationConnector cChild in this.Line.Children)
                {
                    if (!cChild.FixupLinkRecursive(cConversation, cPeers))
                    {
                        cToRemove.Add(cChild);
                    }
                }
                foreach (NWN2ConversationConnector cRemove in cToRemove)
                {
                    this.Line.Children.Remove(cRemove);
                }
                // An owner clears its recorded ID once its subtree is done; links keep theirs.
                m_cLinkedConnectorID = null;
                return true;
            }
        }

        // A link resolves if it recorded a target that came from this conversation or can be found
        // under another connector in cPeers.
        private bool CanFixupLink(NWN2GameConversation cConversation, NWN2ConversationConnectorCollection cPeers)
        {
            if (this.m_cLinkedConnectorID == null)
            {
                return false;
            }
            // A matching hash counts as resolvable without looking the connector up.
            if (this.m_cLinkedConnectorID.ConversationHash == cConversation.GetDataHashCode())
            {
                return true;
            }

            foreach (NWN2ConversationConnector cPeer in cPeers)
            {
                // The cPeer != this test keeps a link from matching inside its own subtree, since
                // FindChildByConnectorID tests its start node first.
                if (cPeer != this && cPeer.FindChildByConnectorID(m_cLinkedConnectorID) != null)
                {
                    return true;
                }
            }
            return false;
        }

        public void FixupLink(NWN2GameConversation cConversation, NWN2ConversationConnectorCollection cPeers)
        {
            if (!this.Link)
            {
                return;
            }

            // The conversation is searched first by ID and hash, and the peers are the fallback.
            // If neither finds the target, m_cLine stays as it was, which is null when UnfixupLink
            // removed it.
            NWN2ConversationConnector cOtherHalf = cConversation.GetConnectorByHash(m_cLinkedConnectorID.ID, m_cLinkedConnectorID.ConversationHash);
            if (cOtherHalf != null)
            {
                m_cLine = cOtherHalf.Line;
                return;
            }
            else
            {
                foreach (NWN2ConversationConnector cPeer in cPeers)
                {
                    if (cPeer != this)
                    {
                        NWN2ConversationConnector cOtherMQN = cPeer.FindChildByConnectorID(m_cLinkedConnectorID);
                        if (cOtherMQN != null)
                        {
                            m_cLine = cOtherMQN.Line;
                            return;
                        }
                    }
                }
            }
        }

        public void RenumberIDsRecursive(NWN2GameConversation cConversation)
        {
            // This connector, link or not, gets a new ID stamped with the conversation's data
            // hash; descent continues only through owned lines.
            m_cConnectorID = new NWN2ConversationConnectorID(cConversation);
            if (!Link)
            {
                foreach (NWN2ConversationConnector cConnector in Line.Children)
                {
                    cConnector.RenumberIDsRecursive(cConversation);
                }
            }
        }

        public bool IsChildOf(NWN2ConversationConnector cConnector)
        {
            // Connectors from different conversations are never related, and this hash check
            // repeats at each level of the recursion.
            if (ConnectorID.ConversationHash != cConnector.ConnectorID.ConversationHash)
            {
                return false;
            }
            // A connector counts as a child of itself. Example: if A owns a line whose children
            // include B, then B.IsChildOf(A) is true.
            if (this == cConnector)
            {
                return true;
            }
            // Only owned lines are searched, so a connector reachable only through a link does not
            // count.
            if (cConnector.Link == false)
            {
                foreach (NWN2ConversationConnector cChild in cConnector.Line.Children)
                {
                    if (IsChildOf(cChild))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsCompatibleChild(NWN2ConversationConnector cTest)
        {
            // Replies take Entry or StartingEntry children; every other parent type takes only
            // Reply children.
            if (Type == NWN2ConversationConnectorType.Reply)
            {
                if (cTest.Type != NWN2ConversationConnectorType.Entry && cTest.Type != NWN2ConversationConnectorType.StartingEntry)
                {
                    return false;
                }
            }
            else
            {
                if (cTest.Type != NWN2ConversationConnectorType.Reply)
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsCompatibleWithMQN(NWN2ConversationLine cMQN)
        {
            // Passes when this connector and the line's owning connector are on the same side,
            // entries (including StartingEntry) or replies. cMQN needs an OwningConnector for this
            // test.
            switch (Type)
            {
                case NWN2ConversationConnectorType.Entry:
                case NWN2ConversationConnectorType.StartingEntry:
                    if ((cMQN.OwningConnector.Type == NWN2ConversationConnectorType.Entry || cMQN.OwningConnector.Type == NWN2ConversationConnectorType.StartingEntry))
                    {
                        return true;
                    }
                    break;
                case NWN2ConversationConnectorType.Reply:
                    if (cMQN.OwningConnector.Type == NWN2ConversationConnectorType.Reply)
                    {
                        return true;
                    }
                    break;
                // Any other connector type throws instead of returning false.
                default:
                    {
                        throw new Exception("NWN2ToolsetMainForm.IsCompatibleWithMQN");
                    }
            }
            return false;
        }

        private NWN2ConversationConnector FindChildByConnectorID(NWN2ConversationConnectorID cID)
        {
            // Depth-first search that includes this connector. Equals requires both the
            // conversation hash and the ID to match.
            if (m_cConnectorID.Equals(cID))
            {
                return this;
            }
            // Links and connectors without a line end the search, so only owned subtrees are
            // searched.
            if (this.Link || this.Line == null)
            {
                return null;
            }
            foreach (NWN2ConversationConnector cChild in this.Line.Children)
            {
                NWN2ConversationConnector cFound = cChild.FindChildByConnectorID(cID);
                if (cFound != null)
                {
                    return cFound;
                }
            }
            return null;
        }

        // Entry, StartingEntry or Reply. It selects which line list FixupIndex reads and which
        // child types IsCompatibleChild accepts.
        private NWN2ConversationConnectorType m_eType;


        [NonSerialized]
        private GTLTreeNode m_sTreeNode;

        // This connector's own conditions; see Conditions for how a link reads its owner's
        // instead.
        private NWN2ConditionalFunctorCollection m_cConditions = new NWN2ConditionalFunctorCollection();

        // Position of the line in the entries or replies list, as loaded or as last set by
        // UnfixupIndex.
        private uint m_uiIndex;
        
        private bool m_bLink;

        private string m_strLinkComment = string.Empty;

        private NWN2ConversationConnectorID m_cConnectorID = new NWN2ConversationConnectorID();

        // Set by UnfixupLink and read by CanFixupLink and FixupLink. While it is null, a link
        // cannot be resolved.
        private NWN2ConversationConnectorID m_cLinkedConnectorID;

        private NWN2ConversationShowOnceType m_eShowOnce;

        private NWN2ConversationConnector m_cParent;

        // Null until FixupIndex or FixupLink attaches a line; UnfixupLink can clear it again.
        private NWN2ConversationLine m_cLine;

        private bool m_bAutomaticallyCreated = false;

        private NWN2ConversationCameraInfo m_cCameraInfo;
    }
}
