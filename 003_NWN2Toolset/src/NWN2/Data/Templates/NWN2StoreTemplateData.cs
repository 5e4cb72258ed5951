/*
 * Holds a store's pricing, gold and script settings and writes them into, or reads them from, a
 * GFF struct. Several GFF field names differ from the member names, such as "MarkDown" for
 * SellMarkdown and "OnStoreClosed" for OnCloseStore. The two feat lists are saved as GFF lists of
 * structs, each with one "FeatIndex" field holding the referenced feattable row. Loading clears
 * both lists before filling them, so a repeated load replaces the lists instead of adding to them.
 */
using System;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable]
	public class NWN2StoreTemplateData
    {
		public bool BlackMarket;
		/// <summary>
		/// A load without "BM_MarkDownBuy" sets 0, not this 85.
		/// </summary>
		public int BlackMarketBuyMarkdown = 85;
		/// <summary>
		/// -1 here matches the value LoadFromGFFStruct uses when the field is absent; the same
		/// holds for MaximumBuyPrice and StoreGold.
		/// </summary>
		public int IdentifyPrice = -1;
		public int SellMarkdown = 100;
		public int BuyMarkup = 100;
		public int MaximumBuyPrice = -1;
		public int StoreGold = -1;
		
		
		public IResourceEntry OnOpenStore;
		public IResourceEntry OnCloseStore;

		/// <summary>
		/// Both lists point at rows of "feattable" by their "label" column; only each reference's
		/// Row is saved.
		/// </summary>
		public TwoDAReferenceCollection WillNotBuyList = new TwoDAReferenceCollection("feattable", "label", true);
		public TwoDAReferenceCollection WillOnlyBuyList = new TwoDAReferenceCollection("feattable", "label", true);

		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// The flag is written as a byte, 1 for true and 0 for false.
			cStruct.Fields.Add(GFFField.CreateGFFField("BM_MarkDown", (byte)(BlackMarket ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("BM_MarkDownBuy", BlackMarketBuyMarkdown));
			cStruct.Fields.Add(GFFField.CreateGFFField("IdentifyPrice", IdentifyPrice));
			cStruct.Fields.Add(GFFField.CreateGFFField("MarkDown", SellMarkdown));
			cStruct.Fields.Add(GFFField.CreateGFFField("MarkUp", BuyMarkup));
			cStruct.Fields.Add(GFFField.CreateGFFField("MaxBuyPrice", MaximumBuyPrice));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnOpenStore", ResourceEntry.SafeResRef(OnOpenStore)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnStoreClosed", ResourceEntry.SafeResRef(OnCloseStore)));
			cStruct.Fields.Add(GFFField.CreateGFFField("StoreGold", StoreGold));

			GFFList cList = new GFFList();

			foreach (TwoDAReference cReference in WillNotBuyList)
			{
				GFFStruct cStructEntry;
				cStructEntry = new GFFStruct();
				// Both feat lists stamp every entry with the same struct type value.
				cStructEntry.StructType = 97869u;
				cStructEntry.Fields.Add(GFFField.CreateGFFField("FeatIndex", cReference.Row));
				cList.StructList.Add(cStructEntry);
			}
			cStruct.Fields.Add(GFFField.CreateGFFField("WillNotBuy", cList));


			{
				// The braces only scope the second list's locals so they do not clash with the
				// first loop's names.
				GFFList cList1 = new GFFList();

				foreach (TwoDAReference cReference in WillOnlyBuyList)
				{
					GFFStruct cStructEntry1;
					cStructEntry1 = new GFFStruct();
					cStructEntry1.StructType = 97869u;
					cStructEntry1.Fields.Add(GFFField.CreateGFFField("FeatIndex", cReference.Row));
					cList1.StructList.Add(cStructEntry1);
				}
				cStruct.Fields.Add(GFFField.CreateGFFField("WillOnlyBuy", cList1));
			}
		}

		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Any nonzero byte reads as true, so 2 loads the same as 1.
			this.BlackMarket = cStruct.GetByteSafe("BM_MarkDown", 0) == 0 ? false : true;
			this.BlackMarketBuyMarkdown = cStruct.GetIntSafe("BM_MarkDownBuy", 0);
			this.IdentifyPrice = cStruct.GetIntSafe("IdentifyPrice", -1);
			this.SellMarkdown = cStruct.GetIntSafe("MarkDown", 100);
			this.BuyMarkup = cStruct.GetIntSafe("MarkUp", 100);
			this.MaximumBuyPrice = cStruct.GetIntSafe("MaxBuyPrice", -1);
			// Script names are resolved as "nss" resources through the shared ResourceManager.
			this.OnOpenStore = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnOpenStore"), BWResourceTypes.GetResourceType("nss"));
			this.OnCloseStore = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnStoreClosed"), BWResourceTypes.GetResourceType("nss"));
			this.StoreGold = cStruct.GetIntSafe("StoreGold", -1);

			// Cleared first so entries from an earlier load or from construction do not remain.
			this.WillNotBuyList.Clear();
			GFFList cList1 = cStruct.GetListSafe("WillNotBuy");
			foreach (GFFStruct cSubStruct in cList1.StructList)
			{
				TwoDAReference cReference1 = new TwoDAReference("feattable", "label", true);
				// An entry without "FeatIndex" becomes a reference to row 0.
				cReference1.Row = cSubStruct.GetIntSafe("FeatIndex", 0);

				this.WillNotBuyList.Add(cReference1);
			}

			this.WillOnlyBuyList.Clear();
			GFFList cList2 = cStruct.GetListSafe("WillOnlyBuy");
			foreach (GFFStruct cSubStruct in cList2.StructList)
			{
				TwoDAReference cReference1 = new TwoDAReference("feattable", "label", true);
				cReference1.Row = cSubStruct.GetIntSafe("FeatIndex", 0);

				this.WillOnlyBuyList.Add(cReference1);
			}
		}
    }
}
