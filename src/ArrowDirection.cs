/*
 * Each physics step places this arrow over the current vehicle at the arrow's own height and turns
 * it toward park, and currentPark retargets it.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour
{
    private GameObject target;
    private GameObject truck;

    public GameObject park;

    public GameObject currentVechile;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {


        // Copies local coordinates, which match only when the arrow and the vehicle share a parent
        // transform.
        gameObject.transform.localPosition = new Vector3(currentVechile.transform.localPosition.x,
            gameObject.transform.localPosition.y, currentVechile.transform.localPosition.z);
        gameObject.transform.LookAt(park.transform);


    }

    public void currentPark(GameObject obj)
    {
        park = obj;
    }


}
