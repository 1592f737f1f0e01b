/*
 * A paged paytable panel. Forward and back buttons step a slider by one page's share of its range,
 * then call Reposition on the scroll view. The return button closes the current sub-scene.
 * Enabling the panel refreshes the scroll view and attaches the button handlers; disabling it
 * detaches them.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core;
using Game.Core.Audio;
using Game.Core.Scene;
using Game.Core.Gui.Panel;

namespace Game.Gui.Panel
{
    public class PanelSlot2Paytable : PanelBase
    {
        [SerializeField]
        private UjScrollView _scrollView;
        [SerializeField]
        private UISlider _slider;
        [SerializeField]
        private UIButton _forwardBtn;
        [SerializeField]
        private UIButton _backwardBtn;
        [SerializeField]
        private UIButton _returnBtn;

        protected override void OnPanelAwake ()
        {
        }
        protected override void OnPanelStart ()
        {
        }
        protected override void OnPanelUpdate ()
        {
        }
        protected override void OnPanelEnable ()
        {
            // The scroll view is given the live child count on every enable, so children added
            // while the panel was hidden are counted.
            if (null != _scrollView){
                _scrollView.Reposition(null);
                _scrollView.SetContent(_scrollView.transform.childCount, null, false);
            }
            UIEventListenerEnabled(true);
        }
        protected override void OnPanelDisable ()
        {
            UIEventListenerEnabled(false);
        }
        protected override void OnPanelDestroy ()
        {
        }

        public void UIEventListenerEnabled(bool enabled){
            if (enabled)
            {
                // EventDelegate.Set replaces each onClick list with this one handler, so enabling
                // again never stacks duplicate callbacks.
                EventDelegate.Set(_forwardBtn.onClick, OnForwardBtnClick);
                EventDelegate.Set(_backwardBtn.onClick, OnBackwardBtnClick);
                EventDelegate.Set(_returnBtn.onClick, OnCloseBtnClick);
            }
            else
            {
                EventDelegate.Remove(_forwardBtn.onClick, OnForwardBtnClick);
                EventDelegate.Remove(_backwardBtn.onClick, OnBackwardBtnClick);
                EventDelegate.Remove(_returnBtn.onClick, OnCloseBtnClick);
            }
        }

        private void OnForwardBtnClick(){
            if(null == _slider || null == _scrollView){
                return;
            }
            // Each child is one page, so a step is 1/(pages−1). With 5 children the step is 0.25,
            // and four forward presses move the slider from 0 to 1.
            float value = 1f / (_scrollView.transform.childCount - 1);
            _slider.value += value;
            _scrollView.Reposition(null);
        }

        private void OnBackwardBtnClick(){
            if(null == _slider || null == _scrollView){
                return;
            }
            float value = 1f / (_scrollView.transform.childCount - 1);
            // This uses the same page step as forward, in the opposite direction.
            _slider.value -= value;
            _scrollView.Reposition(null);
        }

        private void OnCloseBtnClick(){
            // The panel does not hide itself here; the scene's current sub-scene is closed.
            SceneManager.Instance.CurScene.CloseCurSubScene();
        }

        public void Show(){
            // SetActive is called only when the state actually changes.
            if(IsActive){
                return;
            }
            SetActive(true);
        }

        public void Hide(){
            if(!IsActive){
                return;
            }
            SetActive(false);
        }
    }
}
