/*
 * Holds three flags that animation events switch on and off by passing a string, for other scripts
 * to read.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {

	[HideInInspector]
	public bool canSendDamage;
	[HideInInspector]
	public bool gotHit;
	[HideInInspector]
	public bool canShoot;

	// Use this for initialization
	void Start () {
		this.gotHit = false;
		this.canShoot = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The string must parse as a boolean, "true" or "false" in any case, or Convert.ToBoolean
	/// throws.
	/// </summary>
	public void EnableDamage (string value)
	{
		this.canSendDamage = System.Convert.ToBoolean (value);
	}

	public void EnableHit (string value)
	{
		this.gotHit = System.Convert.ToBoolean (value);
	}

	public void EnableShooting (string value)
	{
		this.canShoot = System.Convert.ToBoolean (value);
	}

}
