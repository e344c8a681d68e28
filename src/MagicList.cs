/*
 * Registry asset that, when loaded, publishes its magic list statically for random picks and
 * lookups by asset name, throwing when no name matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicList : ScriptableObject{
  [SerializeField]
  List<MagicData> List;
  static List<MagicData> _List = new List<MagicData>();
  static readonly System.Random random = new System.Random();

  void OnEnable() {
    _List = List;  
  }

  public static MagicData getRandomData(){
    // An empty list makes Next(0) return 0, so the indexer throws.
    var index = random.Next(_List.Count);
    return _List[index];
  }
  
  public static MagicData getData(string name){
    foreach(var item in _List){
      if(item.name == name){
        return item;  
      }
    }
    throw new System.Exception("MagicDataが見つかりません(" + name + ")");
  }
}
