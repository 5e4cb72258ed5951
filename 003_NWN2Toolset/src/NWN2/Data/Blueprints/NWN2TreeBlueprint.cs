/*
 * Represents a tree blueprint: a tree template plus a repository resource entry, blueprint-only
 * data (comment and template resref) and a location type. Saving writes the inherited template
 * fields and then the blueprint data into the top-level struct of a GFF file. The file's header
 * type is the extension of the tree resource type. Loading reads both parts back in the same
 * order. CreateFromBlueprint copies another blueprint's data into a new instance, creates a
 * repository resource for it and writes the GFF into that resource at once. Export collects this
 * blueprint's own resource along with whatever the base template reports.
 */
using System;
using System.ComponentModel;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    [Serializable]
    public class NWN2TreeBlueprint : NWN2TreeTemplate, INWN2Blueprint, INWN2Template, INWN2Exportable, IOEISerializable
    {
        /// <summary>
        /// ResourceName reads and writes through this entry without a null check, so it must be
        /// assigned before that property is used.
        /// </summary>
        IResourceEntry m_cResource;
        /// <summary>
        /// Holds only the blueprint-level fields; CreateFromBlueprint replaces it with a
        /// SerializationClone of the source's instance.
        /// </summary>
        NWN2BlueprintData m_cBlueprintData = new NWN2BlueprintData();
        /// <summary>
        /// Only stored and returned here; nothing in this class reads it for saving or loading.
        /// </summary>
        NWN2BlueprintLocationType m_eBlueprintType;

        public NWN2TreeBlueprint()        {        }
        /// <summary>
        /// Passes true for bIsBlueprint, so the struct is read with blueprint semantics in both the
        /// base and the blueprint data.
        /// </summary>
        public NWN2TreeBlueprint(GFFStruct cStruct)
        {
            LoadEverythingFromGFFStruct(cStruct, true);
        }

        [OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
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
        [OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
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
            // Raises the static ClassificationChanged declared on NWN2TreeTemplate, with this
            // blueprint as sender, after the new entry is stored.
            set
            {
                m_cResource = value;
                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }
            }
        }
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
        [OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public OEIResRef ResourceName
        {
            get
            {
                return m_cResource.ResRef;
            }
            // Renames the underlying resource entry itself, then notifies through
            // ClassificationChanged.
            set
            {
                m_cResource.ResRef = value;
                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }
            }
        }
        [Browsable(false)]
        public NWN2BlueprintLocationType BlueprintLocation
        {
            get
            {
                return m_eBlueprintType;
            }
            set
            {
                m_eBlueprintType = value;
            }
        }
        #region IOEISerializable Members

        /// <summary>
        /// Writes into the Resource's own stream. Release is called inside the using block, before
        /// the stream is disposed. Any exception is shown in a message box and not rethrown, so
        /// callers cannot tell whether the save succeeded.
        /// </summary>
        public void OEISerialize()
        {
            try
            {
                using (System.IO.Stream cStream = Resource.GetStream(true))
                {
                    OEISerialize(cStream);
                    Resource.Release();
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }
        public void OEISerialize(System.IO.Stream cStream)
        {
            // The header type comes from ResourceType, the "utt-tree" type, so every blueprint
            // file carries the same extension.
            string sResTypeExt = BWResourceTypes.GetFileExtension(ResourceType);
            GFFFile saveFile = new GFFFile();
            saveFile.FileHeader.FileType = sResTypeExt;
            SaveEverythingIntoGFFStruct(saveFile.TopLevelStruct, true);
            saveFile.Save(cStream);
        }
        public void OEISerialize(string sFilename)
        {
            // FileMode.Create truncates an existing file. The helper's name indicates it also
            // writes over a read-only file.
            using (System.IO.FileStream cStream = OEIShared.Utils.CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                this.OEISerialize(cStream);
            }
        }
        public void OEIUnserialize(System.IO.Stream cStream)
        {
            GFFFile saveFile = new GFFFile(cStream);
            LoadEverythingFromGFFStruct(saveFile.TopLevelStruct, true);
        }
        public void OEIUnserialize(string sFilename)
        {
            using (System.IO.FileStream cStream = new System.IO.FileStream(sFilename, System.IO.FileMode.Open, 
                System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                this.OEIUnserialize(cStream);
            }
        }
        #endregion

        #region INWN2Exportable Members

        /// <summary>
        /// Declared with new, so a call made through an NWN2TreeTemplate reference runs the base
        /// version, which returns an empty collection. This version adds the blueprint's own
        /// resource first and then merges in the base entries.
        /// </summary>
        public new ResourceEntryCollection GetResourcesToExport()
        {
            ResourceEntryCollection cResourceCollection = new ResourceEntryCollection();

            cResourceCollection.Add(m_cResource);
            cResourceCollection.Merge(base.GetResourcesToExport());

            return cResourceCollection;
        }
        public new ResourceEntryCollection GetResourcesToVersionControl()
        {
            return this.GetResourcesToExport();
        }
        /// <summary>
        /// Holds only the base template's dependencies; the blueprint's own resource is not
        /// included here.
        /// </summary>
        public new ResourceEntryCollection GetResourceDependencies()
        {
            ResourceEntryCollection cResourceCollection = new ResourceEntryCollection();
            cResourceCollection.Merge(base.GetResourceDependencies());

            return cResourceCollection;
        }
        #endregion

        #region INWN2VersionControllable Members

        [Browsable(false)]
        public new string VersionControlName
        {
            get
            {
                // Uses the resource's full name when a resource is attached, and falls back to
                // Name, which is the Tag.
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
        /// <summary>
        /// Ignores the bIsBlueprint argument and always passes true. The base fields are written
        /// before the blueprint data, the same order LoadEverythingFromGFFStruct reads them.
        /// </summary>
        public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            base.SaveEverythingIntoGFFStruct(cStruct, true);
            m_cBlueprintData.SaveEverythingIntoGFFStruct(cStruct, true);
        }
        public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            base.LoadEverythingFromGFFStruct(cStruct, true);
            m_cBlueprintData.LoadEverythingFromGFFStruct(cStruct, true);
        }

        /// <summary>
        /// cBlueprint.Resource must be non-null, because its ResRef is read in either case. With
        /// bNewName true the repository supplies a temporary resref derived from the source's
        /// ResRef. With false the new resource reuses the source's ResRef unchanged.
        /// </summary>
        public static NWN2TreeBlueprint CreateFromBlueprint(NWN2TreeBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
        {
            NWN2TreeBlueprint cNewBlueprint = new NWN2TreeBlueprint();
            cNewBlueprint.CopyFromTemplate(cBlueprint);
            
            cNewBlueprint.m_cBlueprintData = CommonUtils.SerializationClone(cBlueprint.m_cBlueprintData) as NWN2BlueprintData;

			OEIResRef cTempRef = (bNewName == true) ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType) : cBlueprint.Resource.ResRef;

            // Assigning Resource raises ClassificationChanged before any data has been written to
            // the new resource.
            cNewBlueprint.Resource = cRepository.CreateResource(cTempRef, cNewBlueprint.ResourceType);
            GFFFile saveFile = new GFFFile();
            saveFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cNewBlueprint.ResourceType);
            cNewBlueprint.SaveEverythingIntoGFFStruct(saveFile.TopLevelStruct, true);

            // The GFF is saved into the new resource immediately, so the returned blueprint
            // already has stored content.
            using (System.IO.Stream cWriteStream = cNewBlueprint.Resource.GetStream(true))
            {
                saveFile.Save(cWriteStream);
                cNewBlueprint.Resource.Release();
            }

            return cNewBlueprint;
        }
    }
}
