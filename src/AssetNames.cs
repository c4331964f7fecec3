/*
 * Asset name strings kept as constants so every caller uses the same values.
 */
using UnityEngine;

public static class AssetNames {
	public const string ASSET_GAMEMENU = "GameMenu";
	public const string ASSET_GAMESETTINGS = "GameSettings";
}
