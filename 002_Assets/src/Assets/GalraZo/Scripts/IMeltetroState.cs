/*
 * Declares a rendering state that reports frame buffer and tile sizes, draws from a camera with
 * decorators, updates from a device, and can be released.
 */
namespace GalraZo {
    public interface IMeltetroState {
        void GetFrameBufferSize(out int width, out int height);
        void GetTileSize(out int width, out int height);
        void DrawImage(MeltetroCamera camera, MeltetroStateDecorators decorators);
        void UpdateState(MeltetroStateDecorators decorators, IMeltetroDevice device);
        void UpdateViews(MeltetroCamera array);
        void Release();
        int GetBacklightMode();
        int GetViewsCount();
    }
}
