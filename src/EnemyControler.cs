/*
 * Turns the shared enemy object into a heavy physics body with a convex mesh collider on its body
 * part, then circles it around the world origin on every physics step. Each step also runs every
 * non-null entry of the shared component array. FixedUpdate reads the enemy rigidbody, so it
 * relies on Start having added it.
 */
using UnityEngine;

public class EnemyControler : MonoBehaviour
{
    public static Vector3 initPos = new Vector3(0, 1, -10);
    private MyCarControler.CarState enemyState = MyCarControler.CarState.stop;
    float accRate = 2f;
    float slowDownRate = 2f;
    float accTime = 0;
    float slowDownTime = 0;
    float time;
    GameObject enemy;
    GameObject enemy_body;
    GameObject player;
    bool touchPlayer;

    public MyCarControler.CarState getCarState()
    {
        return enemyState;
    }
    public void setCarState(MyCarControler.CarState enemyState0)
    {
        enemyState = enemyState0;
    }
    void Start()
    {
        enemy = AssembleCenter.enemy;
        enemy.AddComponent<Rigidbody>();
        enemy.active = true;
        enemy.tag = "Enemy";
        enemy.rigidbody.mass = 5000;
        enemy.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        enemy.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		enemy.rigidbody.useGravity = true;
        enemy.rigidbody.angularDrag = 1.5f;
        enemy.rigidbody.drag = 1.5f;

        enemy_body = GameObject.Find("enemy/car/body");
        enemy_body.active = true;
        MeshCollider mc = enemy_body.AddComponent<MeshCollider>();
        mc.enabled = true;
        mc.convex = true;

        // The shadow prefab is parented to the shared car object, not to the enemy, and placed at
        // that object's local origin.
        GameObject shadow = (GameObject)Instantiate(Resources.Load("yingZi"));
        shadow.name = "shadow";
        shadow.transform.parent = AssembleCenter.car.transform;
        shadow.transform.localRotation = Quaternion.identity;
        shadow.transform.localPosition = new Vector3(0, 0, 0);

        // Takes the centre of mass computed from the colliders and moves it one unit down, so (0,
        // 0.5, 0) becomes (0, -0.5, 0). This lowers the point the body tips around.
        Vector3 centerOfMass = enemy.rigidbody.centerOfMass;
        print("o____centerOfMass: " + centerOfMass);
        centerOfMass.y -= 1;
        print("centerOfMass: " + centerOfMass);
        enemy.rigidbody.centerOfMass = centerOfMass;

        setCenterOfMass(centerOfMass);
        player = AssembleCenter.player;
    }
    void FixedUpdate()
    {
        showCenterOfMass();
        AIcarMove();
        for (int i = 0; i < AssembleCenter.holoNum; i++)
        {
            if (AssembleCenter.CarComponents[i] != null)
            {
                AssembleCenter.CarComponents[i].control();
            }
        }
    }
    void showCenterOfMass()
    {
        Vector3 center = enemy.gameObject.rigidbody.centerOfMass + enemy.transform.position;

        Debug.DrawLine(center, center + Vector3.up * 10, Color.blue);
        Debug.DrawLine(center, center + Vector3.right * 10, Color.blue);
        Debug.DrawLine(center, center + Vector3.forward * 10, Color.blue);
    }
    void setCenterOfMass(Vector3 p)
    {
        Debug.Log("‘≠»´÷ãŒª÷√£∫ " + enemy.rigidbody.centerOfMass);
        enemy.rigidbody.centerOfMass = p;
        Debug.Log("–ﬁ∏ƒ÷ãŒª÷√£∫ " + enemy.rigidbody.centerOfMass);
    }
    public void AIcarMove()
    {
        time += Time.fixedDeltaTime;
        // Moves the transform directly, not through forces, orbiting the world origin about the
        // vertical axis at 100 degrees per second. With a 0.02 s step that is 2 degrees per call.
        enemy.transform.RotateAround(Vector3.zero, Vector3.up, Time.fixedDeltaTime * 100);
    }
}
