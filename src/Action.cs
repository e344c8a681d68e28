/*
 * Runtime actions built from ActionData. The constructor copies name, help, costs, factor and
 * effect, and keeps the ActionScript that does the work. Each subclass fixes its ActionType and
 * forwards exec, beforeExec and OnSousai to that script. Magic first runs its attached SubMagic,
 * and Item skips exec while its user's Hp is 0 or less. The cost reported to callers is the base
 * cost plus a random surcharge that setAdditionalCost redraws.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 行動（インスタンス）
/// </summary>
public abstract class Action
{
    protected Action(ActionData data)
    {
        name = data.name;
        help = data.help;
        // targetType comes from the script rather than from ActionData, so a script override such
        // as Self decides where the action aims.
        targetType = data.script.targetType;
        script = data.script;
        maxAdditionalCost = data.maxAdditionalCost;
        costPenalty = data.costPenalty;
        Cost = data.cost;
        factor = data.factor;
        effect = data.Effect;
    }

    /// <summary>
    /// 行動名
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 行動の説明
    /// </summary>
    public string help { get; }

    /// <summary>
    /// 行動種別
    /// </summary>
    public ActionType type { get; protected set; }

    /// <summary>
    /// 行動の対象
    /// </summary>
    public TargetType targetType { get; protected set; }

    public int costPenalty { get; }

    public int maxAdditionalCost { get; }

    public int additionalCost { get; private set; }

    public bool Chu => script.Chu;

    /// <summary>
    /// 倍率
    /// </summary>
    public int factor { get; private set; }

    /// <summary>
    /// 再生力増加量
    /// </summary>
    private int Cost;

    /// <summary>
    /// Effective cost is the base cost plus the current random surcharge; e.g. base 3 with
    /// surcharge 2 gives 5, and the value changes after each setAdditionalCost call.
    /// </summary>
    public int cost => additionalCost + Cost;

    /// <summary>
    /// 行動を実行したときのエフェクト
    /// </summary>
    public GameObject effect { get; }

    /// <summary>
    /// 行動の実行内容
    /// </summary>
    protected ActionScript script { get; }

    // One generator for every action, so the costs drawn in one tick differ.
    static readonly System.Random random = new System.Random();

    public void setAdditionalCost()
    {
        // Random.Next's upper bound is exclusive, so the surcharge runs from 0 to
        // maxAdditionalCost - 1; a max of 0 or 1 always yields 0.
        additionalCost = random.Next(0, maxAdditionalCost);
    }

    /// <summary>
    /// 行動を実行
    /// </summary>
    public abstract UniTask exec(ActionArgs args);

    /// <summary>
    /// 行動を実行前に実行
    /// </summary>
    public abstract UniTask beforeExec(ActionArgs args);

    public abstract UniTask OnSousai(ActionArgs args);
}

/// <summary>
/// スキル
/// </summary>
public abstract class Skill : Action
{
    protected Skill(ActionData data) : base(data)
    {
    }
    /// <summary>
    /// 属性
    /// </summary>
    public ElementType element { get; protected set; }
}

/// <summary>
/// 攻撃
/// </summary>
public class Attack : Skill
{
    public Attack(ActionData data) : base(data)
    {
        type = ActionType.Attack;
    }

    public override async UniTask exec(ActionArgs args)
    {
        await script.exec(args);
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        await script.beforeExec(args);
    }

    public override async UniTask OnSousai(ActionArgs args)
    {
        await script.OnSousai(args);
    }
}

/// <summary>
/// 魔法
/// </summary>
public class Magic : Skill
{
    private SubMagic subMagic;

    public Magic(MagicData data) : base(data)
    {
        subMagic = data.subMagic;
        type = ActionType.Magic;
    }

    public override async UniTask exec(ActionArgs args)
    {
        // The sub-magic completes first, so anything it writes into args, such as the task's
        // element, is already set when the main script runs.
        await subMagic.exec(args);
        await script.exec(args);
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        await script.beforeExec(args);
    }

    public override async UniTask OnSousai(ActionArgs args)
    {
        await script.OnSousai(args);
    }
}

/// <summary>
/// 補助魔法
/// </summary>
public class SubMagic : Skill
{
    public SubMagic(ActionData data) : base(data)
    {
    }

    /// <summary>
    /// 行動を実行
    /// </summary>
    public override async UniTask exec(ActionArgs args)
    {
        await script.exec(args);
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        await script.beforeExec(args);
    }

    public override async UniTask OnSousai(ActionArgs args)
    {
        await script.OnSousai(args);
    }
}

/// <summary>
/// アイテム
/// </summary>
class Item : Action
{
    public Item(ActionData data) : base(data)
    {
        type = ActionType.Item;
    }

    public override async UniTask exec(ActionArgs args)
    {
        //行動者が死んでいたらexecが行えない
        if (args.task.user.battleStatus.Hp > 0)
        {
            await script.exec(args);
        }
    }

    /// <summary>
    /// Only exec is gated by the user's Hp; beforeExec and OnSousai run whatever the user's Hp.
    /// </summary>
    public override async UniTask beforeExec(ActionArgs args)
    {
        await script.beforeExec(args);
    }

    public override async UniTask OnSousai(ActionArgs args)
    {
        await script.OnSousai(args);
    }

}
