/// <summary>
/// State shared across scenes: the weapon HUDs set the gun and its capacity, the shooting code the
/// rounds left, and the assault round whether it is over.
/// </summary>
public class arbazstaticclass {
	public static int gun;
	public static int bullets;
	public static int assaultmodelevel1;
	public static bool assaultmodeGameOver;
}
