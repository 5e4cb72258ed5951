/*
 * Gives the rest of the program localized text through one static accessor per message, each a
 * single lookup of a fixed key via ResourceManager.GetString with resourceCulture. The entries
 * include file-dialog filters and captions, a family of file-write failure messages, and dialogue
 * and reference-warning prompts. No state is held here and no call order matters: every call does
 * a fresh lookup, so the text returned follows whatever ResourceManager and resourceCulture hold
 * at that moment. The keys are plain string literals, so the compiler cannot check them against
 * the resource table.
 */
using System.Windows.Forms;

namespace NWN2Toolset
{
	internal partial class NWN2ToolsetResources
	{
		/// <summary>
		/// SpecialNameAttribute sets the special-name flag on the method in metadata and has no
		/// effect on what the body returns. Every accessor below carries the same attribute and the
		/// same one-line body, so only the key literal differs between them.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string AllFiles()
		{
			// Nothing is cached here, so each call repeats the lookup. If resourceCulture changes
			// between two calls, the second call can return text in a different language.
			return ResourceManager.GetString("AllFiles", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DesignerApplicationName()
		{
			return ResourceManager.GetString("DesignerApplicationName", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string NewFileName()
		{
			// The key is written in upper case with underscores, not in the method's own form, so
			// a key cannot be derived from its method name. Renaming the method is harmless, but
			// editing the literal points it at another entry.
			return ResourceManager.GetString("NEW_FILE_NAME", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TlkBinFilter()
		{
			// The three TLK accessors use three separate keys, so each one returns independent
			// text. Editing one resource entry does not change the other two.
			return ResourceManager.GetString("TLK_BIN_FILTER", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TlkTextFilter()
		{
			return ResourceManager.GetString("TLK_TEXT_FILTER", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TlkTextFilterNoWildcard()
		{
			// This is a separate key from TLK_TEXT_FILTER, not a transformation of it, so the two
			// strings can only stay consistent if both resource entries are edited together.
			return ResourceManager.GetString("TLK_TEXT_FILTER_NO_WILDCARD", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TextFilesWildcard()
		{
			// The literal is used verbatim as the lookup key. Changing its spelling to mirror the
			// method name would look up a different entry than the one this method reads today.
			return ResourceManager.GetString("TEXT_FILES_WIDLCARD", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ShowCutsceneNodeFailureText()
		{
			return ResourceManager.GetString("ShowCutsceneNodeFailureText", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfEditor()
		{
			return ResourceManager.GetString("ErfEditor", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfFilter()
		{
			// ErfFilter uses the method's own casing as its key, while its neighbours ERF_TOOLTIP
			// and ERF_CAPTION_SINGLE_EXT use upper case. Both styles appear side by side in this
			// class, so each literal has to be checked on its own.
			return ResourceManager.GetString("ErfFilter", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfTooltip()
		{
			return ResourceManager.GetString("ERF_TOOLTIP", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfCaptionSingleExt()
		{
			// Only the literal decides which entry is read. Grouping these accessors by an Erf
			// prefix does not link their resource entries in any way.
			return ResourceManager.GetString("ERF_CAPTION_SINGLE_EXT", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfManager()
		{
			return ResourceManager.GetString("ErfManager", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string LocStringStrRefInvalid()
		{
			return ResourceManager.GetString("LOCSTRING_STRREF_INVALID", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileNotFound()
		{
			return ResourceManager.GetString("FILE_NOT_FOUND", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureTitle()
		{
			// From here the write-failure keys come in _TITLE and _DESCRIPTION pairs. Any caller
			// that shows a title with its description needs both lookups, and each one is resolved
			// on its own.
			return ResourceManager.GetString("FILE_WRITE_FAILURE_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureSharingTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_SHARING_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureSharingDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_SHARING_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureLackPrivilegesTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_LACK_PRIVILEGES_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureLackPrivilegesDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_LACK_PRIVILEGES_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteBadReadOnlyFlagTitle()
		{
			// The READ_ONLY_FLAG pair breaks the FILE_WRITE_FAILURE_ prefix and starts with
			// FILE_WRITE_BAD_. A search for that prefix alone will miss this pair.
			return ResourceManager.GetString("FILE_WRITE_BAD_READ_ONLY_FLAG_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteBadReadOnlyFlagDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_BAD_READ_ONLY_FLAG_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureDirectoryNotFoundTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_DIRECTORY_NOT_FOUND_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureDirectoryNotFoundDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_DIRECTORY_NOT_FOUND_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureVolumeNotFoundTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_VOLUME_NOT_FOUND_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureVolumeNotFoundDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_VOLUME_NOT_FOUND_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureInUseTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_IN_USE_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureInUseDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_IN_USE_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailurePathTooLongTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_PATH_TOO_LONG_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailurePathTooLongDescription()
		{
			// The PATH_TOO_LONG pair follows the same title and description key pattern as the
			// pairs above it.
			return ResourceManager.GetString("FILE_WRITE_FAILURE_PATH_TOO_LONG_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureFileExistsTitle()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_FILE_EXISTS_TITLE", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureFileExistsDescription()
		{
			return ResourceManager.GetString("FILE_WRITE_FAILURE_FILE_EXISTS_DESCRIPTION", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureOther()
		{
			// FILE_WRITE_FAILURE_OTHER is the only write-failure key here without a _TITLE or
			// _DESCRIPTION partner. Callers get a single string from it rather than a pair.
			return ResourceManager.GetString("FILE_WRITE_FAILURE_OTHER", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string JuvenileReferenceOwnerWarning()
		{
			return ResourceManager.GetString("JuvenileReferenceOwnerWarning", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string CommentTableDownloadNewTlk()
		{
			return ResourceManager.GetString("CommentTableDownloadNewTlk", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string CommentTableOverridingLatestExpansion()
		{
			return ResourceManager.GetString("CommentTableOverridingLatestExpansion", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DemeanorButNoFile()
		{
			return ResourceManager.GetString("DemeanorButNoFile", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgFileName()
		{
			// The key dlg_fname is lower case and abbreviated, unlike the method name, so it must
			// be matched exactly as written.
			return ResourceManager.GetString("dlg_fname", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgErrorWasFileInUse()
		{
			return ResourceManager.GetString("DlgErrorWasFileInUse", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgErrorWasFileInUse2()
		{
			// DlgErrorWasFileInUse2 reads its own key, separate from DlgErrorWasFileInUse. The two
			// are distinct entries rather than two parts of one string.
			return ResourceManager.GetString("DlgErrorWasFileInUse2", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgDeleteStringGlobal()
		{
			// The Global and Local variants are separate keys, so each scope gets its own text.
			return ResourceManager.GetString("DlgDeleteStringGlobal", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgDeleteStringLocal()
		{
			return ResourceManager.GetString("DlgDeleteStringLocal", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgDeleteStringLocalUsedByNlist()
		{
			// This key is separate from DlgDeleteStringLocal, so the local-delete text and this
			// variant can differ.
			return ResourceManager.GetString("DlgDeleteStringLocalUsedByNlist", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgWarnThemeIsStillNav()
		{
			return ResourceManager.GetString("DlgWarnThemeIsStillNav", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringGlobalToGlobal()
		{
			// The five DlgConfirmRemapString accessors each name a source and target scope in
			// their key: GlobalToGlobal, GlobalToLocal, LocalToGlobal, LocalToLocal and
			// LocalToInvalid. No key for an invalid target from a global source exists in this
			// class.
			return ResourceManager.GetString("DlgConfirmRemapStringGlobalToGlobal", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringGlobalToLocal()
		{
			return ResourceManager.GetString("DlgConfirmRemapStringGlobalToLocal", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringLocalToGlobal()
		{
			return ResourceManager.GetString("DlgConfirmRemapStringLocalToGlobal", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringLocalToLocal()
		{
			return ResourceManager.GetString("DlgConfirmRemapStringLocalToLocal", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringLocalToInvalid()
		{
			return ResourceManager.GetString("DlgConfirmRemapStringLocalToInvalid", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapCreates()
		{
			// DlgConfirmRemapCreates is a key of its own and is not part of the scope-pair naming
			// used by the five remap keys above it.
			return ResourceManager.GetString("DlgConfirmRemapCreates", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DemeanorEnterTypeDescription()
		{
			return ResourceManager.GetString("DemeanorEnterTypeDescription", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ReferenceArrayWarningSingleEntry()
		{
			// The single-entry and multiple-entry warnings are two separate keys, so the choice
			// between them is left to the caller.
			return ResourceManager.GetString("REFERENCE_ARRAY_WARNING_SINGLE_ENTRY", resourceCulture);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ReferenceArrayWarningMultipleEntriesGeneric()
		{
			// This is the last accessor. The key's GENERIC suffix is part of the literal and is
			// matched exactly as written.
			return ResourceManager.GetString("REFERENCE_ARRAY_WARNING_MULTIPLE_ENTRIES_GENERIC", resourceCulture);
		}
	}
}
