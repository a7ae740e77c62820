namespace MagicalFX
{
	/// <summary>
	/// How an effect is placed when it spawns.
	/// </summary>
	public enum SpawnMode
	{
		Position,
		Ground
	}
}
