using System;

namespace SolvoTix
{
    /// <summary>
    /// Shows a message above a field in the inspector; it has no behaviour outside the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HelpBoxAttribute : Attribute
    {
        public enum EMessageType
        {
            None,
            Info,
            Warning,
            Error
        }

        public HelpBoxAttribute(string pMessage, EMessageType pMessageType)
        {
        }
    }
}
