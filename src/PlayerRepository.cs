/*
 * Keeps the player's progress in Unity PlayerPrefs under fixed keys: score, best level, coins,
 * lives, power-up counts, Facebook login state and name, and a PlayFab timestamp. Every read
 * supplies a default. Coins, lives and power-ups fall back to ApplicationRepository values, so a
 * fresh install starts with those amounts. Setters write and return the value written. Add and
 * Remove methods read, adjust and write back in one call, and the boolean Get methods for
 * power-ups consume one unit when any are left.
 */
using System;
using UnityEngine;

public class PlayerRepository {

    #region Key
    /// <summary>
    /// These strings are what is stored on the device. Renaming one means saved values under the
    /// old key are no longer found, and the default is returned instead.
    /// </summary>
    private const string KEY_COINS = "player_coins";
    private const string KEY_LIFE = "player_life";
    private const string KEY_SCORE = "player_score";
    private const string KEY_BEST_LEVEL = "player_best_level";
    private const string KEY_BOMB = "player_bomb";
    private const string KEY_COMBO_POWER = "player_combo_power";
    private const string KEY_SLOW_POWER = "player_slow_power";
    private const string KEY_FB_LOGGED = "facebook_logged";
    private const string KEY_FB_FIRSTNAME = "fb_firstname";
    private const string KEY_FB_LASTNAME = "fb_lastname";
    private const string KEY_PLAYFAB_LAST_UPDATE = "playfab_last_update";
    #endregion

    #region Score
    public int GetScore() {
        return PlayerPrefs.GetInt(KEY_SCORE,0);
    }

    public int SetScore(int score) {
        PlayerPrefs.SetInt(KEY_SCORE, score);
        return score;
    }
    #endregion

    #region Level
    public int GetBestLevel() {
        return PlayerPrefs.GetInt(KEY_BEST_LEVEL, 0);
    }

    public int SetBestLevel(int bestLevel) {
        PlayerPrefs.SetInt(KEY_BEST_LEVEL, bestLevel);
        return bestLevel;
    }
    #endregion

    #region Coins
    /// <summary>
    /// The read-adjust-write has no bounds check. For example, with 50 coins, RemoveCoins(80)
    /// stores -30, so the balance must be checked before calling.
    /// </summary>
    public int AddCoins(int coins) {
      return SetCoins(GetCoins() + coins);
    }

    public int RemoveCoins(int coins) {
      return SetCoins(GetCoins() - coins);
    }

    public int GetCoins() {
        // With no saved value the balance starts at ApplicationRepository.DefaultCoins rather than
        // zero, and AddCoins builds on that default.
        return PlayerPrefs.GetInt(KEY_COINS, ApplicationRepository.DefaultCoins);
    }

    public int SetCoins(int coins) {
        PlayerPrefs.SetInt(KEY_COINS, coins);
        return coins;
    }
    #endregion
    #region Life
    public int AddLife(int life) {
        return SetLife(GetLife() + life);
    }

    public int GetLife()
    {
        return PlayerPrefs.GetInt(KEY_LIFE, ApplicationRepository.DefaultLife);
    }

    public int SetLife(int life)
    {
        PlayerPrefs.SetInt(KEY_LIFE, life);
        return life;
    }
    #endregion

    #region Bomb
    /// <summary>
    /// Despite its name, this consumes one bomb. With 2 stored it writes 1 and returns true; with 0
    /// it writes nothing and returns false. With nothing stored yet it uses the default count and
    /// saves the decremented value when that count is positive.
    /// </summary>
    public bool GetBomb() {
        int numBomb = PlayerPrefs.GetInt(KEY_BOMB, ApplicationRepository.DefaultNumBomb);
        if(numBomb > 0) {
            numBomb--;
            PlayerPrefs.SetInt(KEY_BOMB, numBomb);
            return true;
        }
        return false;
    }

    public void AddBomb(int newBomb) {
        // Adds to the stored count, or to the default when no count has been saved.
        int numBomb = PlayerPrefs.GetInt(KEY_BOMB, ApplicationRepository.DefaultNumBomb);
        PlayerPrefs.SetInt(KEY_BOMB, numBomb + newBomb);
    }

    public int GetNumBomb() {
        return PlayerPrefs.GetInt(KEY_BOMB, ApplicationRepository.DefaultNumBomb);
    }

    public int SetNumBomb(int bomb) {
        PlayerPrefs.SetInt(KEY_BOMB, bomb);
        return bomb;
    }
    #endregion

