/// <summary>
/// The game's state that outlives a scene: the running score and the difficulty settings that
/// step with it.
/// </summary>
public static class Session
{
    public static int score;
    public static int enemyCount;

    // Set by the scan scene, so the main scene starts a game as soon as it loads.
    public static bool scanned;

    // Every levelIncrease points, enemies get speedIncrease faster up to maxSpeed, and the spawn
    // interval gets spawnIncrease seconds shorter down to minSpawn.
    public static int levelIncrease = 10;
    public static float speedIncrease = 0.2f;
    public static float maxSpeed = 4f;
    public static float spawnIncrease = 0.1f;
    public static float minSpawn = 0.5f;
}
