/*
 * Halves incoming damage for two hits and then removes itself; it also removes itself at task end
 * when the target carries two or more DualProtectState entries.
 */
using Cysharp.Threading.Tasks;

class DualProtectState : StateScript
{
    private int n = 2;
    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        int count = 0;
        foreach (State s in args.target.battleStatus.states)
        {
            if (s.name == "DualProtectState")
            {
                count++;
            }
        }
        if (count >= 2)
        {
            n += 2; //例外規定
            args.target.battleStatus.RemState(args.state);
        }
    }
    public override async UniTask<int> OnReciveDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        n--;

        await new UniTask();

        if (n == 0)
        {
            target.battleStatus.RemState(state);
        }
        await ui.ShowLog("ダメージが50%軽減された！");

        // Truncated, so 75 damage becomes 37; the hit that brings n to 0 is still halved.
        return (int)(damage * 0.5f);
    }
}
