/*
 * Four state scripts that raise or lower Atk or Matk by 20% the first time endTask runs, then
 * reverse that change and remove themselves from the target's states at endTurn. Each instance
 * keeps its own call counter and applied amount, so one instance should serve one application.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

class BetBuffState : StateScript{
  /// <summary>
  /// Counts endTask calls, so the change is applied only on the first call.
  /// </summary>
  int n = 0;
  int buff = 0;
  public override async UniTask endTask(StateArgs args){ 
    var st = args.target.battleStatus;
    if(n == 0){
      // Example: Atk 57 gives (int)11.4 = 11, so Atk becomes 68.
      buff = (int)(st.Atk * 0.2f);
      var atk = st.Atk;
      st.Atk += buff;
      // The amount is recomputed as the change actually observed on st.Atk, so endTurn reverses
      // exactly what was applied.
      buff = st.Atk - atk;
      Debug.Log($"攻撃力20%アップ Atk:{st.Atk}");
      await args.ui.ShowLog($"{args.target.name} の 攻撃力が20%アップ Atk:{st.Atk}");
    }

	  n++;
    await UniTask.CompletedTask;
  }
  
  public override async UniTask endTurn(StateArgs args){ 
    var st = args.target.battleStatus;
    // Undoes the stored amount; if endTask never ran, buff is still 0 and Atk is unchanged.
    st.Atk -= buff;
    await UniTask.CompletedTask;
    Debug.Log($"BET攻撃力アップ解除 Atk:{st.Atk}");
    await args.ui.ShowLog($"{args.target.name} の 攻撃力アップ解除 Atk:{st.Atk}");
    st.RemState(args.state);
  }
}

class BetDebuffState : StateScript{
  int n = 0;
  int buff = 0;
  public override async UniTask endTask(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    if(n == 0){
      buff = (int)(st.Atk * 0.2f);
      var atk = st.Atk;
      st.Atk -= buff;
      // This stores the observed drop, so the later addition restores the same amount.
      buff = atk - st.Atk;
      Debug.Log($"攻撃力20%ダウン Atk:{st.Atk}");
      await args.ui.ShowLog($"攻撃力20%ダウン Atk:{st.Atk}");
    }
	  n++;
  }
  
  public override async UniTask endTurn(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    st.Atk += buff;
    Debug.Log($"BET攻撃力20%ダウン解除 Atk:{st.Atk}");
    await args.ui.ShowLog($"BET攻撃力20%ダウン解除 Atk:{st.Atk}");
    st.RemState(args.state);
  }
}

class CallBuffState : StateScript{
  int n = 0;
  int buff = 0;
  public override async UniTask endTask(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    if(n == 0){
      buff = (int)(st.Matk* 0.2f);
      var atk = st.Matk;
      st.Matk += buff;
      // This has the same observed-difference rule as the Atk buff; Matk 33 gives +6, and endTurn
      // later subtracts 6.
      buff = st.Matk - atk;
      Debug.Log($"魔攻20%アップ Matk:{st.Matk}");
      await args.ui.ShowLog($"魔攻20%アップ Matk:{st.Matk}");
    }

	  n++;
  }
  
  public override async UniTask endTurn(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    st.Matk -= buff;
    Debug.Log($"CALl魔攻20%アップ解除 Matk:{st.Matk}");
    await args.ui.ShowLog($"CALl魔攻20%アップ解除 Matk:{st.Matk}");
    st.RemState(args.state);
  }
}

class CallDebuffState : StateScript{
  int n = 0;
  int debuff = 0;
  public override async UniTask endTask(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    if(n == 0){
      debuff = (int)(st.Matk * 0.2f);
      var atk = st.Matk;
      st.Matk -= debuff;
      // The actual Matk drop is kept so that endTurn adds back exactly that amount.
      debuff = atk - st.Matk;
      Debug.Log($"魔攻20%ダウン Matk:{st.Matk}");
      await args.ui.ShowLog($"魔攻20%ダウン Matk:{st.Matk}");
    }
	  n++;
  }
  
  public override async UniTask endTurn(StateArgs args){ 
    await UniTask.CompletedTask;
    var st = args.target.battleStatus;
    st.Matk += debuff;
    Debug.Log($"CAll魔攻20%ダウン解除 Matk:{st.Matk}");
    await args.ui.ShowLog($"CAll魔攻20%ダウン解除 Matk:{st.Matk}");
    st.RemState(args.state);
  }
}
