namespace NWN2Toolset.NWN2.Rules
{
	public enum ATTACK_RESULT
	{
		/// <summary>
		/// The comments show the outcome groups; the values run in sequence from 0, so reordering
		/// changes the numbers.
		/// </summary>
		ATTACK_RESULT_INVALID,				// Invalid attack result			: Undefined state

		// Successful attack
		ATTACK_RESULT_HIT_SUCCESSFUL,		// Hit								: Attack roll results + modifiers >= Target's AC
		ATTACK_RESULT_PARRIED,				// Parried							: A cleric/druid/bard used DamagePower to parry and attack of opportunity
		ATTACK_RESULT_CRITICAL_HIT,			// Successful critical hit			: Critical threat roll was met + attack is a hit

		// Attack fails
		ATTACK_RESULT_MISS,					// Regular miss						: Attack roll + modifiers < Target's AC
		ATTACK_RESULT_ATTACK_RESISTED,		// Attack resisted					: Target has an effect that provides them with immunity or concealment: spells
		ATTACK_RESULT_ATTACK_FAILED,		// Attack failed					: Attack Miss (if armor absorbs the full amount of damage this also results in a miss)

		// Failed/successful... this attack has a significantly increased chance of hitting or eliminated chance of missing
		ATTACK_RESULT_AUTOMATIC_HIT,		// Automatic hit					: Target is helpless: sleeping, paralyzed, stunned, or otherwise handled by the DM
		ATTACK_RESULT_TARGET_CONCEALED,		// Target concealed					: At least 20% concealment (miss chance)
		ATTACK_RESULT_ATTACKER_MISS_CHANCE,	// A random chance to miss occurred	: An attacker has a certain miss chance associated with all attacks

		// Devastating trumps critical
		ATTACK_RESULT_DEVASTATING_CRITICAL	// Devastating critical hit			: Same as a normal critical hit but the opponent must make a fort save
	};						
}
