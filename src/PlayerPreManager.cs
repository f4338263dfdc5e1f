using UnityEngine;

/// <summary>
/// The play statistics, kept in PlayerPrefs. Each Set stores its value under the key field that the
/// caller has just set; each Get reads the key it is given.
/// </summary>
public class PlayerPreManager {

    public static string PlayerWiningKey;
    public static string PlayerKillCheckerKey;
    public static string PlayerWininDiceKey;
    public static string PlayerDiceRollKey;

    public static int GetPlayerWiningValue(string Pr_Key) {
        return PlayerPrefs.GetInt(Pr_Key);
    }

    public static void SetPlayerWiningValue(int Pr_Value) {
        PlayerPrefs.SetInt(PlayerWiningKey, Pr_Value);
    }

    public static int GetPlayerKillCheckerCounter(string Pr_Key) {
        return PlayerPrefs.GetInt(Pr_Key);
    }

    public static void SetPlayerKillCheckerCounter(int Pr_Value) {
        PlayerPrefs.SetInt(PlayerKillCheckerKey, Pr_Value);
    }

    public static int GetPlayerDiceWing_Counter(string Pr_Key) {
        return PlayerPrefs.GetInt(Pr_Key);
    }

    public static void SetPlayerDiceWing_Counter(int Pr_Value) {
        PlayerPrefs.SetInt(PlayerWininDiceKey, Pr_Value);
    }

    public static int GetPlayerDiceRollCounter(string Pr_Key) {
        return PlayerPrefs.GetInt(Pr_Key);
    }

    public static void SetPlayerDiceRollCounter(int Pr_Value) {
        PlayerPrefs.SetInt(PlayerDiceRollKey, Pr_Value);
    }
}
