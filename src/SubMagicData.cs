/*
 * Sub-magic asset whose script must derive from SubMagicScript and whose runtime instance is a
 * SubMagic.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Action/SubMagic")]
public class SubMagicData : ActionData {
  public override ActionScript script => getScript<SubMagicScript>(className);
  public override Action getInstance(){
    return new SubMagic(this);
  }
}
