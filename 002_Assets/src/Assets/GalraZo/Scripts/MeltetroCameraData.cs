/*
 * Serializable camera values: a baseline, its scaling, and the screen's half extents.
 */
namespace GalraZo {
    [System.Serializable]
    public struct MeltetroCameraData {
        public float baseline;
        public float screenHalfHeight;
        public float screenHalfWidth;
        public float baselineScaling;
    }
}
