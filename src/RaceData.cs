using UnityEngine;

public class RaceData : MonoBehaviour {

	public Car[] players;	// The player's car first
}
