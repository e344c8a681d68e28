/*
 * Animates HP displays and shows the remaining SP. ChangeUIHPBar drives an Image fill and a number
 * text, while ChangeHPBar drives a Transform's x scale. Each sets shared fields and starts a
 * coroutine that lerps toward them over animationSpeed seconds. The coroutines read targetHP and
 * currentHPValue every frame, so a later call moves the goal of a running animation.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoUI : MonoBehaviour
{
    private int costSP;

    private GameObject playercostUI;
    private TMP_Text PlayerNameSpace;
    public TMP_Text SpUIText;

    private Image HPBar;
    private float maxHPValue;
    private float PerHP;
    private float currentHPValue;

    private TMP_Text currentHPText;
    private TMP_Text MaxHPUI;
    private float animationSpeed = 0.2f; // 増減する速度
    private float initialcurrentHPValue;
    private float targetHP;

    void Start()
    {
        MaxHPUI = GameObject.Find("UI/infoUI/HPUI/HPbar/CurrentHP/currentHPText/MaxHP").GetComponent<TMP_Text>();
        // The UI coroutine writes these texts on its first frame, so they are looked up here
        // first.
        currentHPText = GameObject.Find("UI/infoUI/HPUI/HPbar/CurrentHP/currentHPText").GetComponentInChildren<TMP_Text>();
    }

    /// <summary>
    /// HPの割合を数字表現していない場合のバー変化
    /// </summary>
    /// <param name="bar"></param>
    /// <param name="maxHP"></param>
    /// <param name="currentHP"></param>
    /// <param name="firsttask"></param>
    public void ChangeUIHPBar(Image bar, int maxHP, int currentHP,bool firsttask)
    {
        currentHPValue = currentHP;
        maxHPValue = maxHP;
        // Float division gives the fill ratio: 50 of 100 HP gives 0.5.
        PerHP = currentHPValue / maxHPValue;
        // HPを変化させる
        targetHP = PerHP;
        // スプライトの変化を非同期で実行するためにコルーチンを開始
        StartCoroutine(AnimateUIHPBar(bar,firsttask));
        // StartCoroutine runs the coroutine up to its first yield before this line, so this stores
        // the new HP as the starting number for the next call.
        initialcurrentHPValue = currentHP;
    }

    /// <summary>
    /// HPバー:バーを変化させる関数
    /// </summary>
    /// <param name="bar"></param>
    /// <param name="maxHP"></param>
    /// <param name="currentHP"></param>
    public void ChangeHPBar(Transform bar, int maxHP, int currentHP)
    {
        currentHPValue = currentHP;
        float maxValue = maxHP;
        // The x scale shows the missing share: 20 of 80 HP gives 1 - 0.25 = 0.75.
        PerHP = 1 - currentHPValue / maxValue;
        // HPを変化させる
        targetHP = PerHP;
        // スプライトの変化を非同期で実行するためにコルーチンを開始
        StartCoroutine(AnimateHPBar(bar));
    }

    /// <summary>
    /// HPバー:HPの割合を往復させてる部分、コルーチンを利用して非同期で実行
    /// </summary>
    /// <param name="bar"></param>
    /// <returns></returns>
    private IEnumerator AnimateUIHPBar(Image bar,bool firsttask)
    {
        // When firsttask is false, the texts and the start value all take the new HP, so only the
        // bar animates. When it is true, the number starts from the HP stored by the previous
        // call.
        if(!firsttask)
        {
            MaxHPUI.text = maxHPValue.ToString();
            currentHPText.text = currentHPValue.ToString();
            initialcurrentHPValue = currentHPValue;
        }
        else
        {
            currentHPText.text = initialcurrentHPValue.ToString();
        }
        // 今のHPの割合を表すスプライトの初期状態
        float initialFillAmount = bar.fillAmount;  // 画像の初期状態（割合）
        float startTime = Time.time; // 変化の開始時間
        // Kept here, since ChangeUIHPBar sets initialcurrentHPValue to the new HP right after this.
        float startHPValue = initialcurrentHPValue;
        // 今のHPの割合を表すスプライトの状態を目的地までゆっくり変化させる処理
        while (Time.time - startTime < animationSpeed)
        {
            // The lerp fraction runs from 0 to 1 over 0.2 s. Going from fill 1.0 to 0.5, the fill
            // is 0.75 at 0.1 s, and a text moving from 100 to 50 reads 75.
            bar.fillAmount = Mathf.Lerp(initialFillAmount, targetHP, (Time.time - startTime) / animationSpeed);
            // The number follows the bar from the start value toward the new HP.
            float hplerpValuesum = Mathf.Lerp(startHPValue, currentHPValue, (Time.time - startTime) / animationSpeed);
            currentHPText.text = Mathf.Round(hplerpValuesum).ToString();
            yield return null;  // 次のフレームまで待機
        }

        // The loop can end before the fraction reaches 1, so the final values are set exactly.
        bar.fillAmount = targetHP;  // 完了したら最終的な値に設定
        currentHPText.text = Mathf.Round(currentHPValue).ToString();
    }

    /// <summary>
    /// HPバー：バーをゆっくり増減させる部分、コルーチンを利用して非同期で実行
    /// </summary>
    /// <param name="bar"></param>
    /// <returns></returns>
    private IEnumerator AnimateHPBar(Transform bar)
    {
        // 変化開始前のHPバーのスケール量（100%）を保存
        Vector3 initialScale = bar.localScale;
        // 変化後のHPバーのスケール量（x軸のみ変化させたいので、yとz軸は変化前の初期値を代入）
        Vector3 targetScale = new Vector3(targetHP, initialScale.y, initialScale.z);

        float startTime = Time.time;
        while (Time.time - startTime < animationSpeed)
        {
            float lerpValue = (Time.time - startTime) / animationSpeed;
            Vector3 interpolatedScale = Vector3.Lerp(initialScale, targetScale, lerpValue);
            // HPバー全体の情報に変化流量を代入 
            bar.localScale = interpolatedScale;
            yield return null;
        }
        // 完了したら最終的な値に設定
        bar.localScale = targetScale;
    }

    public void SetSpUI(int SpUI)
    {
        SpUIText.text = $"残りSP:{SpUI}";
    }
}
