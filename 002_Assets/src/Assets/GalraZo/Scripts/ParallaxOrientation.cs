/*
 * Four orientations, numbered 0 to 3: portrait, landscape, and the inverted form of each.
 */
namespace GalraZo {
    public enum ParallaxOrientation {
        Portrait = 0,
        Landscape = 1,
        InvPortrait = 2,
        InvLandscape = 3
    }
}
