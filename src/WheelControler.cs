/*
 * Simulates a raycast suspension for one wheel, applying force each physics step to the rigidbody
 * on the wheel's root object. Spring and damper strengths are set to a quarter of the car's
 * weight. On a ground hit, the wheel mesh is lowered and the car is pushed along the wheel's up
 * axis. With no hit, the car is pulled down with that same quarter weight.
 */
using UnityEngine;
using DG.Tweening;

public class WheelControler : MonoBehaviour
{
    GameObject player;

    public float dampForce = 10000.0f;
    public float dampTravel = 0.05f;
    float originLen = 1;

    public float wheelRadius = 1;
    public float wheelWidth = 0.25f;
    public float wheelHeight = 0.8f;

    float shouldBePosY;
    float fullCompressionSpringForce;

    Rigidbody carRigid;
    Vector3 forcePos;
    public float intensityFactor = 1.0f;
    Vector3 originalPosition;
    Vector3 carRotation;
    bool onGround;
    int lastSkidmark = -1;

    public RaycastHit hitGround;
    Vector3 tempVector3;
    Vector3 localVelo;
    Transform tr;
    Vector3 groundNormal;
    float damperForce;
    float compression;
    float WheelHeightChange;
    public float BounceRatio = 3;
    ParticleEmitter skidSmoke;
    public bool isRearWheel = true;
    float FloatingStartTime;
    bool floatingflag = false;
    float BounceStartTime;

    public bool isTouchGround = false;
    int printCount = 0;

    void Start()
    {
        // carRigid comes from the root object, so the root must already have a rigidbody when this
        // Start runs.
        player = gameObject.transform.root.gameObject;

        shouldBePosY = gameObject.transform.position.y;
        originalPosition = gameObject.transform.localPosition;
        carRigid = player.gameObject.rigidbody;

        fullCompressionSpringForce = carRigid.mass * (-Physics.gravity.y) * 0.25f;

        forcePos = originalPosition;
        tr = transform;
        dampForce = carRigid.mass * (-Physics.gravity.y) * 0.25f;
    }
    void FixedUpdate()
    {
        wheelsControl();
    }

    public void setWheelHeight(float height0)
    {
        wheelHeight = height0;
    }

    void wheelsControl()
    {
        printCount++;

        fullCompressionSpringForce = carRigid.mass * (-Physics.gravity.y) * 0.25f;

        Debug.DrawLine(transform.position, transform.position - transform.up * (dampTravel + wheelHeight), Color.yellow);
        
        onGround = Physics.Raycast(transform.position, -transform.up, out hitGround, dampTravel + wheelHeight);
        
        if (onGround)
        {
            dampTravel = 0.05f;
            tempVector3 = carRigid.GetPointVelocity(tr.position);
            
            localVelo = tr.InverseTransformDirection(tempVector3);
            groundNormal = tr.InverseTransformDirection(hitGround.normal);

            damperForce = Vector3.Dot(localVelo, groundNormal) * dampForce;
            // Compression is 1 when the hit is exactly at wheelHeight and falls by 1 for each
            // dampTravel beyond it. With wheelHeight 0.8 and dampTravel 0.05, a hit at 0.825 gives
            // 0.5 and a hit at 0.76 gives 1.8, which is later clamped to 1.2.
            compression = 1.0f - ((hitGround.distance - wheelHeight) / dampTravel);

            WheelHeightChange = -Mathf.Clamp01(1 - compression) * dampTravel;
            tr.localPosition = new Vector3(originalPosition.x, originalPosition.y + WheelHeightChange * 0.5f, originalPosition.z);
            if (compression > 1.2f) compression = 1.2f;
            if (compression < -1.2f) compression = -1.2f;


            // At compression 1 with BounceRatio 3, the spring term is three quarters of the car's
            // weight per wheel. The damper term comes from the velocity along the ground normal
            // and is subtracted from it.
            tempVector3 = ((fullCompressionSpringForce * BounceRatio * compression) - damperForce) * (tr.up);

            carRigid.AddForceAtPosition(tempVector3, tr.position);

            FloatingStartTime = Time.time;
        }
        else
        {
            tempVector3 = (-fullCompressionSpringForce * 1.0f) * tr.up;

            carRigid.AddForceAtPosition(tempVector3, tr.position);
        }

        isTouchGround = onGround;
    }

}
