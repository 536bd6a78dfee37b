/*
 * Sets up the round selection screen for the current city, and on each enable moves the city's
 * unlock chain forward from saved results. OnEnable sets the city title and schedules the round
 * panel to appear after 0.1 seconds. It then runs the unlock checks in a fixed order: cup round,
 * cup levels, knockout, time trial and pink slip. Each check that unlocks something saves it and
 * sets the current round selection. Every check except time trial also shows a popup. A later
 * check overwrites an earlier selection, so when several unlocks happen together the last one
 * wins. Inside one check the branches are else-if, so each check can move forward at most one step
 * per enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundSelectionScript : MonoBehaviour
{

	public Text cityTitle;
	int cityId;
	string cityName;
	/// <summary>
	/// This is taken from the current track when the screen is enabled, and all the unlock checks
	/// read it.
	/// </summary>
	CITIES currentCity;

	public GameObject roundPanelParent;

	/// <summary>
	/// The panel is hidden here, so the next enable shows it again only after OnEnable's delay.
	/// </summary>
	void OnDisable ()
	{
		roundPanelParent.SetActive (false);
	}

	void OnEnable ()
	{
		Invoke ("EnableRoundParent", 0.1f);
		cityId = DataStorage.GetCurrentTrack ();
		cityName = EnumData.GetCityName (cityId - 1);
		cityTitle.text = "" + cityName;
		currentCity = EnumData.GetCIty (DataStorage.GetCurrentTrack ());

		// The order matters because each check writes the current round selection, and the last
		// successful check decides it.
		UnlockRound ();
		CheckCupRoundUnlock ();
		CheckKnockOutRoundUnlock ();
		CheckTimeTrialRoundUnlock ();
		CheckPinkSlipRoundUnlock ();
	}

	void EnableRoundParent ()
	{
		roundPanelParent.SetActive (true);
	}
	/// <summary>
	/// It scans the current round's sublevels on the current track for one that is unlocked with a
	/// saved rank of 7, and stops at the first match. The outer loop over j only changes the inner
	/// loop's limit, taken from GetTotalSubLevels(j). Each query still uses Globals.roundId.
	/// </summary>
	void SetRoundAnimation ()
	{

		bool playAnimation = false;
		for (int j = 0; j < 4; j++) {
			for (int i = 0; i < (GetTotalSubLevels(j)); i++) {
				if (DataStorage.GetUserRank ((CITIES)DataStorage.GetCurrentTrack ()
					               , (ROUNDS)Globals.roundId, i) == 7
				    && DataStorage.IsSubLevelUnclocked ((CITIES)DataStorage.GetCurrentTrack ()
					               , (ROUNDS)Globals.roundId, i)) {
					playAnimation = true;
					break;
				}
			}
			if (playAnimation) {
				break;
			}
		}
	}

	/// <summary>
	/// These counts agree with the highest indices the unlock checks use: cup level 4, knockout
	/// level 6 and pink slip level 2. Time trial also gets 5.
	/// </summary>
	int GetTotalSubLevels(int roundId){
		if (roundId == (int)ROUNDS.CUP_ROUND || roundId == (int)ROUNDS.TIME_TRIAL) {
			return 5;
		}
		if(roundId == (int)ROUNDS.KNOCK_OUT){
			return 7;
		}
		return 3;
	}


	/// <summary>
	/// The title and description go into the shared item unlock popup owned by UiManager's
	/// singleton.
	/// </summary>
	void ActivatePopup (string title, string decs)
	{
		UiManager.instance.ActivateItemUnlockPopup (true);
		UiManager.instance.itemUnlockPopup.SetPopupDescription (title, decs);
	}



	// Unlock round.........
	void UnlockRound ()
	{
		// The cup round is unlocked only once, the first time the screen opens after its city is
		// unlocked.
		if (DataStorage.IsCityUnlock (EnumData.GetCIty(cityId))
		    && !DataStorage.IsRoundUnlocked (EnumData.GetCIty (cityId)
			    , ROUNDS.CUP_ROUND)) {
			DataStorage.UnlockRound (true
				, EnumData.GetCIty (cityId)
				, ROUNDS.CUP_ROUND);
			ActivatePopup ("Round Unlock", "CUP ROUND of " + cityName + " is unlock");
			DataStorage.SetCurrentRoundSelection ((int)ROUNDS.CUP_ROUND);

		}
	}

	// CUP ROUND ...........
	void CheckCupRoundUnlock ()
	{
		// Cup levels 2, 3 and 4 open in that order. They need knockout level 0, knockout level 1
		// and pink slip level 0 to be completed. A level is checked only once the level before it
		// is unlocked.
		if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.CUP_ROUND, 2)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.KNOCK_OUT, 0)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.CUP_ROUND, 2);
				ActivatePopup ("Level Unlock", "New Level of CUP ROUND is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.CUP_ROUND);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.CUP_ROUND, 3)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.KNOCK_OUT, 1)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.CUP_ROUND, 3);
				ActivatePopup ("Level Unlock", "New Level of CUP ROUND is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.CUP_ROUND);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.CUP_ROUND, 4)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.PINK_SLIP, 0)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.CUP_ROUND, 4);
				ActivatePopup ("Level Unlock", "New Level of CUP ROUND is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.CUP_ROUND);
			}
		}
	}

	// KNOCK OUT .........
	void CheckKnockOutRoundUnlock ()
	{
		// The knockout round opens when cup levels 0 and 1 are both completed. After that,
		// knockout levels 3, 4 and 5 follow the completion of cup levels 2, 3 and 4.
		if (!DataStorage.IsRoundUnlocked (currentCity, ROUNDS.KNOCK_OUT)) {
			//Check for level 1 and 2 of CUP ROUND
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.CUP_ROUND, 0)
			    && DataStorage.IsLevelCompleted (currentCity, ROUNDS.CUP_ROUND, 1)) {
				//Unlock
				DataStorage.UnlockRound (true, currentCity, ROUNDS.KNOCK_OUT);
				ActivatePopup ("Round Unlock", "KNOCK OUT round of " + cityName + " is unlock");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.KNOCK_OUT);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.KNOCK_OUT, 3)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.CUP_ROUND, 2)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.KNOCK_OUT, 3);
				ActivatePopup ("Level Unlock", "New Level of KNOCK OUT round is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.KNOCK_OUT);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.KNOCK_OUT, 4)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.CUP_ROUND, 3)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.KNOCK_OUT, 4);
				ActivatePopup ("Level Unlock", "New Level of KNOCK OUT round is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.KNOCK_OUT);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.KNOCK_OUT, 5)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.CUP_ROUND, 4)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.KNOCK_OUT, 5);
				// Completing cup level 4 unlocks knockout levels 5 and 6 together. That is why the
				// message speaks of two levels.
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.KNOCK_OUT, 6);
				ActivatePopup ("Level Unlock", "Two new Level of KNOCK OUT round are unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.KNOCK_OUT);
			}
		}
	}

	// Time trial ...........
	void CheckTimeTrialRoundUnlock ()
	{
		// Time trial opens once knockout levels 0 to 4 are all completed. This step shows no
		// popup, though it still changes the selection.
		if (!DataStorage.IsRoundUnlocked (currentCity, ROUNDS.TIME_TRIAL)) {
			if (Is5LevelOfKnockoutRoundComplete ()) {
				DataStorage.UnlockRound (true, currentCity, ROUNDS.TIME_TRIAL);
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.TIME_TRIAL);
			}
		}

	}
	void CheckPinkSlipRoundUnlock ()
	{
		// Pink slip opens when time trial levels 0 and 1 are completed. Its levels 1 and 2 then
		// follow time trial levels 2 and 3.
		if (!DataStorage.IsRoundUnlocked (currentCity, ROUNDS.PINK_SLIP)) {
			//Check for level 1 and 2 of TIME_TRIAL
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.TIME_TRIAL, 0)
			    && DataStorage.IsLevelCompleted (currentCity, ROUNDS.TIME_TRIAL, 1)) {
				//Unlock
				DataStorage.UnlockRound (true, currentCity, ROUNDS.PINK_SLIP);
				ActivatePopup ("Round Unlock", "PINK SLIP round of " + cityName + " is unlock");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.PINK_SLIP);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.PINK_SLIP, 1)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.TIME_TRIAL, 2)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.PINK_SLIP, 1);
				ActivatePopup ("Level Unlock", "New Level of PINK SLIP round is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.PINK_SLIP);
			}
		} else if (!DataStorage.IsSubLevelUnclocked (currentCity, ROUNDS.PINK_SLIP, 2)) {
			if (DataStorage.IsLevelCompleted (currentCity, ROUNDS.TIME_TRIAL, 3)) {
				DataStorage.UnlockSubLevel (true, currentCity, ROUNDS.PINK_SLIP, 2);
				ActivatePopup ("Level Unlock", "New Level of PINK SLIP round is unlock.");
				DataStorage.SetCurrentRoundSelection ((int)ROUNDS.PINK_SLIP);
			}
		}
	}

	/// <summary>
	/// It returns false at the first of knockout levels 0 to 4 that is not completed, and true only
	/// when all five are.
	/// </summary>
	bool Is5LevelOfKnockoutRoundComplete ()
	{
		bool completed = true;
		int i = 0;
		for (i = 0; i < 5; i++) {
			if (!DataStorage.IsLevelCompleted (currentCity, ROUNDS.KNOCK_OUT, i)) {
				completed = false;
				break;
			}


		}
		return completed;
	}

}
