/*
 * Spawns copies of two sets of template vehicles on repeating timers. Each copy is parented under
 * traffic_parent and has hoMove enabled. Update counts tagged vehicles and, past a limit, stops
 * that timer and destroys the templates.
 */
using UnityEngine;

public class TrafficSpawner : MonoBehaviour {
	
	public GameObject [] traffic_Object;
	public GameObject [] traffic_Object2;
	
	public GameObject traffic_parent;



	
	
	// Use this for initialization
	void Start () {
		
		// The first spawns come after 1 second, then every 10 seconds for set one and every 15 for
		// set two.
		InvokeRepeating("Traffic", 1F, 10F);
		InvokeRepeating("Traffic_second", 1F, 15F);
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Seven or more traffic1 objects end set one's spawning. Counted objects include any
		// tagged templates still in the scene.
		if((GameObject.FindGameObjectsWithTag("traffic1")).Length > 6){
			CancelInvoke("Traffic");
			foreach(GameObject delete_traffic in traffic_Object)
			{
				Destroy(delete_traffic);
			}
			
			
		}
		
		if((GameObject.FindGameObjectsWithTag("traffic2")).Length > 15 ){
			CancelInvoke("Traffic_second");
			foreach(GameObject delete_traffic in traffic_Object2){
				Destroy(delete_traffic);
			}

		}
		
		
	}
	
	void Traffic()
	{
		// The integer Range excludes its maximum, so this yields 0 or 1 and only the first two
		// templates are ever used.
		int carIndex=Random.Range(0,2);
		
		
		GameObject car = Instantiate(traffic_Object[carIndex], traffic_Object[carIndex].transform.position,traffic_Object[carIndex].transform.rotation)as GameObject;
		
		car.gameObject.transform.parent=traffic_parent.transform;
		car.GetComponent<hoMove>().enabled=true;
		
		
	}
	void Traffic_second()
	{
		int carIndex2=Random.Range(0,2);
		
		
		GameObject car2 = Instantiate(traffic_Object2[carIndex2], traffic_Object2[carIndex2].transform.position,traffic_Object2[carIndex2].transform.rotation)as GameObject;
		
		car2.gameObject.transform.parent=traffic_parent.transform;
		car2.GetComponent<hoMove>().enabled=true;
		
		
	}
	
}
