/*
 * Shared static tables and keys: progression thresholds for GameEvents, per-type enemy lifetimes,
 * names and chances, player sprite names by position, sound names and a PlayerPrefs key.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameConstants
{
	/// <summary>
	/// Both arrays are ascending. GameEvents logs one progression step for each threshold reached.
	/// </summary>
	public static int[] playerPointsBucket = new int[12] { 5,10,25,35,50,75,100,125,150,175,200,300 };
	public static int[] playerTimesBucket = new int[12] { 5,15,30,50,75,105,140,180,225,275,320,500 };
    public static Dictionary<EnemyType, float> enemyLifetimes = new Dictionary<EnemyType, float>
    {
        { EnemyType.Bomb, 1.2f },
        { EnemyType.Laser, 1.8f }
    };

    /// <summary>
    /// Enemy.Awake indexes this table, so each EnemyType needs an entry or Awake throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<EnemyType, string> enemyNames = new Dictionary<EnemyType, string>
    {
        { EnemyType.Bomb, "Bomb" },
        { EnemyType.Laser, "Laser" }
    };

    public static Dictionary<EnemyType, float> enemyChances = new Dictionary<EnemyType, float>
    {
        { EnemyType.Bomb, .25f },
        { EnemyType.Laser, 0f }
    };

    public static Dictionary<PlayerPosition, string> playerSpriteNames = new Dictionary<PlayerPosition, string>
    {
        { PlayerPosition.Top, "Dazzle_top"},
        { PlayerPosition.Right, "Dazzle_right"},
        { PlayerPosition.Bottom, "Dazzle_bottom"},
        { PlayerPosition.Left, "Dazzle_left"}
    };

    public static string SOUND_Music = "mainmusic";
    public static string SOUND_Alarm = "alarm";
    public static string SOUND_Button = "buttonpush";
	public static string SOUND_Defeat = "defeatfare";
    public static string SOUND_Explode = "explosion";
    public static string SOUND_Victory = "fanfare";
    public static string SOUND_Laser = "laser";
    public static string SOUND_Beam = "laserbeam";
    public static string SOUND_Meter = "meterfill";

	public static string SOUND_Clank = "clank"; 
	public static string SOUND_Click = "uiclick"; 
	public static string SOUND_Chime = "chime"; 
	public static string SOUND_Error = "error"; 

	/// <summary>
	/// GameWon reads the integer under this key, defaulting to 0, and stores it plus one.
	/// </summary>
	public static string PLAYER_LEVEL_PARAM = "PlRLvel";	
	public enum PlayerPref_Keys { WIN_COUNT, LOSS_COUNT }

}
