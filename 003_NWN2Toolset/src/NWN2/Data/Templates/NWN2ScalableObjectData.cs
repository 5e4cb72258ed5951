/*
 * Holds a scale vector that defaults to (1,1,1) and reads or writes it as a nested GFF struct with
 * three component fields.
 */
using Microsoft.DirectX;
using OEIShared.IO.GFF;
using System;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2ScalableObjectData
	{
		public Vector3 Scale = new Vector3(1f, 1f, 1f);

		public NWN2ScalableObjectData()
		{
		}

		public void LoadFromStruct(GFFStruct cStruct)
		{
			// The scale is replaced only when the field exists and is a struct; a missing or
			// wrongly typed field leaves the current value, which by default is (1,1,1).
			if (cStruct.Contains(Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕᒼᓌᓊᓕᓎ")) && cStruct[Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕᒼᓌᓊᓕᓎ")].Type == GFFFieldType.Struct)
			{
				this.Scale = GFFStruct.GetVector3(cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕᒼᓌᓊᓕᓎ")), Demeanor.StringEncryptor.ᐁ("ᓡ"), Demeanor.StringEncryptor.ᐁ("ᓢ"), Demeanor.StringEncryptor.ᐁ("ᓣ"));
			}
		}

		public void SaveIntoStruct(GFFStruct cStruct)
		{
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕᒼᓌᓊᓕᓎ"), GFFStruct.SaveVector3(this.Scale, Demeanor.StringEncryptor.ᐁ("ᓡ"), Demeanor.StringEncryptor.ᐁ("ᓢ"), Demeanor.StringEncryptor.ᐁ("ᓣ"))));
		}
	}
}
