/*
 * A list of actors with a membership test, a filter for living members, and a hit on every living
 * member at once.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;

public class Team
{
    protected List<Actor> member=new List<Actor>();
    public int Count
    {
        get
        {
            return member.Count;
        }
    }

    public List<Actor> allMember {
        get
        {
            // Returns the internal list itself, so changes made through it change the team.
            return member;
        }
    }

    public void addMember(Actor actor)
    {
        member.Add(actor);
    }

    /// <summary>
    /// 引数のオブジェクトがメンバーであるかを返す
    /// </summary>
    /// <param name="actor"></param>
    /// <returns></returns>
    public bool isMember(Actor actor)
    {
        return member.IndexOf(actor) > -1;
    }

    /// <summary>
    /// HPが0じゃない人だけ返す
    /// </summary>
    /// <returns></returns>
    public List<Actor> getActiveMember()
    {
        var r = new List<Actor>();
        foreach (Actor m in member)
        {
            // BattleStatus clamps HP at 0, so non-zero means alive; a new list is built on each
            // call.
            if (m.battleStatus.Hp != 0) r.Add(m);
        }

        return r;
    }

    public async UniTask multiDamage(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0, ElementType Element = ElementType.Nomal)
    {

        var damageTasks = new List<(Actor, UniTask<int>)>();
        var showDamages = new List<(Actor, int)>();

        // 多重ダメージの計算開始
        foreach (var member in getActiveMember())
        {
            // Each member's damage is started before any is awaited; the results are then
            // collected in member order and shown together in one UI call.
            var damageTask = member.damage(task, ui, Atk, Dfn, Size, Factor, Element);
            damageTasks.Add((member, damageTask));
        }

        //処理できたら合体させる

        foreach (var dam in damageTasks)
        {
            var i = await dam.Item2;
            showDamages.Add((dam.Item1, i));
        }

        await ui.damage(showDamages);

    }



}
