/*
 * Drives two hinge-joint motors, a leg and a boot, from the keyboard. Update turns key events into
 * the Press state, and FixedUpdate reads that state on each physics step. Holding the up arrow
 * sets 1, which runs Jump, and releasing it sets 0, which runs Sit. K sets 3, which neither branch
 * handles, and turns off both motors and the leg limits. Up and Down change speed and torque for
 * later steps.
 */
using UnityEngine;
public class RightPlayer : MonoBehaviour
{
    /// <summary>
    /// Speed magnitude that Sit and Jump apply in opposite directions to the two joints; Up sets it
    /// to 5000 and Down to 1000.
    /// </summary>
    private float force = 600;
    public int Press;
    private HingeJoint2D LegHJ;
    private HingeJoint2D BootHJ;
    private JointMotor2D LegJM;
    private JointMotor2D BootJM;
    public Rigidbody2D BodyRb;

    void Start()
    {
        LegJM = new JointMotor2D();
        BootJM = new JointMotor2D();
        LegJM.maxMotorTorque = 10000;
        BootJM.maxMotorTorque = 10000;
        getComponents();
        LegHJ.useMotor = true;
        BootHJ.useMotor = true;
        // Overwrites any Inspector value of BodyRb with the object found by name.
        BodyRb =GameObject.Find("RightBody").GetComponent<Rigidbody2D>();
        Press = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Press = 1;
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            Press = 0;
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            Press = 3;
            LegHJ.useMotor = false;
            LegHJ.useLimits = false;
            BootHJ.useMotor = false;
        }
    }
    void FixedUpdate()
    {
        if(Press == 1)
        {
            Jump();
        }
        else if(Press == 0)
        {
            Sit();
        }
    }
    private void getComponents()
    {
        LegHJ = GameObject.Find("RightLeg").GetComponent<HingeJoint2D>();
        BootHJ = GameObject.Find("RightBoot").GetComponent<HingeJoint2D>();
    }
    private void Sit()
    {
        LegJM.motorSpeed = force;
        BootJM.motorSpeed = -force;
        // Past 80 degrees the leg motor stops, so the leg holds the sit pose instead of driving
        // further.
        if (LegHJ.jointAngle > 80)
        {
            LegJM.motorSpeed = 0;
        }
        if (BootHJ.jointAngle < -150)
        {
            BootJM.motorSpeed = 0;
        }
        // JointMotor2D is a struct, so the edited copy must be assigned back before the joint uses
        // it; this is also when torque changes from Up or Down take effect.
        LegHJ.motor = LegJM;
        BootHJ.motor = BootJM;
    }
    private void Jump()
    {
        LegJM.motorSpeed = -force;
        BootJM.motorSpeed = force;
        if (LegHJ.jointAngle < 0)
        {
            LegJM.motorSpeed = 0;
        }
        if (BootHJ.jointAngle > 0)
        {
            BootJM.motorSpeed = 0;
        }
        LegHJ.motor = LegJM;
        BootHJ.motor = BootJM;
    }

    public void Up()
    {
        force = 5000;
        LegJM.maxMotorTorque = 5000;
        BootJM.maxMotorTorque = 5000;
        print("UP right");
    }
    public void Down()
    {
        force = 1000;
        LegJM.maxMotorTorque = 1000;
        BootJM.maxMotorTorque = 1000;
    }
}
