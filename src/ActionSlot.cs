/*
 * Holds an actor's actions in one list capped by maxSlot, which is 6 unless SetLimit changes it.
 * It offers adding, removal, filtering by type, the lowest current cost, and a redraw of every
 * action's random surcharge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 行動の集合
/// </summary>
public class ActionSlot
{
    private int maxSlot;
    protected List<Action> actionSlot = new List<Action>();
    public ActionSlot()
    {
        maxSlot = 6;
    }
    public void SetLimit(int number)
    {
        // Lowering the limit doesn't drop actions already held; it only makes later addAction
        // calls fail while the count is at or over it.
        maxSlot = number;
    }
    /// <summary>
    /// 行動を追加
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public bool addAction(Action action)
    {
        if (actionSlot.Count < maxSlot)
        {
            actionSlot.Add(action);
            return true;
        }
        return false;
    }

    public bool remAction(Action action)
    {
        foreach (Action item in actionSlot)
        {
            if (item == action)
            {
                // Returning right after Remove means the enumerator is never advanced over the
                // changed list; at most one entry is removed.
                actionSlot.Remove(action);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 行動リストを取得
    /// </summary>
    /// <returns></returns>
    public List<Action> getList(ActionType type)
    {
        List<Action> actions = new List<Action>();
        foreach (Action item in actionSlot)
        {
            if (type == item.type)
            {
                actions.Add(item);
            }
        }
        return actions;
    }
    /// <summary>
    /// 行動リストを取得
    /// </summary>
    /// <returns></returns>
    public List<Action> getList()
    {
        // Returns the live list, so changes the caller makes go straight into this slot and are
        // not checked against maxSlot.
        return actionSlot;
    }
    /// <summary>
    /// 必要再生力が最小のものの値を取得
    /// </summary>
    /// <returns></returns>
    public int getMinSp()
    {
        // The slot must hold at least one action, otherwise indexing [0] throws; with costs 4, 2,
        // 2 the result is 2.
        int sp = actionSlot[0].cost;

        foreach (Action item in actionSlot)
        {
            if (sp >= item.cost)
            {
                sp = item.cost;
            }
        }
        return sp;
    }

    public void resetAdditionalCost()
    {
        foreach (Action action in actionSlot)
        {
            // Each action draws its surcharge independently, so getMinSp can give a different
            // result after this call.
            action.setAdditionalCost();
        }
    }
}
