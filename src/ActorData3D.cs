/*
 * Binds an actor to its display plane. The constructor renames the plane after the actor, gives it
 * its own textured material copy, and records the plane's position at that moment.
 */
using UnityEngine;

/// <summary>
/// アクター3Dクラスのインスタンス生成でのみ使用する構造体
/// 3D表示した立ち絵の情報を格納する構造体
/// </summary>
public struct ActorData3D
{
    public ActorData3D(Actor actor, GameObject plane,
            Texture2D img, Material material)
    {
        plane.name = actor.name;
        // Copying keeps the texture change off the shared material, so planes don't overwrite each
        // other's images.
        Material planeMaterial = new Material(material);
        planeMaterial.SetTexture("_BaseMap", img);
        plane.GetComponent<Renderer>().material = planeMaterial;
        _actor = actor;
        _plane = plane;
        position = plane.transform.position;
    }

    public readonly Actor actor => _actor;
    readonly Actor _actor;

    readonly public GameObject plane => _plane;
    readonly GameObject _plane;
    public Vector3 position;
}
