/*
 * Prices an item blueprint from 2DA tables. The base cost is combined with each item property's
 * cost, sorted into positive, negative and per-use totals, and the result is scaled by a
 * per-base-item multiplier and the stack size. The constructor loads the "itemcost", "itempropdef"
 * and "iprp_costtable" tables and fills the damage-reduction cost array, so it must succeed before
 * GetItemCost is called. Each helper reads one 2DA cell and parses it with invariant culture,
 * falling back to a default when the cell is empty or not a number.
 */
using System;
using OEIShared.IO.TwoDA;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data
{
    class NWN2ItemCostCalculator
    {
        /// <summary>
        /// Cost per damage-reduction amount, indexed by the reduction's DamageAmount and taken from
        /// the Cost column of iprp_costtable; the array has one more slot than the table has rows,
        /// and slots with no populated Cost stay 0.
        /// </summary>
        private float[] DmgReductionConstants;
        private TwoDAFile ItemCost2daFile;
        private TwoDAFile ItemPropDef2daFile;
        private TwoDAFile ItemProp2daFile;

        public NWN2ItemCostCalculator()
        {
            ItemCost2daFile = TwoDAManager.Instance.Get("itemcost");
            ItemPropDef2daFile = TwoDAManager.Instance.Get("itempropdef");
            ItemProp2daFile = TwoDAManager.Instance.Get("iprp_costtable");
            DmgReductionConstants = new float[ItemProp2daFile.RowCount + 1];
            var costColumn = ItemProp2daFile["Cost"];
            for (int row = 0; row < DmgReductionConstants.Length; row++)
            {
                DmgReductionConstants[row] = 0.0f;
                if (costColumn.IsPopulatedValue(row))
                    DmgReductionConstants[row] = float.Parse(costColumn.LiteralValue(row), System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            
        }

        /// <summary>
        /// Returns 0 for a null blueprint. Otherwise it works as in this example: base 100, per-use
        /// 0, positive 1, negative 0, multiplier 1 and stack 1 give 100 + 1000*1 = 1100. Because
        /// both totals are squared, their signs are lost, and the negative total always lowers the
        /// price.
        /// </summary>
        public uint GetItemCost(NWN2ItemTemplate itemBlueprint)
        {
            if (itemBlueprint == null)
                return 0;

            int total = 0;
            float fPositiveCost = 0.0f;
            float fNegativeCost = 0.0f;
            float fUnitaryCost = 0.0f;

            SplitPropertyCosts(itemBlueprint, out fNegativeCost, out fPositiveCost, out fUnitaryCost);

            float fTotal = (float)itemBlueprint.CalculateBaseCosts();

            fTotal += fUnitaryCost;

            // adding mults.
            fTotal += 1000 * (fPositiveCost * fPositiveCost);
            fTotal -= 1000 * (fNegativeCost * fNegativeCost);
            fTotal *= GetBaseTypeAndMagicCastingLevelMultiplier(itemBlueprint);
            
           
            // fTotal is truncated before it is multiplied by the stack, so 2.7 with a stack of 10
            // gives 2*10 = 20, not 27.
            total = (int)fTotal * GetStackSize(itemBlueprint);

            if (total < 0)
                total = 0;

            // A total in [0, 1) truncates to 0 and is raised to 1 (for example 0.4 becomes 1). A
            // total in (-1, 0) fails the fTotal >= 0 test and stays 0.
            if (total == 0 && fTotal < 1.0f && fTotal >= 0)
                total = 1;

            return (uint)total;
        }

        /// <summary>
        /// Property row 15 goes to the per-use total. Every other property goes to the positive or
        /// negative total according to the sign of its cost and IsConstantBonusProperty. Damage
        /// reductions then add to the positive total.
        /// </summary>
        private void SplitPropertyCosts(NWN2ItemTemplate itemBlueprint,out float fNegativeCost, out float fPositiveCost, out float fUnitaryCost)
        {
            fNegativeCost = 0.0f;
            fPositiveCost = 0.0f;
            fUnitaryCost = 0.0f;
            float fMaxCast = 0;
            float fMaxCastKeeper = 0;

            foreach (NWN2ItemPropertyInfo prop in itemBlueprint.Properties)
            {    
                float bonus = 0;

                float constantValue = GetConstantValue(prop);
                float dcMultiplier = GetDCMultiplier(prop);
                float propDirectCost = GetDirectCost(prop, out bonus);
                if (prop.PropertyName.Row == 15)
                {
                    float fCost = (constantValue + propDirectCost) * dcMultiplier;
                    // When the ability bonus is at least 1 and the item has charges, the cost is
                    // scaled by charges/50, so 20 charges turn a cost of 100 into 40.
                    if (bonus >= 1.0f && itemBlueprint.Charges >= 1)
                        fCost = (fCost * itemBlueprint.Charges) / 50.0f;
                    fUnitaryCost += fCost/2.0f;
                    // Keeps the largest per-use cost and the maximum it displaced: costs 10 then
                    // 30 give max 30 and keeper 10, but 30 then 10 give max 30 and keeper 0.
                    if (fCost > fMaxCast)
                    {
                        fMaxCastKeeper = fMaxCast;
                        fMaxCast = fCost;
                    }
                }
                else
                {
                    // we have to find whether the property is positive, negative, or usable a limited number of times per day
                    float fCost = 0.0f;
                    // A nonzero constant from itempropdef takes priority; without one, the subtype
                    // multiplier scales the direct cost.
                    if (Math.Abs(constantValue) > 0)  // 2da entry for this item has a constant
                        fCost = constantValue * propDirectCost;
                    else
                        fCost = dcMultiplier * propDirectCost;

                    // Properties listed in IsConstantBonusProperty go to the negative total even
                    // when their cost is positive.
                    if (fCost >= 0 && !IsConstantBonusProperty(prop.PropertyName.Row))
                        fPositiveCost += fCost;
                    else
                        fNegativeCost += fCost;
                }
            }

            if (itemBlueprint.DmgReductions.Count > 0)
            {
                foreach (NWN2DmgReduction red in itemBlueprint.DmgReductions)
                {
                    fPositiveCost += DmgReductionConstants[(int)red.DamageAmount];
                }
            }

            if (fUnitaryCost > 0.0f)
            {
                // Each per-use cost already counted at half, so costs 10 and 30 total 5 + 15 +
                // 30/2 + 10/4 = 37.5.
                fUnitaryCost += (fMaxCast/2.0f) + (fMaxCastKeeper/4.0f);
            }
        }

        /// <summary>
        /// Returns true for exactly eight property rows and false for all others.
        /// </summary>
        private bool IsConstantBonusProperty(int constantPropertyIndex)
        {
            switch (constantPropertyIndex) 
            { 
                case 10: 
                case 21: 
                case 24: 
                case 27: 
                case 28: 
                case 29: 
                case 49: 
                case 50:
                    return true; 
                default: 
                    return false; 
            }
        }

        /// <summary>
        /// Reads the Cost column of itempropdef at the property's row; returns 0 if the cell is
        /// empty or not a number.
        /// </summary>
        private float GetConstantValue(NWN2ItemPropertyInfo itemProperty)
        {
            float fConstantValue = 0.0f;
            TwoDAColumn column = ItemPropDef2daFile["Cost"];
            if (column.IsPopulatedValue(itemProperty.PropertyName.Row))
            {
                string constantString = column.LiteralValue(itemProperty.PropertyName.Row);
                try { fConstantValue = (float)Convert.ToDouble(constantString, System.Globalization.NumberFormatInfo.InvariantInfo); }
                catch {}
            }
            return fConstantValue;
        }

        /// <summary>
        /// Opens the 2DA named in the property's SubTypeResRef cell and reads its Cost at the
        /// property's Subtype row. This happens only when the CostValue row is non-negative;
        /// otherwise the result is 0.
        /// </summary>
        private float GetDCMultiplier(NWN2ItemPropertyInfo itemProperty)
        {
            float fDCMultiplier = 0.0f;
            TwoDAColumn column = ItemPropDef2daFile["SubTypeResRef"];
            if (column.IsPopulatedValue(itemProperty.PropertyName.Row))
            {
                string subType2daString = column.LiteralValue(itemProperty.PropertyName.Row);
                if (subType2daString != null)
                {
                    TwoDAFile subType2da = TwoDAManager.Instance.Get(subType2daString);
                    if (itemProperty.CostValue.Row >= 0)
                    {
                        TwoDAColumn dcColumn = subType2da["Cost"];
                        if (dcColumn != null && dcColumn.IsPopulatedValue(itemProperty.Subtype.Row))
                        {
                            string dcString = dcColumn.LiteralValue(itemProperty.Subtype.Row);
                            try { fDCMultiplier = (float)Convert.ToDouble(dcString, System.Globalization.NumberFormatInfo.InvariantInfo); }
                            catch {}
                        }
                    }
                }
            }
            return fDCMultiplier;
        }

        /// <summary>
        /// Opens the cost table named by CostTable and reads its Cost at the CostValue row. For
        /// IPRP_ABILITIES (any letter case), CostValue rows 2 to 6 also set bonus to 5 down to 1.
        /// </summary>
        private float GetDirectCost(NWN2ItemPropertyInfo itemProperty, out float bonus)
        {
            bonus = 0.0f;
            float fDirectCost = 0.0f;
            TwoDAFile tdaCostTable = TwoDAManager.Instance.Get(itemProperty.CostTable.ToString());

            if (itemProperty.CostValue.Row >= 0)
            {
                if (tdaCostTable.Name.ToUpper().Equals("IPRP_ABILITIES"))
                {
                    switch (itemProperty.CostValue.Row)
                    {
                        case 2:
                            bonus = 5.0f;
                            break;
                        case 3:
                            bonus = 4.0f;
                            break;
                        case 4:
                            bonus = 3.0f;
                            break;
                        case 5:
                            bonus = 2.0f;
                            break;
                        case 6:
                            bonus = 1.0f;
                            break;
                    }
                }

                TwoDAColumn dictionaryColumn = tdaCostTable["Cost"];
                if (dictionaryColumn.IsPopulatedValue(itemProperty.CostValue.Row))
                {
                    string sValue = dictionaryColumn.LiteralValue(itemProperty.CostValue.Row);
                    try { fDirectCost = (float)Convert.ToDouble(sValue, System.Globalization.NumberFormatInfo.InvariantInfo); }
                    catch {}
                }
            }

            // A zero or missing cost becomes 1, keeping its sign, so a property whose cost is
            // multiplied by it is never zeroed out.
            if (Math.Abs(fDirectCost) < float.Epsilon)
                fDirectCost = fDirectCost < 0 ? -1 : 1;

            return fDirectCost;
        }
        
        /// <summary>
        /// Reads multiplierLinear from itemcost at the base item's row; a null reference, negative
        /// row, empty cell or unparseable text leaves the default of 1.0.
        /// </summary>
        private float GetBaseTypeAndMagicCastingLevelMultiplier(NWN2ItemTemplate itemBlueprint)
        {
            float pBaseCost = 1.0f;

            TwoDAColumn baseItemCostCol = ItemCost2daFile["multiplierLinear"];
            TwoDAReference baseItemRef = itemBlueprint.BaseItem;
            if (baseItemRef != null)
            {
                int baseItem = baseItemRef.Row;
                if (baseItem >= 0)
                {
                    if (baseItemCostCol.IsPopulatedValue(baseItem))
                    {
                        string baseItemCostString = baseItemCostCol.LiteralValue(baseItem);
                        try { pBaseCost = (float)Convert.ToDouble(baseItemCostString, System.Globalization.NumberFormatInfo.InvariantInfo); }
                        catch {}
                    }
                }
            }
            return pBaseCost;
        }

        private int GetStackSize(NWN2ItemTemplate itemBlueprint)
        {
            // A stack size below 1 counts as 1, so the price is never multiplied down to zero
            // here.
            int total = itemBlueprint.StackSize;
            if (total < 1)
                total = 1;
            return total ;
        }
    }
}
