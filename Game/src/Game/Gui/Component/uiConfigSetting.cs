/*
 * Turns four sliders into on/off toggles for background music, sound effects, voice and push
 * notifications. On Awake each slider is loaded from the stored audio volume or push flag, then
 * labelled and given its icon state, and only then are the change handlers attached. Because the
 * handlers are attached last, the initial value assignments cannot reach them. Each handler snaps
 * its slider to 0 or 1 at the 0.5 threshold, stores the result and refreshes the icon.
 */
namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Core.Audio;
    using Game.Core.Common;
    using Game.Common;
    using AudioType = Game.Core.Audio.AudioType;

    public class uiConfigSetting : MonoBehaviour
    {
        /// <summary>
        /// Each AudioObj is used here through its Slider, Name, Icon and Prohibit members and its
        /// InitUI method.
        /// </summary>
        [SerializeField]
        private AudioObj _bgm;
        [SerializeField]
        private AudioObj _sound;
        [SerializeField]
        private AudioObj _voice;
        [SerializeField]
        private AudioObj _push;

        void Awake()
        {
            _bgm.Slider.value = AudioSetting.GetVolume(AudioType.Bgm);
            _sound.Slider.value = AudioSetting.GetVolume(AudioType.Sfx);
            _voice.Slider.value = AudioSetting.GetVolume(AudioType.Voice);
            // The push slider reads the stored flag rather than a volume, and SetPushValue may
            // first write a default for it.
            _push.Slider.value = SetPushValue();

            SetUIName();
            SetUIState(_bgm);
            SetUIState(_sound);
            SetUIState(_voice);
            SetUIState(_push);

            EventDelegate.Add(_bgm.Slider.onChange, BgmSilderChange);
            EventDelegate.Add(_sound.Slider.onChange, SoundSilderChange);
            EventDelegate.Add(_voice.Slider.onChange, VoiceSilderChange);
            EventDelegate.Add(_push.Slider.onChange, PushSilderChange);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        void SetUIName()
        {
            // Labels come from DefString lookups by numeric id.
            _bgm.Name.text = DefString.GetString(704);
            _sound.Name.text = DefString.GetString(705);
            _voice.Name.text = DefString.GetString(706);
            _push.Name.text = DefString.GetString(707);
           
        }

        //設定開關資料
        void SetUIState(AudioObj obj)
        {
            // InitUI runs before the slider value is read.
            obj.InitUI();

            // The threshold is 0.5. For example, 0.7 gives a white icon with the prohibit marker
            // hidden, and 0.3 gives a gray icon with it shown.
            if (obj.Slider.value >= 0.5f)
            {
                obj.Icon.color = Color.white;
                obj.Prohibit.gameObject.SetActive(false);
            }else if (obj.Slider.value < 0.5f)
            {
                obj.Icon.color = Color.gray;
                obj.Prohibit.gameObject.SetActive(true);
            }
        }

        float SetPushValue()
        {
            // With no stored entry under this key, the flag is set to 1, so push notifications
            // start switched on.
            if (!PlayerPrefs.HasKey("IsPushNotificationOn"))
            {
                ClientPrefs.IsPushNotificationOn = 1;
            }

            float value = 0.0f;
            // Only an exact 0 maps to off. Any other stored value, such as 2, gives 1.0.
            if (ClientPrefs.IsPushNotificationOn == 0)
            {
                value = 0.0f;
            }
            else
            {
                value = 1.0f;
            }

            return value;
        }

        void BgmSilderChange()
        {
            // A drag to 0.6 snaps the slider to 1. SetVolume is called only when the stored volume
            // is below 1.
            if (_bgm.Slider.value >= 0.5f)
            {
                _bgm.Slider.value = 1;
                if (AudioSetting.GetVolume(AudioType.Bgm) < 1)
                {
                    AudioSetting.SetVolume(AudioType.Bgm, 1);
                }
            }
            else if (_bgm.Slider.value < 0.5f)
            {
                // A drag to 0.4 snaps to 0. The volume is written only if it is above 0.
                _bgm.Slider.value = 0;
                if (AudioSetting.GetVolume(AudioType.Bgm) > 0)
                {
                    AudioSetting.SetVolume(AudioType.Bgm, 0);
                }
            }

            // This refreshes the icon and marker from the snapped value.
            SetUIState(_bgm);
        }
        void SoundSilderChange()
        {
            // Same snapping as the music handler, applied to the Sfx volume.
            if (_sound.Slider.value >= 0.5f)
            {
                _sound.Slider.value = 1;
                if (AudioSetting.GetVolume(AudioType.Sfx) < 1)
                {
                    AudioSetting.SetVolume(AudioType.Sfx, 1);
                }
            }
            else if (_sound.Slider.value < 0.5f)
            {
                _sound.Slider.value = 0;
                if (AudioSetting.GetVolume(AudioType.Sfx) > 0)
                {
                    AudioSetting.SetVolume(AudioType.Sfx, 0);
                }
            }

            SetUIState(_sound);
        }
        void VoiceSilderChange()
        {
            // Same snapping again, applied to the Voice volume.
            if (_voice.Slider.value >= 0.5f)
            {
                _voice.Slider.value = 1;
                if (AudioSetting.GetVolume(AudioType.Voice) < 1)
                {
                    AudioSetting.SetVolume(AudioType.Voice, 1);
                }
            }
            else if (_voice.Slider.value < 0.5f)
            {
                _voice.Slider.value = 0;
                if (AudioSetting.GetVolume(AudioType.Voice) > 0)
                {
                    AudioSetting.SetVolume(AudioType.Voice, 0);
                }
            }

            SetUIState(_voice);
        }
        void PushSilderChange()
        {
            // Unlike the audio handlers, this writes the push flag on every change, even when it
            // already holds the value.
            if (_push.Slider.value >= 0.5f)
            {
                _push.Slider.value = 1;
                ClientPrefs.IsPushNotificationOn = 1;
            }
            else if (_push.Slider.value < 0.5f)
            {
                _push.Slider.value = 0;
                ClientPrefs.IsPushNotificationOn = 0;
            }

            SetUIState(_push);
        }
    }
}
