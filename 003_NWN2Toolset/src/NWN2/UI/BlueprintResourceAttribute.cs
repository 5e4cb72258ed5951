/*
 * Declares an attribute that tags a code element with one object type value, held in a public
 * field set by its constructor.
 */
using System;

namespace NWN2Toolset.NWN2.UI
{
    public class BlueprintResourceAttribute : System.Attribute
    {
        public NWN2Toolset.NWN2.Data.Templates.NWN2ObjectType ObjectType;

        //---------------------------------------------------------------------
        public BlueprintResourceAttribute(NWN2Toolset.NWN2.Data.Templates.NWN2ObjectType cType)
        {
            ObjectType = cType;
        }
    }
}
