/*
 * Shows a log line and adds a StellaState state to the target, built with the user and the current
 * task; this method deals no direct damage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Stella : MagicScript
{
    /// <summary>
    /// 対象に継続攻撃の状態異常を付与
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("星の光が降り注ぐ！");
        var data = StateList.getData("StellaState");
        State state = new State(args.task.user, data, args.task);
        args.task.target.battleStatus.AddState(state);

    }
}
