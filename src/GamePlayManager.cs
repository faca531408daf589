using UnityEngine;

/// <summary>
/// Holds scene references to the trucks and level manager for other scripts to read.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	public DriveScript Truck;
	public DriveScript_OilTAnker BigTruck_Oil;
	public DriveScript_OilTAnker BigTruck_CarTruck;
	public LevelManager levelsManager;
	public bool gameIsPaued;
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
