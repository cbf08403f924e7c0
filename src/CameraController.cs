using UnityEngine;

/// <summary>
/// The battle cameras. This object follows the player's gun each frame (its cameras are its
/// children); the scope camera is shown while scoped. CamFly moves the main camera to a top view;
/// the next tap on the ground hands its point to the chosen support item and brings the camera
/// back; backFromTopBtn brings it back (CamBack) without placing the item.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController init;

    [SerializeField] private Camera mainCam;
    [SerializeField] private Camera scopeCam;
    /// <summary>Where the main camera looks from during CamFly.</summary>
    [SerializeField] private Transform topView;

    /// <summary>The item waiting for a tap: 1 air strike, 2 Katusha, 3 mines; 0 none.</summary>
    private int flyItem;
    private Vector3 camPosition;
    private Quaternion camRotation;

    void Awake()
    {
        init = this;
    }

    void Start()
    {
        camPosition = mainCam.transform.localPosition;
        camRotation = mainCam.transform.localRotation;
    }

    /// <summary>
    /// The scope camera while scoped, else the main camera.
    /// </summary>
    public Camera GetCurCam()
    {
        if (scopeCam.gameObject.activeSelf)
        {
            return scopeCam;
        }
        return mainCam;
    }

    /// <summary>
    /// Shows or hides the scope camera (Player_Controller.GunScope).
    /// </summary>
    public void Scope(bool _on)
    {
        scopeCam.gameObject.SetActive(_on);
    }

    /// <summary>
    /// Sets the scope camera's field of view (the zoom slider's value).
    /// </summary>
    public void MoveZoom(float _fov)
    {
        scopeCam.fieldOfView = _fov;
    }

    /// <summary>
    /// Top view for item _item (1 air strike, 2 Katusha, 3 mines) until the next tap.
    /// </summary>
    public void CamFly(int _item)
    {
        flyItem = _item;
        mainCam.transform.SetPositionAndRotation(topView.position, topView.rotation);
    }

    /// <summary>
    /// Puts the main camera back behind the gun and forgets the waiting item.
    /// </summary>
    public void CamBack()
    {
        flyItem = 0;
        mainCam.transform.localPosition = camPosition;
        mainCam.transform.localRotation = camRotation;
    }

    void Update()
    {
        if (flyItem == 0 || Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began)
        {
            return;
        }
        RaycastHit hit;
        if (!Physics.Raycast(mainCam.ScreenPointToRay(Input.GetTouch(0).position), out hit))
        {
            return;
        }
        switch (flyItem)
        {
            case 1:
                GUI_Controller.init.AirSrrikeAttack(hit.point);
                break;
            case 2:
                GUI_Controller.init.SpawnKatusha(hit.point);
                break;
            case 3:
                GUI_Controller.init.SpawnMines(hit.point);
                break;
        }
        CamBack();
    }

    /// <summary>
    /// Follows the gun, except during the top view.
    /// </summary>
    void LateUpdate()
    {
        if (flyItem != 0)
        {
            return;
        }
        Transform gun = Player_Controller.init.transform;
        transform.SetPositionAndRotation(gun.position, gun.rotation);
    }
}
