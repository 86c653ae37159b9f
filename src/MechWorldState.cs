/// <summary>
/// The facts a mech's pilot plans with.
/// </summary>
public class MechWorldState : BaseWorldState {
    public static string InDanger = "InDanger";
    public static string InImmediateDanger = "InImmediateDanger";
    public static string PlayerIsDead = "PlayerIsDead";
}
