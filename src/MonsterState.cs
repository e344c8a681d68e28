/*
 * State scripts used on monsters. AigisState raises Dfn by half once and drops the boost after Hp
 * falls below the value recorded at that moment. AtomicOneState, at turn end, calls singleDamage
 * on its task's target with zero numeric arguments and then removes itself. ChuState does nothing
 * in either hook.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

class AigisState : StateScript{
  int n = 0;
  int buff = 0;
  int beforeHp;
  public override async UniTask endTask(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    if(n == 0){
      // Example: Dfn 15 gives (int)7.5 = 7, so Dfn becomes 22 and beforeHp records the current Hp.
      buff = (int)(st.Dfn * 0.5f);
      var dfn = st.Dfn;
      st.Dfn += buff;
      buff = st.Dfn - dfn;
      beforeHp = st.Hp;
      Debug.Log($"防御力50%アップ！ Dfn:{st.Dfn}");
      await args.ui.ShowLog($"防御力50%アップ！ Dfn:{st.Dfn}");
    }
    // This is checked only from the second call on; example: beforeHp 100 and a later Hp of 80
    // removes the boost and the state.
    if(n > 0 && beforeHp > st.Hp){
	    st.Dfn -= buff;
	    Debug.Log($"ダメージを受け防御力アップが解除された！ Dfn:{st.Dfn}");
	    await args.ui.ShowLog($"ダメージを受け防御力アップが解除された！ Dfn:{st.Dfn}");
	    st.RemState(args.state);
    }
	  n++;
  }
}

class AtomicOneState : StateScript{
  public override async UniTask endTurn(StateArgs args){ 
    var st = args.target.battleStatus;
    Debug.Log("I am... ");
    await args.ui.ShowLog("I am ...");
    var task = args.state.task;
    await task.target.singleDamage(task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
    st.RemState(args.state);
  }
}

class ChuState : StateScript{
  public override async UniTask endTask(StateArgs args){ 
    await UniTask.CompletedTask;
  }
  
  public override async UniTask endTurn(StateArgs args){ 
    await UniTask.CompletedTask;
  }
}
