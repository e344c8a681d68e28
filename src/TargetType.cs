/// <summary>
/// Target choices for an action: AllEnemies, Enemy, AllFriends or Self.
/// </summary>
public enum TargetType
{
    AllEnemies,
    Enemy,
    AllFriends,
    Self,
}
