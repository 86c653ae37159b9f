/// <summary>
/// The facts of the GOAP test chain (TestActions).
/// </summary>
public class TestWorldState : BaseWorldState {
    public static string Blue = "Blue";
    public static string Green = "Green";
    public static string Orange = "Orange";
    public static string Yellow = "Yellow";
    public static string GameWon = "GameWon";
}
