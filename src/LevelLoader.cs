/*
 * Spawns the car saved in player preferences at a set point, turns it, and links it to the main
 * camera and the scene's controller.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour 
{
	public CarDynamics.Controller controller;
	public GameObject[] Cars;
	public float carRotate;

	public Transform carInstantiatePoint;

	// Use this for initialization
	void Start () 
	{								
		// Defaults to 0 when nothing was saved; the value indexes Cars directly.
		int carNo = PlayerPrefs.GetInt ("selectedCar", 0);

		GameObject newCar = (GameObject)Instantiate(Cars[carNo], carInstantiatePoint.position, Quaternion.identity);
		newCar.transform.Rotate(0, carRotate, 0, Space.Self);

		Camera.main.GetComponent<CarCameras>().target = newCar.transform;
		Camera.main.GetComponent<CarCameras>().mtarget = newCar.transform;
		newCar.GetComponent<CarDynamics>().controller = controller;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
