// OEIShared.UI.PropertyGrid.ChangeProcessorChangeType: working replacement of the maker's shared library (kind of a property-grid change)
namespace OEIShared.UI.PropertyGrid
{
	public enum ChangeProcessorChangeType
	{
		Set,
		Add,
		Remove,
		Reset
	}
}
