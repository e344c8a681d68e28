/// <summary>
/// Kinds of action, each shown in the Unity inspector under its own label.
/// </summary>
public enum ActionType
{
    [UnityEngine.InspectorName("物理")]
    Attack,
    [UnityEngine.InspectorName("魔法")]
    Magic,
    [UnityEngine.InspectorName("アイテム")]
    Item,
    [UnityEngine.InspectorName("サブ効果")]
    Sub,
}
