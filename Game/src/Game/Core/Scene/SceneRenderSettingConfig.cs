/*
 * Component holding per-scene lightmap and fog values, edited in the Unity inspector through
 * serialized private fields and exposed as read-write properties.
 * SceneManager.SetRanderSettingAndLightMap copies them into the global render and lightmap
 * settings.
 */
namespace Game.Core.Scene
{
    using UnityEngine;

    /// <summary>
    /// 场景动态配置
    /// </summary>
    public class SceneRenderSettingConfig : MonoBehaviour
    {
        #region - Properties -

        /// <summary>
        /// A null texture makes SetRanderSettingAndLightMap leave the current lightmaps unchanged.
        /// </summary>
        public Texture2D LightMapTexture { get { return _lightMapTexture; } set { _lightMapTexture = value; } }

        public bool Fog { get { return _fog; } set { _fog = value; } }
        public Color FogColor { get { return _fogColor; } set { _fogColor = value; } }
        public FogMode FogMode { get { return _fogMode; } set { _fogMode = value; } }
        public float FogDensity { get { return _fogDensity; } set { _fogDensity = value; } }
        public float FogStartDistance { get { return _fogStartDistance; } set { _fogStartDistance = value; } }
        public float FogEndDistance { get { return _fogEndDistance; } set { _fogEndDistance = value; } }
        #endregion

        #region - Serialized Fields -
        /// <summary>
        /// Serialized so the values are saved with the scene or prefab and stay editable in the
        /// inspector while remaining private.
        /// </summary>
        [SerializeField]
        private Texture2D _lightMapTexture;
        [SerializeField]
        private bool _fog;
        [SerializeField]
        private Color _fogColor;
        [SerializeField]
        private FogMode _fogMode;
        [SerializeField]
        private float _fogDensity;
        [SerializeField]
        private float _fogStartDistance;
        [SerializeField]
        private float _fogEndDistance;
        #endregion
    }
}
