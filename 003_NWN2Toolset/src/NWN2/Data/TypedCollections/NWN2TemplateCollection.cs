/*
 * Typed wrapper over OEICollectionWithEvents that keeps INWN2Template objects in the base class's
 * List, so every add, removal and lookup goes through that list.
 */
using System;
using System.Collections.Generic;

using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>Strongly Typed ICollectionBase of INWN2Template</summary>
	public class NWN2TemplateCollection : OEICollectionWithEvents
	{
		public NWN2TemplateCollection()
			: base()
		{
		}

		public int Add(INWN2Template cTemplate)
		{
			return List.Add(cTemplate);
		}

		/// <summary>
		/// Returns the argument whether or not it was present, so the result does not show whether
		/// anything was removed.
		/// </summary>
		public INWN2Template Remove(INWN2Template cTemplate)
		{
			if (List.Contains(cTemplate))
				List.Remove(cTemplate);

			return cTemplate;
		}

		public INWN2Template Remove(int iIndex)
		{
			// The item is read before removal so it can be returned; an index out of range throws.
			INWN2Template cTemplate = this[iIndex];
			List.RemoveAt(iIndex);

			return cTemplate;
		}

		public bool Contains(INWN2Template cTemplate)
		{
			return List.Contains(cTemplate);
		}

		public INWN2Template this[int iIndex]
		{
			// Because of the as cast, an element that is not an INWN2Template comes back as null.
			get { return List[iIndex] as INWN2Template; }
		}
	}

}
