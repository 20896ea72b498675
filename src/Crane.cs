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
    /// Empty body: enabling the crane sets up no motors or listeners.
    /// </summary>
    private void OnEnable()
    {
    }

    /// <summary>
    /// Empty body: disabling the crane does not stop running motors.
    /// </summary>
    private void OnDisable()
    {
    }

    /// <summary>
    /// Starts the X slide. leftRight picks the direction. The body is empty, so crane1 is not
    /// driven.
    /// </summary>
    public void CraneSlideLeftRight(bool leftRight)
    {
    }

    /// <summary>
    /// Stops the X slide. Empty body.
    /// </summary>
    public void CraneSlideLeftRightStop()
    {
    }

    /// <summary>
    /// Starts the Y slide. UpDown picks the direction. Empty body, so crane2 is not driven.
    /// </summary>
    public void CraneSlideUpDown(bool UpDown)
    {
    }

    /// <summary>
    /// Stops the Y slide. Empty body.
    /// </summary>
    public void CraneSlideUpDownStop()
    {
    }

    /// <summary>
    /// Starts the rotation on crane3. leftRight picks the direction. Empty body.
    /// </summary>
    public void CraneRotateLeftRight(bool leftRight)
    {
    }

    /// <summary>
    /// Stops the rotation. Empty body.
    /// </summary>
    public void CraneRotateLeftRightStop()
    {
    }

    /// <summary>
    /// open selects the open or closed state of the clamp sprites and cargo. The body is empty, so
    /// no sprite, parent or collider changes.
    /// </summary>
    public void Clamp(bool open)
    {
    }
}