    #region Combo Power
    public bool GetComboPower()
    {
        // Uses the same consume-one pattern as GetBomb, applied to the combo power count.
        int numComboPower = PlayerPrefs.GetInt(KEY_COMBO_POWER, ApplicationRepository.DefaultNumComboPower);
        if (numComboPower > 0)
        {
            numComboPower--;
            PlayerPrefs.SetInt(KEY_COMBO_POWER, numComboPower);
            return true;
        }
        return false;
    }

    public void AddComboPower(int newComboPower)
    {
        int numComboPower = PlayerPrefs.GetInt(KEY_COMBO_POWER, ApplicationRepository.DefaultNumComboPower);
        PlayerPrefs.SetInt(KEY_COMBO_POWER, numComboPower + newComboPower);
    }

    public int GetNumComboPower()
    {
        return PlayerPrefs.GetInt(KEY_COMBO_POWER, ApplicationRepository.DefaultNumComboPower);
    }

    public int SetNumComboPower(int comboPower)
    {
        PlayerPrefs.SetInt(KEY_COMBO_POWER, comboPower);
        return comboPower;
    }
    #endregion

    #region Slow Power
    public bool GetSlowPower()
    {
        // Uses the same consume-one pattern as GetBomb, applied to the slow power count.
        int numSlowPower = PlayerPrefs.GetInt(KEY_SLOW_POWER, ApplicationRepository.DefaultNumSlowPower);
        if (numSlowPower > 0)
        {
            numSlowPower--;
            PlayerPrefs.SetInt(KEY_SLOW_POWER, numSlowPower);
            return true;
        }
        return false;
    }

    public void AddSlowPower(int newSlowPower)
    {
        int numSlowPower = PlayerPrefs.GetInt(KEY_SLOW_POWER, ApplicationRepository.DefaultNumSlowPower);
        PlayerPrefs.SetInt(KEY_SLOW_POWER, numSlowPower + newSlowPower);
    }

    public int GetNumSlowPower()
    {
        return PlayerPrefs.GetInt(KEY_SLOW_POWER, ApplicationRepository.DefaultNumSlowPower);
    }

    public int SetNumSlowPower(int slowPower)
    {
        PlayerPrefs.SetInt(KEY_SLOW_POWER, slowPower);
        return slowPower;
    }
    #endregion

    #region Facebook
    public bool IsFacebookLogged() {
        // Stored as an int because PlayerPrefs has no bool type. Only 1 counts as logged in, so a
        // missing key reads as false.
        return PlayerPrefs.GetInt(KEY_FB_LOGGED, 0) == 1;
    }

    public void SetFacebookIsLogged(bool logged) {
        PlayerPrefs.SetInt(KEY_FB_LOGGED, logged ? 1 : 0);
    }

    public string Firstname {
        get {
            // Returns an empty string when no name has been saved.
            return PlayerPrefs.GetString(KEY_FB_FIRSTNAME, "");
        }
        set {
            PlayerPrefs.SetString(KEY_FB_FIRSTNAME, value);
        }
    }

    public string Lastname {
        get
        {
            return PlayerPrefs.GetString(KEY_FB_LASTNAME, "");
        }
        set
        {
            PlayerPrefs.SetString(KEY_FB_LASTNAME, value);
        }
    }
    #endregion

    #region Playfab
    public DateTime GetPlayFabLastUpdate() {
        // The value is a DateTime.ToBinary number kept as a string. The "0" default decodes to
        // DateTime.MinValue, so a device that never saved one reads as the earliest possible time.
        // Text that is not a number makes Convert.ToInt64 throw.
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(KEY_PLAYFAB_LAST_UPDATE, "0")));
    }

    /// <summary>
    /// The string is stored as given. For GetPlayFabLastUpdate to parse it, it must be a ToBinary
    /// value in text form, such as the one UpdatePlayFabLastUpdate returns.
    /// </summary>
    public void SetPlayFabLastUpdate(string lastUpdate) {
        PlayerPrefs.SetString(KEY_PLAYFAB_LAST_UPDATE, lastUpdate);
    }

    public string UpdatePlayFabLastUpdate() {
        // Uses local time. ToBinary records the Local kind in the encoded value, so FromBinary
        // restores it as local time.
        DateTime time = System.DateTime.Now;
        string newTime = time.ToBinary().ToString();
        PlayerPrefs.SetString(KEY_PLAYFAB_LAST_UPDATE, newTime);
        return newTime;
    }
    #endregion
}
