/*
 * Runs the game's coroutine manager and a UI component on the engine's game clock, which advances
 * only through Host.Step and Host.Run. Coroutines are timed with Time.time and must survive scene
 * loads. The bonus-level object is cloned from an inactive template to check how it wakes. Each
 * test resets the engine first, so time starts from zero.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Gui.Component;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's own behaviours run on the stand-in engine: coroutines on game time, objects kept
    // across scene loads, and Awake on an instantiated object whose references the prefab left unset.
    [Collection("Engine")]
    public class EngineTests
    {
        public EngineTests()
        {
            Host.Reset();
            Host.Pace = 0;
        }

        /// <summary>
        /// Logs the game time three times: at the start, after a 0.5 s wait, and after a nested
        /// coroutine that first waits one frame and then waits until time reaches 1.
        /// </summary>
        private static IEnumerator Steps(List<float> log)
        {
            log.Add(Time.time);
            yield return new WaitForSeconds(0.5f);
            log.Add(Time.time);
            yield return Inner(log);
            log.Add(Time.time);
        }

        private static IEnumerator Inner(List<float> log)
        {
            yield return null;
            yield return new WaitUntil(() => Time.time >= 1f);
        }

        [Fact]
        public void CoroutineManagerRoutineWaitsOnGameTimeAndOutlivesASceneLoad()
        {
            Host.RegisterScene("a", () => new GameObject("a root"));
            Host.RegisterScene("b", () => new GameObject("b root"));
            UnityEngine.SceneManagement.SceneManager.LoadScene("a");
            Host.Step(0.1f);

            var log = new List<float>();
            var result = CoroutineManager.CrNotifyKind.nkNone;
            // The routine starts after scene "a" was loaded at about 0.1 s, and loading "b"
            // straight after must not stop it. Running 0.4 s covers only the 0.5 s wait, so the
            // log holds one entry. The next second finishes it, with times near 0.1, 0.6 and 1.0.
            // The callback then reports nkOk and no routine is left.
            CoroutineManager.StartCoroutineEx(Steps(log), (c, kind) => result = kind);
            UnityEngine.SceneManagement.SceneManager.LoadScene("b");
            Host.Run(0.4f);
            Assert.Single(log);
            Host.Run(1f);

            Assert.Equal(CoroutineManager.CrNotifyKind.nkOk, result);
            Assert.Equal(3, log.Count);
            Assert.InRange(log[1] - log[0], 0.5f, 0.6f);
            Assert.InRange(log[2], 1f, 1.1f);
            Assert.Equal(0, CoroutineManager.CoroutineCount);
        }

        private static IEnumerator Forever()
        {
            while (true) yield return null;
        }

        [Fact]
        public void CoroutineManagerTimesOutOnGameTime()
        {
            var result = CoroutineManager.CrNotifyKind.nkNone;
            float at = -1f;
            // Forever never ends, so only the 0.3 s timeout can stop it. The callback gets
            // nkTimeOut within about one frame of 0.3.
            CoroutineManager.StartCoroutineEx(Forever(), (c, kind) => { result = kind; at = Time.time; }, 0.3f);
            Host.Run(1f);
            Assert.Equal(CoroutineManager.CrNotifyKind.nkTimeOut, result);
            Assert.InRange(at, 0.3f, 0.4f);
        }

        [Fact]
        public void InstantiatedBonusLevelWakesWithBlankEffectsAndHidesItself()
        {
            var holder = new GameObject("templates");
            holder.SetActive(false);
            var template = new GameObject("bonus_level");
            template.transform.parent = holder.transform;
            template.AddComponent<UiSlotBonusLevel>();

            // The clone has no parent, so it wakes even though the template's holder is inactive.
            // The component leaves it inactive until ShowOpenEffect, which calls EnableCb once and
            // activates the object.
            var clone = (GameObject)Object.Instantiate(template);
            Assert.False(clone.activeSelf);

            var level = clone.GetComponent<UiSlotBonusLevel>();
            int enabled = 0;
            level.EnableCb = () => enabled++;
            level.ShowOpenEffect();
            Assert.Equal(1, enabled);
            Assert.True(clone.activeInHierarchy);
        }
    }
}
