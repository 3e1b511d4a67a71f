// Stand-in for Behavior Designer's task API (BehaviorDesigner.Runtime.Tasks): the Task/Action base classes, TaskStatus
// and the TaskDescription/TaskCategory attributes. A BehaviorTree gives each task its owner and calls OnStart, OnUpdate
// and OnEnd.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Failure,
        Success,
        Running
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public string Description { get; private set; }

        public TaskDescriptionAttribute(string description)
        {
            Description = description;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public string Category { get; private set; }

        public TaskCategoryAttribute(string category)
        {
            Category = category;
        }
    }

    public abstract class Task
    {
        /// <summary>The object that the behaviour tree running this task sits on.</summary>
        protected GameObject gameObject { get; private set; }

        protected Transform transform { get; private set; }

        internal void Bind(GameObject owner)
        {
            gameObject = owner;
            transform = owner.transform;
        }

        /// <summary>Called when the task starts running, before its first OnUpdate.</summary>
        public virtual void OnStart()
        {
        }

        /// <summary>Called once a frame while the task runs.</summary>
        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        /// <summary>Called when the task has returned Success or Failure.</summary>
        public virtual void OnEnd()
        {
        }
    }

    public abstract class Action : Task
    {
    }
}
