/*
 * Holds this object at a fixed height above the selected player's x/z position and optionally
 * copies its rotation.
 */
using UnityEngine;

public class MiniMapCameraFollow : MonoBehaviour {

    public Transform target;
    public float height = 0.0f;
    public bool rotataion;

    public Transform[] player;
    // Use this for initialization
    void Start ()
    {
        // Example: SelectCount 2 with three transforms targets player[2]. An out-of-range count
        // leaves the target as set in the Inspector.
        for (int i = 0; i < player.Length; i++)
        {
            if(PlayerSelection.SelectCount == i)
            {
                target = player[i];
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = new Vector3(target.position.x,height,target.position.z);

        if(rotataion == true)
        {
            transform.eulerAngles = new Vector3(target.eulerAngles.x,target.eulerAngles.y,target.eulerAngles.z);
        }
    }
}
