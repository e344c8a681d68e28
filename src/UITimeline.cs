/*
 * Manages the scrolling stack of UITask rows for a Timeline. ResetAsync rebuilds the rows in the
 * timeline's task order, Insert adds one row and shifts the others, and the pick, label and dead
 * calls find a row by its Task and forward to it. Every row reads baseY in SetPosition;
 * FixedUpdate moves it with the arrow keys unless locked is set, and Focus scrolls until a given
 * index lies within the straight window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;

public class UITimeline : MonoBehaviour {
  [SerializeField] UITask UITaskPrefab;
  RectTransform rtf;
  List<UITask> prefabs;
  Timeline timeline;
  float scrollspeed = 8;
  /// <summary>
  /// Number of highest-cost tasks from other users that stay visible; it changes only when
  /// ResetAsync receives a max other than 200, and while it is 0 every other-user task is hidden.
  /// </summary>
  int max;
  public bool locked;
  [SerializeField]
  public float baseY = 0;

  public void Start(){
    rtf = GetComponent<RectTransform>();
    prefabs = new List<UITask>();
  }

  public void ResetPosition(){
    baseY = 0;
  }

  /// <summary>
  /// The destroys are not awaited, so a row that is still picked lingers after the list is cleared.
  /// </summary>
  void DeletePrefabs(){
    foreach(var prefab in prefabs){
      prefab.DestroyAsync();
    }
    prefabs.Clear();
  }

  public async UniTask ResetAsync(Player player, Timeline timeline, int max = 200){
    this.timeline = timeline;
    if(max != 200){
      this.max = max;
    }
    DeletePrefabs();
    var list = new List<Task>(timeline.tasks.ToArray());
    // Other users' tasks come first by descending action cost, and the player's tasks come last.
    // Example: with max 3, the three costliest other-user tasks are shown and the rest are hidden.
    list.Sort((a, b) => a.user != player ? (b.user != player ? b.action.cost - a.action.cost : -1) : (b.user != player ? 1 : 0));
    // Rows are added in timeline order without focusing, with five fixed-update waits between them
    // to stagger the animations.
    for(int i = 0; i < timeline.tasks.Count; i++){
      var smallCost = this.max <= list.IndexOf(timeline.tasks[i]);
      if(timeline.tasks[i].user == player){
        smallCost = false;
      }
      Insert(timeline.tasks[i], i, smallCost, false);
      for(int j = 0; j < 5; j++){
        await UniTask.WaitForFixedUpdate();
      }
    }
  }

  public void FixedUpdate(){
    if(timeline == null){
      return;
    }
    if(!locked && Input.GetKey(KeyCode.DownArrow)){
      baseY += scrollspeed;
    }
    if(!locked && Input.GetKey(KeyCode.UpArrow)){
      baseY -= scrollspeed;
    }
    // Clamps the scroll to the range 0 to (count-9)*40, so nine or fewer tasks keep it at 0, and
    // 12 tasks allow up to 120.
    baseY = Mathf.Max(Mathf.Min(baseY, (timeline.tasks.Count - 9)* 40), 0);
  }

  public async UniTask Focus(int index){ 
    Debug.Log($"Focus {index}");
    while(gt()){
      await UniTask.Yield(PlayerLoopTiming.FixedUpdate); 
    }
    bool gt(){
      // Steps 8 per fixed frame until baseY lies between (index-8)*40 and index*40, where the
      // row's y is inside the straight window; index 12 needs a baseY from 160 to 480.
      if(baseY < (index - 8) * 40){
        baseY += scrollspeed;
        return true;
      }else if(baseY > index * 40){
        baseY -= scrollspeed;
        return true;
      }
      return false;
    }
  }

  public async UniTask Insert(Task task, int index, bool hide = false, bool focus = true){
    var focuswaiter = UniTask.CompletedTask;
    if(focus){
      focuswaiter = Focus(index); 
    }
    // The new row counts itself in maxNumber through prefabs.Count + 1.
    var UITask = Instantiate(UITaskPrefab, rtf).GetComponent<UITask>();
    UITask.SetTask(task, index, prefabs.Count + 1, hide);
    var insertedWaiters = new List<UniTask>();
    await focuswaiter; 
    // Existing rows start their shift before the new row is added to the list, so the new row is
    // not shifted itself.
    foreach(var prefab in prefabs){
      insertedWaiters.Add(prefab.InsertedAsync(index));  
    }
    prefabs.Insert(index, UITask);
    var insertWaiter = UITask.InsertAsync();
    foreach(var waiter in insertedWaiters){
      await waiter;  
    }
    await insertWaiter;
  }
  
  public async UniTask PickAsync(Task task){
    // When the task has no row, the index is -1 and the list indexer throws.
    var index = GetPrefabIndex(task);
    await Focus(index);
    await prefabs[index].PickAsync();
  }

  public async UniTask UnpickAsync(Task task){
    var index = GetPrefabIndex(task);
    await prefabs[index].UnpickAsync();
  }
  
  public async UniTask SousaiAsync(Task task){
    var index = GetPrefabIndex(task);
    await prefabs[index].SousaiAsync();
  }
  
  public async UniTask DeadAsync(Task task){
    var index = GetPrefabIndex(task);
    await prefabs[index].DeadAsync();
  }

  int GetPrefabIndex(Task task){
    for(int i = 0; i < prefabs.Count; i++){
      if(prefabs[i].GetTask() == task){
        return i;
      }
    }
    return -1;
  }
}
