/*
 * Three sub-magic scripts, each of which sets the current task's element to one type and logs the
 * change. Magic.exec runs its sub-magic first, so the element is already on the task when the main
 * script runs. Targeting stays Self, inherited from SubMagicScript.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 燃焼属性を与える
/// </summary>
class EnchantBurn : SubMagicScript
{
    /// <summary>
    /// 燃焼属性を変更
    /// </summary>
    /// <returns></returns>
    public override async UniTask exec(ActionArgs args)
    {
        args.task.element = ElementType.Burn;
        await UniTask.CompletedTask;
        Debug.Log("燃焼属性を追加");
        
        await args.ui.ShowLog("スキルに燃焼属性が付与された！");
    }
}
class EnchantCrysta : SubMagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        args.task.element = ElementType.Crystal;
        await UniTask.CompletedTask;
        Debug.Log("流動属性を追加");
        
        await args.ui.ShowLog("スキルに結晶属性が付与された！");
    }

}
class EnchantFlow : SubMagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        args.task.element = ElementType.Flow;
        await UniTask.CompletedTask;
        Debug.Log("流動属性を追加");
        await args.ui.ShowLog("スキルに流動属性が付与された！");
    }

}
