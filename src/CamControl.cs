/*
 * Moves a Cinemachine camera and its parallax layers with the car's body. The virtual camera
 * follows the car, a RectTransform given to SetCamPosManual, or transformObj, a proxy that Update
 * places each frame at _baseCamPosition plus backDrive; every method that changes the follow
 * target then calls SetBaseCamPosition. backDrive carries the body's latest frame movement in x
 * and y and a lens-size change in z, and Update passes it, scaled, to the MoveBackCam components
 * under allBacks and allSky. Update moves nothing until GameStart has run, DriveDir has set a
 * direction and CarControl.bodyControl exists.
 */
using System;
using System.Collections;
using Cinemachine;
using com.telrovex.debug;
using UnityEngine;
using Zenject;

public partial class CamControl : MonoBehaviour
{
    [SerializeField]
    private CinemachineVirtualCamera cinemachine;

    /// <summary>
    /// Background roots used by index: DriveDir shows 1 in the garage and 2 elsewhere, and SetBack
    /// falls back to 0; each entry needs a MoveBackCam, fetched without a null check.
    /// </summary>
    public Transform[] allBacks;

    /// <summary>
    /// Sky roots; DriveDir toggles the MoveBackCam components under index 1 in the garage and 2
    /// elsewhere, while Update writes those under every root.
    /// </summary>
    public Transform[] allSky;

    public Transform transformBackground;

    public Transform transformBackgroundOld;

    public Transform transformObj;

    private Vector2 backPos;

    /// <summary>
    /// x and y hold the body's movement over the latest frame in which it moved; z holds the
    /// lens-size change recorded by SetCamFollow. Retargeting paths zero it before rebasing.
    /// </summary>
    private Vector3 backDrive;

    public Camera cam;

    public float customCamPosX;

    private Vector2 oldPos;

    private Vector2 nowPos;

    private float curCarSize;

    private Transform carTransform;

    private bool dir;

    private bool garage;

    private bool gameStart;

    /// <summary>
    /// 0 keeps manual scrolling, so DriveDir shows camControlScroll and leaves the target alone; 2
    /// follows the car in the garage and makes Update zero parallax x and y.
    /// </summary>
    public int autoCamControl;

    public RectTransform camControlScroll;

    public Material[] materials;

    private bool _isGreenScreenOn;

    private Vector3 _baseCamPosition;

    [Inject]
    private IDebugConsole _console;

    private IEnumerator backSwitchAlpha;

    public void GameStart()
    {
        this.gameStart = true;
        this.autoCamControl = 2;
        this.camControlScroll.gameObject.SetActive(false);
        this.backDrive = Vector3.zero;
        this.SetBaseCamPosition();
    }

    /// <summary>
    /// The first argument becomes customCamPosX and the base is recomputed; a non-numeric argument
    /// makes float.Parse throw before any field changes.
    /// </summary>
    private void OnConsoleCommand(CommandModel cmd)
    {
        if (cmd.Name != "camPosition")
        {
            return;
        }
        float num = float.Parse(cmd.GetString("0"));
        this.customCamPosX = num;
        this.backDrive = Vector3.zero;
        this.SetBaseCamPosition();
        this._console.Log("Camera position setted to " + num);
    }

    public void DriveDir(bool garage, bool dir = true)
    {
        this.dir = dir;
        this.garage = garage;
        if (this.dir)
        {
            this.cinemachine.enabled = true;
            if (this.garage)
            {
                if (this.autoCamControl != 0)
                {
                    this.autoCamControl = 2;
                    this.cinemachine.m_Follow = this.carTransform;
                    this.backDrive = Vector3.zero;
                    this.SetBaseCamPosition();
                }
                this.allBacks[0].gameObject.SetActive(false);
                this.allBacks[1].gameObject.SetActive(true);
                this.allBacks[2].gameObject.SetActive(false);
            }
            else
            {
                if (this.autoCamControl == 0)
                {
                    this.camControlScroll.gameObject.SetActive(true);
                }
                else
                {
                    this.cinemachine.m_Follow = this.transformObj;
                    this.backDrive = Vector3.zero;
                    this.SetBaseCamPosition();
                }
                this.allBacks[0].gameObject.SetActive(false);
                this.allBacks[1].gameObject.SetActive(false);
                this.allBacks[2].gameObject.SetActive(true);
            }
        }
        else
        {
            this.cinemachine.enabled = false;
        }
        foreach (Transform transform in this.allBacks)
        {
            transform.GetComponent<MoveBackCam>().enabled = this.dir;
        }
        // garage picks sky root 1, otherwise 2; root 0 is not toggled here.
        foreach (Transform transform2 in this.allSky[(!this.garage) ? 2 : 1].GetComponentsInChildren<Transform>())
        {
            if (transform2.GetComponent<MoveBackCam>() != null)
            {
                transform2.GetComponent<MoveBackCam>().enabled = this.dir;
            }
        }
    }

    public void SetBack(Transform transform)
    {
        if (transform != this.transformBackground)
        {
            // On the first switch there is no current background, so allBacks[0] acts as the old
            // one.
            this.transformBackgroundOld = ((!(this.transformBackground == null)) ? this.transformBackground : this.allBacks[0]);
            // A switch already started is stopped, and the background being replaced loses its
            // Canvas before the new one takes over; each background needs a Canvas.
            if (this.backSwitchAlpha != null)
            {
                base.StopCoroutine(this.backSwitchAlpha);
                if (this.transformBackground != null)
                {
                    this.transformBackground.GetComponent<Canvas>().enabled = false;
                }
            }
            this.transformBackground = transform;
            this.backSwitchAlpha = this.BackSwitchAlpha();
            base.StartCoroutine(this.backSwitchAlpha);
        }
    }

