/*
 * Builds randomly sized gifts and tracks when the next daily and video gifts become available.
 * GetGiftBig and GetGiftMedium each fill a new Gift with a count drawn from the big or medium
 * bounds. The two next-gift times are stored in PlayerPrefs as strings holding DateTime.ToBinary
 * numbers. Each Reset method writes the current time plus a fixed delay, and the matching getter
 * reads it back.
 */
using System;
using UnityEngine;

public class GiftRepository {

    /// <summary>
    /// 24 × 3600 = 86400 seconds, one day, passed to AddSeconds in ResetNextDayGiftTime.
    /// </summary>
    public const double DefaultDayGiftTime = 24 * 3600;
    public const double DefaultVideoGiftTime = 3 * 60; // 3 minutes

    private const string KEY_NEXT_DAY_GIFT_TIME = "key_next_day_gift_time";
    private const string KEY_NEXT_VIDEO_GIFT_TIME = "key_next_video_gift_time";

    private const int GIFT_BIG_COUNT_MIN = 8;
    private const int GIFT_BIG_COUNT_MAX = 12;
    private const int GIFT_BIG_COINS_COUNT_MIN = 20;
    private const int GIFT_BIG_COINS_COUNT_MAX = 60;

    private const int GIFT_MEDIUM_COUNT_MIN = 3;
    private const int GIFT_MEDIUM_COUNT_MAX = 5;
    private const int GIFT_MEDIUM_COINS_COUNT_MIN = 20;
    private const int GIFT_MEDIUM_COINS_COUNT_MAX = 30;

    public Gift GetGiftBig () {
		int type = 3;
        Gift gift = new Gift();
		switch (type){
			//bombe
			case 0:
				gift.type = Gift.GiftType.Bomb;            	
				gift.count = UnityEngine.Random.Range (GIFT_BIG_COUNT_MIN, GIFT_BIG_COUNT_MAX);
				break;
			//combo power
			case 1:
				gift.type = Gift.GiftType.ComboPower;         		
				gift.count = UnityEngine.Random.Range (GIFT_BIG_COUNT_MIN, GIFT_BIG_COUNT_MAX);
				break;
			//slow power
			case 2:
				gift.type = Gift.GiftType.SlowPower;              		
				gift.count = UnityEngine.Random.Range (GIFT_BIG_COUNT_MIN, GIFT_BIG_COUNT_MAX);
				break;			
			//monete
			case 3:
				gift.type = Gift.GiftType.Coins;
				// The integer overload of Random.Range excludes its upper bound, so this count
				// lies in 20 to 59, and the medium coin count lies in 20 to 29.
				gift.count = UnityEngine.Random.Range (GIFT_BIG_COINS_COUNT_MIN, GIFT_BIG_COINS_COUNT_MAX);
				break;			
		}
		return gift;
	}

    public Gift GetGiftMedium()
    {
        int type = 3;
        Gift gift = new Gift();
        switch (type)
        {
            //bombe
            case 0:
                gift.type = Gift.GiftType.Bomb;
                gift.count = UnityEngine.Random.Range(GIFT_MEDIUM_COUNT_MIN, GIFT_MEDIUM_COUNT_MAX);
                break;
            //combo power
            case 1:
                gift.type = Gift.GiftType.ComboPower;
                gift.count = UnityEngine.Random.Range(GIFT_MEDIUM_COUNT_MIN, GIFT_MEDIUM_COUNT_MAX);
                break;
            //slow power
            case 2:
                gift.type = Gift.GiftType.SlowPower;
                gift.count = UnityEngine.Random.Range(GIFT_MEDIUM_COUNT_MIN, GIFT_MEDIUM_COUNT_MAX);
                break;
            //monete
            case 3:
                gift.type = Gift.GiftType.Coins;
                gift.count = UnityEngine.Random.Range(GIFT_MEDIUM_COINS_COUNT_MIN, GIFT_MEDIUM_COINS_COUNT_MAX);
                break;
        }
        return gift;
    }

    // NEXT DAY GIFT

    public DateTime GetNextDayGiftTime()
    {
        // With nothing stored, the default "0" decodes to DateTime.MinValue, a time earlier than
        // any real current time. A stored string that is not a number makes Convert.ToInt64 throw.
        return DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(KEY_NEXT_DAY_GIFT_TIME, "0")));
    }

    public void ResetNextDayGiftTime()
    {
        DateTime time = DateTime.Now.AddSeconds(DefaultDayGiftTime);
        // ToBinary keeps the Local kind of DateTime.Now, so FromBinary in the getter returns a
        // local time again.
        PlayerPrefs.SetString(KEY_NEXT_DAY_GIFT_TIME, time.ToBinary().ToString());
    }

    // NEXT VIDEO GIFT

    public DateTime GetNextVideoGiftTime()
    {
        return DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(KEY_NEXT_VIDEO_GIFT_TIME, "0")));
    }

    public void ResetNextVideoGiftTime()
    {
        DateTime time = DateTime.Now.AddSeconds(DefaultVideoGiftTime);
        // Writes the current time plus 180 seconds, three minutes, as the next video gift time.
        PlayerPrefs.SetString(KEY_NEXT_VIDEO_GIFT_TIME, time.ToBinary().ToString());
    }
	
}
