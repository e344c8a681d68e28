/*
 * Magic asset whose getInstance first draws a random sub-magic asset, keeps its instance in
 * subMagic, and then builds a Magic.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Action/Magic")]
public class MagicData : ActionData {
  public SubMagic subMagic { get; private set; }
  public override ActionScript script => getScript<MagicScript>(className);
  public override Action getInstance(){
    var data = SubMagicList.getRandom();
    // The asset is shared, so this is overwritten on every call and holds only the latest draw.
    subMagic = (SubMagic)data.getInstance();
    return new Magic(this);
  }
}
