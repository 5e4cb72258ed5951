// working replacement of Crownwood.DotNetMagic (common enums)
namespace Crownwood.DotNetMagic.Common
{
	public enum VisualStyle
	{
		IDE,
		Plain,
		Office2003,
		IDE2005,
		Office2007Blue,
		Office2007Silver,
		Office2007Black
	}

	public enum LayoutDirection
	{
		Vertical,
		Horizontal
	}
}
