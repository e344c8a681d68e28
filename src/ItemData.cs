using UnityEngine;

[CreateAssetMenu(menuName = "Action/Item")]
public class ItemData : ActionData {
  /// <summary>
  /// An item may run any action script.
  /// </summary>
  public override ActionScript script => getScript<ActionScript>(className);
  public override Action getInstance(){
    return new Item(this);
  }
}
