namespace Game.Core.Asset
{
    /// <summary>
    /// The racecourse prefab of a derby race: its name, the uri to load and, once loaded, the
    /// loaded prefab the scene instantiates.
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
