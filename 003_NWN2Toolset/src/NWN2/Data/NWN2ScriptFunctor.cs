using System.Collections.Generic;
using OEIShared.IO.GFF;
using OEIShared.IO;
using OEIShared.Utils;
using OEILocalization;
using System.Text;
using System;
using NWN2Toolset.NWN2.UI;
using System.Drawing.Design;
using Sano.PersonalProjects.ColorPicker.Controls;

#region NWN2 Type Declarations

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// a struct containing a resource name (identifier) and a script, so you can call a script with parameters.
	/// </summary>
	[Serializable]
	public class NWN2ScriptFunctor
	{
		private IResourceEntry m_Script;
		/// <summary>
		/// the name of the script to be called
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Script")]
		[ResourceEntry("NSS")] // NSS
		public IResourceEntry Script
		{
			get { return m_Script; }
			set { m_Script = value; }
		}
		private NWN2ScriptParameterCollection m_Parameters = new NWN2ScriptParameterCollection();
		/// <summary>
		/// the parameters associated with the script
		/// </summary>
		public NWN2ScriptParameterCollection Parameters
		{
			get { return m_Parameters; }
			set { m_Parameters = value; }
		}

		/// <summary>
		/// constructor
		/// </summary>
		public NWN2ScriptFunctor()
		{

		}

		/// <summary>
		/// a short single-line string description of the functor
		/// </summary>
		public override string ToString()
		{
			StringBuilder resultString = new StringBuilder(OEIShared.IO.ResourceEntry.SafeResRef(m_Script).Value);

			resultString.Append('(');
			for (int i = 0; i < m_Parameters.Count; i++)
			{
				resultString.Append(m_Parameters[i].ToString());
				if (i < m_Parameters.Count - 1)
				{
					resultString.Append(",");
				}
			}
			resultString.Append(')');
			return resultString.ToString();
		}

		/// <summary>
		/// creates a NWN2ScriptFunctor loaded from a file struct.  
		/// </summary>
		/// <param name="cStruct">the file struct</param>
		/// <returns>a loaded NWN2ScriptFunctor</returns>
		public static NWN2ScriptFunctor CreateFromStruct(GFFStruct cStruct)
		{
			NWN2ScriptFunctor xReturn = new NWN2ScriptFunctor();
			xReturn.LoadFromStruct(cStruct);
			return xReturn;
		}

		/// <summary>
		/// loads the script call from a struct, replacing any data already existing in it
		/// </summary>
		/// <param name="cStruct">the file struct</param>
		public void LoadFromStruct(GFFStruct cStruct)
		{
			// The script is looked up as a compiled "NCS" resource by the "ACTION" resref; a
			// missing field yields a safe default rather than an exception.
			m_Script = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("ACTION"), BWResourceTypes.GetResourceType("NCS"));

			GFFList cParameterList = cStruct.GetListSafe("ParamList");
			// Parameters are appended, not cleared first, so loading into a functor that already
			// holds parameters adds to them.
			foreach (GFFStruct cParameterStruct in cParameterList.StructList)
			{
				m_Parameters.Add(NWN2ScriptParameter.CreateFromStruct(cParameterStruct));
			}
		}

		/// <summary>
		/// saves the script call to a file struct.
		/// </summary>
		/// <returns>returns the file struct</returns>
		public virtual GFFStruct SaveToStruct()
		{
			GFFStruct cReturn = new GFFStruct();
			cReturn.Fields.Add(GFFField.CreateGFFField("ACTION", (object)OEIShared.IO.ResourceEntry.SafeResRef(m_Script)));
			GFFList cParameterList = new GFFList();
			for (int i = 0; i < m_Parameters.Count; i++)
			{
				NWN2ScriptParameter cParameter = m_Parameters[i];
				GFFStruct cParameterStruct = cParameter.SaveToStruct();
				// Each parameter struct's type is set to its index, so struct type 0 is the first
				// argument, 1 the second, and so on.
				cParameterStruct.StructType = (uint)i;
				cParameterList.StructList.Add(cParameterStruct);
			}
			cReturn.Fields.Add(GFFField.CreateGFFField("ParamList", cParameterList));
			return cReturn;
		}

		/// <summary>
		/// updates the parameters to immitate the function arguments of the script, will not replace any arguments
		/// already existing unless their types don't match
		/// </summary>
		public bool UpdateTypeAndParams()
		{
			if (Script == null)
			{
				// With no script set, all parameters are dropped and the call reports a change
				// even if the list was already empty.
				Parameters.Clear();
				return true;
			}

			// A missing script keeps its parameters untouched, since its signature cannot be read;
			// this still reports a change.
			if (Script is MissingResourceEntry)
			{
				return true;
			}

			bool bHadChanges = false;
			// The compiler reports the script's argument list; a null result is treated as a
			// script taking no arguments, which removes all existing parameters.
			NWN2ScriptParameterCollection cParameters = NWN2ToolsetMainForm.Compiler.GetParametersForScript(Script.ResRef.Value, System.IO.Path.GetTempPath());
			if (cParameters == null)
			{
				cParameters = new NWN2ScriptParameterCollection();
			}
			// Only parameters past the current count are cloned from the signature, so values the
			// user already entered are kept; for example 2 existing and 4 expected adds clones of
			// entries 2 and 3.
			for (int i = Parameters.Count; i < cParameters.Count; i++)
			{
				Parameters.Add((NWN2ScriptParameter)(CommonUtils.SerializationClone(cParameters[i])));
				bHadChanges = true;
			}
			if (Parameters.Count > cParameters.Count)
			{
				bHadChanges = true;
				// Trailing parameters are removed one at a time from the end until the count
				// matches; for example 5 existing and 3 expected removes two.
				for (int i = Parameters.Count; i > cParameters.Count; i--)
				{
					Parameters.Remove(Parameters.Count - 1);
				}
			}

			bool bTypesDiffer = false;
			// The counts now match, so indexing both lists by the same position is in range.
			for (int i = 0; i < cParameters.Count; i++)
			{
				if (Parameters[i].ParameterType != cParameters[i].ParameterType)
				{
					bTypesDiffer = true;
				}
			}

			if (bTypesDiffer)
			{
				bHadChanges = true;
				// If any type differs, every parameter's type is reset to the signature's, but its
				// value object is left as it was.
				for (int i = 0; i < cParameters.Count; i++)
				{
					Parameters[i].ParameterType = cParameters[i].ParameterType;
				}
			}
			return bHadChanges;
		}
	}

	/// <summary>
	/// A function in a condition.  Can be joined, unjoined, and NOT'd
	/// </summary>
	[Serializable]
	public class NWN2ConditionalFunctor : NWN2ScriptFunctor
	{
		private bool m_bNot = false;
		private NWN2ConditionalType m_Condition = NWN2ConditionalType.And;

		/// <summary>
		/// constructor
		/// </summary>
		public NWN2ConditionalFunctor()
		{

		}
		/// <summary>
		/// a single-line string representation of the functor
		/// </summary>
		public override string ToString()
		{
			return ToString(true);
		}

		/// <summary>
		/// a single line string representation of the functor
		/// </summary>
		/// <param name="bShowConnector">show the preceding and/or</param>
		/// <returns>the string representation</returns>
		public string ToString(bool bShowConnector)
		{
			StringBuilder resultString = new StringBuilder(base.ToString());
			if (m_bNot)
			{
				// The negation prefix is inserted before the connector, so the connector ends up
				// first, as in "And" followed by the NOT text and the call.
				resultString.Insert(0, RMManager.GetString(GetType(), "NWN2_But_NOT_Prefix"));
			}
			if (bShowConnector)
			{
				resultString.Insert(0, Condition.ToString() + " ");
			}
			return resultString.ToString();
		}

		/// <summary>
		/// creates a NWN2ConditionalFunctor from a file struct
		/// </summary>
		/// <param name="cStruct">file struct</param>
		/// <returns>a loaded NWN2ConditionalFunctor</returns>
		public static NWN2ConditionalFunctor CreateFromStruct(GFFStruct cStruct)
		{
			NWN2ConditionalFunctor cReturn = new NWN2ConditionalFunctor();
			cReturn.LoadFromStruct(cStruct);
			// Condition and Not are set after the base load; a missing field reads as 0, which
			// gives the enum's 0 value and no negation.
			cReturn.Condition = (NWN2ConditionalType)cStruct.GetIntSafe("RESULT", 0);
			cReturn.Not = cStruct.GetIntSafe("NotFlag", 0) == 0 ? false : true;
			return cReturn;
		}

		/// <summary>
		/// saves the conditional functor to a GFF struct and returns it
		/// </summary>
		/// <returns>the Gff file struct</returns>
		public override GFFStruct SaveToStruct()
		{
			GFFStruct cReturn = base.SaveToStruct();
			// The conjunction is stored as its integer enum value, so renumbering
			// NWN2ConditionalType would change how saved files read back.
			cReturn.Fields.Add(GFFField.CreateGFFField("RESULT", (object)(int)Condition));
			cReturn.Fields.Add(GFFField.CreateGFFField("NotFlag", (object)(Not ? 1 : 0)));
			return cReturn;
		}

		/// <summary>
		/// the conjunction of this function with the one before it
		/// </summary>
		public NWN2ConditionalType Condition
		{
			get { return m_Condition; }
			set { m_Condition = value; }
		}

		/// <summary>
		/// whether or not to logically NOT this function
		/// </summary>
		public bool Not
		{
			get { return m_bNot; }
			set { m_bNot = value; }
		}

	}
}
#endregion
