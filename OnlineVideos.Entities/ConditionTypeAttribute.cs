using System;

namespace OnlineVideos.Entities
{
    /// <summary>
    /// Pairs an image kind with a condition string and the name of its completion handler.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConditionTypeAttribute : Attribute
    {
        public ConditionTypeAttribute(string condition, string completedHandler)
        {
            Condition = condition;
            CompletedHandler = completedHandler;
        }
        public string Condition { get; private set; }
        public string CompletedHandler { get; private set; }
    }
}
