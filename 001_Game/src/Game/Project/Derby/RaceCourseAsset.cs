using Game.Core.Asset;

namespace Game.Project.Derby
{
    /// <summary>
    /// The prefab of one racecourse: the uri to load and, once loaded, its asset data.
    /// </summary>
    public sealed class RaceCourseAsset
    {
        private AssetUri _racecourseToLoad;
        private AssetData _racecourseLoaded;

        public RaceCourseAsset(string racecourseName)
        {
            RacecourseName = racecourseName;
        }

        public string RacecourseName { get; private set; }

        public void SetRacecourseToLoad(AssetUri racecourseUri)
        {
            _racecourseToLoad = racecourseUri;
        }

        public void SetRacecourseLoaded(AssetData racecourseData)
        {
            _racecourseLoaded = racecourseData;
        }

        public AssetData GetRacecourseLoaded()
        {
            return _racecourseLoaded;
        }
    }
}
