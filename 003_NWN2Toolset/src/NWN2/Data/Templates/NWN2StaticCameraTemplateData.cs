using System;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
    /// <summary>
    /// Encapsulates the data for a static camera object.
    /// </summary>
    [Serializable]
    public class NWN2StaticCameraTemplateData
    {
        /// <summary>
        /// Saved as CameraFov; a struct without that field loads as 0.
        /// </summary>
        public float       FOV;

        /// <summary>
        /// Load from and save into the GFF structure.
        /// </summary>
        public void SaveIntoGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
        {
            cStruct.Fields.Add(GFFField.CreateGFFField("CameraFov", FOV));
        }


        /// <summary>
        /// Load from and save into the GFF structure.
        /// </summary>
        public void LoadFromGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
        {
            FOV  = cStruct.GetFloatSafe("CameraFov", 0);
        }


    }
}
