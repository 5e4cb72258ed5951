using System;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data.Templates;
using OEILocalization;
using System.ComponentModel;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Base for static camera blueprints and placed instances. Camera state lives in two data
	/// objects, so copy, compare and save all work on these two fields rather than on the
	/// properties.
	/// </summary>
	[System.Serializable]
	public abstract class NWN2StaticCameraTemplate : INWN2Template, INWN2Object, INWN2Exportable
	{
		/// <summary>
		/// Static, so one subscriber hears the change for every static camera. The name, tag and
		/// classification setters raise it after the new value is stored.
		/// </summary>
		public static EventHandler ClassificationChanged;
		public static AppearanceChangedHandler AppearanceChanged;

		#region Private Fields

		private NameChangedEventHandler m_NameChangedHandler;

		/// <summary>
		/// Only switched by BeginAppearanceUpdate and EndAppearanceUpdate. Nothing in this class
		/// checks it before raising AppearanceChanged; callers are expected to ask
		/// CanUpdateAppearance.
		/// </summary>
		private bool m_bAppearanceUpdatesEnabled = true;		// Whether or not appearance updates should be fired

		internal NWN2ObjectTemplateData m_TemplateData = new NWN2ObjectTemplateData();

		internal NWN2StaticCameraTemplateData m_StaticCameraData = new NWN2StaticCameraTemplateData();

		#endregion

		#region INWN2ObjectBlueprint Members

		#region Properties

		/// <summary>
		/// The type of data in this blueprint.
		/// </summary>
		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			get
			{
				return NWN2ObjectType.StaticCamera;
			}
		}
		#endregion

		#region IO

		/// <summary>
		/// Save all information from memory onto a GFFStruct.
		/// </summary>
		/// <param name="cStruct">The GFFStruct to save to.</param>
		/// <param name="bIsBlueprint"></param>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// The template data is written before the camera data, and LoadEverythingFromGFFStruct
			// reads them in that same order. Both calls get the same field label, so change them
			// together.
			m_TemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.ᐁ("ᒵᓘᓌᒷᓊᓖᓎ"));
			m_StaticCameraData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
		}

		/// <summary>
		/// Load all information from a GFFStruct into memory.
		/// </summary>
		/// <param name="cStruct">The GFFStruct to load from.</param>		
		/// <param name="bIsBlueprint"></param>		
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Unlike the save path, the load also takes this.ResourceType, which the camera data
			// load does not.
			m_TemplateData.LoadFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType, Demeanor.StringEncryptor.ᐁ("ᒵᓘᓌᒷᓊᓖᓎ"));
			m_StaticCameraData.LoadFromGFFStruct(cStruct, bIsBlueprint);
		}

		#endregion

		#endregion

		#region INWN2Object Members

		#region Properties

		/// <summary>
		/// The tag of the object.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General")]
		[Browsable(false)]
		public string Name
		{
			get
			{
				return m_TemplateData.Tag;
			}
		}

		/// <summary>
		/// The callback to fire when our name changes.
		/// </summary>
		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return this.m_NameChangedHandler;
			}
			set
			{
				this.m_NameChangedHandler = value;
			}
		}
		#endregion

		#region Copy Methods

		/// <summary>
		/// Copy all of the data from another NWN2ObjectBlueprint into this one.
		/// </summary>
		/// <param name="cTemplate">The INWN2Template that needs to be copied into this one.</param>
		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			// Any template that is not a static camera is refused with an exception rather than
			// copied in part.
			NWN2StaticCameraTemplate cData = cTemplate as NWN2StaticCameraTemplate;
			if (cData == null)
			{
				throw new Exception(Demeanor.StringEncryptor.ᐁ("ᒽᓛᓒᓎᓍᒉᓝᓘᒉᓌᓘᓙᓢᒉᓏᓛᓘᓖᒉᓊᓗᒉᓒᓗᓟᓊᓕᓒᓍᒉᓝᓎᓖᓙᓕᓊᓝᓎ"));
			}

			// Both data objects are deep cloned through serialization, so the source and this
			// object share no nested state. The clone replaces the field outright, so references
			// held to the old data objects go stale.
			m_TemplateData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone(cData.m_TemplateData);
			m_StaticCameraData = (NWN2StaticCameraTemplateData)CommonUtils.SerializationClone(cData.m_StaticCameraData);
		}

		#endregion

		#region Appearance Methods

		/// <summary>
		/// This method prevents appearance update messages from being sent.
		/// </summary>
		public void BeginAppearanceUpdate()
		{
			// Calls may not nest: one EndAppearanceUpdate turns updates back on however many Begin
			// calls came before it.
			this.m_bAppearanceUpdatesEnabled = false;
		}

		/// <summary>
		/// This method fires the AppearanceChanged(All) event
		/// </summary>
		public void EndAppearanceUpdate()
		{
			// Updates are turned back on before the event fires, so handlers that call
			// CanUpdateAppearance see true. The event reports All because the changes made in
			// between were not tracked one by one.
			this.m_bAppearanceUpdatesEnabled = true;
			if (NWN2StaticCameraTemplate.AppearanceChanged != null)
			{
				NWN2StaticCameraTemplate.AppearanceChanged(this, AppearanceChangeType.All);
			}
		}

		/// <summary>
		/// Returns if appearance updates can be sent.
		/// </summary>
		/// <returns></returns>
		public bool CanUpdateAppearance()
		{
			return this.m_bAppearanceUpdatesEnabled;
		}
		#endregion
		#endregion

		#region Basic Information

		#region Properties

		/// <summary>
		/// The LocalizedName property of the NWN2ObjectBlueprint object.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get
			{
				return m_TemplateData.LocalizedName;
			}
			set
			{
				// Changing the display name counts as a classification change, so listeners
				// grouping templates by name get refreshed.
				m_TemplateData.LocalizedName = value;

				if (NWN2StaticCameraTemplate.ClassificationChanged != null)
				{
					NWN2StaticCameraTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The LocalizedDescription property of the NWN2ObjectBlueprint object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIExoLocString LocalizedDescription
		{
			get
			{
				return m_TemplateData.LocalizedDescription;
			}
			set
			{
				m_TemplateData.LocalizedDescription = value;
			}
		}

		/// <summary>
		/// The resource type of the blueprint file.
		/// </summary>
		[Browsable(false)]
		public ushort ResourceType
		{
			get
			{
				// Worked out on every read from a fixed extension string, so the value is the same
				// for every instance.
				return BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒾᒼᒬ"));
			}
		}

		/// <summary>
		/// The label of the object.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		public string Tag
		{
			get
			{
				return m_TemplateData.Tag;
			}
			set
			{
				// The old tag is captured first so that NameChanged carries both the old and new
				// tags. Name returns the tag, so listeners keyed on Name must be updated from
				// these arguments.
				string oldName = m_TemplateData.Tag;
				m_TemplateData.Tag = value;

				// The per-object name handler runs before the static classification event, so
				// name-keyed lookups are updated before any regrouping.
				if (this.m_NameChangedHandler != null)
				{
					this.m_NameChangedHandler(this, new NameChangedEventArgs(this, oldName, value));
				}

				if (NWN2StaticCameraTemplate.ClassificationChanged != null)
				{
					NWN2StaticCameraTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The Variables property of the NWN2ObjectBlueprint object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return m_TemplateData.Variables;
			}
			set
			{
				m_TemplateData.Variables = value;
			}
		}

		/// <summary>
		/// The Classification property of the NWN2ObjectBlueprint object.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		public string Classification
		{
			get
			{
				return m_TemplateData.Classification;
			}
			set
			{
				m_TemplateData.Classification = value;

				if (NWN2StaticCameraTemplate.ClassificationChanged != null)
				{
					NWN2StaticCameraTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#endregion

		#region INWN2Exportable Members

		/// <summary>
		/// Gets the resources this object edits in the directory.
		/// </summary>
		/// <returns></returns>
		public ResourceEntryCollection GetResourcesToExport()
		{
			// Returns an empty collection each time, so a static camera on its own adds nothing to
			// export or version control.
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			
			return cResources;
		}

		/// <summary>
		/// Gets the resources to place under version control.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}


		/// <summary>
		/// Gets the resources this object needs in order to function properly.
		/// </summary>
		/// <returns>A ResourceEntryCollection of IResourceEntries.</returns>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();

			// Only the basic dependencies are gathered; the camera data adds none of its own.
			cResources.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

			return cResources;
		}

		/// <summary>
		/// Property to return the friendly name to display in the version control plugin.
		/// </summary>
		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				return Name;
			}
		}

		#endregion
	
		#region Camera Properties

		/// <summary>
		/// Gets/Sets the FOV that this static camera object should have.
		/// </summary>
		[Browsable(false)]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public float FOV
		{
			// Not shown in the property grid (Browsable false), so it can only be changed from
			// code.
			get
			{
				return this.m_StaticCameraData.FOV;
			}
			set
			{
				this.m_StaticCameraData.FOV = value;
			}
		}

		#endregion
	}
}
