// Stands in for Behavior Designer's TaskIconAttribute: the icon shown for a task in the editor.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TaskIconAttribute : Attribute
    {
        public readonly string iconPath;

        public TaskIconAttribute(string iconPath)
        {
            this.iconPath = iconPath;
        }
    }
}
