/*
 * Replays the Animator's base-layer clip from the start once it has played through, so a
 * non-looping clip repeats endlessly.
 */
using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// 自动化无限循环背景戏
    /// </summary>
    public class ClipAutoReplay : MonoBehaviour
    {
        private Animator _anim;
        void Awake()
        {
            _anim = GetComponent<Animator>();
        }

        void Update()
        {
            if (null != _anim)
            {
                AnimatorStateInfo state = _anim.GetCurrentAnimatorStateInfo(0);
                if (state.normalizedTime >= 1.0f)    //当播放完一遍动画以后
                {
                    AnimatorClipInfo info = _anim.GetCurrentAnimatorClipInfo(0)[0];
                    // CrossFade looks up a state by name, so this only acts when the current state
                    // carries the clip's name.
                    if (state.IsName(info.clip.name))
                    {
                        // A zero duration restarts instantly, with no blend.
                        _anim.CrossFade(info.clip.name, 0.0f);  //再次播放一遍
                    }
                }
            }
        }
    }
}
