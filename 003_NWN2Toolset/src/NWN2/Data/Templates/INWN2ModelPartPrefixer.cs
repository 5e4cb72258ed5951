/*
 * Single-method contract that maps a user string to a model part prefix.
 */
namespace NWN2Toolset.NWN2.Data.Templates
{
    public interface INWN2ModelPartPrefixer
    {
        string GetModelPartPrefix(string sUserString);
    }
}
