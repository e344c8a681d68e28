/*
 * Builds and removes the battle's display planes for the player and up to five enemies. The first
 * showActors call creates every plane and stores an ActorData3D per actor. Each later call
 * destroys the planes of actors that are no longer active. getActorTransform looks an actor up
 * among the stored entries and returns the position captured when its plane was built.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 各アクターの立ち絵を画面に表示するクラス
/// </summary>
public class Actors3D : MonoBehaviour
{
    [SerializeField] private GameObject MonsterPlane;
    [SerializeField] private Material MonsterMaterial;

    private ActorData3D playerData3D;
    private List<ActorData3D> enemyData3D = new List<ActorData3D>();
    private bool init = true;

    /// <summary>
    /// バトル開始時に各アクターの立ち絵を生成する
    /// </summary>
    /// <param name="player"></param>
    /// <param name="enemies"></param>
    private void createPlanes(Player player, Team enemies)
    {
        //プレイヤーの立ち絵を生成
        GameObject playerObj = Instantiate(MonsterPlane, new Vector3(1.2f, -0.2f, 3.4f), Quaternion.Euler(11, 0f, 0f));
        playerData3D = new ActorData3D(player, playerObj,
                                player.backimg, MonsterMaterial);

        //敵の立ち絵を生成
        List<Actor> members = enemies.allMember;
        List<Vector3> vectors = new List<Vector3>
        {
            new Vector3(-1.2f, -0.2f, 8.5f),
            new Vector3(0f, -0.2f, 7f),
            new Vector3(-2.3f, -0.2f, 7f),
            new Vector3(1.4f, -0.2f, 8.5f),
            new Vector3(-3.7f, -0.2f, 8.5f),
        };
        // vectors holds five slots, so a team of more than five members throws when indexing
        // vectors[i].
        for (int i = 0; i < members.Count; i++)
        {
            GameObject obj = Instantiate(MonsterPlane, vectors[i], Quaternion.Euler(-11f, 180, 0));
            float width = members[i].img.width;
            Vector3 target_transform = obj.transform.position;
            float scale = 100;
            // Image width picks scale and height: 320 keeps scale 100 at y -0.2, 480 gives 150 at
            // 0.1, 640 gives 200 at 0.34, and any other width gives 400 at 0.84.
            if (width == 320)
            {
                target_transform.y = -0.2f;
            }
            else if (width == 480)
            {
                scale = 150;
                target_transform.y = 0.1f;
            }
            else if (width == 640)
            {
                scale = 200;
                target_transform.y = 0.34f;
            }
            else
            {
                scale = 400;
                target_transform.y = 0.84f;
            }
            obj.transform.localScale = new Vector3(scale, scale, scale);
            obj.transform.position = target_transform;
            // The stored position is taken after the height adjustment.
            enemyData3D.Add(new ActorData3D(enemies.allMember[i], obj,
                                        members[i].img, MonsterMaterial));
        }

    }
    /// <summary>
    /// 各アクター(味方、敵)の立ち絵を表示するメソッド
    /// </summary>
    /// <param name="player"></param>
    /// <param name="enemies"></param>
    public void showActors(Player player, Team enemies)
    {
        //バトル開始時の生成処理
        if (init)
        {
            createPlanes(player, enemies);
            // Clearing the flag after the first call keeps later calls from creating planes again.
            init = false;
        }
        if (!player.isActive())
        {
            Destroy(playerData3D.plane);
        }

        // Entries stay in the list after their plane is destroyed, so the check runs for them on
        // every call.
        foreach (ActorData3D enemyData in enemyData3D)
        {
            if (!enemyData.actor.isActive())
            {
                Destroy(enemyData.plane);
            }
        }
    }
    /// <summary>
    /// 各アクター(味方、敵)の位置情報(XYZ軸)を取得し、提供するメソッド
    /// </summary>
    /// <param name="actor"></param>
    /// <returns></returns>
    public Vector3 getActorTransform(Actor actor)
    {
        // Enemies are searched before the player; an actor found in neither yields Vector3.zero.
        foreach (ActorData3D enemyData in enemyData3D)
        {
            if (enemyData.actor == actor)
            {
                // This is the position stored at creation, not the plane's live transform.
                return enemyData.position;
            }
        }
        if (playerData3D.actor == actor)
        {
            return playerData3D.position;
        }
        return Vector3.zero;
    }

}
