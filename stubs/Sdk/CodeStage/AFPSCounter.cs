// Stand-in for CodeStage's Advanced FPS Counter (no on-screen overlay): it counts frames each second
// of game time and prints the counter's text whenever the text it would show changes. The hot key
// shows or hides it.
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    public class AFPSCounter : MonoBehaviour
    {
        public KeyCode hotKey = KeyCode.BackQuote;

        private bool _shown = true;
        private int _frames;
        private float _elapsed;
        private string _text = string.Empty;

        public Font LabelsFont { get; set; }

        public static AFPSCounter AddToScene()
        {
            GameObject go = new GameObject("Advanced FPS Counter");
            return go.AddComponent<AFPSCounter>();
        }

        private void Update()
        {
            if (Input.GetKeyDown(hotKey))
            {
                _shown = !_shown;
                Debug.Log("[FPS] counter " + (_shown ? "shown" : "hidden"));
                if (_shown)
                    Debug.Log("[FPS] " + _text);
            }

            _frames++;
            _elapsed += Time.deltaTime;
            if (_elapsed < 1f)
                return;

            string text = "FPS: " + Mathf.RoundToInt(_frames / _elapsed);
            _frames = 0;
            _elapsed = 0f;
            if (text != _text)
            {
                _text = text;
                if (_shown)
                    Debug.Log("[FPS] " + _text);
            }
        }
    }
}
