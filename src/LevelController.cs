/*
 * Records a finished level in persistent progress and, from the per-city completed counts, unlocks
 * later cities and raises the unlocked car. OnEnable captures the current city and round, and
 * Start publishes the static instance. OnLevelCompletionLockUnlock writes progress before the
 * unlock checks read it.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

    public static LevelController instance;

    CITIES currentCity;
    ROUNDS currentRound;
	
    private void OnEnable()
    {
        // Captured when enabled, so a track or round changed while this object stays enabled is
        // not seen by the completion methods.
        currentCity = EnumData.GetCIty(DataStorage.GetCurrentTrack());
        currentRound = EnumData.GetRoundType(Globals.roundId);
    }

    // Use this for initialization
    void Start () {
        // Assigned in Start, so callers reading instance before this object's Start runs get null.
        instance = this;
	}


    public void OnLevelCompletionLockUnlock()
    {
     
        // The guard keeps a replay of an already completed level from counting twice toward the
        // city and round totals; the unlock checks still run either way.
        if (!DataStorage.IsLevelCompleted(currentCity,currentRound,Globals.levelId))
        {
            DataStorage.SetLevelAsCompleted(currentCity,currentRound,Globals.levelId);
            DataStorage.SetLevelsCompletedInCity(currentCity, DataStorage.GetLevelsCompletedInCity(currentCity)+1);
            DataStorage.SetLevelsCompletedInRounds(currentCity, currentRound, DataStorage.GetLevelsCompletedInRounds(currentCity, currentRound)+1);
        }
        CheckCityCompletionRatio();
        CheckCarUnlock();
    }

    void CheckCityCompletionRatio()
    {
 
        // Each completed level is worth 5, so 12 Mumbai levels reach 60 and unlock LA; 12 LA
        // levels unlock DUBAI.
        float mum = DataStorage.GetLevelsCompletedInCity(CITIES.MUMBAI)*5;
        if (!DataStorage.IsCityUnlock(CITIES.LA) && mum >= 60)
        {
            DataStorage.UnlockCity(CITIES.LA);
        }

        float LA = DataStorage.GetLevelsCompletedInCity(CITIES.LA)*5;
        if (!DataStorage.IsCityUnlock(CITIES.DUBAI) && LA >= 60)
        {
            DataStorage.UnlockCity(CITIES.DUBAI);
        }

    }
    void CheckCarUnlock()
    {

        // In levels, the thresholds are 8 in Mumbai for car 2, 16 in LA for car 3 and 4 in Dubai
        // for car 4. The checks run in that order and each may overwrite the stored value, so when
        // several are met, the last one met is what remains.
        float mum = DataStorage.GetLevelsCompletedInCity(CITIES.MUMBAI) * 5;
        if (DataStorage.GetUnlockedCar() != 2 && mum >= 40)
        {
            DataStorage.SetUnlockedCar(2);
        }

        float LA = DataStorage.GetLevelsCompletedInCity(CITIES.LA) * 5;
        if (DataStorage.GetUnlockedCar() != 3 && LA >= 80)
        {
            DataStorage.SetUnlockedCar(3);
        }
        float Dubai = DataStorage.GetLevelsCompletedInCity(CITIES.DUBAI) * 5;
        if (DataStorage.GetUnlockedCar() != 4 && Dubai >= 20)
        {
            DataStorage.SetUnlockedCar(4);
        }

    }

    void UnlockFullGame()
    {

        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.CUP_ROUND, 2);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.CUP_ROUND, 3);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.CUP_ROUND, 4);

        DataStorage.UnlockRound(true, currentCity, ROUNDS.KNOCK_OUT);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.KNOCK_OUT, 3);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.KNOCK_OUT, 4);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.KNOCK_OUT, 5);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.KNOCK_OUT, 6);

        DataStorage.UnlockRound(true, currentCity, ROUNDS.TIME_TRIAL);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.TIME_TRIAL, 1);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.TIME_TRIAL, 2);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.TIME_TRIAL, 3);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.TIME_TRIAL, 4);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.TIME_TRIAL, 5);


        DataStorage.UnlockRound(true, currentCity, ROUNDS.PINK_SLIP);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.PINK_SLIP, 1);
        DataStorage.UnlockSubLevel(true, currentCity, ROUNDS.PINK_SLIP, 2);

        DataStorage.UnlockCity(CITIES.MUMBAI);
        DataStorage.UnlockCity(CITIES.LA);
        DataStorage.UnlockCity(CITIES.DUBAI);
    }
}
