/*
 * Drives the left wrestler's leg and boot hinge motors from the Press state. Update sets Press to
 * 1 while W is held, 0 on release, and 3 on K, which turns off both motors and the leg limits so
 * the limbs hang loose. FixedUpdate calls Jump for 1 and Sit for 0; other values leave the motors
 * as last set. PlayingLogoLeft writes Press directly to play this side as a bot. Up and Down
 * change the speed and torque used by later Sit and Jump calls.
 */
using UnityEngine;

public class LeftPlayer : MonoBehaviour
{

    public int Press;

    float force = 600;

    HingeJoint2D LegHJ;
    HingeJoint2D BootHJ;

    JointMotor2D LegJM;
    JointMotor2D BootJM;

    public Rigidbody2D BodyRb;

    void Start()
    {
        // JointMotor2D is a struct, so these are copies; settings reach the joints only when Sit
        // or Jump assigns them to motor.
        LegJM = new JointMotor2D();
        BootJM = new JointMotor2D();

        LegJM.maxMotorTorque = 10000;
        BootJM.maxMotorTorque = 10000;

        getComponents();

        LegHJ.useMotor = true;
        BootHJ.useMotor = true;

        BodyRb = GameObject.Find("LeftBody").GetComponent<Rigidbody2D>();

        Press = 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            Press = 1;
        }
        else if (Input.GetKeyUp(KeyCode.W))
        {
            Press = 0;
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            Press = 3;

            // Nothing in this class turns the motors or limits back on, and FixedUpdate does
            // nothing for Press 3.
            LegHJ.useMotor = false;
            LegHJ.useLimits = false;
            BootHJ.useMotor = false;
        }
    }

    void FixedUpdate()
    {
        if (Press == 1)
        {
            Jump();
        }
        else if (Press == 0)
        {
            Sit();
        }
    }

    void getComponents()
    {
        LegHJ = GameObject.Find("LeftLeg").GetComponent<HingeJoint2D>();
        BootHJ = GameObject.Find("LeftBoot").GetComponent<HingeJoint2D>();
    }

    void Sit()
    {
        LegJM.motorSpeed = -force;
        BootJM.motorSpeed = force;

        // With force 600 the leg motor spins at -600 until jointAngle goes below -80, then its
        // speed is set to 0 while Press stays 0.
        if (LegHJ.jointAngle < -80f)
        {
            LegJM.motorSpeed = 0f;
        }

        if (BootHJ.jointAngle > 150f)
        {
            BootJM.motorSpeed = 0f;
        }

        LegHJ.motor = LegJM;
        BootHJ.motor = BootJM;
    }

    void Jump()
    {
        LegJM.motorSpeed = force;
        BootJM.motorSpeed = -force;

        if (LegHJ.jointAngle > 0f)
        {
            LegJM.motorSpeed = 0f;
        }

        if (BootHJ.jointAngle < 0f)
        {
            BootJM.motorSpeed = 0f;
        }

        LegHJ.motor = LegJM;
        BootHJ.motor = BootJM;
    }

    public void Up()
    {
        force = 5000;

        LegJM.maxMotorTorque = 5000;
        BootJM.maxMotorTorque = 5000;
        print("Up Left");
    }

    public void Down()
    {
        force = 1000;

        LegJM.maxMotorTorque = 1000;
        BootJM.maxMotorTorque = 1000;
    }
}
