/*
 * Verify plugin kind that receives the main form, a resource container, a Fast or Full depth and
 * an output sink.
 */
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.Plugins
{
	public interface INWN2VerifyPlugin : INWN2Plugin
	{
		void Verify( NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, NWN2ModuleVerificationType eType, INWN2VerifyOutput cOutput );
	}
}
