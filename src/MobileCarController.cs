using UnityEngine;

public class MobileCarController : CarController
{
    // The standard car controller has OnGUI buttons as hard-wired inputs,
    // so this file overrides GetInput entirely. It takes its input from
    // publicly accessible press objects that are expected to be updated.

    //Specify Control Lever.
    public Press throttleButton;
    public Press brakeButton;
    public Press handbrakeButton;
    public Press gearUpButton;
    public Press gearDownButton;
    public SteeringWheelController steeringWheel;


    /// <summary>
    /// Unassigned fields are looked up by scene object name, so renaming those objects breaks this
    /// fallback.
    /// </summary>
    void Awake()
    {
        //브레이크 버튼 기본 오브젝트 이름으로 설정
        if (brakeButton == null)
        {
            brakeButton = GameObject.Find("Brake Pad").GetComponent<Press>();
        }
        if (throttleButton == null)
        {
            throttleButton = GameObject.Find("Gas Pad").GetComponent<Press>();
        }

        if (steeringWheel == null)
        {
            steeringWheel = GameObject.Find("SteeringWheel").GetComponent<SteeringWheelController>();
        }
    }

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        // For our mobile input we don't have any input for these items

        clutchInput = 0f;
        startEngineInput = false;

        // Scales the wheel angle by its maximum, so 45 against a maximumAngle of 90 gives 0.5
        // steering.
        steerInput =  steeringWheel.GetAngle() / (steeringWheel.maximumAngle);

        throttleInput = 0f;
        brakeInput = 0f;
        handbrakeInput = 0f;
        bool gearup = false;
        bool geardown = false;

        //throttle: forward accelleration
        if (throttleButton != null && throttleButton.isPress)
        {
            // Pedals are all-or-nothing: full input while held, and a missing button counts as
            // released.
            throttleInput = 1f;
        }
        else
        {
            throttleInput = 0f;

        }

        //brake : accelleration in the opposite direction
        if (brakeButton != null && brakeButton.isPress)
        {
            brakeInput = 1f;
        }
        else
        {
            brakeInput = 0f;
        }

        // Starting from the current drivetrain gear keeps that gear unless exactly one shift flag
        // is set.
        targetGear = drivetrain.gear;

        if (gearup && !geardown) 
        {             
            targetGear = targetGear + 1;   
        } 
        else if (geardown && !gearup)
        {
            targetGear = targetGear -1;
        }
    }
}
