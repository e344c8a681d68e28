/*
 * Plays background music through the child CriAtomSource. SetBGM chooses a cue from the BGMs list
 * by the player's name, and gameoverBGM stops whatever is playing and switches to the gameover
 * cue.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using CriWare;

/// <summary>
/// BGMを鳴らすスクリプト
/// </summary>
public class BGM : MonoBehaviour
{
    [SerializeField] private List<string> BGMs = new List<string>();

    /// <summary>
    /// プレイヤーが選択したキャラクターのBGMを取得
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    public async UniTask SetBGM(Player player)
    {
        CriAtomSource criAtomSource = GetComponentInChildren<CriAtomSource>();
        // Only the two listed names start music: the first plays BGMs[0] at half volume, the
        // second BGMs[1] at full volume. Any other name leaves the source as it is, and BGMs needs
        // at least two entries for the second case.
        switch (player.name)
        {
            case "リファルス":
                Debug.Log(BGMs[0]);
                criAtomSource.cueName = BGMs[0];
                criAtomSource.volume = 0.5f;
                criAtomSource.Play();
                break;
            case "ウィッカ":
                Debug.Log(BGMs[1]);
                criAtomSource.cueName = BGMs[1];
                criAtomSource.volume = 1f;
                criAtomSource.Play();
                break;
        }

    }
    public async UniTask gameoverBGM()
    {
        CriAtomSource criAtomSource = GetComponentInChildren<CriAtomSource>();
        criAtomSource.Stop();
        criAtomSource.cueName = "gameover";
        criAtomSource.volume = 1f;
        criAtomSource.Play();
    }
}
