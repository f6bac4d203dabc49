// Stands in for Behavior Designer's TaskDescriptionAttribute: the editor description of a task.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TaskDescriptionAttribute : Attribute
    {
        public readonly string description;

        public TaskDescriptionAttribute(string description)
        {
            this.description = description;
        }
    }
}
