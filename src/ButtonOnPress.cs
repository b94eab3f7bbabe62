/*
 * Turns presses on buttons named "acci" and "brk" into throttle and brake input on a
 * VehicleController, which setVechContrl must supply before any press.
 */
using UnityEngine;

public class ButtonOnPress : MonoBehaviour
{


    private VehicleController vhCtr;

     public GameObject[] lightArr;
    
	// Use this for initialization
	void Start ()
	{
	    
	}
	
    public void setVechContrl(GameObject obj) {
        vhCtr = obj.GetComponent<VehicleController>();
    }
    /// <summary>
    /// Pressing acci gives vertical input 1 and pressing brk gives -1. Releasing either applies the
    /// brake and zeroes the vertical input, so the vehicle slows instead of coasting.
    /// </summary>
    void OnPress(bool isPressed)
    {

        Debug.Log(gameObject.name + " ----gameObject.name****" + isPressed);
        switch (gameObject.name)
        {

            case "acci":
                if (isPressed)
                {
                    vhCtr.updateVert(1.0f);
                }
                else
                {
                    vhCtr.updateBrake(1);
                    vhCtr.updateVert(0.0f);
                }
                break;

            case "brk":
                if (isPressed)
                {
                    vhCtr.updateVert(-1.0f); 
                }
                else
                {
                    vhCtr.updateBrake(1);
                    vhCtr.updateVert(0.0f);
                }
                break;

            default:
                break;
        }
    }
   
    


}
