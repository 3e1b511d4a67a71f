using UnityEngine;
using UnityEngine.Events;

namespace BlackHole.Player
{
    /// <summary>A module of a hole, handed its BlackHoleCtrl once the hole starts.</summary>
    public interface IComponent
    {
        void InitComponent(object owner);
    }

    public interface IHoleMoveCtrl : IComponent
    {
        void OnHoleMove(Vector2 dir);

        void OnHoleMoveAI(Vector3 target, float distance, UnityAction onArrived);

        void OnFollowHole(Transform target);
    }

    public interface IHoleDeathCtrl : IComponent
    {
        void HoleDeath();
    }

    public interface IHoleReviveCtrl : IComponent
    {
        void Revive();
    }
}
