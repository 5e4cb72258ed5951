/*
 * Declares the delegates for animation and appearance change notices; AppearanceChangedHandler
 * passes the template and an AppearanceChangeType naming the changed aspect.
 */
namespace NWN2Toolset.NWN2.Data.Templates
{
	public delegate void AnimationChangedHandler(INWN2Template cTemplate);

	public enum AppearanceChangeType
	{
		Appearance,
		ChunkMask,
		Items,
		Tint,
		AffectsWalkmesh,
		UVScroll,
		All
	}

	public delegate void AppearanceChangedHandler(INWN2Template cTemplate, AppearanceChangeType eType);
}
