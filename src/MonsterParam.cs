/*
 * Describes one monster for editing in Unity's inspector: its numeric stats, element, image, and
 * lists of items and skills.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct MonsterParam
{
    public string name;
    [SerializeField]
    public int size;
    [SerializeField]
    public int hp;
    [SerializeField]
    public int atk;
    [SerializeField]
    public int dfn;
    [SerializeField]
    public int matk;
    [SerializeField]
    public int mdfn;
    [SerializeField]
    public int sp;
    [SerializeField]
    public int comType;
    [SerializeField]
    public int baseExp;

    /// <summary>
    /// Set from the ElementType values listed in the inspector.
    /// </summary>
    [SerializeField]
    public ElementType element;
    [SerializeField]
    public Texture2D image;

    /// <summary>
    /// Each monster keeps its own lists of MonsterItem and MonsterSkill entries.
    /// </summary>
    [SerializeField]
    public List<MonsterItem> items;
    [SerializeField]
    public List<MonsterSkill> skills;
}
