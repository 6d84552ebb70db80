/*
 * On each left click or tap, casts a ray from the main camera up to 100 units. If it hits an
 * "Enemy"-tagged object, this object turns to face it.
 */
using UnityEngine;

public class LookAtClick : MonoBehaviour {


    public bool tutorialScene;


    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
       if (Input.GetMouseButtonDown(0))
       {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                if (hit.transform.tag == "Enemy")
                {
                    transform.LookAt(hit.transform);

                    if(tutorialScene == true)
                    {
                        // In tutorial scenes this hides the enemy's child named "TabHand", which
                        // must exist on every clickable enemy.
                        hit.transform.Find("TabHand").gameObject.SetActive(false);
                    }
                       
                }
                    
            }
       }

       

    }
}
