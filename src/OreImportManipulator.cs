using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OreImportManipulator : MonoBehaviour
{
    private void OnEnable()
    {
    }

    public void CraneSlideLeftRight(bool leftRight)
    {
    }

    public void CraneSlideLeftRightStop()
    {
    }

    public void CraneSlideUpDown(bool UpDown)
    {
    }

    public void CraneSlideUpDownStop()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public SliderJoint2D crane1;

    public SliderJoint2D crane2;

    public BoxCollider2D clamp;

    /// <summary>
    /// JointMotor2D is a struct, so a change to this copy reaches a joint only after it is assigned
    /// back to that joint's motor property.
    /// </summary>
    private JointMotor2D moveMotorLeftRight;

    private JointMotor2D moveMotorUpDown;

    public float moveSpeed;

    /// <summary>
    /// Filter settings used for 2D contact queries.
    /// </summary>
    public ContactFilter2D filter2D;

    public CargoControl cargoControl;

    public GameObject ActivateButton;
}
