/*
 * Pairs an ActionData with a custom name, forming one entry in a monster's skill list.
 */
using UnityEngine;

[System.Serializable]
public struct MonsterSkill
{
    [SerializeField]
    public string customName;
    [SerializeField]
    public ActionData data;
}
