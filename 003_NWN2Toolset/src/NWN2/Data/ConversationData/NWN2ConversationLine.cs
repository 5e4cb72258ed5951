/*
 * Holds one conversation node (an entry or a reply line) with its text, speaker data, sound,
 * quest, script actions, per-tag animation data and voice-over export flags, and converts it to
 * and from a GFF struct. CreateFromStruct fills a new line from a struct and builds its child
 * connectors from the struct's connector list, and SaveToStruct writes the same fields back,
 * numbering child and anim structs by position. Most property setters raise OnChanged, and the
 * Speaker and Text setters also set the matching changed-since-export flag.
 * GenerateNewGUIDsRecursive collects old-to-new id pairs into a list that
 * FixupGUIDsAndMQNRecursive then applies to the same subtree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;



using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;

using ManagedElectron;

using Demeanor;

namespace NWN2Toolset.NWN2.Data.ConversationData {
	/// <summary>
	/// Summary description for NWN2ConversationLine.
	/// </summary>
	[Serializable]
	public class NWN2ConversationLine
	{
        #region Instance Data
        /// <summary>
        /// Chooses which connector list key is read and written and whether speaker and listener
        /// are stored; an entry's children are built as Reply connectors, a reply's children as
        /// Entry connectors.
        /// </summary>
        private bool bIsEntry;
        private NWN2_AnimType animAnimation = 0;
        private string sComment = string.Empty;
        /// <summary>
        /// Negative values stand for the all-ones dword: SaveToStruct writes 0xFFFFFFFF for any
        /// negative delay, and CreateFromStruct turns that dword back into -1f.
        /// </summary>
        private float fDelay;

        private NWN2QuestTuple quest = new NWN2QuestTuple();
        private NWN2ScriptFunctorCollection cActions = new NWN2ScriptFunctorCollection();
        private IResourceEntry soundSound;
        private string sSpeaker = string.Empty;
        /// <summary>
        /// Load uses the same 0.5 default when the padding field is absent.
        /// </summary>
        private float fVOPadding = 0.5f;
        /// <summary>
        /// Row is overwritten in the constructor and, for lines with a speaker, again when the
        /// struct carries the appearance field.
        /// </summary>
        private TwoDAReference refSpeakerAppearance = new TwoDAReference(StringEncryptor.ᐁ("ᓊᓙᓙᓎᓊᓛᓊᓗᓌᓎ"), StringEncryptor.ᐁ("ᒼᒽᒻᒲᒷᒰᓈᒻᒮᒯ"), true);
        /// <summary>
        /// Load falls back to this same value of 1 when the field is missing.
        /// </summary>
        private int nSpeakerHeadVariation = 1;
        private CreatureGender eSpeakerGender;
        private string sListener = string.Empty;
        private OEIExoLocString locstrText = new OEIExoLocString();
        /// <summary>
        /// Every new instance gets a fresh id; CreateFromStruct replaces it only when the stored
        /// field exists with type VOID, so a struct without it yields a new id on each load.
        /// </summary>
        private Guid sLineGuid = System.Guid.NewGuid();
        /// <summary>
        /// Guid.Empty means no link: SaveToStruct omits the field in that case, and a struct
        /// without the field leaves this Empty.
        /// </summary>
        private Guid sMainQuestionNodeLink = System.Guid.Empty;
        private bool bNeedsVO = false;
        private bool bVONeedsToBeRecored = false;

        private IResourceEntry mTGAToDisplay;

        /// <summary>
        /// These fields are used just to determine if we need to update the VO edit
        /// </summary>
        private bool bHasBeenExported = false;
        /// <summary>
        /// Set by the Text setter and, like the other two flags, stored only as a byte 1 when true.
        /// </summary>
        private bool bHasTextChangedSinceExport = false;
        /// <summary>
        /// Set by the Speaker setter.
        /// </summary>
        private bool bHasVODataChangedSinceExport = false;
        /// <summary>
        /// One record per tag, pairing a body and a facial animation index; values missing from a
        /// loaded struct become -1.
        /// </summary>
        [Serializable] 
        public class AnimData
        {
            public string sTag;
            public int nBodyAnim;
            public int nFacialAnim;
        }
        #endregion

        private NWN2ConversationConnectorCollection cChildren = new NWN2ConversationConnectorCollection();

        public delegate void OnChangeEventHandler();

        /// <summary>
        /// NonSerialized keeps handlers out of binary serialization of the line; Browsable(false)
        /// hides the delegate from property grids.
        /// </summary>
        [NonSerialized]
        [Browsable(false)]
        public OnChangeEventHandler OnChanged = null;

        /// <summary>
        /// Only read and written through OwningConnector; nothing in this class assigns it.
        /// </summary>
        private NWN2ConversationConnector myOwningConnector = null;


        public NWN2ConversationLine()
        {

            // Kept unless CreateFromStruct finds a speaker and the appearance field, so lines
            // without a speaker retain this row.
            refSpeakerAppearance.Row = 0x7FFFFFFF;
        }

        /// <summary>
        /// Builds a line from a GFF struct; bIsEntry decides which connector list and which speaker
        /// fields are read, and the struct's connectors become children of the opposite kind.
        /// </summary>
        public static NWN2ConversationLine CreateFromStruct(GFFStruct cStruct, bool bIsEntry)
        {
            NWN2ConversationLine newLine = new NWN2ConversationLine();

            newLine.bIsEntry = bIsEntry;
            // The dword is cast through Int32 before the enum cast, so a missing field gives
            // animation 0.
            newLine.animAnimation = (NWN2_AnimType)(Int32)cStruct.GetDwordSafe(StringEncryptor.ᐁ("ᒪᓗᓒᓖᓊᓝᓒᓘᓗ"), 0);
            newLine.sComment = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝ"));
            // The float delay field is preferred; the older dword field is read only when the
            // float one is absent.
            if( !cStruct.Contains(StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢᒯ")))
            {
                uint nDelay = cStruct.GetDwordSafe(StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢ"), 0);
                // Example: a stored 0xFFFFFFFF becomes -1f, while a stored 3 becomes 3.0f below.
                if( nDelay == 0xFFFFFFFF )
                {
                    newLine.fDelay = -1f;
                }
                else
                {
                    newLine.fDelay = (float)nDelay;
                }    
            }
            else
            {
                newLine.fDelay = cStruct.GetFloatSafe(StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢᒯ"), 0.0f);
            }        
            newLine.quest.Quest = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝ"));
            newLine.quest.Entry = cStruct.GetDwordSafe(StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝᒮᓗᓝᓛᓢ"), 0);
            
            // A single script field, when present, becomes the first action, and entries from the
            // functor list are appended after it.
            if( cStruct.Contains(StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝ")) )
            {
                NWN2ScriptFunctor sFunctor = new NWN2ScriptFunctor();
                sFunctor.Script = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝ")), BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒷᒼᒼ")));
                newLine.cActions.Add(sFunctor);
            }
            
            GFFList cFunctorList = cStruct.GetListSafe(StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒵᓒᓜᓝ"));
            foreach( GFFStruct cFunctorStruct in cFunctorList.StructList )
            {
                newLine.cActions.Add(NWN2ScriptFunctor.CreateFromStruct(cFunctorStruct));
            }

            
            // Assigned in both branches below, so the loop never sees null.
            GFFList cConnectorList = null;
            
            newLine.soundSound = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ")),BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᓀᒪᒿ")));
            newLine.locstrText = cStruct.GetExoLocStringSafe(StringEncryptor.ᐁ("ᒽᓎᓡᓝ"));
            // Only entries read speaker and listener; replies keep the empty defaults.
            if( bIsEntry )
            {
                newLine.sSpeaker = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛ"));
                newLine.sListener = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒵᓒᓜᓝᓎᓗᓎᓛ"));

                
                cConnectorList = cStruct.GetListSafe(StringEncryptor.ᐁ("ᒻᓎᓙᓕᓒᓎᓜᒵᓒᓜᓝ"));                
            }
            else
            {

                cConnectorList = cStruct.GetListSafe(StringEncryptor.ᐁ("ᒮᓗᓝᓛᓒᓎᓜᒵᓒᓜᓝ"));               
            }

            // Children keep the order of the struct list.
            foreach( GFFStruct cConnectorStruct in cConnectorList.StructList )
            {
                if( bIsEntry )
                {
                                        
                    newLine.cChildren.Add(NWN2ConversationConnector.CreateFromStruct(cConnectorStruct, NWN2ConversationConnectorType.Reply));                    
                }
                else
                {
                    
                    newLine.cChildren.Add(NWN2ConversationConnector.CreateFromStruct(cConnectorStruct, NWN2ConversationConnectorType.Entry));                    
                }
            }

            // The type check guards the byte[] cast; a field of another type is ignored and the
            // random id from the constructor stays.
            if( cStruct.Contains(StringEncryptor.ᐁ("ᒰᒾᒲᒭ")) &&
                cStruct[StringEncryptor.ᐁ("ᒰᒾᒲᒭ")].Type == GFFFieldType.VOID )
            {
                newLine.sLineGuid = new Guid((byte[])cStruct[StringEncryptor.ᐁ("ᒰᒾᒲᒭ")].Value);
            }

            if( cStruct.Contains(StringEncryptor.ᐁ("ᒶᒺᒷᒰᒾᒲᒭ")) &&
                cStruct[StringEncryptor.ᐁ("ᒶᒺᒷᒰᒾᒲᒭ")].Type == GFFFieldType.VOID )
            {
                newLine.sMainQuestionNodeLink = new Guid((byte[])cStruct[StringEncryptor.ᐁ("ᒶᒺᒷᒰᒾᒲᒭ")].Value);
            }

            // Uses the speaker just read, so for replies (whose speaker stays empty) the
            // appearance, head and gender fields are never loaded; SaveToStruct writes them under
            // the same condition.
            if( newLine.Speaker != string.Empty)
            {
                if( cStruct.Contains(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒪᓙᓙ")) )
                {
                    newLine.refSpeakerAppearance.Row = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒪᓙᓙ"), 0);
                }
                
                // Head variation defaults to 1 and gender to 0 when the fields are absent.
                newLine.nSpeakerHeadVariation = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒱᓎᓊᓍᒿᓊᓛ"), 1);            
                newLine.eSpeakerGender = (CreatureGender)cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒰᓎᓗᓍᓎᓛ"), 0);
            }
                        
            // Any nonzero byte is true and an absent field reads as 0, matching SaveToStruct,
            // which writes byte 1 only for true flags.
            newLine.bNeedsVO = (0!=cStruct.GetByteSafe(StringEncryptor.ᐁ("ᒷᓎᓎᓍᓜᒿᒸ"), 0)) ? true : false;
            newLine.bVONeedsToBeRecored = (0!=cStruct.GetByteSafe(StringEncryptor.ᐁ("ᒿᒸᒷᓎᓎᓍᓜᒻᓎᓌᓘᓛᓍᓒᓗᓐ"), 0)) ? true : false;
            
            // Each anim struct becomes one AnimData entry; duplicate tags are all kept, though the
            // lookup methods use only the first match.
            GFFList cAnimList = cStruct.GetListSafe(StringEncryptor.ᐁ("ᒪᓗᓒᓖᒵᓒᓜᓝ"));

            foreach( GFFStruct cAnimStruct in cAnimList.StructList )
            {
                AnimData d = new AnimData();

                d.sTag = cAnimStruct.GetStringSafe(StringEncryptor.ᐁ("ᒽᓊᓐ"));
                d.nBodyAnim = cAnimStruct.GetIntSafe(StringEncryptor.ᐁ("ᒫᓘᓍᓢᒪᓗᓒᓖ"),-1);
                d.nFacialAnim = cAnimStruct.GetIntSafe(StringEncryptor.ᐁ("ᒯᓊᓌᓒᓊᓕᒪᓗᓒᓖ"),-1);
                newLine.cAnimData.Add(d);
            }
            // The resource type here is looked up from the literal "TGA", the same type named by
            // the TGAToDisplay attribute.
            newLine.mTGAToDisplay = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(StringEncryptor.ᐁ("ᒽᒰᒪᒽᓘᒭᓒᓜᓙᓕᓊᓢ")),BWResourceTypes.GetResourceType("TGA"));

            // The three export flags round-trip the same way as the VO flags above: absent means
            // false.
            newLine.bHasBeenExported = (0!=cStruct.GetByteSafe(StringEncryptor.ᐁ("ᒱᓊᓜᒫᓎᓎᓗᒮᓡᓙᓘᓛᓝᓎᓍ"), 0)) ? true : false;
            newLine.bHasTextChangedSinceExport = (0!=cStruct.GetByteSafe(StringEncryptor.ᐁ("ᒱᓊᓜᒽᓎᓡᓝᒬᓑᓊᓗᓐᓎᓍ"), 0)) ? true : false;
            newLine.bHasVODataChangedSinceExport = (0!=cStruct.GetByteSafe(StringEncryptor.ᐁ("ᒱᓊᓜᒿᒸᒭᓊᓝᓊᒬᓑᓊᓗᓐᓎᓍ"), 0)) ? true : false;

            newLine.fVOPadding = cStruct.GetFloatSafe(StringEncryptor.ᐁ("ᒿᒸᒹᓊᓍᓍᓒᓗᓐ"), 0.5f);

            return newLine;
        }

        /// <summary>
        /// Writes every field CreateFromStruct reads; optional fields are omitted when they hold
        /// their load default, so a save then load gives back the same values.
        /// </summary>
        public GFFStruct SaveToStruct()
        {
            GFFStruct cLine = new GFFStruct();

            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒪᓗᓒᓖᓊᓝᓒᓘᓗ"), (UInt32)animAnimation));
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝ"), sComment));
            // Both the dword and the float delay are written. Example: 2.7 saves dword 2 and float
            // 2.7, and loading prefers the float; -1 saves 0xFFFFFFFF and float -1.
            if( fDelay >= 0 )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢ"), (UInt32)fDelay));
            }
            else
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢ"), (UInt32)0xFFFFFFFF));
            }
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢᒯ"), fDelay));

            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝ"), quest.Quest));
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝᒮᓗᓝᓛᓢ"), quest.Entry));

            // Actions are saved only as a list; the single script field read on load is not
            // written, since that action is already in cActions.
            GFFList cFunctorList = new GFFList();
            foreach( NWN2ScriptFunctor f in cActions )
            {
                cFunctorList.StructList.Add(f.SaveToStruct());
            }
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒵᓒᓜᓝ"), cFunctorList));
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ"), ResourceEntry.SafeResRef(soundSound)));
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒽᓎᓡᓝ"), locstrText));

            GFFList cConnectorList = new GFFList();
            // StructType records each connector's position, so the third child is written with
            // StructType 2.
            for( Int32 i = 0; i < cChildren.Count; ++i )
            {
                GFFStruct cConnector = cChildren[i].SaveToStruct();
                cConnector.StructType = (UInt32)i;
                cConnectorList.StructList.Add(cConnector);
            }

            // The connector list goes under the key matching this line's kind, the same key
            // CreateFromStruct reads.
            if( bIsEntry )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛ"), sSpeaker));
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒵᓒᓜᓝᓎᓗᓎᓛ"), sListener));
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒻᓎᓙᓕᓒᓎᓜᒵᓒᓜᓝ"), cConnectorList));
            }
            else
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒮᓗᓝᓛᓒᓎᓜᒵᓒᓜᓝ"), cConnectorList));
            }

            // The line id is always written; the main-question link only when it is not Empty.
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒰᒾᒲᒭ"), sLineGuid.ToByteArray()));
            if( sMainQuestionNodeLink != System.Guid.Empty )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒶᒺᒷᒰᒾᒲᒭ"), sMainQuestionNodeLink.ToByteArray()));
            }

            // Speaker appearance, head and gender are written only when a speaker is set,
            // mirroring the load condition.
            if( Speaker != string.Empty)
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒪᓙᓙ"), refSpeakerAppearance.Row));
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒱᓎᓊᓍᒿᓊᓛ"), nSpeakerHeadVariation));
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛᒰᓎᓗᓍᓎᓛ"), (Int32)eSpeakerGender));
            }

            // VO flags are written only when true; load reads an absent byte as false.
            if( bNeedsVO )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒷᓎᓎᓍᓜᒿᒸ"), (byte)1));
            }

            if( bVONeedsToBeRecored )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒿᒸᒷᓎᓎᓍᓜᒻᓎᓌᓘᓛᓍᓒᓗᓐ"), (byte)1));
            }

            GFFList cAnimList = new GFFList();
            for( Int32 nAnimPair = 0; nAnimPair < cAnimData.Count; ++nAnimPair )
            {
                // Cast is needed because cAnimData is an untyped ArrayList.
                AnimData d = (AnimData)cAnimData[nAnimPair];

                GFFStruct cAnimPair = new GFFStruct();
                cAnimPair.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒽᓊᓐ"), d.sTag));
                cAnimPair.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒫᓘᓍᓢᒪᓗᓒᓖ"), d.nBodyAnim));
                cAnimPair.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓊᓌᓒᓊᓕᒪᓗᓒᓖ"), d.nFacialAnim));
                // Anim structs are numbered by position like the connectors.
                cAnimPair.StructType = (UInt32)nAnimPair;
                cAnimList.StructList.Add(cAnimPair);
            }
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒪᓗᓒᓖᒵᓒᓜᓝ"), cAnimList));

            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒽᒰᒪᒽᓘᒭᓒᓜᓙᓕᓊᓢ"), ResourceEntry.SafeResRef(mTGAToDisplay)));

            if( bHasBeenExported )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒱᓊᓜᒫᓎᓎᓗᒮᓡᓙᓘᓛᓝᓎᓍ"), (byte)1));
            }
            if( bHasTextChangedSinceExport )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒱᓊᓜᒽᓎᓡᓝᒬᓑᓊᓗᓐᓎᓍ"), (byte)1));
            }
            if( bHasVODataChangedSinceExport )
            {
                cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒱᓊᓜᒿᒸᒭᓊᓝᓊᒬᓑᓊᓗᓐᓎᓍ"), (byte)1));
            }
            cLine.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒿᒸᒹᓊᓍᓍᓒᓗᓐ"), fVOPadding));

            return cLine;
        }

        /// <summary>
        /// Recursively creates new guids
        /// </summary>
        /// <param name="cFixupTuples">The ArrayList can be empty - this function will push any guid changes onto this list</param>
        public void GenerateNewGUIDsRecursive(System.Collections.ArrayList cFixupTuples)
        {
            cFixupTuples.Add(new NWN2ConversationGuidFixupTuple(sLineGuid,System.Guid.NewGuid()));
            
            foreach( NWN2ConversationConnector cLinkTo in this.Children )
            {                
                // Only children that are not links are descended into, so lines reached through
                // link connectors get no new id here.
                if( !cLinkTo.Link )
                {
                    cLinkTo.Line.GenerateNewGUIDsRecursive(cFixupTuples);                    
                }                                
            }
        }


        /// <summary>
        /// Applies the collected pairs to this line's id and main-question link, then does the same
        /// for non-link children, so a link pointing at a re-keyed line follows it to its new id.
        /// </summary>
        public void FixupGUIDsAndMQNRecursive(System.Collections.ArrayList cFixupTuples)
        {
            // New ids are fresh Guids, so a pair's New never matches another pair's Old and the
            // list order does not matter.
            foreach( NWN2ConversationGuidFixupTuple cTuple in cFixupTuples )
            {
                if( sLineGuid == cTuple.Old )
                {
                    sLineGuid = cTuple.New;
                }

                if( sMainQuestionNodeLink == cTuple.Old )
                {
                    sMainQuestionNodeLink = cTuple.New;
                }
            }

            foreach( NWN2ConversationConnector cLinkTo in this.Children )
            {                
                if( !cLinkTo.Link )
                {
                    cLinkTo.Line.FixupGUIDsAndMQNRecursive(cFixupTuples);                    
                }                                
            }
        }


        #region Properties
        /// <summary>
        /// Unlike most setters, Entry, Actions, VOPadding, Children, OwningConnector, LineGuid and
        /// MainQuestionNodeLink raise no OnChanged.
        /// </summary>
        public bool Entry
        {
            get
            {
                return bIsEntry;    
            }
            set
            {
                bIsEntry = value;
            }
        }
        public NWN2_AnimType Animation
        {
            get
            {
                return animAnimation;
            }
            set
            {
                animAnimation = value;
                if( OnChanged != null ) { OnChanged(); }
            }
        }
                
        public string Comment
        {
            get
            {
                return sComment;                
            }
            set
            {
                sComment = value;
                if( OnChanged != null ) { OnChanged(); }
            }
        }

        public float Delay
        {
            get
            {
                return fDelay;
            }
            set
            {
                fDelay = value;
                if( OnChanged != null ) { OnChanged(); }
            }
		}

		public NWN2QuestTuple Quest
		{ 
			get{ return quest; } 
			// Only replacing the tuple raises OnChanged; changing fields on the returned tuple
			// does not.
			set{ quest = value; if( OnChanged != null ) { OnChanged(); } }
		}
		
		public NWN2ScriptFunctorCollection Actions
		{ 
			get{ return cActions; } 
			set{ cActions = value; }
		}

		[OEIShared.Utils.ResourceEntry("WAV")]
		public IResourceEntry Sound
		{
			get
			{
				return soundSound;	
			}
			set
			{
				soundSound = value;
                if( OnChanged != null ) { OnChanged(); }
			}
		}

		public string Speaker
		{
			get
			{
				return sSpeaker;	
			}
			set
			{
				sSpeaker = value;
                // Any speaker assignment, even to the same value, sets the VO-data-changed flag
                // before notifying.
                this.HasVODataChangedSinceExport = true;
                if( OnChanged != null ) { OnChanged(); }
			}
		}
		
		public float VOPadding
		{
			get
			{
				return fVOPadding;	
			}
			set
			{
				fVOPadding = value;
			}
		}

		public TwoDAReference SpeakerAppearance
		{
			get
			{
				return refSpeakerAppearance;	
			}
			set
			{
				refSpeakerAppearance = value;
                if( OnChanged != null ) { OnChanged(); }
			}
		}

		public Int32 SpeakerHeadVariation
		{
			get
			{
				return nSpeakerHeadVariation;	
			}
			set
			{
				nSpeakerHeadVariation = value;
                if( OnChanged != null ) { OnChanged(); }
			}
		}

		public CreatureGender SpeakerGender
		{
			get
			{
				return eSpeakerGender;	
			}
			set
			{
				eSpeakerGender = value;
                if( OnChanged != null ) { OnChanged(); }
			}
		}

		public bool NeedsVO
		{
			get
			{
				return bNeedsVO;	
			}
			set
			{
				bNeedsVO = value;
				// Turning NeedsVO on also sets VONeedsToBeRecorded, whose setter raises OnChanged,
				// so listeners are notified twice; turning it off leaves the recording flag as it
				// was.
				if( NeedsVO ) {
					VONeedsToBeRecorded = true;
				}
                if( OnChanged != null ) { OnChanged(); }
			}
		}
		
		public bool VONeedsToBeRecorded
		{
			get
			{
				return bVONeedsToBeRecored;	
			}
			set
			{
				bVONeedsToBeRecored = value;
                if( OnChanged != null ) { OnChanged(); }
			}
		}

		public string Listener
		{
			get
			{
				return sListener;	
			}
			set
			{
				sListener = value;
                if( OnChanged != null ) { OnChanged(); }
			}
		}
		
		public OEIExoLocString Text
		{
			get
			{
				return locstrText;	
			}
			set
			{
				locstrText = value;
                // Only assigning a new string object sets the text-changed flag; in-place edits to
                // the returned OEIExoLocString do not, and TextLocStringChanged raises OnChanged
                // without touching that flag.
                this.HasTextChangedSinceExport = true;
                if( OnChanged != null ) { OnChanged(); }
			}
		}
		
		public NWN2ConversationConnectorCollection Children
		{ 
			get{ return cChildren; } 
			set{ cChildren = value; }
		}

        public NWN2ConversationConnector OwningConnector
        {
            get{ return myOwningConnector; }
            set{ myOwningConnector = value; }
        }

        public System.Guid LineGuid
        {
            get{ return sLineGuid; }
            set{ sLineGuid = value; }
        }

        public System.Guid MainQuestionNodeLink
        {
            get{ return sMainQuestionNodeLink; }
            set{ sMainQuestionNodeLink = value; }
        }

        /// <summary>
        /// Lets callers that edited the text object in place notify listeners.
        /// </summary>
        public void TextLocStringChanged()
        {
            if (OnChanged != null)
            {
                OnChanged();
            }
        }
        #endregion

        /// <summary>
        /// True when at least one tag has animation data.
        /// </summary>
        public bool IsAnimDataPresent()
        {
            if( cAnimData.Count > 0 )
            {
                return true;
            }
            return false;
        }
        public bool HasAnimDataForTag(string sTag)
        {
            foreach( AnimData d in cAnimData )
            {
                if( d.sTag == sTag )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns a new object for the first matching tag, so callers can change it without
        /// touching stored data; returns null when no tag matches.
        /// </summary>
        public AnimData GetAnimDataCopy(string sTag)
        {
            foreach( AnimData d in cAnimData )
            {
                if( d.sTag == sTag )
                {
                    AnimData a = new AnimData();
                    a.sTag = d.sTag;
                    a.nBodyAnim = d.nBodyAnim;
                    a.nFacialAnim = d.nFacialAnim;
                    
                    return a;
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the first entry with this tag in place, or appends a new one when none exists;
        /// either way OnChanged is raised once.
        /// </summary>
        public void SetAnimData(string sTag, int nBodyAnim, int nFacialAnim)
        {
            for( int i = 0; i < cAnimData.Count; ++i )
            { 
                AnimData d = (AnimData)cAnimData[i];
                if( d.sTag == sTag )
                {
                    d.nBodyAnim = nBodyAnim;
                    d.nFacialAnim = nFacialAnim;
                    if( OnChanged != null ) { OnChanged(); }
                    return;
                }
            }
            AnimData a = new AnimData();            
            a.sTag = sTag;
            a.nBodyAnim = nBodyAnim;
            a.nFacialAnim = nFacialAnim;
            cAnimData.Add(a);
            if( OnChanged != null ) { OnChanged(); }
        }

        /// <summary>
        /// Removes only the first entry with this tag and returns at once; no event is raised when
        /// nothing matches.
        /// </summary>
        public void ClearAnimData(string sTag)
        {
            for( int i = 0; i < cAnimData.Count; ++i )
            { 
                AnimData d = (AnimData)cAnimData[i];
                if( d.sTag == sTag )
                {
                    cAnimData.Remove(d);
                    if( OnChanged != null ) { OnChanged(); }
                    return;
                }
            }
        }

        [OEIShared.Utils.ResourceEntry("TGA")]
        public IResourceEntry TGAToDisplay
        {
            get
            {
                return mTGAToDisplay;
            }
            set
            {
                mTGAToDisplay = value;
                if( OnChanged != null ) { OnChanged(); }
            }
        }

        /// <summary>
        /// The three export flags are hidden from property grids and their setters raise no
        /// OnChanged.
        /// </summary>
        [Browsable(false)]
        public bool HasBeenExported
        {
            get
            {
                return bHasBeenExported;
            }
            set
            {
                bHasBeenExported = value;
            }
        }

        [Browsable(false)]
        public bool HasTextChangedSinceExport
        {
            get
            {
                return bHasTextChangedSinceExport;
            }
            set
            {
                bHasTextChangedSinceExport = value;
            }
        }

        [Browsable(false)]
        public bool HasVODataChangedSinceExport
        {
            get
            {
                return bHasVODataChangedSinceExport;
            }
            set
            {
                bHasVODataChangedSinceExport = value;
            }
        }


        #region member vars
        /// <summary>
        /// Holds AnimData records in load or insertion order; each is cast back to AnimData on
        /// read.
        /// </summary>
        [Browsable(false)]
        private ArrayList cAnimData = new ArrayList();
        #endregion


    }
}
