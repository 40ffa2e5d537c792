/// <summary>
/// PlayerPrefs keys.
/// </summary>
public static class GameEnums {
	public const string TotalUnlockedChars = "TotalUnlockedChars";
	public const string Coins = "Coins";
	public const string Keys = "Keys";
}
