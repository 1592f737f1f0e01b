/*
 * Wraps Unity touch input by touch index. The phase queries return false instead of failing when
 * fewer touches exist; the position query has no such check.
 */
namespace Game.Core.Util
{
    using UnityEngine;

    /// <summary>
    /// 以后可能会用到，统整以后的GameInputSystem所需的功能所使用这个Helper
    /// </summary>
    public static class GameInputHelper
    {
        public static int GetTouchCount()
        {
            return Input.touchCount;
        }

        /// <summary>
        /// 指定索引值的手指,是否开始点按屏幕
        /// </summary>
        /// <param name="num">指定触控点数的索引值</param>
        /// <returns></returns>
        public static bool IsTouchDown(int num)
        {
            // The index must be below touchCount; with one touch, only index 0 can return true and
            // index 1 returns false.
            if (Input.touchCount > num)
            {
                if (Input.GetTouch(num).phase == TouchPhase.Began)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定索引值的手指,是否保持点按屏幕
        /// Phase.Moved 移动中
        /// phase.Stationary 静置时
        /// </summary>
        /// <param name="num">指定触控点数的索引值</param>
        /// <returns></returns>
        public static bool IsKeepingTouch(int num)
        {
            if (Input.touchCount > num)
            {
                // Moved and Stationary both count as held, so a touch in its Began or Ended frame
                // is not counted.
                if (Input.GetTouch(num).phase == TouchPhase.Moved
                    || Input.GetTouch(num).phase == TouchPhase.Stationary)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定索引值的手指,是否离开点按屏幕
        /// </summary>
        /// <param name="num">指定触控点数的索引值</param>
        /// <returns></returns>
        public static bool IsTouchUp(int num)
        {
            if (Input.touchCount > num)
            {
                // Only Ended counts; a Canceled touch returns false.
                if (Input.GetTouch(num).phase == TouchPhase.Ended)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定索引值的手指在屏幕上的位置
        /// </summary>
        /// <param name="num">指定触控点数的索引值</param>
        /// <returns>returns 手指的position(x:0~屏幕实际的宽,y:0~屏幕实际的高)</returns>
        public static Vector3 GetScreenPosition(int num)
        {
            // There is no touchCount check here, so num must be a valid touch index. The Vector2
            // position is widened to a Vector3 with z set to 0.
            return Input.GetTouch(num).position;
        }
    }
}
