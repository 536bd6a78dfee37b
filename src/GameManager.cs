/*
 * Publishes itself as the static instance on Awake and sets initialInput.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public bool isInstrution;

	public static GameManager instance;

	internal bool initialInput;

	void Awake()
	{
		instance = this;
		initialInput = true;
	}

}
