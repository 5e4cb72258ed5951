/*
 * Item blueprints: the item template extended with blueprint-only data (a comment and a template
 * resref) and bound to a resource entry that holds its GFF bytes. Saving and loading run through
 * SaveEverythingIntoGFFStruct and LoadEverythingFromGFFStruct, which write or read the template
 * fields and then the blueprint fields in the same top-level struct. The OEISerialize and
 * OEIUnserialize overloads wrap that in a GFFFile whose header type is the extension of
 * ResourceType. Setting Resource or ResourceName raises the template's static
 * ClassificationChanged event. CreateFromBlueprint copies an existing blueprint into a new
 * repository resource and writes it out at once.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing.Design;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEILocalization;

using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    [Serializable]
    public class NWN2ItemBlueprint : NWN2ItemTemplate, INWN2Blueprint, INWN2Template, INWN2Exportable, IOEISerializable
    {
        /// <summary>
        /// Null until assigned, yet ResourceName, the parameterless OEISerialize and
        /// CreateFromBlueprint dereference it, and GetResourcesToExport adds it as is.
        /// </summary>
        private IResourceEntry m_cResource = null;
        private NWN2BlueprintLocationType m_LocationType;

        /// <summary>
        /// Kept apart from the template state so CreateFromBlueprint can replace it with a clone
        /// after CopyFromTemplate has copied the template fields.
        /// </summary>
        private NWN2BlueprintData m_cBlueprintData = new NWN2BlueprintData();
        #region construction destruction

        public NWN2ItemBlueprint()
        {
        }

        public NWN2ItemBlueprint(GFFStruct cStruct)
        {
            // The override ignores the flag and passes true to both loaders regardless.
            LoadEverythingFromGFFStruct(cStruct, true);
        }
        #endregion

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public string Comment
        {
            get
            {
                return m_cBlueprintData.Comment;
            }
            set
            {
                m_cBlueprintData.Comment = value;
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public OEIResRef TemplateResRef
        {
            get
            {
                return m_cBlueprintData.TemplateResRef;
            }
            set
            {
                m_cBlueprintData.TemplateResRef = value;
            }
        }

        [Browsable(false)]
        public IResourceEntry Resource
        {
            get
            {
                return m_cResource;
            }
            set
            {
                m_cResource = value;
                // The static event is shared by every item template. It is raised after the field
                // changes, so subscribers see the new entry.
                if (NWN2ItemTemplate.ClassificationChanged != null)
                {
                    NWN2ItemTemplate.ClassificationChanged(this, EventArgs.Empty);
                }
            }
        }

        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public OEIResRef ResourceName
        {
            get
            {
                // Requires Resource to be set; a null entry throws NullReferenceException here and
                // in the setter.
                return m_cResource.ResRef;
            }
            set
            {
                // The rename is applied to the resource entry, then the same classification event
                // as the Resource setter is raised.
                m_cResource.ResRef = value;
                if (NWN2ItemTemplate.ClassificationChanged != null)
                {
                    NWN2ItemTemplate.ClassificationChanged(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        public NWN2BlueprintLocationType BlueprintLocation
        {
            get
            {
                return m_LocationType;
            }
            
            set
            {
                m_LocationType = value;
            }
        }

        public void OEISerialize()
        {
            try
            {
                // Release is called inside the using block, after writing and before the stream is
                // disposed. Any exception, including one from a null Resource, is shown in a
                // message box and swallowed, so the caller gets no failure signal.
                using (Stream cStream = Resource.GetStream(true))
                {
                    OEISerialize(cStream);
                    Resource.Release();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        public void OEISerialize(Stream cStream)
        {
            // The header file type is derived from this item's ResourceType, the same way
            // CreateFromBlueprint sets it.
            string aFileType = BWResourceTypes.GetFileExtension(ResourceType);

            GFFFile cGffFile = new GFFFile();
            cGffFile.FileHeader.FileType = aFileType;
            SaveEverythingIntoGFFStruct(cGffFile.TopLevelStruct,true);
            cGffFile.Save(cStream);
        }

        public void OEISerialize(string sFilename)
        {
            // FileMode.Create truncates an existing file or creates a new one.
            using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                OEISerialize(cStream);
            }
        }

        public void OEIUnserialize(Stream cStream)
        {
            // The whole stream is parsed into a GFFFile first, and the fields are then read from
            // its top-level struct.
            GFFFile cGffFile = new GFFFile(cStream);
            LoadEverythingFromGFFStruct(cGffFile.TopLevelStruct, true);
        }

        public void OEIUnserialize(string sFilename)
        {
            using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                OEIUnserialize(cStream);
            }
        }

        #region Optimization
        public ResourceEntryCollection GetResourcesToExport()
        {
            // The blueprint's own resource goes first, then the template's export resources are
            // merged in. GetResourcesToVersionControl returns exactly this set.
            ResourceEntryCollection aResources = new ResourceEntryCollection();
            aResources.Add(Resource);
            aResources.Merge(base.GetResourcesToExport());
            return aResources;
        }

        public ResourceEntryCollection GetResourcesToVersionControl()
        {
            return this.GetResourcesToExport();
        }

        /// <summary>
        /// Simply returns all dependencies of the serialized item, events, scripts, it doesn't matter, just files.
        /// It does not return itself.
        /// </summary>
        /// <returns></returns>
        public ResourceEntryCollection GetResourceDependencies()
        {
            ResourceEntryCollection aResources = new ResourceEntryCollection();
           
            aResources.Merge(base.GetResourceDependencies());

            return aResources;
        }

        [Browsable(false)]
        public string VersionControlName
        {
            get
            {
                // Falls back to the template Name when no resource entry is bound.
                if (Resource != null)
                {
                    return Resource.FullName;
                }
                else
                {
                    return Name;
                }
            }
        }
        #endregion

        #region GFF Serialization

        public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // Template fields are written first, then the blueprint fields, into one struct. Load
            // reads them in the same order, and both pass true whatever bIsBlueprint says.
            base.SaveEverythingIntoGFFStruct(cStruct, true);
            m_cBlueprintData.SaveEverythingIntoGFFStruct(cStruct, true);
        }

        public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            base.LoadEverythingFromGFFStruct(cStruct, true);
            m_cBlueprintData.LoadEverythingFromGFFStruct(cStruct, true);
        }
        #endregion

        static public NWN2ItemBlueprint CreateFromBlueprint(NWN2ItemBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
        {
            NWN2ItemBlueprint cInstance = new NWN2ItemBlueprint();
            cInstance.CopyFromTemplate(cBlueprint);
            // Replaces the NWN2BlueprintData from the field initializer with a SerializationClone
            // of the source's data, instead of keeping a reference to the source's object.
            cInstance.m_cBlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_cBlueprintData);

            // With bNewName the repository supplies a temporary resref based on the source's
            // resref; otherwise the source's resref is reused. Either way the source must have a
            // Resource.
            OEIResRef cNewResRef = bNewName ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cInstance.ResourceType) : cBlueprint.Resource.ResRef;
            
            // This goes through the Resource setter, so ClassificationChanged fires before any
            // data has been written.
            cInstance.Resource = cRepository.CreateResource(cNewResRef, cInstance.ResourceType);

            // This repeats OEISerialize(Stream) inline against the new resource. Unlike the
            // parameterless OEISerialize, exceptions propagate to the caller.
            GFFFile cGffFile = new GFFFile();
            cGffFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cInstance.ResourceType);
            cInstance.SaveEverythingIntoGFFStruct(cGffFile.TopLevelStruct, true);

            using (Stream cStream = cInstance.Resource.GetStream(true))
            {
                cGffFile.Save(cStream);
                cInstance.Resource.Release();
            }
            return cInstance;
        }
    }
}
