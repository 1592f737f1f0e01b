/*
 * Plays the race's opening camera sequence. A coroutine started in Start waits until the
 * "scene_c01" object exists and the "panel_derby_play" panel is open. It then plays the start
 * camera's animator for 3 seconds and calls the racing manager's StartGame. After 5.1 more seconds
 * it opens the door animator and sets a flag that lets Update glide the start camera toward the
 * Camera_Pos child. AnimationTime reads and writes the time of the clip named in clipName, which
 * GetClipName sets.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;
using Game.Core.Gui.Panel;

public class CameraEvent : MonoBehaviour
{
    private string clipName;
    private RacingMgr mgr;
    [SerializeField]
    private GameObject _cameraStartObj;
    [SerializeField]
    private GameObject _camerRacingObj;
    private Transform _cameraPos;
    private bool _isCameraMove;
    private Vector3 _cameraDistance = Vector3.zero;
    private float _stopCameraMoveTime = 20;
    private float turnCameraTime = 0.15f;
    private Animator _doorAni;
    private GameObject _racingObj;

    public float AnimationTime
    {
        get { return GetComponent<Animation>()[clipName].time; }
        set { GetComponent<Animation>()[clipName].time = value; }
    }

    void Awake()
    {

    }

    void Start()
    {
        StartCoroutine(PlayAniAndStartGame());
    }

    void Update()
    {
        if (_isCameraMove && _stopCameraMoveTime > 0)
        {
            CameraMove();
            // Counts down in seconds, so the glide runs for 20 seconds after the door opens and
            // then stops for good.
            _stopCameraMoveTime -= 1 * Time.deltaTime;
        }
    }

    IEnumerator PlayAniAndStartGame()
    {
        // Polls once per frame, so _racingObj is non-null before its Animator is read below.
        while (_racingObj == null) {
            _racingObj = GameObject.Find("scene_c01");
            yield return null;
        }
        FindSceneObj();
        _doorAni = _racingObj.GetComponent<Animator>();
        while (!SingletonBase<PanelManager>.Instance.PanelIsExist("panel_derby_play"))
        {
            yield return null;
        }
        _cameraStartObj.SetActive(true);
        Animator _camerAnitor = _cameraStartObj.GetComponent<Animator>();
        _camerAnitor.SetBool("painting", true);
        yield return new WaitForSeconds(3);
        // Disabling the animator leaves the camera where the animation put it, so CameraMove can
        // drive its transform without being overwritten.
        _camerAnitor.enabled = false;
        mgr.StartGame();

        yield return new WaitForSeconds(5.1f);
        
        _doorAni.SetBool("Open", true);
        _isCameraMove = true;
    }

    void FindSceneObj()
    {
        _camerRacingObj.SetActive(false);
        _cameraStartObj.SetActive(false);
        mgr = FindObjectOfType<RacingMgr>();
        _cameraPos = transform.FindChild("Camera_Pos");
    }

    private void CameraMove()
    {
        // The Slerp factor grows over time, so rotation catches up faster; after 5 seconds
        // turnCameraTime is about 0.15 + 0.8 = 0.95.
        turnCameraTime += 0.16f * Time.deltaTime;
        _cameraStartObj.transform.position = Vector3.SmoothDamp(_cameraStartObj.transform.position,_cameraPos.position,ref _cameraDistance, 3.0f);
        _cameraStartObj.transform.rotation = Quaternion.Slerp(_cameraStartObj.transform.rotation, _cameraPos.rotation,  turnCameraTime * Time.deltaTime);
    }

    void GetClipName()
    {
        clipName = GetComponent<Animation>().clip.name;
    }

    public void CameraStartMove() {
        
    }

    public void StopCamera()
    {
        GetComponent<Animation>().Stop();
    }

    public void StartRace(RacingMgr _mgr)
    {
        mgr = _mgr;
        GetComponent<Animation>().Play();
    }
}
