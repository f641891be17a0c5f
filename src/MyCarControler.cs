/*
 * Drives the player car from joystick input with forces on its rigidbody, tracking a small state
 * machine in the shared static carState. Start attaches a wheel component to each wheel in the
 * shared wheel list and sorts the wheels into corner slots. It then turns the player object into a
 * heavy physics body with a convex body collider. Each FixedUpdate checks ground contact and
 * height limits, advances the shared game time and runs carMove with the game logic's joystick
 * state. Unless the battle is paused, it then runs the car components and clears the one-shot
 * button flags. LateUpdate holds the car at initPos while paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyCarControler : MonoBehaviour
{
    /// <summary>
    /// In rocket state, carMove applies no drive, friction or steering. No code in this class
    /// enters that state; it is reached only through setCarState or the static field.
    /// </summary>
    public enum CarState { stop, accelerate, slowDown, uniformMotion, rocket };
    public enum CarRotateState { stop, accelerate, slowDown, uniformMotion };
    public static CarState carState = CarState.stop;
    CarRotateState carRotateState = CarRotateState.stop;
    float accRate = 2f;
    float slowDownRate = 2f;
    float rotateAccRate = 2f;
    float rotateSlowDownRate = 2f;
    float accTime = 0;
    float slowDownTime = 0;
    float rotateAccTime = 0;
    float rotateSlowDownTime = 0;
    GameObject player;
    GameObject body;
    GameObject wheelsFL;
    GameObject wheelsFR;
    GameObject wheelsBL;
    GameObject wheelsBR;
    public int Forcelevel;
    public bool isTanSheQiWork;

    float v_magnitude = 20;
    float a_v_magnitude = 5;
    public bool onFloor;
    public bool tooTigh;
    public bool tooLow;
    public Vector3 bornPos;
    public Vector3 bornEuler;

    public static Vector3 initPos = new Vector3(0, 1, -10);
    /// <summary>
    /// Static steering error in degrees, rewritten by carMove whenever the stick is pressed. After
    /// wrapping it lies in [-180, 180), and it is halved in follow mode.
    /// </summary>
    public static float delta = 0;

    public CarState getCarState()
    {
        return carState;
    }
    public void setCarState(CarState carState0)
    {
        carState = carState0;
    }
    void Start()
    {
        player = AssembleCenter.player;
        bornPos = this.transform.position;
        bornEuler = this.transform.localEulerAngles;

        isTanSheQiWork = false;

        foreach (GameObject wheel in AssembleCenter.wheelsSelf)
        {
            wheel.AddComponent("WheelControler");
        }

        foreach (GameObject wheel in AssembleCenter.wheelsSelf)
        {
            Debug.Log("g.name :" + wheel.name);
            WheelControler wheelControler = wheel.GetComponent<WheelControler>();

            // Wheel height is chosen from the parent part's name. A parent matching none of these
            // names keeps the WheelControler default of 0.8.
            if (wheel.transform.parent.name == "lunTai_daLunTai_1")
            {
                wheelControler.setWheelHeight(0.8f);
            }
            if (wheel.transform.parent.name == "lunTai_xiaoLunTai_1")
            {
                wheelControler.setWheelHeight(0.5f);
            }
            if (wheel.transform.parent.name == "lunTai_lvDai_1")
            {
                wheelControler.setWheelHeight(0.8f);
            }

            // A positive parent local z counts as front, and a wheel local x of zero or more
            // counts as right. If several wheels share a quadrant, the last one visited fills the
            // slot; an empty quadrant leaves its slot null.
            Vector3 wheelParentVector3 = wheel.transform.parent.localPosition;
            Vector3 wheelVector3 = wheel.transform.localPosition;
            if (wheelParentVector3.z > 0)
            {
                if (wheelVector3.x >= 0)
                {
                    wheelsFR = wheel;
                }
                else
                {
                    wheelsFL = wheel;
                }
            }
            else
            {
                if (wheelVector3.x >= 0)
                {
                    wheelsBR = wheel;
                }
                else
                {
                    wheelsBL = wheel;
                }
            }
        }

        player.AddComponent<Rigidbody>();
        player.active = true;
        player.tag = "Player";
        player.rigidbody.mass = 5000;
        player.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        player.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        if (AssembleCenter.currentBluePrint.getBodyTypeID() == 1)
        {
            Forcelevel = 0;
        }
        else
        {
            Forcelevel = 1;
        }
        body = AssembleCenter.body;
        body.active = true;
        MeshCollider mc = body.AddComponent<MeshCollider>();
        mc.enabled = true;
        mc.convex = true;

        // Pins the centre of mass to the rigidbody's local origin, replacing the value computed
        // from the colliders.
        setCenterOfMass(new Vector3(0, 0, 0));
        v_magnitude = 15;
    }
    void FixedUpdate()
    {
        checkFloor();
        showCenterOfMass();
        // Game time and carMove both run before the pause check, so they still advance while
        // paused; only the components and the button reset are skipped.
        GameLogicControl.getInstance().gameTime += Time.fixedDeltaTime;
        carMove(GameLogicControl.getInstance().isJoyStickPressed, GameLogicControl.getInstance().joystickend, GameLogicControl.getInstance().joyStickDir);
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.pauseState)
        {
            return;
        }

        for (int i = 0; i < AssembleCenter.holoNum; i++)
        {
            if (AssembleCenter.CarComponents[i] != null)
            {
                AssembleCenter.CarComponents[i].control();
            }
        }

        // Runs after the components have read the flags, so a single press is seen for exactly one
        // physics step.
        foreach (KeyValuePair<string, MybuttonControl> kvp in GameLogicControl.getInstance().getbuttonDictionary())
        {
            kvp.Value.setButtonPressedForOnce(false);
        }
    }
    void LateUpdate()
    {
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.pauseState)
        {
            rigidbody.angularVelocity = Vector3.zero;
            rigidbody.velocity = Vector3.zero;
            this.transform.position = initPos;
            return;
        }
    }
    void checkFloor()
    {
        // The ray starts one unit above the centre of mass and is cast 5 units along the car's own
        // down axis, against the land layer only.
        Vector3 center = player.gameObject.rigidbody.centerOfMass + player.transform.position;
        center.y += 1;

        Debug.DrawLine(center, center + player.transform.up * -5, Color.yellow);
        Ray ray = new Ray(center, -player.transform.up);
        onFloor = Physics.Raycast(ray, 5, 1 << LayerMask.NameToLayer("land"));

        Vector3 center_pos = this.transform.position;
        // Above y = 20 or below y = -10, these flags make carMove put the car back at the position
        // and angles saved in Start.
        if (center_pos.y > 20)
        {
            tooTigh = true;
        }
        else
            tooTigh = false;
        if (transform.position.y < -10)
        {
            tooLow = true;
        }
        else
            tooLow = false;
    }
    void showCenterOfMass()
    {
        Vector3 center = player.gameObject.rigidbody.centerOfMass + player.transform.position;

        Debug.DrawLine(center, center + player.transform.up * 10, Color.blue);
        Debug.DrawLine(center, center + player.transform.right * 10, Color.blue);
        Debug.DrawLine(center, center + player.transform.forward * 10, Color.blue);
    }
    void setCenterOfMass(Vector3 p)
    {
        Debug.Log("‘≠»´÷ãŒª÷√£∫ " + player.rigidbody.centerOfMass);
        player.rigidbody.centerOfMass = p;
        Debug.Log("–ﬁ∏ƒ÷ãŒª÷√£∫ " + player.rigidbody.centerOfMass);
    }
    public void carMove(bool isPressed, Vector2 joystickend, Vector2 dir)
    {
        if (tooTigh || tooLow)
        {
            transform.position = bornPos;
            transform.localEulerAngles = bornEuler;
            return;
        }

        Vector3 flatForward = player.transform.forward;
        flatForward.y = 0;

        // While airborne, no drive, friction or steering is applied.
        if (!onFloor)
        {
            return;
        }

        if (carState == CarState.rocket)
        {
            return;
        }

        if (isPressed == true)
        {
            // Pressing from stop or slowDown restarts acceleration. Each push is flatForward times
            // 15 times mass, applied at one left and one right wheel (front slot preferred). With
            // both sides found, that totals 30 m/s² before friction. flatForward is not
            // renormalised, so the push shrinks on slopes.
            if (carState == CarState.stop || carState == CarState.slowDown)
            {
                carState = CarState.accelerate;
                accTime = 0;
            }
            if (carState == CarState.accelerate)
            {
                Vector3 forward_force = flatForward * 15 * player.rigidbody.mass;
                if (wheelsFL != null)
                {
                    player.rigidbody.AddForceAtPosition(forward_force, wheelsFL.transform.position);
                }
                else
                if (wheelsBL != null)
                {
                    player.rigidbody.AddForceAtPosition(forward_force, wheelsBL.transform.position);
                }

                if (wheelsFR != null)
                {
                    player.rigidbody.AddForceAtPosition(forward_force, wheelsFR.transform.position);
                }
                else
                if (wheelsBR != null)
                {
                    player.rigidbody.AddForceAtPosition(forward_force, wheelsBR.transform.position);
                }

                // The state switches to uniformMotion at 30 m/s or more and returns to accelerate
                // only below 29. This gap stops it flipping every step near the limit.
                if (player.rigidbody.velocity.magnitude >= 30)
                {
                    carState = CarState.uniformMotion;
                }
            }

            if (carState == CarState.uniformMotion)
            {
                if (player.rigidbody.velocity.magnitude < 29)
                {
                    carState = CarState.accelerate;
                }
            }
        }
        else
        {
            // Releasing the stick enters slowDown. Once the forward speed component is 1 or less,
            // reversing included, the car stops. After that its horizontal velocity is zeroed
            // every step and only vertical speed is kept.
            if (carState == CarState.uniformMotion || carState == CarState.accelerate)
            {
                carState = CarState.slowDown;
            }
            if (carState == CarState.slowDown)
            {
                float velocityMagnitude = Vector3.Dot(player.rigidbody.velocity, player.transform.forward);
                if (velocityMagnitude <= 1)
                {
                    carState = CarState.stop;
                    slowDownTime = 0;
                }
            }
            if (carState == CarState.stop)
            {
                player.rigidbody.velocity = new Vector3(0, player.rigidbody.velocity.y, 0);
            }
        }

        foreach (GameObject wheel in AssembleCenter.wheelsSelf)
        {
            // Velocity is sampled at the car's origin, so every wheel sees the same value.
            // Resistance is 2000 times the speed along the wheel and grip is 5000 times the
            // sideways speed. For example, 10 m/s forward gives 20000 N backward per wheel.
            Vector3 carVelocity3 = player.rigidbody.GetPointVelocity(player.transform.position);
            float wheel_velocity = Vector3.Dot(carVelocity3, wheel.transform.forward * 2000);

            float rotateVelocity = Vector3.Dot(carVelocity3, wheel.transform.right) * 5000;
            // In slowDown, braking is a fixed 20000 N pushing back along the wheel's forward axis,
            // whatever the speed.
            if (carState == CarState.slowDown)
            {
                wheel_velocity = 20000;
            }
            Vector3 wheel_force = -wheel_velocity * wheel.transform.forward;
            Vector3 rotate_force = -rotateVelocity * wheel.transform.right;

            Debug.DrawLine(wheel.transform.position, wheel.transform.position + wheel_force * 0.001f, Color.red);
            Debug.DrawLine(wheel.transform.position, wheel.transform.position + rotate_force * 0.001f, Color.green);

            // uniformMotion skips longitudinal resistance, so speed is held with no drive force;
            // lateral grip is always applied.
            if (carState != CarState.uniformMotion)
            {
                player.rigidbody.AddForceAtPosition(wheel_force, wheel.transform.position);
            }
            player.rigidbody.AddForceAtPosition(rotate_force, wheel.transform.position);
        }

        if (isPressed == true)
        {
            float delta1 = 0;
            // Converts the stick into a heading in degrees, clockwise from up: (1,0) gives 90,
            // (0,-1) gives 180 and (-1,0) gives 270. A zero vector normalises to zero and gives
            // 90. Adding the camera yaw makes the stick relative to the view.
            if (dir.x >= 0)
            {
                Vector2 n = dir.normalized;
                delta1 = Mathf.Acos(n.y) * 180 / Mathf.PI;

            }
            else
            {
                delta1 = 360 - Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
            }
            delta = delta1 - player.transform.eulerAngles.y;
            float camera_y = Camera.main.transform.eulerAngles.y;
            delta += camera_y;
            // Wraps the error into [-180, 180). For example, heading 350 with car yaw 10 and
            // camera yaw 0 gives 340, which becomes -20.
            if (delta >= 540)
                delta -= 720;
            if (delta >= 180)
                delta -= 360;
            if (delta < -180)
                delta += 360;
            if (delta < -540)
                delta += 720;
            if (BattleCameraControlByFinger.followMethod)
            {
                delta /= 2;

            }
            // Sets the yaw rate directly as error times 2 times fixedDeltaTime. With a 0.02 s
            // step, a -20 degree error gives -0.8 rad/s.
            player.rigidbody.angularVelocity = Vector3.up * Time.fixedDeltaTime * delta * 2;
            carRotateState = CarRotateState.uniformMotion;
        }
        else
        {
            // Damping torque about the vertical axis only, proportional to the current yaw rate
            // and to mass.
            Vector3 force = -player.rigidbody.angularVelocity * Time.fixedDeltaTime * slowDownRate * 1000 * player.rigidbody.mass;
            force.x = 0;
            force.z = 0;
            player.rigidbody.AddTorque(force);
        }
    }
    /// <summary>
    /// While pressed, pushes forward with 100 times the mass, split evenly between the front-left
    /// and front-right slots. Both slots must have been filled in Start. FixedUpdate does not call
    /// this method.
    /// </summary>
    public void carMove2(bool isPressed, Vector2 joystickend, Vector2 dir)
    {
        if (isPressed == true)
        {
            float delta1 = 0;
            if (dir.x >= 0)
            {
                Vector2 n = dir.normalized;
                delta1 = Mathf.Acos(n.y) * 180 / Mathf.PI;

            }
            else
            {
                delta1 = 360 - Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
            }
            float delta = delta1 - player.transform.eulerAngles.y;
            float camera_y = Camera.main.transform.eulerAngles.y;
            delta += camera_y;
            if (delta > 180)
                delta -= 360;
            if (delta < -180)
                delta += 360;

            Vector3 vv = player.transform.forward;
            vv.y = 0;
            if (isPressed)
            {
                Vector3 fv = vv * 100 * player.rigidbody.mass;
                player.rigidbody.AddForceAtPosition(fv / 2, wheelsFL.transform.position);
                player.rigidbody.AddForceAtPosition(fv / 2, wheelsFR.transform.position);
            }
        }
    }
}
