/*
 * Shows a big-win overlay for an amount passed to Play, which stores the amount and activates the
 * object. OnScrollMoney resets the label to 0 and hands the stored amount to TurnScrollValue.
 * OnState fires startCallback at 0 and fbCallBack at 100; at 255 it hides the object and then
 * fires endCallBack. Each callback is cleared after it fires.
 */
using UnityEngine;
using Game.Gui.Animation;
using Game.Gui.Panel;
using System;
using Game.Core.Gui.Component;
using Game.Core.Common;
using Game.Core.Event;
using Game.Core.Scene;
using Game.Core.Extension;

public class derby_award_bigwin : MonoBehaviour {
	[SerializeField]
	private int _currentState;
    [SerializeField]
    private UILabel _moneyLabel;
    public Game.Gui.Animation.stateCallback startCallback;
	public Game.Gui.Animation.stateCallback endCallBack;
	public Game.Gui.Animation.stateCallback fbCallBack;

    /// <summary>
    /// Written only by Play and read only by OnScrollMoney.
    /// </summary>
    private long winMoney;


    public void Play(long money)
    {
        // A call made while the overlay is showing is ignored along with its money, so winMoney
        // keeps the earlier amount.
        if (isActiveAndEnabled)
        {
            return;
        }
        winMoney = money;
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        this.StopAllCoroutines();
        this.gameObject.SetActive(false);
    }


    public void OnPlayAudio(string audioName)
    {
        SceneGlobal.Instance.PlaySound(audioName);
    }
    public void OnPlayLoopAudio(string audioName)
    {
        SceneGlobal.Instance.PlaySound(audioName, true);
    }
    public void OnStopAudio()
    {
        SceneGlobal.Instance.StopSound();
    }

    public void OnScrollMoney()
    {
        if (this._moneyLabel == null)
        {
            return;
        }
        this._moneyLabel.text = "0";
        // A long converts exactly to double up to 2^53; larger amounts are rounded.
        double currentVal = Convert.ToDouble((object)winMoney);
        this._moneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(currentVal, 2.0);
    }

    public void OnState(int state)
    {
        this._currentState = state;
        // Other state values are only recorded.
        switch (this._currentState)
        {
            case 0:
                if (this.startCallback != null)
                {
                    this.startCallback();
                    this.startCallback = null;
                }
                break;
            case 100:
                if (this.fbCallBack != null)
                {
                    this.fbCallBack();
                    this.fbCallBack = null;
                }
                break;
            case 255:
                // The object is deactivated before endCallBack, so the callback may start another
                // Play.
                this.OnAnimationEnd();
                if (this.endCallBack != null)
                {
                    this.endCallBack();
                    this.endCallBack = null;
                }
                break;
        }
    }

    private void OnAnimationEnd()
    {
        this.StopAllCoroutines();
        this.gameObject.SetActive(false);
    }
}
