/// <summary>
/// The state that the menu, loading and game scenes share.
/// </summary>
public class GameConstant
{
	public static bool winner, wl1, wl2, wl3, gameFinish;
	public static int finishType, truckObjCount;
	// 1-based: a new game starts at level 1.
	public static int levelNo = 1;
	// Picks the prefab "truck0" to "truck2".
	public static int truckType;
}
