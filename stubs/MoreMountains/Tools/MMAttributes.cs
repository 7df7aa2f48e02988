// Stand-in for MoreMountains.Tools (inspector attributes), not that library.
using System;
using UnityEngine;

namespace MoreMountains.Tools
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public class MMInformationAttribute : PropertyAttribute
    {
        /// <summary>
        /// Only Info and None exist here. The library's enum also has Error and Warning.
        /// </summary>
        public enum InformationType { Info, None }

        public string Message;
        public InformationType Type;
        public bool MessageAfterProperty;

        public MMInformationAttribute(string message, InformationType type, bool messageAfterProperty)
        {
            Message = message;
            Type = type;
            MessageAfterProperty = messageAfterProperty;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MMReadOnlyAttribute : PropertyAttribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public class MMConditionAttribute : PropertyAttribute
    {
        public string ConditionBoolean = "";
        public bool Hidden;

        public MMConditionAttribute(string conditionBoolean, bool hideInInspector = false)
        {
            ConditionBoolean = conditionBoolean;
            Hidden = hideInInspector;
        }
    }
}
