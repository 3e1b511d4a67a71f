/*
 * Behavior-tree action that picks a shared black hole with a lower CurrentHoleLevel than this AI
 * hole and stores it as m_TargetEnemy. It stays Running while none is found and succeeds once one
 * is.
 */
using BehaviorDesigner.Runtime.Tasks;
using BlackHole.Player;
using UnityEngine;


[TaskDescription("寻找比自己等级低的AI")]
[TaskCategory("CustomAction")]
public class FindLowerHole : Action
{
    private EnemyAIHoleCtrl m_EnemyAIHoleCtrl = null;

    public override void OnStart()
    {
        m_EnemyAIHoleCtrl = transform.GetComponent<EnemyAIHoleCtrl>();
    }

    public override TaskStatus OnUpdate()
    {
        m_EnemyAIHoleCtrl.m_TargetEnemy = GetLowerHole();

        if (m_EnemyAIHoleCtrl.m_TargetEnemy == null)
        {
            return TaskStatus.Running;
        }
        else
        {
            return TaskStatus.Success;
        }
    }

    private BlackHoleCtrl GetLowerHole()
    {
        BlackHoleCtrl lowerHole = null;
        if (m_EnemyAIHoleCtrl.sharedBlackHoles.Count > 0)
        {
            // The loop keeps overwriting its pick, so the last lower hole in list order wins: with
            // its own level at 4 and levels [1, 5, 3], index 2 is chosen. Equal levels never
            // qualify.
            for (int i = 0; i < m_EnemyAIHoleCtrl.sharedBlackHoles.Count; i++)
            {
                if (m_EnemyAIHoleCtrl.sharedBlackHoles[i].HoleData.CurrentHoleLevel < m_EnemyAIHoleCtrl.HoleData.CurrentHoleLevel)
                {
                    lowerHole = m_EnemyAIHoleCtrl.sharedBlackHoles[i].GetComponent<BlackHoleCtrl>();
                }
            }
        }

        return lowerHole;
    }
}
