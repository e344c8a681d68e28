/*
 * State registry asset that publishes its list to a static field when loaded and returns the first
 * StateData whose asset name matches, throwing when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateList : ScriptableObject{
  [SerializeField]
  List<StateData> List;
  [SerializeField]
  static List<StateData> _List = new List<StateData>();

  void OnEnable() {
    _List = List;  
  }

  public static StateData getData(string name){
    foreach(var item in _List){
      if(item.name == name){
        return item;  
      }
    }
    throw new System.Exception("StateDataが見つかりません(" + name + ")");
  }
}
