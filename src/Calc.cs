/*
 * Static helpers for the damage formula and the element multiplier.
 */
using UnityEngine;

public class Calc
{
    //攻撃力atk,定義防御力dfnで威力size,倍率factorのダメージ
    public static int calcDamage(int atk, int dfn, int size, int factor)
    {
        // The float cast keeps atk/dfn fractional and the final cast truncates; e.g. atk 100, dfn
        // 50, size 10, factor 100 gives (2*50 + 50)*100/50 + 1 = 301.
        return (int)(((float)atk/dfn * 50 + size * 5) * factor / 50 + 1);
    }

    /// <summary>
    /// 属性の計算
    /// </summary>
    /// <param name="userElement"></param>
    /// <param name="targetElement"></param>
    /// <returns></returns>
    public static double calcElement(ElementType userElement, ElementType targetElement)
    {
        if (userElement == ElementType.Nomal || targetElement == ElementType.Nomal)
        {
            return 1.0f;
        }
        // The result depends only on the integer difference of the two elements and repeats every
        // 3: difference 0 gives 1.0, 1 or -2 gives 1.5, and -1 or 2 gives about 0.67.
        double num = (((int)userElement - (int)targetElement + 4) % 3) - 1;

        return System.Math.Pow(1.5, num);
    }
}
