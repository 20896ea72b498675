/*
 * Drives a crane built from 2D physics joints from buttons and lets its clamp pick up cubes. Awake
 * records each part's local position and rotation, and every OnEnable puts the parts back there.
 * SlideLeftRight, UpDown and DriveFwdBack map a code to a joint motor: 1 goes forward, 2 goes in
 * reverse and 0 stops. HandleUpDown moves one transform directly. Clamp either parents the
 * overlapping cubes to the rotating part or releases them.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoCraneControl : MonoBehaviour
{
    [SerializeField] private GameObject autoCraneBtn;
    public HingeJoint2D hingeJoint1;
    public SliderJoint2D sliderJoint1;
    public SliderJoint2D sliderJoint2;
    public Transform slider1, slider2, rotate1, slider3;

    public BoxCollider2D clamp;

    public ContactFilter2D filter2D;
    public GameObject crane3;
    public Transform[] crane;
    public List<Vector2> craneVector2;
    public List<Quaternion> craneQuaternion;

    /// <summary>
    /// Holds Clamp's overlap results during a call and is null outside it.
    /// </summary>
    private Collider2D[] temp;

    // Awake runs before the first OnEnable, which reads the rest pose.
    private void Awake()
    {
        // Both lists are appended to, so entry i matches crane[i] only if the lists start empty.
        for (var i = 0; i < crane.Length; i++)
        {
            craneVector2.Add(crane[i].localPosition);
            craneQuaternion.Add(crane[i].localRotation);
        }
    }

    private void OnEnable()
    {
        for (var i = 0; i < crane.Length; i++)
        {
            // Constraints are cleared before the pose is written and set to FreezeAll afterwards,
            // so each part starts frozen at its rest pose.
            crane[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            crane[i].localPosition = craneVector2[i];
            crane[i].localRotation = craneQuaternion[i];
            crane[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }

    /// <summary>
    /// 1 runs the motor at speed 3 and 2 at speed -3, both with torque 150; 0 sets speed and torque
    /// to zero. Any other value leaves the motor as it was.
    /// </summary>
    public void SlideLeftRight(int on)
    {
        if (on == 1)
        {
            sliderJoint1.motor = new JointMotor2D()
            {
                motorSpeed = 3f,
                maxMotorTorque = 150f
            };
        }

        if (on == 2)
        {
            sliderJoint1.motor = new JointMotor2D()
            {
                motorSpeed = -3f,
                maxMotorTorque = 150f
            };
        }

        if (on == 0)
        {
            sliderJoint1.motor = new JointMotor2D()
            {
                motorSpeed = 0f,
                maxMotorTorque = 0f
            };
        }
    }

    /// <summary>
    /// Same pattern for the vertical slider, with speed 5 or -5 and torque 350.
    /// </summary>
    public void UpDown(int on)
    {
        if (on == 1)
        {
            sliderJoint2.motor = new JointMotor2D()
            {
                motorSpeed = 5f,
                maxMotorTorque = 350f
            };
        }

        if (on == 2)
        {
            sliderJoint2.motor = new JointMotor2D()
            {
                motorSpeed = -5f,
                maxMotorTorque = 350f
            };
        }

        if (on == 0)
        {
            sliderJoint2.motor = new JointMotor2D()
            {
                motorSpeed = 0f,
                maxMotorTorque = 0f
            };
        }
    }
    
    /// <summary>
    /// Each call shifts slider3 by 0.05 local units, up for 1 and down for 2, with no joint, so a
    /// longer move takes repeated calls; other values do nothing.
    /// </summary>
    public void HandleUpDown(int on)
    {

        if (on == 1)
        {
            slider3.localPosition += new Vector3(0.00f,0.05f,0) ;
        }

        if (on == 2)
        {
            slider3.localPosition += new Vector3(0, -0.05f,0);
        }
    }

    /// <summary>
    /// The hinge motor turns at speed 5 or -5 with torque 440, and 0 stops it.
    /// </summary>
    public void DriveFwdBack(int on)
    {
        if (on == 1)
        {
            hingeJoint1.motor = new JointMotor2D()
            {
                motorSpeed = 5f,
                maxMotorTorque = 440f
            };
        }

        if (on == 2)
        {
            hingeJoint1.motor = new JointMotor2D()
            {
                motorSpeed = -5f,
                maxMotorTorque = 440f
            };
        }

        if (on == 0)
        {
            hingeJoint1.motor = new JointMotor2D()
            {
                motorSpeed = 0f,
                maxMotorTorque = 0f
            };
        }
    }

    public void Clamp(bool open)
    {
        // A new buffer of ten means at most ten overlapping colliders are seen, and count tells
        // how many slots are filled.
        temp = new Collider2D[10];
        var count = clamp.OverlapCollider(filter2D, temp);

        if (temp != null)
        {
            for (var i = 0; i < count; i++)
            {
                if (temp[i].CompareTag("Cube"))
                {
                    // Opening parents the cube to rotate1 so it moves with the crane; closing
                    // detaches it to the scene root. If no cube overlaps, the button and crane3
                    // keep their state.
                    temp[i].transform.parent = (open == true ? rotate1 : null);
                    autoCraneBtn.SetActive(open == true);
                    
                    if (crane3 != null)
                    {
                        crane3.SetActive(open == true);
                    }
                }
            }
        }

        temp = null;
    }
}
