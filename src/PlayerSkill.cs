/*
 * Wraps one ActionData as a player skill entry, without MonsterSkill's custom name.
 */
using UnityEngine;

[System.Serializable]
public struct PlayerSkill
{
    [SerializeField]
    public ActionData data;
}
