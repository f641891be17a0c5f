/*
 * Holds global battle state in static fields and checks hit points every frame. When enemy_hp
 * first drops to zero or below, it sets isWin once and breaks the object named enemy apart. Every
 * transform under that object gets a rigidbody, is detached and is pushed by an explosion centred
 * two units above the enemy. Player hp at or below zero sets isLost on every frame it holds.
 */
using UnityEngine;

public class MyGlobal : MonoBehaviour
{
    //游戏逻辑全局变量


    public static bool gameStarted = false;			//控制Player开枪
    public static float enemy_hp = 100;			//敌人生命值
    public static int player_hp = 100;			//Player生命值
    public static bool isWin = false;			//玩家胜利
    public static bool isLost = false;			//玩家失败
    public static bool fire_missile = false;		//导弹开关
    public static bool fire_gatlin = false;		//机枪开关

    public static Vector3 forwardForce = Vector3.zero;	//出屏方向的力
    public static Vector3 rubForce = Vector3.zero;	//碰撞方向的力

    public static float max_vel = 10; 			//Player的最大速度

    public static void setfactor()
    {
    }
    GameObject enemy; 						//获取enemy对象

    void Start()
    {
        enemy = GameObject.Find("enemy");
    }

    // Update is called once per frame
    void Update()
    {
        if (enemy_hp <= 0)
        {
            if (!isWin)
            {
                isWin = true;
                Debug.Log("win~~~~~~~~~~~~~~");
                // The result includes the enemy's own transform, so the root also gets a rigidbody
                // and the explosion force.
                Transform[] trs = enemy.GetComponentsInChildren<Transform>();//获取enemy的子对象，将其拆散
                foreach (Transform tr in trs)
                {
                    Debug.Log("lj:" + tr.name);
                    GameObject gt = tr.gameObject;
                    gt.AddComponent<Rigidbody>();
                    tr.parent = null;
                    Vector3 pos = enemy.transform.position;
                    pos.y += 2;
                    gt.rigidbody.AddExplosionForce(500, pos, 100);
                }
            }
            enemy_hp = 0;
        }
        if (player_hp <= 0)
        {
            isLost = true;
            Debug.Log("You lost");
        }
    }
}
