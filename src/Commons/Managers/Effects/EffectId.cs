namespace Commons.Managers.Effects
{
	/// <summary>
	/// Effects the EffectsManager spawns; each name is its prefab under Prefabs/Effects.
	/// </summary>
	public enum EffectId
	{
		REWARD_XP,
		REWARD_COINS,
		REWARD_CREDITS,
		SEEDING
	}
}
