/*
 * Monster registry asset that publishes its MonsterParam list statically when loaded, so
 * getRandomEnemy can build a fresh Enemy from a uniformly chosen entry. MonsterItem pairs an
 * action asset with a DropPer value for inspector setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterData : ScriptableObject{
  public List<MonsterParam> List = new List<MonsterParam>();
  public static List<MonsterParam> _List;
  static readonly System.Random random = new System.Random();

  void OnEnable() {
    _List = List;  
  }

  public static Enemy getRandomEnemy(){
    var index = random.Next(_List.Count);
    return new Enemy(_List[index]); 
  }
}

[System.Serializable]
public class MonsterItem{
  [SerializeField]
  public ActionData data;
  [SerializeField]
  public float DropPer = 0;
}
