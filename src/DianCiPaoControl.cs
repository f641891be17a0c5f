/*
 * Each frame, copies the effect transform's position and world rotation onto this object, so the
 * object tracks the effect.
 */
using UnityEngine;

//电磁炮控制器

public class DianCiPaoControl : MonoBehaviour
{
	
	public Transform effe;//效果		
	public Transform tr; //当前物体

	void Start()
	{
		tr = transform;//初始化物体

	}

	void Update()
	{		
		tr.position = new Vector3(effe.position.x, effe.position.y, effe.position.z);//根据效果位置，设置物体位置
		tr.localEulerAngles = effe.eulerAngles;	//根据效果欧拉角设置物体欧拉角	
	}
}
