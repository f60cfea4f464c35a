/*
 * Scene singleton that knows the base and farm areas. Farming tells heroes which entrance to
 * travel to, and ToggleView swaps the main camera between each area's CameraPos and updates
 * ActiveLevel.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public Level FarmArea;
    public Level BaseArea;

    public Level ActiveLevel;

    public Transform BaseEntrance;

    public Transform BaseCamPosition;
    public Transform FarmCamPosition;

    protected Camera _camera;

    protected static LevelManager _instance;
    public static LevelManager Instance { get { return _instance; } }
    public LevelHUD Hud;

    public bool Farming; //use this var to control hero states+ transition
    public bool ViewingBase = true;

    public void Awake()
    {
        _instance = this;
        if (!Hud)
        {
            // Falls back to a LevelHUD on the same GameObject when none is assigned.
            Hud = gameObject.GetComponent<LevelHUD>();
        }
        ActiveLevel = BaseArea;
    }

    public void Start()
    {
        _camera = Camera.main;
        // The view starts on the base, matching ViewingBase = true and ActiveLevel set in Awake.
        _camera.transform.position = BaseArea.CameraPos.position;
        _camera.transform.rotation = BaseArea.CameraPos.rotation;
    }

    public void ToggleView()
    {
        // Only the camera and ActiveLevel change here; hero movement is driven separately by
        // Farming.
        ViewingBase = !ViewingBase;
        if (ViewingBase)
        {
            _camera.transform.position = BaseArea.CameraPos.position;
            _camera.transform.rotation = BaseArea.CameraPos.rotation;
            ActiveLevel = BaseArea;
        }
        else
        {
            _camera.transform.position = FarmArea.CameraPos.position;
            _camera.transform.rotation = FarmArea.CameraPos.rotation;
            ActiveLevel = FarmArea;
        }

    }
}
