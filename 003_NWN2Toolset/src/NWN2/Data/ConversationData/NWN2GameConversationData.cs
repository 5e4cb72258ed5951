using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	/// <summary>
	/// Maintains <see cref="NWN2ConversationData">Conversation</see> data for entire game
	/// </summary>
	[Serializable()]
	public class NWN2GameConversationData
	{
		#region Private Members
		
		private IResourceEntry m_cDefaultTGA = null;

		#endregion

		#region Public Members

		public string m_sComments = String.Empty;
		public float m_fDelayEntry = 0;
		public float m_fDelayReply = 0;
		public IResourceEntry m_cAbortConversationScript = null;
		public IResourceEntry m_cEndConversationScript = null;
		public bool m_bPreventZoom = false;
		public bool m_bNWN1StyleDialogue = false;
		public bool m_bPartyChat = false;
		public bool m_bMultiplayerCutscene = false;
		public string m_sOverrideXML = String.Empty;
		
		public bool m_bUseDefaultSpeakerAppearance = false;
		public TwoDAReference m_cDefaultSpeakerAppearance = new TwoDAReference( "appearance", "STRING_REF", true );
		public CreatureGender m_eDefaultSpeakerGender = CreatureGender.Male;
		public int m_iDefaultSpeakerHeadVariation = 1;
		public string m_sVOCharacterName = String.Empty;

		public NWN2ConversationConnectorCollection m_cStartingList = new NWN2ConversationConnectorCollection();
		public NWN2ConversationLineCollection m_cEntries = new NWN2ConversationLineCollection();
		public NWN2ConversationLineCollection m_cReplies = new NWN2ConversationLineCollection();
		public NWN2ConversationConnectorCollection m_cAllConnectors = new NWN2ConversationConnectorCollection();
		public StringCollection		m_cAnimTagList = new StringCollection();
		public List<NWN2MQNInfoTuple>	m_cMainQuestionNodeTuples = new List<NWN2MQNInfoTuple>();

		#endregion

		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		public NWN2GameConversationData()
		{
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// resets conversation data to default values
		/// </summary>
		public void ClearState()
		{
			// reset global values
			m_sComments				= String.Empty;
			m_fDelayEntry			= 0;
			m_fDelayReply			= 0;
			m_cAbortConversationScript	= null;
			m_cEndConversationScript	= null;
			m_bPreventZoom			= false;
			m_bNWN1StyleDialogue	= false;
			m_bPartyChat			= false;
			m_bMultiplayerCutscene	= false;
			m_sOverrideXML			= String.Empty;

			m_cStartingList.Clear();
			m_cEntries.Clear();
			m_cReplies.Clear();
			m_cAllConnectors.Clear();
			m_cMainQuestionNodeTuples.Clear();

			m_cAnimTagList.Clear();

			// reset speaker appearance values, including those set in the 
			// SetDefaultSpeaker() function which are normally set on a per conversation basis
			
			m_sVOCharacterName				= String.Empty;
			m_eDefaultSpeakerGender			= CreatureGender.Male;
			m_bUseDefaultSpeakerAppearance	= false;
			m_iDefaultSpeakerHeadVariation	= 1;
			// Only the row is reset; the table name and column given at construction stay the
			// same.
			m_cDefaultSpeakerAppearance.Row	= 0;
		}

		#region Serialization

		/// <summary>
		/// Writes convesation data to a GFF Struct
		/// </summary>
		public void WriteToGFFStruct( GFFStruct cWriteStruct )
		{
			// Each delay is written twice: a truncated whole-number field for older readers, and
			// an exact float field. For example, 2.7 is written as 2 and 2.7.
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "DelayEntry", (uint)m_fDelayEntry ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "DelayEntryFlt", m_fDelayEntry ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "DelayReply", (uint)m_fDelayReply ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "DelayReplyFlt", m_fDelayReply ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EndConverAbort", ResourceEntry.SafeResRef( m_cAbortConversationScript ) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EndConversation", ResourceEntry.SafeResRef( m_cEndConversationScript ) ) );
			// Always written as zero; nothing in this class reads it back.
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "OldHitCheck", (uint)0 ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "PreventZoomIn", (byte)(m_bPreventZoom ? 1 : 0) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EndConvAbortUsesDefSpeakerApp", (byte)(m_bUseDefaultSpeakerAppearance ? 1 : 0) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EndConvAbortDefSpeakerAppearance", m_cDefaultSpeakerAppearance.Row ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EndConvAbortDefSpeakerHeadVariation", m_iDefaultSpeakerHeadVariation ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EndConvAbortDefSpeakerGender", (int)(m_eDefaultSpeakerGender) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "VO_ID", m_sVOCharacterName ) );

			GFFList cLinesStructList = new GFFList();

			for ( int index = 0; index < m_cEntries.Count; index++ )
			{
				GFFStruct lineStruct = m_cEntries[index].SaveToStruct();
				// StructType records the position in the list; connectors refer to lines by this
				// index, so the write order must match the list order.
				lineStruct.StructType = (uint)index;
				cLinesStructList.StructList.Add( lineStruct );
			}

			GFFList cReplyStructList = new GFFList();

			for ( int index = 0; index < m_cReplies.Count; index++ )
			{
				GFFStruct cReplyStruct = m_cReplies[index].SaveToStruct();
				cReplyStruct.StructType = (uint)index;
				cReplyStructList.StructList.Add( cReplyStruct );
			}

			GFFList cStartingEntryStructList = new GFFList();

			for ( int index = 0; index < m_cStartingList.Count; index++ )
			{
				GFFStruct cStartListStruct = m_cStartingList[index].SaveToStruct();
				cStartListStruct.StructType = (uint)index;
				cStartingEntryStructList.StructList.Add( cStartListStruct );
			}

			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "EntryList", cLinesStructList ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "ReplyList", cReplyStructList ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "StartingList", cStartingEntryStructList ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "Comment", m_sComments ) );
			// These three flags are written as int fields, while PreventZoomIn is written as a
			// byte; the reader uses matching accessors, GetIntSafe and GetByteSafe.
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "NWN1StyleDialogue", (m_bNWN1StyleDialogue ? 1 : 0) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "PartyChat", (m_bPartyChat ? 1 : 0) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "MultiplayerCutscene", (m_bMultiplayerCutscene ? 1 : 0) ) );
			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "OverrideXML", m_sOverrideXML ) );

			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "DefaultTGA", ResourceEntry.SafeResRef( m_cDefaultTGA ) ) );

			// optional animtag list
			GFFList cAnimTagList = new GFFList();

			for ( int i = 0; i < m_cAnimTagList.Count; ++i )
			{
				GFFStruct cTagStruct = new GFFStruct();
				cTagStruct.Fields.Add( GFFField.CreateGFFField( "Tag", m_cAnimTagList[i] ) );
				cTagStruct.StructType = (uint)i;
				cAnimTagList.StructList.Add( cTagStruct );
			}

			cWriteStruct.Fields.Add( GFFField.CreateGFFField( "AnimTagList", cAnimTagList ) );
		}

		/// <summary>
		/// Reads conversation data to from a GFF Struct
		/// </summary>
		/// <param name="cReadStruct">GFFStruct to read conversation from</param>
		public void ReadFromGFFStruct( GFFStruct cReadStruct )
		{
			// read original dword if new one doesn't exist
			if ( !cReadStruct.Contains( "DelayEntryFlt" ) )
			{
				m_fDelayEntry = (float)(cReadStruct.GetDwordSafe( "DelayEntry", 0 ));
			}
			else
			{
				m_fDelayEntry = cReadStruct.GetFloatSafe( "DelayEntryFlt", 0 );
			}

			// read original dword if new one doesn't exist
			if ( !cReadStruct.Contains( "DelayReplyFlt" ) )
			{
				m_fDelayReply = (float)(cReadStruct.GetDwordSafe( "DelayReply", 0 ));
			}
			else
			{
				m_fDelayReply = cReadStruct.GetFloatSafe( "DelayReplyFlt", 0 );
			}

			// Script references are looked up as compiled ncs resources; a name that is not found
			// leaves whatever GetEntry returns for it.
			m_cAbortConversationScript = ResourceManager.Instance.GetEntry( cReadStruct.GetResRefSafe( "EndConverAbort" ), BWResourceTypes.GetResourceType( "ncs" ) );
			m_cEndConversationScript = ResourceManager.Instance.GetEntry( cReadStruct.GetResRefSafe( "EndConversation" ), BWResourceTypes.GetResourceType( "ncs" ) );
			m_bPreventZoom = (cReadStruct.GetByteSafe( "PreventZoomIn", 0 ) != 0);
			m_bUseDefaultSpeakerAppearance = (cReadStruct.GetByteSafe( "EndConvAbortUsesDefSpeakerApp", 0 ) != 0);

			// A missing field gives Int32.MaxValue rather than the default row 0 that ClearState
			// sets.
			m_cDefaultSpeakerAppearance.Row = cReadStruct.GetIntSafe( "EndConvAbortDefSpeakerAppearance", Int32.MaxValue );
			m_iDefaultSpeakerHeadVariation = cReadStruct.GetIntSafe( "EndConvAbortDefSpeakerHeadVariation", 1 );
			// A missing gender reads as 0, whereas ClearState resets it to CreatureGender.Male.
			m_eDefaultSpeakerGender = (CreatureGender)cReadStruct.GetIntSafe( "EndConvAbortDefSpeakerGender", 0 );

			m_sVOCharacterName		= cReadStruct.GetStringSafe( "VO_ID" );

			GFFList cLineListStruct = cReadStruct.GetListSafe( "EntryList" );
			GFFList cReplyListStruct = cReadStruct.GetListSafe( "ReplyList" );
			GFFList cStartListStruct = cReadStruct.GetListSafe( "StartingList" );

			// DO NOT change the order of connectors, entries, and replies.
			// reads/constructs lines first then fills in the rest based on
			// the index order of each.

			foreach ( GFFStruct lineStructRead in cLineListStruct.StructList )
			{
				// Entries and replies are added in file order, so a line's position here equals
				// the index that connectors saved and will use in FixupIndex.
				m_cEntries.Add( NWN2ConversationLine.CreateFromStruct( lineStructRead, true ) );
			}

			foreach ( GFFStruct replyStructRead in cReplyListStruct.StructList )
			{
				m_cReplies.Add( NWN2ConversationLine.CreateFromStruct( replyStructRead, false ) );
			}

			foreach ( GFFStruct startStructRead in cStartListStruct.StructList )
			{
				m_cStartingList.Add( NWN2ConversationConnector.CreateFromStruct( startStructRead, NWN2ConversationConnectorType.StartingEntry ) );
			}

			m_sComments = cReadStruct.GetStringSafe( "Comment" );
			m_bNWN1StyleDialogue = (cReadStruct.GetIntSafe( "NWN1StyleDialogue", 0 ) != 0);
			m_bPartyChat = (cReadStruct.GetIntSafe( "PartyChat", 0 ) != 0);
			m_bMultiplayerCutscene = (cReadStruct.GetIntSafe( "MultiplayerCutscene", 0 ) != 0);
			m_sOverrideXML = cReadStruct.GetStringSafe( "OverrideXML" );

			// Assigned through the property so it reaches the same backing field that
			// WriteToGFFStruct saves.
			DefaultTGA = ResourceManager.Instance.GetEntry( cReadStruct.GetResRefSafe( "DefaultTGA" ), BWResourceTypes.GetResourceType( "tga" ) );

			#region Load Animation Tags

			// load the anim tags
			GFFList cTagList = cReadStruct.GetListSafe( "AnimTagList" );

			foreach ( GFFStruct cTagStruct in cTagList.StructList )
			{
				string sTag = cTagStruct.GetStringSafe( "Tag" );
				m_cAnimTagList.Add( sTag );
			}

			#endregion

			#region Fixup Connectors and Lines

			// compile a list of all the connectors, starting with the starting list
			foreach ( NWN2ConversationConnector startingConnector in
				m_cStartingList )
			{
				// Every connector is stamped with this object's hash code so its ID is tied to
				// this conversation instance; reading the same data into another instance gives
				// different hashes.
				startingConnector.ConnectorID.ConversationHash = GetHashCode();
				m_cAllConnectors.Add( startingConnector );
			}

			foreach ( NWN2ConversationLine line in m_cEntries )
			{
				foreach ( NWN2ConversationConnector connector in line.Children )
				{
					connector.ConnectorID.ConversationHash = GetHashCode();
					m_cAllConnectors.Add( connector );
				}
			}

			foreach ( NWN2ConversationLine line in m_cReplies )
			{
				foreach ( NWN2ConversationConnector connector in line.Children )
				{
					connector.ConnectorID.ConversationHash = GetHashCode();
					m_cAllConnectors.Add( connector );
				}
			}

			// see if fixup the connectors with their corresponding Entry/Reply
			foreach ( NWN2ConversationConnector connector in m_cAllConnectors )
			{
				// fixup doesn't know which index to look in from the connector, so it
				// checks both entry and reply lists - this means we don't have to create
				// a list containing both but we do need to create a new node if this 
				// fixup fails because it means that node was deleted (i.e. hasn't been created yet)
				if ( !connector.FixupIndex( m_cEntries, m_cReplies ) )
				{
					// create a new node because fixup failed for this connector
					connector.Line					= new NWN2ConversationLine();
					connector.Line.OwningConnector	= connector;

					// add the new node to the appropriate list
					if ( connector.Type == NWN2ConversationConnectorType.Reply )
					{
						// Placeholder lines are appended after all loaded lines, so their indices
						// start at the loaded count; for example, with 5 loaded replies the first
						// placeholder reply gets index 5.
						m_cReplies.Add( connector.Line );
					}
					else
					{
						m_cEntries.Add( connector.Line );
					}
				}
			}

			// fixup some connector relationships
			foreach ( NWN2ConversationConnector connector in m_cStartingList )
			{
				// Starting connectors are fixed with true before the general pass; they are also
				// in m_cAllConnectors, so they are fixed a second time with false.
				connector.FixUpMQNParents( true );
			}

			// Relationships are fixed only after every connector has a line, because
			// FixUpMQNParents may follow a connector to its line and that line's children.
			foreach ( NWN2ConversationConnector connector in m_cAllConnectors )
			{
				connector.FixUpMQNParents( false );
			}

			#endregion
		}

		#endregion

		#endregion

		#region Properties

		#region File Properties

		/// <summary>
		/// Default TGA
		/// </summary>
		[ResourceEntryAttribute( "TGA" )]
		public IResourceEntry DefaultTGA
		{
			get
			{
				return m_cDefaultTGA;
			}
			set
			{
				m_cDefaultTGA = value;
			}
		}
		#endregion

		#endregion

	}
}
