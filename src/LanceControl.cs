using UnityEngine;

//长矛控制脚本
public class LanceControl : MonoBehaviour
{
	private  float damage = 10;
	/// <summary>
	/// The integer argument replaces the default damage of 10.
	/// </summary>
	public void setDamage(int damage0){
		damage = damage0;
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	//碰撞检测
	void OnCollisionEnter(Collision collision)
	{
		// Because soundeffect is set to null here, the block below never runs.
		GameObject soundeffect = null;
		if (soundeffect != null)
		{
			soundeffect.name = name + "_effect";
			soundeffect.transform.position = transform.position;
		}
	}	
}
