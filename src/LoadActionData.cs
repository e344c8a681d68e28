/*
 * Holds inspector-assigned references to the magic, sub-magic, attack, state, monster and player
 * data assets; it defines no behavior of its own.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadActionData: MonoBehaviour
{
    [SerializeField] private MagicList migiclist;
    [SerializeField] private SubMagicList submigiclist;
    [SerializeField] private AttackList attacklist;
    [SerializeField] private StateList statelist;
    [SerializeField] private MonsterData monsterdata;
    [SerializeField] private PlayerData playerdata;
}
