/*
 * Keeps a static flag that is true while a collider tagged "EnemyCar" stays in this object's
 * trigger, and logs the flag every frame.
 */
using UnityEngine;

public class HitCheck : MonoBehaviour {

    public static bool hittingEnemy;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
        Debug.Log("Hitting Enemy : " + hittingEnemy);
    }

    void OnTriggerStay(Collider colInfo)
    {
        if(colInfo.gameObject.tag == "EnemyCar")
        {
            hittingEnemy = true;
        }
        
    }

    /// <summary>
    /// Any one "EnemyCar" leaving clears the flag, even if another one is still inside.
    /// </summary>
    void OnTriggerExit(Collider colInfo)
    {
        if (colInfo.gameObject.tag == "EnemyCar")
        {
            hittingEnemy = false;
        }
    }
}
