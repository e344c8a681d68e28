/*
 * Describes one player for editing in the inspector: stats, front and back images, and lists of
 * items and skills. Unlike MonsterParam, it has no size, comType, baseExp or element field.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct PlayerParam
{
    public string name;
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
    public Texture2D image;

    [SerializeField]
    public Texture2D backImage;

    [SerializeField]
    public List<PlayerItem> items;
    [SerializeField]
    public List<PlayerSkill> skills;
}
