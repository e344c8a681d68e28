/*
 * Appends log lines under the Log object, pushing older lines up by 130 units per new entry and
 * keeping at most five. Each new line is typed out one character per FixedUpdate and then held for
 * a second before the call completes.
 */
using System.Collections.Generic;
using TMPro;
using Cysharp.Threading.Tasks;
using UnityEngine;

public class UILog : MonoBehaviour
{
    public TextMeshProUGUI logTMP;
    private List<GameObject> logList = new List<GameObject>();
    private int maxLogCount = 5;
    [SerializeField]
    private GameObject logtextfield;
    Transform ParentTransform;


    void Start()
    {
        ParentTransform = GameObject.Find("UI/Log").transform;
    }

    public async UniTask showLog(string logText)
    {
        Debug.Log(logText);
        var log = Instantiate(logtextfield, ParentTransform);
        logTMP = log.GetComponent<TextMeshProUGUI>();
        logTMP.text = logText;

        // The new line is not in logList yet, so only the older lines move up.
        foreach (GameObject logObj in logList)
        {
            logObj.transform.position += new Vector3(0f, 130f, 0f);
        }

        logList.Insert(0, log);

        // Newest is at index 0, so with a sixth line the one at index 5 (the oldest) is destroyed.
        if (logList.Count > maxLogCount)
        {
            Destroy(logList[maxLogCount]);
            logList.RemoveAt(maxLogCount);
        }
        // Shows one character per fixed step; a 10-character line takes 10 steps plus the
        // one-second hold.
        logTMP.maxVisibleCharacters = 1;
        for (int i = 1; i <= logText.Length; i++)
        {
            logTMP.maxVisibleCharacters = i;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
        await UniTask.Delay(1000);
    }
}
