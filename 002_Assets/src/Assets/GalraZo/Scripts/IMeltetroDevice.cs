/*
 * Declares what a display device offers: getting, setting and requesting a backlight mode
 * (optionally with a delay), reading and calibrating sensors, checking the connection, and reading
 * the display configuration.
 */
namespace GalraZo {
    public interface IMeltetroDevice {
        void SetProfileStubName(string name);
        void SetBacklightMode(int modeId);
        void RequestBacklightMode(int modeId);
        void SetBacklightMode(int modeId, int delay);
        void RequestBacklightMode(int modeId, int delay);
        int GetBacklightMode();
        string GetSensors();
        bool IsSensorsAvailable();
        bool IsConnected();
        void CalibrateSensors();
        DisplayConfig GetDisplayConfig();
        int[] CalibrationOffset { get; set; }
    }
}
