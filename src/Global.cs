/// <summary>
/// The game's shared state, read and written by the scripts of every scene.
/// </summary>
public static class Global
{
    public static bool BW, BossRoom, DaEnd, pointsLock;
    public static int CameraType, points, location, health, SavedPoints;
    public static float x, y, mastervolume, music, sound;
}
