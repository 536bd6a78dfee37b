/*
 * Keeps lifetime totals of gold and money, earned and spent, plus a play-time string, in
 * PlayerPrefs under fixed keys. Each Update method reads the stored total and writes back the sum,
 * so a missing key starts at 0 and a negative argument lowers the total. ConvertSecToTime formats
 * a number of seconds for display.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public static class Statistics {

    static string kGameTotalGold = "kGameTotalGold";
    static string kGameTotalSpendGold = "kGameTotalSpendGold";
    static string kGameTotalMoney = "kGameTotalMoney";
    static string kGameTotalSpendMoney = "kGameTotalSpendMoney";
    static string kTotalGamePlayTime = "kTotalGamePlayTime";
   
    public static int GetGameGold (){
        return PlayerPrefs.GetInt (kGameTotalGold, 0);
    }

    public static void UpdateGameGold (int gold){
        PlayerPrefs.SetInt (kGameTotalGold, GetGameGold() + gold);
    }

    public static int GetGameGoldSpend (){
        return PlayerPrefs.GetInt (kGameTotalSpendGold, 0);
    }

    public static void UpdateGameGoldSpend (int gold){
        PlayerPrefs.SetInt (kGameTotalSpendGold, GetGameGoldSpend() + gold);
    }

    public static int GetGameMoney (){
        return PlayerPrefs.GetInt (kGameTotalMoney, 0);
    }

    /// <summary>
    /// With 500 stored, UpdateGameMoney(1) stores 501. Int addition wraps on overflow by default.
    /// </summary>
    public static void UpdateGameMoney (int money){
        PlayerPrefs.SetInt (kGameTotalMoney, GetGameMoney() + money);
    }

    public static int GetGameMoneySpend (){
        return PlayerPrefs.GetInt (kGameTotalSpendMoney, 0);
    }

    public static void UpdateGameMoneySpend (int money){
        PlayerPrefs.SetInt (kGameTotalSpendMoney, GetGameMoneySpend() + money);
    }

    public static string GetTotalGamePlayTime(){
        return PlayerPrefs.GetString (kTotalGamePlayTime, "00:00.00");
    }

    public static void SetTotalGamePlayTime(string gamePlayTime){
        PlayerPrefs.SetString (kTotalGamePlayTime, gamePlayTime);
    }

    /// <summary>
    /// Shows only the minutes component and drops the hours, with a trailing space: 3725.5 s gives
    /// "02:05.500 ".
    /// </summary>
    public static string ConvertSecToTime(float sec){
        
        TimeSpan t = TimeSpan.FromSeconds(sec);


        return string.Format("{0:D2}:{1:D2}.{2:D3} ", 
                                        t.Minutes, 
                                        t.Seconds,
                                        t.Milliseconds);
    }
}
