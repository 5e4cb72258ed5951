/*
 * Declares the shared contracts for game data: module, area, script, conversation and placed
 * thing, each serializable and each exposing a settable Name and a NameChanged handler. Areas hold
 * their things and things point back to their area, while scripts, conversations and areas each
 * point to a module. The file also declares the resource-kind enum and the rename delegate these
 * contracts use.
 */
#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using NWN2Toolset;
using NWN2Toolset.Data;
using OEIShared.IO;
using OEIShared.Utils;
using System.Collections;

#endregion

namespace NWN2Toolset.Data
{
	#region Interfaces
	public interface IGameModule : OEIShared.IO.IOEISerializable
	{
		string Name{get;set;}
		bool Modified{get;set;}
		NameChangedEventHandler NameChanged{get;set;}
	}

	public interface IGameArea : OEIShared.IO.IOEISerializable
	{
		[OEILocalization.OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ),"General")]
		string Name{get;set;}
		NameChangedEventHandler NameChanged{get;set;}
		void DeleteSavedFiles();
		[Browsable(false)]
		IGameModule Module{get;set;}
		[Browsable(false)]
		IDictionary Things{get;}
		void AddThing(IGameThing oThing);
		void RenameThing(string sOldName, string sNewName);
		void RemoveThing(IGameThing oThing);
	}

	public interface IGameScript : OEIShared.IO.IOEISerializable
	{
		string Name{get;set;}
		NameChangedEventHandler NameChanged{get;set;}
		IGameModule Module{get;set;}
		void DeleteSavedFiles();
	}

	public interface IGameConversation : OEIShared.IO.IOEISerializable
	{
		string Name{get;set;}
		NameChangedEventHandler NameChanged{get;set;}
		[Browsable(false)]
		IGameModule Module{get;set;}
		void DeleteSavedFiles();
	}


	public interface IGameThing : OEIShared.IO.IOEISerializable
	{
		string Name{get;set;}
		NameChangedEventHandler NameChanged{get;set;}
		/// <summary>
		/// ReadOnly only affects the property grid; code can still assign Area through the setter.
		/// </summary>
		[ReadOnly(true)]
		IGameArea Area{get;set;}
	}

	public interface IGameObject : IGameThing
	{
	}

	public interface IGameAreaRegion : IGameThing
	{
	}
	#endregion
	#region Enums

    /// <summary>
    /// Passed to INWN2GameResourceContainer's GetTemporaryName and IsNameOccupied to choose which
    /// kind of resource a name is checked against.
    /// </summary>
    public enum ModuleResourceType
    {
        Area,
        Conversation,
        Script,
        Cutscene,
    }

	#endregion
	#region Delegates

	public delegate void NameChangedEventHandler(object oObject, NameChangedEventArgs eArgs);

	#endregion
}
