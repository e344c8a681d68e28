/*
 * Spawns an action's effect prefab according to its target type and removes it after three
 * seconds. Single-enemy and self effects appear at the actor's 3D position from Actors3D.
 * All-enemy effects appear at one fixed point, and all-friend effects at the actor and at a second
 * fixed point.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

public class showEffect : MonoBehaviour
{
    private Actors3D Actors3D;

    public void Start()
    {
        Actors3D = GameObject.Find("3D").GetComponent<Actors3D>();
    }
    public async UniTask ActiveEffect((Actor, Action) arg)
    {
        // Target types not handled below spawn nothing.
        GameObject prefab = arg.Item2.effect;//TargetTypeのeffectだけつける


        //敵一体が対象の技
        if (arg.Item2.targetType == TargetType.Enemy)
        {
            Vector3 position = Actors3D.getActorTransform(arg.Item1);
            GameObject EffectEnemy = Instantiate(prefab, position, Quaternion.identity);

            // The delay counts on the Update loop, so an awaiting caller resumes only after the
            // prefab is destroyed, about 3000 ms later.
            await UniTask.Delay(3000, delayTiming: PlayerLoopTiming.Update);
            Destroy(EffectEnemy);

            return;
        }

        //敵全体が対象の技
        if (arg.Item2.targetType == TargetType.AllEnemies)
        {
            Vector3 position = new Vector3(-0.5f, 0.2f, 7.0f);//敵全体のエフェクト場所
            GameObject EffectAllEnemy = Instantiate(prefab, position, Quaternion.identity);

            await UniTask.Delay(3000, delayTiming: PlayerLoopTiming.Update);
            Destroy(EffectAllEnemy);

            return;
        }

        //自分が対象の技
        if (arg.Item2.targetType == TargetType.Self)
        {
            Vector3 position = Actors3D.getActorTransform(arg.Item1);
            GameObject EffectSelf = Instantiate(prefab, position, Quaternion.identity);

            await UniTask.Delay(3000, delayTiming: PlayerLoopTiming.Update);
            Destroy(EffectSelf);

            return;
        }

        //味方全員が対象の技
        if (arg.Item2.targetType == TargetType.AllFriends)
        {
            // One instance goes at the actor's position and one at a fixed point, and both are
            // destroyed together.
            Vector3 position = Actors3D.getActorTransform(arg.Item1);//自分にも
            Vector3 position2 = new Vector3(1.0f, 1.0f, 1.0f);//味方にも
            GameObject EffectForMe = Instantiate(prefab, position, Quaternion.identity);
            GameObject Effect = Instantiate(prefab, position2, Quaternion.identity);
            await UniTask.Delay(3000, delayTiming: PlayerLoopTiming.Update);
            Destroy(EffectForMe);
            Destroy(Effect);

            return;
        }


    }
}