    public void SetCamCollider(Collider collider)
    {
        this.cinemachine.GetComponent<CinemachineConfiner>().m_BoundingVolume = collider;
    }

    public void SetCamFollow(GameObject follow, float camSize)
    {
        // Trace: lens 10, backDrive.z 0 and camSize 12 give num 10 and backDrive.z 2, the new size
        // minus the old size minus the old z.
        float num = this.cinemachine.m_Lens.OrthographicSize + this.backDrive.z;
        this.cinemachine.m_Lens.OrthographicSize = camSize;
        this.backDrive.z = this.cinemachine.m_Lens.OrthographicSize - num;
        this.carTransform = follow.transform;
        // Same conditions as DriveDir's garage branch: mode 2, a driving direction and the garage.
        if (this.autoCamControl == 2 && this.dir && this.garage)
        {
            this.cinemachine.m_Follow = this.carTransform;
        }
        else
        {
            this.cinemachine.m_Follow = this.transformObj;
        }
        this.SetBaseCamPosition();
    }

    public void SetCamScrollDefault()
    {
        this.cinemachine.m_Follow = this.transformObj;
        this.backDrive = Vector3.zero;
        this.SetBaseCamPosition();
    }

    public void SetCamPosManual(RectTransform vector)
    {
        this.cinemachine.m_Follow = vector;
        this.SetBaseCamPosition();
    }

    /// <summary>
    /// Needs a follow target. The proxy's x is taken as it stands; any other target gets
    /// customCamPosX added, so a car at x 5 with customCamPosX 3 gives base x 8.
    /// </summary>
    public void SetBaseCamPosition()
    {
        GameObject gameObject = this.cinemachine.m_Follow.gameObject;
        float x;
        if (gameObject == this.transformObj.gameObject)
        {
            x = gameObject.transform.position.x;
        }
        else
        {
            x = gameObject.transform.position.x + this.customCamPosX;
        }
        this._baseCamPosition = new Vector3(x, gameObject.transform.position.y, gameObject.transform.position.z);
    }

    private void Update()
    {
        // While the green screen flag is on, the lens is pinned to 15 every frame, overriding
        // SetCamFollow's size.
        if (this._isGreenScreenOn && this.cinemachine.m_Lens.OrthographicSize != 15f)
        {
            this.cinemachine.m_Lens.OrthographicSize = 15f;
        }
        if (this.cinemachine != null && this.dir && this.gameStart && this.cinemachine.m_Follow != null && CarControl.bodyControl != null && CarControl.bodyControl.transform != null)
        {
            this.nowPos = CarControl.bodyControl.transform.position;
            // An unmoved body leaves backDrive's x and y from the previous movement.
            if (!this.oldPos.Equals(this.nowPos))
            {
                this.backDrive.x = this.nowPos.x - this.oldPos.x;
                this.backDrive.y = this.nowPos.y - this.oldPos.y;
            }
            this.oldPos = this.nowPos;
            this.transformObj.position = this._baseCamPosition;
            this.transformObj.position += this.backDrive;
            // Background layers get the frame movement with y scaled by 2.4, so dx 0.1 and dy 0.05
            // give x 0.1 and y 0.12; mode 2 passes on only z.
            foreach (Transform transform in this.allBacks)
            {
                if (this.autoCamControl != 2)
                {
                    transform.GetComponent<MoveBackCam>().x = this.backDrive.x;
                    transform.GetComponent<MoveBackCam>().y = this.backDrive.y * 2.4f;
                    transform.GetComponent<MoveBackCam>().z = this.backDrive.z;
                }
                else
                {
                    transform.GetComponent<MoveBackCam>().x = 0f;
                    transform.GetComponent<MoveBackCam>().y = 0f;
                    transform.GetComponent<MoveBackCam>().z = this.backDrive.z;
                }
            }
            foreach (Transform transform2 in this.allSky)
            {
                foreach (Transform transform3 in transform2.GetComponentsInChildren<Transform>())
                {
                    if (transform3.GetComponent<MoveBackCam>() != null)
                    {
                        if (this.autoCamControl != 2)
                        {
                            // Sky layers also shift by part of customCamPosX and a fixed y offset:
                            // customCamPosX 4, dx 0.1 and dy 0 give x 2.1 and y -3.84 in the
                            // garage, x 0.9 and y -7.92 elsewhere.
                            if (this.garage)
                            {
                                transform3.GetComponent<MoveBackCam>().x = this.backDrive.x + this.customCamPosX / 2f;
                                transform3.GetComponent<MoveBackCam>().y = (this.backDrive.y - 1.6f) * 2.4f;
                                transform3.GetComponent<MoveBackCam>().z = this.backDrive.z;
                            }
                            else
                            {
                                transform3.GetComponent<MoveBackCam>().x = this.backDrive.x + this.customCamPosX / 5f;
                                transform3.GetComponent<MoveBackCam>().y = (this.backDrive.y - 3.3f) * 2.4f;
                                transform3.GetComponent<MoveBackCam>().z = this.backDrive.z;
                            }
                        }
                        else
                        {
                            transform3.GetComponent<MoveBackCam>().x = 0f;
                            transform3.GetComponent<MoveBackCam>().y = 0f;
                            transform3.GetComponent<MoveBackCam>().z = this.backDrive.z;
                        }
                    }
                }
            }
        }
    }
}
