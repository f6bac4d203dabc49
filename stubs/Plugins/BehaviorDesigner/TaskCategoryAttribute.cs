// Stands in for Behavior Designer's TaskCategoryAttribute: the editor category a task is listed under.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TaskCategoryAttribute : Attribute
    {
        public readonly string category;

        public TaskCategoryAttribute(string category)
        {
            this.category = category;
        }
    }
}
