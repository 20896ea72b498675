/*
 * Holds a vehicle's WheelJoint2D list and drives it. Update reapplies a motor every frame from the
 * speed and power fields, and SetWheelsSuspensions writes springs to four joints. The RPM methods
 * turn the driven joints' speed into a value scaled by body mass and SelectTire.curWheelRPM.
 * StartGame must run before the sprite methods, because it rebuilds wheelsScript from the direct
 * children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WheelControl : MonoBehaviour
{
    public float wheelDamping;
    public float wheelFreguency;
    public float bWheelSusLevel;
    public float fWheelSusLevel;
    public float MaxSusLevel;
    public float MinSusLevel;
    [HideInInspector]
    public List<WheelJoint2D> wheelsJoints;
    public List<Wheel> wheelsScript;
    JointMotor2D motor;
    JointSuspension2D suspension;
    private List<WheelControl> wheelControlsTrailer;

    private float tempReturn;
    private float tempActiveWhell;
    private float tempReturnNotNormal;
    private float tempActiveWhellNotNormal;

    public Rigidbody2D frameLeft;
    public Rigidbody2D frameRight;
    public MWheel[] mWheels;
    /// <summary>
    /// Wheel motor speed and power bounds that CarControl sets from the gear and the pedal;
    /// bodyControlMaxPower is the share of power for the body.
    /// </summary>
    public float speedRot;
    public float backPower;
    public float maxPower;
    public float minPower;
    public float bodyControlMaxPower;

    /// <summary>
    /// Serialized per-wheel entry. rpmSound is 0 when the collider or its attached Rigidbody2D is
    /// missing; otherwise it uses the same degrees-a-second to turns-a-minute step as Wheel.rpm.
    /// </summary>
    [Serializable]
    public class MWheel
    {
        public Collider2D collider;

        /// <summary>
        /// Turns a minute of the wheel's body, which sets the engine sound.
        /// </summary>
        public float rpmSound => collider && collider.attachedRigidbody ? -collider.attachedRigidbody.angularVelocity / 6f : 0f;
    }

    public void StartGame()
    {
        wheelsScript = new List<Wheel>();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // Adds one entry per direct child, or null for a child without Wheel, so indexes match
            // child order.
            wheelsScript.Add(gameObject.transform.GetChild(i).GetComponent<Wheel>() != null ? gameObject.transform.GetChild(i).GetComponent<Wheel>() : null);

        }
        wheelControlsTrailer = new List<WheelControl>();
        // GetComponentsInChildren also matches a Trailer on this object itself, and an entry is
        // null when a Trailer has no WheelControl.
        foreach (Trailer trails in GetComponentsInChildren<Trailer>())
        {
            wheelControlsTrailer.Add(trails.GetComponent<WheelControl>());
        }

    }
    /// <summary>
    /// Each frame the driven wheels (all with full wheel drive, else joint 0) turn at the power CarControl
    /// set, held to the gear's speed, with the power's ceiling as torque, held to the tyre's torque (1000
    /// while the car is mirrored). The suspension stays as SetWheelsSuspensions set it.
    /// </summary>
    void Update()
    {
        CarState state = GetComponent<CarState>();
        // Only an x scale of exactly 1 uses the tyre's torque; any other scale, such as -1, uses
        // 1000.
        float tyreTorque = gameObject.transform.localScale.x == 1 ? SelectTire.curEngineTorque : 1000;
        // Example: minPower 500 and speedRot 300 give speed 300; maxPower -800 and tyre torque 600
        // give torque 600, since the sign of maxPower is dropped.
        SetWheelMotor(state != null && state.fullWheelDrive ? 2 : 0, Mathf.Clamp(minPower, -speedRot, speedRot), Mathf.Min(Mathf.Abs(maxPower), tyreTorque));
    }

    public void SetWheelsSuspensions(float wheelDamping, float wheelFreguency , float bWheelSusLevel, float fWheelSusLevel) 
    {
        suspension = new JointSuspension2D();
        suspension.dampingRatio = wheelDamping; //(150.0f/fSprungMass)/(2.0f*Mathf.Sqrt((fSprungMass*fTireStiffness)/fSprungMass))
        suspension.frequency = wheelFreguency; //sqrt(fTireStiffness/fSprungMass)/2*3.1416

        // JointSuspension2D is a struct, so each assignment copies it; changing angle for joints 2
        // and 3 leaves joints 0 and 1 at bWheelSusLevel. Needs at least four joints.
        for (int i = 0; i < 2; i++) 
        {
            suspension.angle = bWheelSusLevel;
            wheelsJoints[i].suspension = suspension;
        }
        for (int i = 2; i < 4; i++)
        {
            suspension.angle = fWheelSusLevel;
            wheelsJoints[i].suspension = suspension;
        }
    }
    /// <summary>
    /// 0 drives joint 0 only and 1 drives joint 1 only. Any other value drives both.
    /// </summary>
    public void SetWheelMotor(int wheelDrive, float speed, float torque)
    {
        motor = new JointMotor2D();
        motor.motorSpeed = speed;
        motor.maxMotorTorque = torque;
        // Joints 2 and 3 are never motorized here. In case 1, joint 0 keeps its last motor values
        // but has useMotor off. Needs at least two joints.
        switch (wheelDrive)
        {
            case 0:
                wheelsJoints[0].motor = motor;
                wheelsJoints[0].useMotor = true;
                wheelsJoints[1].useMotor = false;
                break;
            case 1:
                wheelsJoints[1].motor = motor;
                wheelsJoints[0].useMotor = false;
                wheelsJoints[1].useMotor = true;
                break;
            default:
                wheelsJoints[0].motor = motor;
                wheelsJoints[1].motor = motor;
                wheelsJoints[0].useMotor = true;
                wheelsJoints[1].useMotor = true;
                break;
        }
    }
    public List<float> WheelRPM()
    {
        List<float> _wheelRPM = new List<float>();
        foreach (WheelJoint2D wheel in wheelsJoints)
        {
            if (wheel.useMotor)
            {
                // Each driven joint adds jointSpeed times its own body mass times
                // SelectTire.curWheelRPM, e.g. 100 × 2 × 0.5 = 100. The list is empty when no
                // joint has useMotor.
                _wheelRPM.Add(wheel.jointSpeed * wheel.GetComponent<Rigidbody2D>().mass * SelectTire.curWheelRPM);
            }
        }
        return _wheelRPM;
    }



    /// <summary>
    /// Returns the sum, not a mean, of the products WheelRPM lists: two driven joints at 100 each
    /// give 200, and no driven joint gives 0. tempReturn keeps the running total and
    /// tempActiveWhell the last driven mass.
    /// </summary>
    public float WheelRPMMidle()
    {
        float result=0f;
        foreach (WheelJoint2D wheel in wheelsJoints)
        {
            if (wheel.useMotor)
            {
                result += wheel.jointSpeed * wheel.GetComponent<Rigidbody2D>().mass * SelectTire.curWheelRPM;
                tempReturn = result;
                tempActiveWhell = wheel.GetComponent<Rigidbody2D>().mass; //for tests
            }
        }
        return result;
    }
    /// <summary>
    /// Same sum as WheelRPMMidle, written into its own pair of temp fields.
    /// </summary>
    public float WheelRPMMidleNotNormal()
    {
        float result = 0f;
        foreach (WheelJoint2D wheel in wheelsJoints)
        {
            if (wheel.useMotor)
            {
                result += wheel.jointSpeed * wheel.GetComponent<Rigidbody2D>().mass * SelectTire.curWheelRPM;
                tempReturnNotNormal = result;
                tempActiveWhellNotNormal = wheel.GetComponent<Rigidbody2D>().mass; //for tests
            }
        }
        return result;
    }

    public void SetWheelsSprite(bool wheelOrDisk, Sprite sprite)
    {
        foreach (Wheel wheelsScriptprite in wheelsScript)
        {
            if (wheelsScriptprite != null)
                wheelsScriptprite.SetWheelAndDiskSprite(wheelOrDisk, sprite);
        }
    }
    /// <summary>
    /// Reads the first child's Wheel only, so StartGame must have run and that child must carry a
    /// Wheel.
    /// </summary>
    public Sprite GetWheelAndDiskSprite(bool wheelOrDisk)
    {
        return wheelsScript[0].GetWheelAndDiskSprite(wheelOrDisk);
    }

}
