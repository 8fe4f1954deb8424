/// <summary>
/// Plain data for a category level: its name, index, an int unlocked flag and the gold cost to
/// unlock it.
/// </summary>
public class Level {
	public string name;
	public int level;
	public int unlocked;
	public float pointsToUnlocked;

	public Level(string newName, int newLevel, int newUnlocked, float newPointsToUnlocked) {
		name = newName;
		level = newLevel;
		unlocked = newUnlocked;
		pointsToUnlocked = newPointsToUnlocked;
	}
}
