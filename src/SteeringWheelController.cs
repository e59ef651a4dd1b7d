    /*
     * Draws a steering wheel on screen with IMGUI and turns touch drags into an angle that
     * GetAngle returns. A touch that begins inside the wheel rect grabs it, and the wheel then
     * follows that fingerId. While the wheel is held, each frame's change in angle from screen-up
     * is added or subtracted depending on which side of the center the finger is on. The result is
     * clamped to ±maximumAngle. When the wheel is released, it springs back to zero at
     * wheelFreeSpeed degrees per second.
     */
    using UnityEngine;
 
public class SteeringWheelController : MonoBehaviour
{
    public float maximumAngle = 500.0f;
    public Vector2 deltaPivot = Vector2.zero;
    public Texture2D wheelTexture;
    public float wheelFreeSpeed = 200.0f;
 
    private int touchId = -1;
    private float wheelAngle;
    private bool wheelBeingHeld;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private float wheelTempAngle;
    private int wheelSize;
 
    // Use this for initialization
    void Start()
    {
        
        wheelBeingHeld = false;
        // This equals Screen.width times the texture width divided by 600. A 256px texture on a
        // 1200px-wide screen gives 512.
        wheelSize = Mathf.FloorToInt(Screen.width * (1.0f / (600.0f / wheelTexture.width)));
        // This rect is in GUI space, with the origin at the top-left, and sits a quarter of
        // wheelSize in from the left and bottom edges.
        wheelPosition = new Rect(wheelSize / 4, Screen.height - (wheelSize + wheelSize / 4), wheelSize, wheelSize);
        // The y is flipped back so the center is in touch space, with the origin at the
        // bottom-left, matching touch.position.
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
        wheelAngle = 0.0f;
    }
 
    // Steering Wheel Output
    public float GetAngle()
    {
        
        // Dragging clockwise makes wheelAngle negative, so the value returned here is positive.
        return -wheelAngle;
    }
 
    // Update is called once per frame
    void Update()
    {
 
        if (wheelBeingHeld)
        {
            var p = Vector2.zero;
            foreach (var touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    p = touch.position;

                    // Release is only noticed through these phases of the tracked finger.
                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                    {
                        wheelBeingHeld = false;
                    }
                    
                }
            }
            // Vector2.Angle is unsigned (0 to 180), so the side of the center sets the sign.
            // Moving from straight up to 30° right subtracts 30.
            var newAngle = Vector2.Angle(Vector2.up, p - wheelCenter);
            // Within 20px of the center the angle is unstable, so no turn is applied, but
            // wheelTempAngle is still updated below.
            if (Vector2.Distance(p, wheelCenter) > 20)
            {
                if (p.x > wheelCenter.x)
                {
                    wheelAngle -= newAngle - wheelTempAngle;
                }
                else
                {
                    wheelAngle += newAngle - wheelTempAngle;
                }
            }
            
 
            if (wheelAngle > maximumAngle)
            {
                wheelAngle = maximumAngle;
            }
            else if (wheelAngle < -maximumAngle)
            {
                wheelAngle = -maximumAngle;
            }
            
            // Storing this angle means only the change between frames is applied next frame.
            wheelTempAngle = newAngle;
            
 
        }
        else
        {
            foreach( var touch in Input.touches )
            {
                if( touch.phase == TouchPhase.Began )
                {
                    // The touch y is flipped to test it against the GUI-space rect.
                    if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    {
                        wheelBeingHeld = true;
                        // Starting from the touch's current angle stops the wheel from jumping
                        // when it is grabbed.
                        wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
                        touchId = touch.fingerId;

                        
                       
                    }
                   
                    
                }
            }
            if (!Mathf.Approximately(0.0f, wheelAngle))
            {
                // At 200°/s and 60fps the step is about 3.3°. When less than one step remains, the
                // angle snaps to zero.
                var deltaAngle = wheelFreeSpeed * Time.deltaTime;
                if (Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle))
                {
                    wheelAngle = 0.0f;
                    return;
                }
                if (wheelAngle > 0.0f)
                {
                    wheelAngle -= deltaAngle;
                }
                else
                {
                    wheelAngle += deltaAngle;
                }
            }
            
 
        }
    }
 
    void OnGUI()
    {

 

        var originMat = GUI.matrix;
        // Rotating by -wheelAngle turns the texture the same way the finger moves. Restoring
        // GUI.matrix afterwards keeps later GUI drawing from being rotated.
        GUIUtility.RotateAroundPivot(-wheelAngle, (wheelPosition.center + deltaPivot));
        GUI.DrawTexture(wheelPosition, wheelTexture);
        GUI.matrix = originMat;
    }
}
