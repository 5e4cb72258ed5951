/*
 * Collects waypoints whose tags end in an underscore and a number into one named chain, kept
 * sorted by that number. Two parallel lists hold the instances and their parsed numbers at the
 * same positions. Each instance's WaypointChain points back at the chain it joined, and that
 * back-reference is what stops it joining a second time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using NWN2Toolset.NWN2.Data.Instances;

namespace NWN2Toolset.NWN2.Data
{
    public class NWN2WaypointChain
    {
        public NWN2WaypointChain(string sName)
        {
            m_sName = sName;
        }
        
        private List<NWN2WaypointInstance> m_cWaypointInstances = new List<NWN2WaypointInstance>();
        private List<int> m_cIndexNumbers = new List<int>();

        private string m_sName = string.Empty;

        public int Count
        {
            get { return m_cWaypointInstances.Count; }
        }

        public NWN2WaypointInstance this[int iIndex]
        {
            get { return m_cWaypointInstances[iIndex]; }
        }

        public void AddWaypoint(NWN2WaypointInstance cInstance)
        {
            if (cInstance.WaypointChain != null)
            {
                return;
            }
            // Tags with no underscore, or ending in one, are ignored and not linked to the chain.
            int iUnderscore = cInstance.Tag.LastIndexOf('_');
            if (iUnderscore < 0 || iUnderscore == cInstance.Tag.Length - 1)
            {
                return;
            }

            string strNumber = cInstance.Tag.Substring(iUnderscore + 1);

            int iNumber = 0;
            // Example: tag "post_3" goes before the first stored number above 3, so it follows any
            // existing 3s and precedes 4 and up.
            if (int.TryParse(strNumber, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out iNumber))
            {
                int iInsertBefore = -1;

                for(int idx=0; idx<m_cIndexNumbers.Count; idx++)
                {
                    if (m_cIndexNumbers[idx] > iNumber)
                    {
                        iInsertBefore = idx;
                        break;
                    }
                }

                if (iInsertBefore != -1)
                {
                    m_cWaypointInstances.Insert(iInsertBefore, cInstance);
                    m_cIndexNumbers.Insert(iInsertBefore, iNumber);
                }
                else
                {
                    m_cWaypointInstances.Add(cInstance);
                    m_cIndexNumbers.Add(iNumber);
                }
            }
            else
            {
                m_cWaypointInstances.Add(cInstance);
                // A suffix that does not parse as an int, such as "post_a" or one too large for
                // int, sorts last through int.MaxValue, after every numeric one.
                m_cIndexNumbers.Add(int.MaxValue);
            }

            cInstance.WaypointChain = this;
        }

        public void RemoveWaypoint(NWN2WaypointInstance cInstance)
        {
            int idx = m_cWaypointInstances.IndexOf(cInstance);
            // Both lists are trimmed at the same index to keep them aligned. The WaypointChain
            // check leaves alone any instance not marked as belonging to this chain.
            if (idx < 0 || cInstance.WaypointChain != this)
            {
                return;
            }
            m_cWaypointInstances.Remove(cInstance);
            m_cIndexNumbers.RemoveAt(idx);
            cInstance.WaypointChain = null;
        }

        public static bool IsWaypointPartOfSequence(NWN2WaypointInstance cInstance)
        {
            int iUnderscore = cInstance.Tag.LastIndexOf('_');
            if (iUnderscore < 0 || iUnderscore == cInstance.Tag.Length - 1)
            {
                return false;
            }

            string strNumber = cInstance.Tag.Substring(iUnderscore + 1);

            int iNumber = 0;
            if (!int.TryParse(strNumber, out iNumber))
            {
                return false;
            }
            return true;
        }

        public int IndexOf(NWN2WaypointInstance cInstance)
        {
            return m_cWaypointInstances.IndexOf(cInstance);
        }

        public string Name
        {
            get { return m_sName; }
        }
    }
}
