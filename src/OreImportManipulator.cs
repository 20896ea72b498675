/*
 * Moves a two-axis crane through the motors of two SliderJoint2D joints, and passes any cargo
 * entering its trigger to the cargo control. OnEnable copies each joint's motor once. Each slide
 * method and each stop method changes only the speed on that copy and writes it back, so the joint
 * keeps its other motor settings. A slide keeps its speed until the matching stop sets it to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OreImportManipulator : MonoBehaviour
{
    /// <summary>
    /// The manipulator takes the motors its joints have.
    /// </summary>
    private void OnEnable()
    {
        moveMotorLeftRight = crane1.motor;
        moveMotorUpDown = crane2.motor;
    }

    public void CraneSlideLeftRight(bool leftRight)
    {
        // JointMotor2D is a struct, so the new speed takes effect only when the next line assigns
        // it back. True gives +moveSpeed and false gives -moveSpeed.
        moveMotorLeftRight.motorSpeed = leftRight ? moveSpeed : -moveSpeed;
        crane1.motor = moveMotorLeftRight;
    }

    public void CraneSlideLeftRightStop()
    {
        moveMotorLeftRight.motorSpeed = 0f;
        crane1.motor = moveMotorLeftRight;
    }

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
    /// A cargo that comes into the import zone goes into the current factory.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponentInParent<CargoInGame>() != null)
            cargoControl.ImportCargo(collision);
    }

    public SliderJoint2D crane1;

    public SliderJoint2D crane2;

    public BoxCollider2D clamp;

    private JointMotor2D moveMotorLeftRight;

    private JointMotor2D moveMotorUpDown;

    public float moveSpeed;

    public ContactFilter2D filter2D;

    public CargoControl cargoControl;

    public GameObject ActivateButton;
}
