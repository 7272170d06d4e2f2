/*
 * Serializable set of point arrays: one for the screen and one for each of six named faces, from
 * north through west.
 */
using UnityEngine;

namespace GalraZo {
    [System.Serializable]
    public struct MeltetroBoundsData {
        public Vector3[] screen;
        public Vector3[] north;
        public Vector3[] south;
        public Vector3[] top;
        public Vector3[] bottom;
        public Vector3[] east;
        public Vector3[] west;
    }
}
