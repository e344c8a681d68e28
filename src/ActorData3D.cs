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
        // Each plane gets its own copy of the material, so setting the texture does not change the
        // shared asset.
        Material material1 = new Material(material);
        material1.SetTexture("_BaseMap", img);
        plane.GetComponent<Renderer>().material = material1;
        go = actor;
        gp = plane;
        // Records the position at construction time; later moves of the plane are not reflected
        // here.
        v3 = plane.transform.position;
    }

    public readonly Actor actor => go;
    readonly Actor go;

    readonly public GameObject plane => gp;
    readonly GameObject gp;
    public Vector3 v3;
}
