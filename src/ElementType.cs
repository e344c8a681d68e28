/// <summary>
/// Element kinds that a monster can carry, each shown in the inspector under its own label.
/// </summary>
public enum ElementType
{
    [UnityEngine.InspectorName("無属性")]
    Nomal,
    [UnityEngine.InspectorName("燃焼")]
    Burn,
    [UnityEngine.InspectorName("流動")]
    Flow,
    [UnityEngine.InspectorName("結晶")]
    Crystal
}
