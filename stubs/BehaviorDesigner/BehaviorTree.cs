// Stand-in for Behavior Designer's BehaviorTree and ExternalBehavior (BehaviorDesigner.Runtime). Kept minimal: the
// designer's tree assets are not available, so an ExternalBehavior is only a plain list of task type names, and a
// BehaviorTree runs those tasks each frame as one sequence: Success moves on to the next task (in the same frame),
// Running waits for the next frame, and Failure or the end of the list starts again from the first task next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class ExternalBehavior : ScriptableObject
    {
        /// <summary>Type names (short or full) of the tasks, in the order the sequence runs them.</summary>
        public List<string> tasks = new List<string>();
    }

    public class BehaviorTree : MonoBehaviour
    {
        private ExternalBehavior externalBehavior;
        private readonly List<Task> taskList = new List<Task>();
        private int current;
        private bool currentStarted;

        /// <summary>Setting it builds fresh task instances for this tree and starts from the first.</summary>
        public ExternalBehavior ExternalBehavior
        {
            get { return externalBehavior; }
            set
            {
                externalBehavior = value;
                taskList.Clear();
                current = 0;
                currentStarted = false;
                if (value == null || value.tasks == null)
                {
                    return;
                }
                foreach (string typeName in value.tasks)
                {
                    Type type = FindTaskType(typeName);
                    if (type == null)
                    {
                        Debug.LogError("BehaviorTree: no task type named " + typeName);
                        continue;
                    }
                    Task task = (Task)Activator.CreateInstance(type, true);
                    task.Bind(gameObject);
                    taskList.Add(task);
                }
            }
        }

        private void Update()
        {
            // At most one pass over the list per frame.
            while (taskList.Count > 0)
            {
                Task task = taskList[current];
                if (!currentStarted)
                {
                    currentStarted = true;
                    task.OnStart();
                }
                TaskStatus status = task.OnUpdate();
                if (status == TaskStatus.Running)
                {
                    return;
                }
                currentStarted = false;
                task.OnEnd();
                current++;
                if (status == TaskStatus.Failure || current >= taskList.Count)
                {
                    current = 0;
                    return;
                }
            }
        }

        private static Type FindTaskType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    if ((type.Name == typeName || type.FullName == typeName) && typeof(Task).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        return type;
                    }
                }
            }
            return null;
        }
    }
}
