/*
 * Bundles common Unity Camera settings in one struct that copies by value: projection, clip
 * planes, depth, culling, clearing, background, HDR and viewport.
 */
using UnityEngine;

namespace GalraZo {
    public struct UnityCameraParams {
        public float FieldOfView;
        public float Near;
        public float Far;
        public float Depth;
        public int CullingMask;
        public CameraClearFlags ClearFlags;
        public Color BackgroundColor;
        public bool AllowHDR;
        public bool Orthographic;
        public float OrthographicSize;
        public Rect ViewportRect;
    }
}
