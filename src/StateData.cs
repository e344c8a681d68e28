/*
 * State asset that holds help text and the name of a StateScript subclass. Each read of script
 * creates a new instance of that class through getScript, which throws when the name is unknown or
 * the type does not derive from the requested one.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName = "State")]
public class StateData : ScriptableObject{
  [SerializeField] string Help;
  [SerializeField] protected string className;
  public string help => Help;
  public StateScript script => getScript<StateScript>(className);

  protected T getScript<T>(string _className) where T : StateScript {
    Debug.Log(_className);
    if(System.Type.GetType(_className)?.IsSubclassOf(typeof(T)) == true){
      return (T)ScriptableObject.CreateInstance(System.Type.GetType(_className));  
    }else{
      throw new System.Exception("スクリプトの種類が違います(" + this.name + ")");
    }
  }
}
