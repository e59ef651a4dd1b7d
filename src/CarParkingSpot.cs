/*
 * Each frame decides whether the car is parked in this spot and writes the answer to
 * Game.carParked. It counts sensor objects whose positions lie inside this object's collider
 * bounds. The car counts as parked when at least four sensors are inside and the car is almost
 * stopped. If no car-tagged object exists, the flag is left unchanged.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour {

    private Game gameScript;
	// Use this for initialization
	void Start ()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        int points = 0;
        GameObject car = GameObject.FindGameObjectWithTag("car");
        Bounds thisBounds;
        float speed;

        if (car)
        {
            thisBounds = gameObject.collider.bounds;
            // This counts every carsensor-tagged object in the scene, not only the sensors on this
            // car.
            GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
            foreach (GameObject sensor in sensors)
            {
                if (thisBounds.Contains(sensor.transform.position))
                {
                    points = points +1;
                
                }
            }

            if (points >= 4)
            {
                // Multiplying speed in m/s by 3.6 gives km/h. For example, 0.1 m/s becomes 0.36
                // km/h, which is below 0.5, so the car counts as parked.
                speed = car.rigidbody.velocity.magnitude * 3.6f;
                if (speed < 0.5)
                {
                    gameScript.carParked = true;
                }
                else
                {
                    gameScript.carParked = false;
                }
            }
            else
            {
                gameScript.carParked = false;
            }
            

           
        }
        
	}
}
