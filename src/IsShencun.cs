/*
 * Behavior-tree action that succeeds only when the loaded scene type is Battle and the AI hole's
 * CurrentHoleLevel is at least 7. For example, a level 6 hole in Battle fails.
 */
using BehaviorDesigner.Runtime.Tasks;
using BlackHole.Managers;
using BlackHole.Player;
using DalneNor.Base;
using UnityEngine;


[TaskDescription("是否是生存模式")]
[TaskCategory("CustomAction")]
public class IsShencun : Action
{
    private EnemyAIHoleCtrl m_EnemyAIHoleCtrl = null;

    public override void OnStart()
    {
        m_EnemyAIHoleCtrl = transform.GetComponent<EnemyAIHoleCtrl>();
    }

    public override TaskStatus OnUpdate()
    {
        if (GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle && m_EnemyAIHoleCtrl.HoleData.CurrentHoleLevel >= 7)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
