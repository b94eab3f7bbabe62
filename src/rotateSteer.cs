/*
 * Turns an on-screen steering wheel from touch drags and feeds the result to the vehicle passed in
 * through updateVechileContl. OnPress records the touch's angle around the wheel's screen center.
 * Each OnDrag adds the change in that angle, clamps it and rotates the widget. Once the wheel is
 * released, Update springs it back to zero.
 */
using UnityEngine;

public class rotateSteer : MonoBehaviour {
	public Camera camera;
	
	private VehicleController vhCont;
	 /// <summary>
	 /// Largest turn in degrees either way, and also the divisor that scales the angle to the range
	 /// -1 to 1.
	 /// </summary>
	 public float wheelAngleMax = 500;
    public float wheelAngleScaledToOne;
public float speedRotateBack = 1000;
    private Vector3 wheelCenter;
    private float wheelAngle = 0;
    private float wheelOldAngle = 0;
	private bool isReset = false;
	private bool isPressed = false;
	// Use this for initialization
	void Start ()
	{
		// The wheel center in screen pixels is taken once here, so it does not follow any later
		// move of the widget.
		wheelCenter = camera.WorldToScreenPoint(gameObject.transform.position);
	}
	public void updateVechileContl(VehicleController vh )
	{
		vhCont = vh;
	}
	// Update is called once per frame
	void Update ()
	{
		if(!isPressed && !isReset)
			resetWheel();
	}
	void OnPress(bool isPressed)
	{
		this.isPressed = isPressed;
		
		Debug.Log(wheelCenter+"**********"+UICamera.lastTouchPosition);
		wheelOldAngle = Vector2.Angle(Vector2.up,new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y,0f));
		 isReset = false;
	}
	void OnDrag (Vector2 delta)
	{
		if(isPressed)
		{
		
		doSteeringCalculations();
		doSteeringWidgetRotation();
		
		vhCont.updateSteerWheel(wheelAngleScaledToOne);
		}
			
	}
	void doSteeringCalculations()
	{
		   // Vector2.Angle gives 0 to 180 with no sign, so the side of the center the touch is on
		   // decides whether the change is added or taken away.
		   float currentWheelNewAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y,0));
	   
		// Touches within 5 pixels of the center are ignored, because there a small move swings the
		// angle sharply.
		if(Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y) , new Vector2(wheelCenter.x, wheelCenter.y)) > 5)
		{
			if(UICamera.lastTouchPosition.x > wheelCenter.x)	{
				wheelAngle -= (currentWheelNewAngle - wheelOldAngle);
			}
			else{
				wheelAngle += (currentWheelNewAngle - wheelOldAngle);
			}	
		}
		if(wheelAngle > wheelAngleMax)
			wheelAngle = wheelAngleMax;
		else if(wheelAngle < -wheelAngleMax)
			wheelAngle = -wheelAngleMax;
		
		wheelOldAngle = currentWheelNewAngle;
		
		log("Wheel Angle: " + wheelAngle);
	 
	}
	void doSteeringWidgetRotation()
	{
			//Steering
		transform.rotation = Quaternion.Euler(0,0,wheelAngle);
         if(wheelAngle != 0)
        {
        // Example: wheelAngle 250 with the default max of 500 gives -0.5, with the sign opposite
        // to the widget's z rotation.
        wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
        }
        else
            wheelAngleScaledToOne = 0;
        log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}
	void resetWheel()
	{
		
		if (!Mathf.Approximately(0,wheelAngle)) {
			log ("Resetting wheel angle: " + wheelAngle);
			// Turns back at speedRotateBack degrees per second, e.g. 1000 × 0.016 s is 16 degrees
			// in one frame, snapping to 0 when a step would pass it.
			float speed = speedRotateBack * Time.deltaTime;
			
			
			if (Mathf.Abs (speed) > Mathf.Abs (wheelAngle)) {
				
				wheelAngle = 0;
			}
			else
			{
				if(wheelAngle > 0)
					wheelAngle -= speed;
				else
					wheelAngle += speed;
							}
			doSteeringWidgetRotation ();
			vhCont.updateSteerWheel(wheelAngleScaledToOne);
		} else {
			// At zero, isReset stops Update from calling this again until the next press; this
			// branch never uses vhCont.
			wheelAngle = 0;
			wheelAngleScaledToOne =0;
			doSteeringWidgetRotation();
			isReset = true;
		}
	}
	/// <summary>
	/// Clears all wheel state; setting isReset to false lets Update run one more resetWheel pass.
	/// </summary>
	public void reset()
	{
		 wheelAngleScaledToOne = 0;
         wheelAngle = 0;
         wheelOldAngle = 0;
         isReset = false;
         isPressed = false;
	}
	void log(string info) {
	}
}
