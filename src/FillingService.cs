/*
 * Shows the selected car's stored service percentage as a row of bars, one bar per 4 percent, and
 * can refill it to 100. Awake reads the percentage from DataStorage and draws it.
 * StartServicingAnimation repeats a staggered fade across the bars every 2 seconds until
 * StopFillingAnimation cancels it. CompleteService halts each bar's pending fade, then redraws and
 * saves 100.
 */
using UnityEngine;

public class FillingService : MonoBehaviour
{
	public ServiceBar[] bars;
	internal int serviceInPer;
	void Awake ()
	{
		serviceInPer = (int)DataStorage.GetCarServicePer(DataStorage.GetUserSelectedCar ());
		SetCurrentStauts ();
	}


	public void SetCurrentStauts ()
	{

		// For example, 37 percent gives 9 full bars, and the remainder of 1 gives bar 9 an alpha
		// of 0.25. The loop below rewrites that same bar and ends at remainder × 0.25. At 100
		// percent, bars must hold 25 entries.
		int barFullNum = serviceInPer / 4;
		for (int i = 0; i < barFullNum; i++) {
			bars[i].SetBarThickness (1);
		}

		int rem = serviceInPer % 4;
		for (int i = 0; i < rem; i++) {
			bars[barFullNum].SetBarThickness ((i+1) * .25f);
		}
	}

	public void StartServicingAnimation ()
	{
		InvokeRepeating ("StartAnimation", 0 ,2);
	}

	void StartAnimation ()
	{
		for (int i = 0; i < bars.Length; i++) {
			bars[i].StartAnimation (i * .065f);
		}
	}

	public void StopFillingAnimation(){
		CancelInvoke ("StartAnimation");
	}

	public void CompleteService ()
	{
		for (int i = 0; i < bars.Length; i++) {
			bars[i].StopDecreasingOpacity ();
		}

		FIllFullService ();
	}

	void FIllFullService(){
		serviceInPer = 100;
		SetCurrentStauts ();
		DataStorage.SetCarServicePer(DataStorage.GetUserSelectedCar(),100);
	}
}
