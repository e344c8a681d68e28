/*
 * Abstract asset base for battle actions. It exposes inspector-set cost, penalty, factor, help
 * text and effect through read-only properties, while each subclass builds its runtime action in
 * getInstance and its behaviour script through getScript, which creates an instance of the type
 * named by className.
 */
using UnityEngine;

public abstract class ActionData : ScriptableObject{
	[SerializeField]
  public bool randomSelect;
  [SerializeField] int Cost;
  [SerializeField] int MaxAdditionalCost;
  [SerializeField] int CostPenalty;
  [SerializeField] int Factor;
  [SerializeField] string Help;
  [SerializeField] GameObject effect;
  [SerializeField] protected string className;
  public int cost => Cost;
  public int maxAdditionalCost => MaxAdditionalCost;
  public int costPenalty => CostPenalty;
  public int factor => Factor;
  public string help => Help;
  public GameObject Effect => effect;
  public abstract ActionScript script{ get; }
  public abstract Action getInstance();

  protected T getScript<T>(string _className) where T : ActionScript {
    Debug.Log(Help + _className);
    // GetType yields null for an unknown name, so the ?. comparison with true sends unknown names
    // and types not derived from T to the exception; each call creates a new instance.
    if(System.Type.GetType(_className)?.IsSubclassOf(typeof(T)) == true){
      return (T)ScriptableObject.CreateInstance(System.Type.GetType(_className));  
    }else{
      throw new System.Exception("スクリプトの種類が違います(" + this.name + ")");
    }
  }
}
