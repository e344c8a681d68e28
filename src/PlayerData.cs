/*
 * Player registry asset that copies its PlayerParam list into a static field when loaded;
 * PlayerItem wraps one action asset for inspector setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : ScriptableObject{
  public List<PlayerParam> List = new List<PlayerParam>();
  public static List<PlayerParam> _List;

  void OnEnable() {
    _List = List;  
  }
}

[System.Serializable]
public class PlayerItem{
  [SerializeField]
  public ActionData Item;
}
