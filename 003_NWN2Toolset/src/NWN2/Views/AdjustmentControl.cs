namespace NWN2Toolset.NWN2.Views
{
	public enum AdjustmentControl
	{
		/// <summary>
		/// The comments give the default key for each adjustment.
		/// </summary>
		MoveLeft,		// left arrow
		MoveRight,		// right arrow
		MoveForward,	// up arrow
		MoveBack,		// down arrow

		MoveUp,			// hold shift
        MoveDown,		// hold control

		RotateLeft,		// hold alt + left arrow
		RotateRight,	// hold alt + right arrow
		RotateUp,		// hold alt + up arrow
		RotateDown,		// hold alt + down arrow

		TwistLeft,		// hold alt + shift + left arrow
		TwistRight		// hold alt + shift + right arrow
	}
}
