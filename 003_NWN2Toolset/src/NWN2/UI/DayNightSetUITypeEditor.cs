/*
 * A property-grid file-name editor that loads day/night stage settings from a user-chosen XML
 * file. InitializeDialog opens the dialog in NetLocalStores under the resource manager's base
 * directory, creating that folder if needed. EditValue then updates each stage in the edited array
 * whose name matches a child element of the document root.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using System.Windows.Forms.Design;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.NetDisplay;

namespace NWN2Toolset.NWN2.UI
{
	public class DayNightSetUITypeEditor : FileNameEditor
	{
		public DayNightSetUITypeEditor()
		{
		}

		protected override void InitializeDialog(System.Windows.Forms.OpenFileDialog openFileDialog) 
		{
			openFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";

			string szStandardPresetDir = Path.Combine(ResourceManager.Instance.BaseDirectory, @"NetLocalStores");

			if(!Directory.Exists(szStandardPresetDir))
				Directory.CreateDirectory(szStandardPresetDir);

			openFileDialog.InitialDirectory = szStandardPresetDir;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			// A null result means the dialog was cancelled, and the value is returned unchanged.
			string szFileName = base.EditValue( context, provider, value ) as string;
			if(szFileName == null)
				return value;

            DayNightStage[] dayNightValues = value as DayNightStage[];

			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities.
			xmlDoc.XmlResolver = null;

			try
			{
				xmlDoc.Load(szFileName);
				
				foreach(DayNightStage DayNight in dayNightValues)
				{
					string szStage = DayNight.Stage.ToString();

					// The stage enum's name selects the root child element. Stages with no
					// matching element keep their settings.
					XmlElement StageNode = xmlDoc.DocumentElement[szStage];

					if(StageNode != null)
						DayNight.LoadFromXML(xmlDoc, StageNode);
				}

				// Returns the same array, whose stages were updated in place.
				return dayNightValues;
			}
			catch(Exception)
			{
				// Any failure returns the original value. Stages loaded before the failure keep
				// their new settings because they are the same objects.
				return value;
			}
		}
	}
}
