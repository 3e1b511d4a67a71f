/*
 * Behavior-tree action that chooses one edible object for the AI hole once, in OnStart, and
 * reports that fixed outcome on every update. The outcome is Success after setting m_TargetEat, or
 * Failure when nothing qualifies, including when sharedObjBases is empty.
 */
using BehaviorDesigner.Runtime.Tasks;
using BlackHole.Player;
using BlackHole.SceneObject;
using System.Collections.Generic;
using UnityEngine;

//获取可以消化的ObjBase
[TaskDescription("找到可以吃的对象")]
[TaskCategory("CustomAction")]
public class FindObjToEat : Action
{
    private EnemyAIHoleCtrl m_EnemyAIHoleCtrl = null;
    TaskStatus taskStatus;
    public override void OnStart()
    {
        m_EnemyAIHoleCtrl = transform.GetComponent<EnemyAIHoleCtrl>();
        taskStatus = TaskStatus.Running;
        if (!GetToEatObj())
        {
            taskStatus = TaskStatus.Failure;
        }
        else
        {
            taskStatus = TaskStatus.Success;
        }
    }
    public override TaskStatus OnUpdate()
    {
        return taskStatus;
    }
    private bool GetToEatObj()
    {
        if (m_EnemyAIHoleCtrl.sharedObjBases.Count > 0)
        {
            List<Transform> edible = new List<Transform>();
            for (int j = 0; j < m_EnemyAIHoleCtrl.sharedObjBases.Count; j++)
            {
                // An object qualifies only if it has an ObjBase, its ConsumeLevel is strictly
                // below the hole's level, it is active and it is tagged "Consumable". At hole
                // level 3, ConsumeLevel 2 passes and 3 does not.
                if (
                    m_EnemyAIHoleCtrl.sharedObjBases[j].GetComponent<ObjBase>() != null
                    && m_EnemyAIHoleCtrl.sharedObjBases[j].GetComponent<ObjBase>().GetObjectData().ConsumeLevel < m_EnemyAIHoleCtrl.HoleData.CurrentHoleLevel
                    && m_EnemyAIHoleCtrl.sharedObjBases[j].gameObject.activeSelf
                    && m_EnemyAIHoleCtrl.sharedObjBases[j].tag == "Consumable")
                {
                    edible.Add(m_EnemyAIHoleCtrl.sharedObjBases[j]);
                }
            }

            if (edible.Count > 0)
            {      
                // Integer Random.Range excludes the maximum, so each index from 0 to Count-1 is
                // equally likely.
                int index = Random.Range(0, edible.Count);
                m_EnemyAIHoleCtrl.m_TargetEat = edible[index];
                return true;
            }
        }
        return false;
    }
}
