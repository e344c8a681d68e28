/*
 * Picks one of the user's items uniformly at random, logs its name and runs it with these same
 * args.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using Random = System.Random;

class RandomItem : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {

        await args.ui.ShowLog("てってれー");
        Random rnd = new Random();
        int index = rnd.Next(args.task.user.items.getList().Count);
        await args.ui.ShowLog($"{args.task.user.items.getList()[index].name}!");
        await args.task.user.items.getList()[index].exec(args);
    }
}
