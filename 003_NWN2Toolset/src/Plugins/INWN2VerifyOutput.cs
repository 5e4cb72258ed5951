/*
 * Output sink for verification results, each tagged as a warning, error or information, and
 * clearable.
 */
namespace NWN2Toolset.Plugins
{
	public enum NWN2VerifyOutputType
	{
		Warning,
		Error,
		Information
	}

	public interface INWN2VerifyOutput
	{
		void AddResult( NWN2VerifyOutputType cType, string sResult );

		void ClearVerifyOutput();
	}
}
