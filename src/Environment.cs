/*
 * Keeps the scene's lighting mode in a static field shared by every instance. ChangeEnvironment
 * switches the main light and sky dome on for day or off for night, turns fog on for the foggy
 * states, records the state and raises the static change event. Start applies sunnyFoggy, and
 * SetEnvoinmentAccordingToLevel picks a state from the saved "level" value.
 */
using UnityEngine;
using System;

public class Environment : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and every listener reads the same value.
	/// </summary>
	public static Environment.EnvironmentStates CurrentEnvironment = Environment.EnvironmentStates.sunnyFoggy;
	public static event Action<Environment.EnvironmentStates>EnvoirnmentStateChangeEvent;
	public GameObject mainLight;
	public GameObject skydome;

	public enum EnvironmentStates
	{
		sunny,
		night,
		sunnyFoggy,
		nightFoggy}

	;


	void Start ()
	{

				ChangeEnvironment (Environment.EnvironmentStates.sunnyFoggy);
		}


		public void SetEnvoinmentAccordingToLevel ()
		{


				// A missing key reads as 0 and takes the default branch, sunnyFoggy.
				int currren_level = PlayerPrefs.GetInt ("level");

				switch (currren_level) {
				case 1:
						ChangeEnvironment (EnvironmentStates.sunnyFoggy);
						break;
				case 2:
						ChangeEnvironment (EnvironmentStates.sunnyFoggy);
						break;
				case 3:
						ChangeEnvironment (EnvironmentStates.sunnyFoggy);
						break;
				case 4:
						ChangeEnvironment (EnvironmentStates.sunnyFoggy);
						break;
				case 5:
						ChangeEnvironment (EnvironmentStates.nightFoggy);
						break;
				case 6:
						ChangeEnvironment (EnvironmentStates.nightFoggy);
						break;
				case 7:
						ChangeEnvironment (EnvironmentStates.sunnyFoggy);
						break;
				case 8:
						ChangeEnvironment (EnvironmentStates.sunnyFoggy);
						break;
				case 9:
						ChangeEnvironment (EnvironmentStates.nightFoggy);
						break;
				case 10:
						ChangeEnvironment (EnvironmentStates.nightFoggy);
						break;
				// Levels 11 to 20 leave the current state as it is and raise no event.
				case 11:
						break;
				case 12:
						break;
				case 13:
						break;
				case 14:
						break;
				case 15:
						break;
				case 16:
						break;
				case 17:
						break;
				case 18:
						break;
				case 19:
						break;
				case 20:
						break;
				default:
						ChangeEnvironment (Environment.EnvironmentStates.sunnyFoggy);
						break;
				}
		


		}
		
		public void ChangeEnvironment (Environment.EnvironmentStates env_state)
		{
				
				switch (env_state) {
				
				case Environment.EnvironmentStates.night:
						Night ();
						break;
						
				case Environment.EnvironmentStates.nightFoggy:
						Night ();
						FogyyEnvironment ();
					
						break;
						
				case Environment.EnvironmentStates.sunny:
						day ();
						break;
						
				
				case Environment.EnvironmentStates.sunnyFoggy:
						day ();
					// Night and day both switch fog off, so the fog call must come after them.
					FogyyEnvironment ();
						break;
				}
				
				//setting current env_state
				CurrentEnvironment = env_state;
				
				//broadcast state change message if listener exists
				
				if (EnvoirnmentStateChangeEvent != null) {
						// Raised only after CurrentEnvironment is updated, so listeners can read
						// either the argument or the field.
						EnvoirnmentStateChangeEvent (CurrentEnvironment);
				}
		
		}

	void FogyyEnvironment(){
		RenderSettings.fog = true;

		}
		//Private Methods
		void Night ()
		{
				mainLight.SetActive (false);
				skydome.SetActive (false);
		RenderSettings.fog = false;

	}


		void day ()
		{

				mainLight.SetActive (true);
				skydome.SetActive (true);
				RenderSettings.fog = false;


		}
}
