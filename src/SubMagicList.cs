/*
 * Sub-magic registry asset that publishes its list statically when loaded, for lookups by asset
 * name and for the random draw used when a magic instance is created.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubMagicList : ScriptableObject{
  [SerializeField] static List<SubMagicData> _List = new List<SubMagicData>();
  [SerializeField] 
  List<SubMagicData> List;

  void OnEnable() {
    _List = List;  
  }
  
  public static SubMagicData getData(string name){
    foreach(var item in _List){
      if(item.name == name){
        return item;  
      }
    }
    throw new System.Exception("SubMagicDataが見つかりません(" + name + ")");
  }
  
  public static SubMagicData getRandom(){
    // This creates a fresh Random on every call instead of a shared generator; an empty list makes
    // the indexer throw.
    var index = new System.Random().Next(_List.Count);
    return _List[index];
  }
}
