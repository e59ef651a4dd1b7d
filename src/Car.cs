/*
 * Turns collisions with obstacle-tagged objects into a crash report to the scene's Game component.
 * After Clear is called, crashes stop being reported and every frame holds the car with zero
 * throttle and full brake.
 */
using UnityEngine;

public class Car : MonoBehaviour {

    private bool lostObj;
    private bool crashed;
    private bool outOfTime;
    private bool clear;
    private Game gameScript;

	void Start () {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
    void OnCollisionEnter(Collision col)
    {
        string tag = col.gameObject.tag;

        // Only these obstacle tags count as a crash. Contact with any other tagged object is
        // ignored.
        if (tag == "cone" || tag == "baricade" || tag == "crate" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe" )
        {
            Crashed();
        }
        
    }

    public void Crashed()
    {
        // Once the car is clear, later impacts are no longer reported as crashes.
        if (!clear)
        {
            crashed = true;
            gameScript.Crashed();
        }
    }

    public void OutOfTime()
    {
        outOfTime = true;
        
    }

    public void Clear()
    {
        clear = true;

    }
    void Update()
    {
        // This runs every frame, so the car stays stopped for as long as it is clear.
        if (clear)
        {
            GetComponent<MobileCarController>().throttle = 0;
            GetComponent<MobileCarController>().brake = 1;
        }
    }
}
