/*
 * Drives a full-screen white flash on a GUITexture. StartFlash shows it at 20% alpha, asks the
 * current scene to play the shutter sound, clears it after 0.02 seconds and then runs an optional
 * callback. FinalFlash flashes and calls its callback 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;

public class CameraFlash : MonoBehaviour
{
    public GUITexture _sprite;
    public GUIText _text;
    Color flashMax = new Color(1, 1, 1, 0.2f);

    void Start()
    {
        _sprite.color = Color.clear;
        // Offsets the inset by half the screen, so the texture is centred on its position and
        // covers the whole screen.
        _sprite.pixelInset = new Rect(Screen.width * -.5f, Screen.height * -.5f, Screen.width, Screen.height);
    }

    void Update()
    {
    }

    public void SetText(string _text)
    {
        this._text.text = _text;
    }

    public void StartFlash(RacingMgr.ReplayReady _replay)
    {
        StartCoroutine(Flash(_replay));
    }

    IEnumerator Flash(RacingMgr.ReplayReady _replay)
    {
        _sprite.color = flashMax;
        
        SingletonBase<Game.Core.Scene.SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_Shutter");

        yield return new WaitForSeconds(0.02f);
        _sprite.color = Color.clear;
        if(_replay != null)  _replay();
        
    }

    public void FinalFlash(RacingMgr.ReplayReady _replay) {
        //make them feel the flicker
        StartCoroutine(co_FinalFlash(_replay));
    }

    IEnumerator co_FinalFlash(RacingMgr.ReplayReady _replay) {
        StartFlash(null);
        yield return new WaitForSeconds(0.4f);
        // Unlike Flash, this has no null check, so a callback is required here.
        _replay();
    }
}
