using UnityEngine;

/// <summary>
/// class for managing construction crane
/// </summary>
public class Crane : MonoBehaviour
{
    /// <summary>
    /// Crane joint X moves
    /// </summary>
    public SliderJoint2D crane1;
    /// <summary>
    /// Crane joint Y moves
    /// </summary>
    public SliderJoint2D crane2;
    /// <summary>
    /// Crane joint rotates
    /// </summary>
    public HingeJoint2D crane3;
    /// <summary>
    /// collider of crane clamps
    /// </summary>
    public BoxCollider2D clamp;
    /// <summary>
    /// image for opened clamps
    /// </summary>
    public GameObject openClampSprite;
    /// <summary>
    /// image for closed clamps
    /// </summary>
    public GameObject closedClampSprite;
    /// <summary>
    /// A parent object for holding pinged or de-pinged cargo
    /// </summary>
    public GameObject cargoParent;
    /// <summary>
    /// motor for X joint
    /// </summary>
    private JointMotor2D moveMotorLeftRight;
    /// <summary>
    /// motor for Y joint
    /// </summary>
    private JointMotor2D moveMotorUpDown;
    /// <summary>
    /// motor for rotation joint
    /// </summary>
    private JointMotor2D rotateMotor;
    /// <summary>
    /// max speed of motors
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// rotation speed
    /// </summary>
    public float rotateSpeed;
    /// <summary>
    /// contact filter, allows to attach cargo only to defined collaider layers
    /// </summary>
    public ContactFilter2D filter2D;

    /// <summary>
    /// Main game reference, assigned in the Inspector.
    /// </summary>
    public Game game;

    /// <summary>
    /// Button object tied to this crane's activation, assigned in the Inspector.
    /// </summary>
    public GameObject ActivateButton;

    /// <summary>
    /// Scratch buffer for collider queries against filter2D, so a new array need not be made on
    /// every clamp check.
    /// </summary>
    private Collider2D[] temp;

    /// <summary>
    /// The crane takes the motors its joints have, and its activation button hides while it works.
    /// </summary>
    private void OnEnable()
    {
        moveMotorLeftRight = crane1.motor;
        moveMotorUpDown = crane2.motor;
        rotateMotor = crane3.motor;
        ActivateButton.SetActive(false);
    }

    /// <summary>
    /// Stops the motors and shows the activation button again.
    /// </summary>
    private void OnDisable()
    {
        CraneSlideLeftRightStop();
        CraneSlideUpDownStop();
        CraneRotateLeftRightStop();
        ActivateButton.SetActive(true);
    }

    /// <summary>
    /// Starts the X slide at moveSpeed; leftRight true moves right.
    /// </summary>
    public void CraneSlideLeftRight(bool leftRight)
    {
        moveMotorLeftRight.motorSpeed = leftRight ? moveSpeed : -moveSpeed;
        crane1.motor = moveMotorLeftRight;
    }

    public void CraneSlideLeftRightStop()
    {
        moveMotorLeftRight.motorSpeed = 0f;
        crane1.motor = moveMotorLeftRight;
    }

    /// <summary>
    /// Starts the Y slide at moveSpeed; UpDown true moves up.
    /// </summary>
    public void CraneSlideUpDown(bool UpDown)
    {
        moveMotorUpDown.motorSpeed = UpDown ? moveSpeed : -moveSpeed;
        crane2.motor = moveMotorUpDown;
    }

    public void CraneSlideUpDownStop()
    {
        moveMotorUpDown.motorSpeed = 0f;
        crane2.motor = moveMotorUpDown;
    }

    /// <summary>
    /// Starts the rotation on crane3 at rotateSpeed; leftRight true turns right.
    /// </summary>
    public void CraneRotateLeftRight(bool leftRight)
    {
        rotateMotor.motorSpeed = leftRight ? rotateSpeed : -rotateSpeed;
        crane3.motor = rotateMotor;
    }

    public void CraneRotateLeftRightStop()
    {
        rotateMotor.motorSpeed = 0f;
        crane3.motor = rotateMotor;
    }

    /// <summary>
    /// Closing (open false) pins every cargo inside the clamp to cargoParent, picked; opening puts the
    /// pinned cargo down where it is. The clamp sprites follow.
    /// </summary>
    public void Clamp(bool open)
    {
        openClampSprite.SetActive(open);
        closedClampSprite.SetActive(!open);
        if (open)
        {
            foreach (var cargo in cargoParent.GetComponentsInChildren<CargoInGame>())
            {
                cargo.transform.SetParent(null, true);
                cargo.State = CargoStates.OnMap;
            }
            return;
        }
        temp = new Collider2D[10];
        var count = clamp.OverlapCollider(filter2D, temp);
        for (var i = 0; i < count; i++)
        {
            var cargo = temp[i].GetComponentInParent<CargoInGame>();
            if (cargo == null)
                continue;
            cargo.transform.SetParent(cargoParent.transform, true);
            cargo.State = CargoStates.Picked;
        }
    }
}
