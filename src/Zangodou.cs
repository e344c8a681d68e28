/*
 * Hits the target five times in a row, each hit awaited before the next starts; beforeExec does
 * nothing.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Zangodou : AttackScript
{
    private AttackData sub;

    public override async UniTask beforeExec(ActionArgs args)
    {
        await UniTask.CompletedTask;
    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("目にもとまらぬ5連撃！");
        for (int i = 0; i < 5; i++)
        {
            await args.task.target.singleDamage(args.task, args.ui);
        }
    }
}
