/*
 * ActionArgs bundles the task, timeline and UI passed to every script call. ActionScript is the
 * ScriptableObject base whose exec must be supplied, while beforeExec and OnSousai default to
 * doing nothing; targeting defaults to Enemy and Chu to false, and SubMagicScript switches
 * targeting to Self.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class ActionArgs
{
    public UI ui;
    public Task task;
    public Timeline timeline;
    public ActionArgs(Task task, Timeline timeline, UI ui)
    {
        this.task = task;
        this.timeline = timeline;
        this.ui = ui;
    }
}

/// <summary>
/// 行動種別
/// </summary>
public abstract class ActionScript : ScriptableObject
{
    public abstract UniTask exec(ActionArgs args);

    /// <summary>
    /// Subclasses override these getters; Action reads targetType once in its constructor and
    /// forwards Chu on every access.
    /// </summary>
    public virtual TargetType targetType => TargetType.Enemy;

    public virtual bool Chu => false;

    public virtual async UniTask beforeExec(ActionArgs args)
    {
        await UniTask.CompletedTask;
    }

    public virtual async UniTask OnSousai(ActionArgs args)
    {
        await UniTask.CompletedTask;
    }
}

public abstract class SkillScript : ActionScript
{
}

public abstract class AttackScript : SkillScript
{
}

public abstract class MagicScript : SkillScript
{
}

public abstract class SubMagicScript : SkillScript
{
    public override TargetType targetType => TargetType.Self;
}
