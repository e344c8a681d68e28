/*
 * Drives one row of the battle timeline. SetTask fills the row's text and icons from a Task, and
 * SetPosition, run on every Update, places it from its index, the parent UITimeline's baseY scroll
 * and the animation offsets fixX, fixY and fixScale. Rows inside the window sit in a straight
 * column 40 units apart, while rows beyond it curl onto a sine arc and shrink toward 0.75 scale.
 * The async methods animate by stepping those offsets over fixed-update frames, and canDestroy
 * makes DestroyAsync wait until a pick animation has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cysharp.Threading.Tasks;

class UITask : MonoBehaviour{
  /// <summary>
  /// Row spacing; UITimeline's scroll clamp and Focus use the same 40.
  /// </summary>
  float taskHeight = 40f;
  /// <summary>
  /// Half-height of the straight section: rows with y from -160 to 160 are laid out linearly, and
  /// rows beyond that curl.
  /// </summary>
  float windowHeight = 160;
  [SerializeField] int number = 0;
  int maxNumber = 0;
  TMP_Text tmp;
  UITimeline UITimeline;
  Image userIcon;
  Image targetIcon;
  RectTransform rtf;
  List<Image> targetIcons;
  Image secretImg;
  Canvas canvas;
  Canvas targetIconsCanvas;
  Task task;
  float fixY;
  float fixX;
  float fixScale = 1;
  /// <summary>
  /// Set by PickAsync and cleared by UnpickAsync; PickAsync waits on it, and SetPosition uses it to
  /// draw the row on top.
  /// </summary>
  bool picked = false;
  bool canDestroy = true;
  /// <summary>
  /// Relies on the prefab's child order: 0 text, 1 user icon, 2 a container with five target icons
  /// and its own Canvas, 3 the single target icon, 5 the hidden-action image.
  /// </summary>
  public void Awake(){
    canvas = GetComponent<Canvas>();
    canvas.overrideSorting = true;
    tmp = transform.GetChild(0).GetComponent<TMP_Text>();
    secretImg = transform.GetChild(5).GetComponent<Image>();
    targetIcons = new List<Image>();
    userIcon = transform.GetChild(1).GetComponent<Image>();
    var parent = transform.GetChild(2).transform;
    targetIconsCanvas = parent.GetComponent<Canvas>();
    for(int i = 0; i < 5; i++){
      targetIcons.Add(parent.GetChild(i).GetComponent<Image>());
    }
    targetIcon = transform.GetChild(3).GetComponent<Image>();
    UITimeline = GetComponentInParent<UITimeline>();
    rtf = GetComponent<RectTransform>();
  }

  public void Update(){
    SetPosition();
  }

  /// <summary>
  /// maxNumber is the row count including this one; it is stored as the last index so the bottom
  /// curl can sort by distance from the end.
  /// </summary>
  public void SetTask(Task task, int number, int maxNumber, bool hide){
    // Example for maxNumber: a call with 4 stores 3.
    this.task = task;
    this.number = number;
    this.maxNumber = maxNumber - 1;
    // Hidden rows show the secret image instead of the action name; PickAsync, SousaiAsync and
    // DeadAsync reveal the row later.
    if(hide){
      tmp.SetText(""); 
      secretImg.enabled = true;
    }else{
      tmp.SetText(task.action.name); 
      secretImg.enabled = false;
    }
    userIcon.sprite = Sprite.Create(task.user.icon, new Rect(0, 0, task.user.icon.width, task.user.icon.height), Vector2.zero);
    switch(task.action.targetType){
      case TargetType.Enemy:
        targetIcon.enabled = true;
        targetIcon.sprite = Sprite.Create(task.target.img, new Rect(0, 0, task.target.img.width, task.target.img.height), Vector2.zero);
        break;
      case TargetType.AllEnemies:
        targetIconsCanvas.enabled = true;
        var list = task.targetTeam.getActiveMember();
        // There are five fixed slots, so active members past index 4 are not shown; unused slots
        // are disabled.
        for(int i = 0; i < 5; i++){
          if(i < list.Count){
            targetIcons[i].sprite = Sprite.Create(list[i].img, new Rect(0, 0, list[i].img.width, list[i].img.height), Vector2.zero);
          }else{
            targetIcons[i].enabled = false;
          }
        }
        break;
      case TargetType.Self:
        targetIcon.enabled = true;
        targetIcon.sprite = Sprite.Create(task.user.img, new Rect(0, 0, task.user.img.width, task.user.img.height), Vector2.zero);
        break;
    }
    SetPosition();
  }

  public Task GetTask() => task;

  void SetPosition(){
    // With baseY 0 and fixY 0, row 0 sits at y 160, row 8 at -160, and row 9 at -200, which enters
    // the lower curl.
    var y = windowHeight + UITimeline.baseY - taskHeight * number + fixY;
    var zureY = 2;
    // windowMargin is 40 and zureY 2, so x is capped at 80, the angle reaches pi/2, and curled
    // rows settle at most 40 units past the edge at scale 0.75.
    var windowMargin = 200 - windowHeight;
    transform.SetSiblingIndex(number);
    if(y < -windowHeight){
      // Example: y -200 gives x 40 and an angle of pi/4, so the row sits near -188.3 at a scale of
      // about 0.927.
      var x = Mathf.Min(-y - windowHeight, windowMargin * zureY) + fixX;
      var scale = Mathf.Cos(Mathf.PI / 2 * x / windowMargin / zureY) / 4 + 0.75f;
      scale *= fixScale;
      rtf.localPosition = new Vector2(0, -windowHeight - windowMargin * Mathf.Sin(Mathf.PI / 2 * x / windowMargin / zureY));
      rtf.localScale = new Vector2(scale, scale);
      // The lower curl sorts by the index itself and the upper curl by distance from the last
      // index; larger distances draw further back.
      canvas.sortingOrder = -Mathf.Abs(number);
    }else if(y > windowHeight){
      var x = Mathf.Min(y - windowHeight, windowMargin * zureY) + fixX;
      var scale = Mathf.Cos(Mathf.PI / 2 * x / windowMargin / zureY) / 4 + 0.75f;
      rtf.localPosition = new Vector2(0, windowHeight + windowMargin * Mathf.Sin(Mathf.PI / 2 * x / windowMargin / zureY));
      rtf.localScale = new Vector2(scale, scale);
      canvas.sortingOrder = -Mathf.Abs(maxNumber - number);
    }else{
      // PickAsync switches overrideSorting off while returning, and only rows inside the window
      // switch it back on here.
      canvas.overrideSorting = true;
      canvas.sortingOrder = picked ? 100 : 0;
      rtf.localPosition = new Vector2(fixX, y);
      rtf.localScale = new Vector2(fixScale, fixScale);
    }
  }

  /// <summary>
  /// The row grows from scale 0 to 1 over ten fixed steps while shifted 80 left, then slides back
  /// in five 16-unit steps; 5 × 16 = 80, so fixX is already 0 before the reset.
  /// </summary>
  public async UniTask InsertAsync(){
    fixScale = 0;
    fixX = -80;
    for(int i = 0; i < 10; i++){
      fixScale += 0.1f;
      await UniTask.Yield(PlayerLoopTiming.FixedUpdate); 
    }
    fixScale = 1;
    for(int i = 0; i < 5; i++){
      fixX += 16;
      await UniTask.Yield(PlayerLoopTiming.FixedUpdate); 
    }
    fixX = 0;
  }

  /// <summary>
  /// Called on existing rows when a new row enters at index. Rows at or after it take number+1 and
  /// are pushed back up one row by fixY, then glide down 4 units per step for ten steps, 40 in all,
  /// so fixY returns to its prior value. Earlier rows only count the new row in maxNumber.
  /// </summary>
  public async UniTask InsertedAsync(int index){
    var vec = 1;
    var speed = 4;
    maxNumber++;
    if(index <= number){
      number++;
      fixY += taskHeight;
      vec = -1;
    }else{
      vec = 0;
    }
    for(int i = 0; i < 10; i++){
      fixY += vec * speed;
      await UniTask.Yield(PlayerLoopTiming.FixedUpdate); 
    }
  }

  /// <summary>
  /// The action is revealed, then the row scales by 1.05 and moves 8 left per step for five steps
  /// (about 1.276× and -40 in total). It holds until UnpickAsync clears picked, then reverses the
  /// same steps; canDestroy stays false for the whole sequence.
  /// </summary>
  public async UniTask PickAsync(){
    canDestroy = false;
    picked = true;
    tmp.SetText(task.action.name);
    secretImg.enabled = false;
    canvas.sortingOrder = 100;    
    var xspeed = 8;
    float scaleRate = 1.05f;
    for(int i = 0; i < 5; i++){
      fixScale *= scaleRate;
      fixX -= xspeed;
      await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
    }
    await UniTask.WaitUntil(() => !picked, PlayerLoopTiming.Update);
    canvas.overrideSorting = false;
    for(int i = 0; i < 5; i++){
      fixScale /= scaleRate;
      fixX += xspeed;
      await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
    }
    // Resetting to 1 removes any float drift left by the repeated multiply and divide.
    fixScale = 1;
    canDestroy = true;
  }

  public async UniTask UnpickAsync(){
    await UniTask.CompletedTask;
    picked = false;
  }

  /// <summary>
  /// This replaces the row text with a fixed label and shows it even if the row was hidden.
  /// </summary>
  public async UniTask SousaiAsync(){
    await UniTask.CompletedTask;
    tmp.SetText("相殺"); 
    secretImg.enabled = false;
  }

  public async UniTask DeadAsync(){
    await UniTask.CompletedTask;
    tmp.SetText("死亡"); 
    secretImg.enabled = false;
  }

  /// <summary>
  /// Waits until any pick animation has finished before the GameObject is destroyed.
  /// </summary>
  public async UniTask DestroyAsync(){
    await UniTask.WaitUntil(() => canDestroy, PlayerLoopTiming.Update);
    Destroy(gameObject);
  }
}
