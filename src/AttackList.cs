/*
 * Registry asset that, when loaded, publishes its inspector list to a static list used for random
 * picks and lookups by asset name.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackList : ScriptableObject{
  [SerializeField]
  List<AttackData> List;
  static List<AttackData> _List = new List<AttackData>();
  static readonly System.Random random = new System.Random();

  void OnEnable() {
    _List = List;  
  }

  public static AttackData getRandomData(){
    // Next(Count) yields 0 to Count-1; with an empty list Next(0) returns 0 and the indexer
    // throws.
    var index = random.Next(_List.Count);
    return _List[index];
  }
  
  public static AttackData getData(string name){
    foreach(var item in _List){
      // The first asset with a matching name wins when names repeat.
      if(item.name == name){
        return item;  
      }
    }
    throw new System.Exception("SubMagicDataが見つかりません(" + name + ")");
  }
}
