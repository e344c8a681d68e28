/*
 * Attack asset whose script must derive from AttackScript and whose runtime instance is an Attack.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Action/Attack")]
public class AttackData : ActionData {
  public override ActionScript script => getScript<AttackScript>(className);
  public override Action getInstance() => new Attack(this);
}
