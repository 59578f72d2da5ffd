/*
 * Carries a message made of the sending component, a function name and an optional data object.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public class Notification
    {
        public Component Sender;
        public string FunctionName;
        public object Data;

        /// <summary>
        /// This constructor leaves Data null.
        /// </summary>
        public Notification(Component sender, string functionName)
        {
            this.Sender = sender;
            this.FunctionName = functionName;
            this.Data = null;
        }

        public Notification(Component sender, string functionName, object data)
        {
            this.Sender = sender;
            this.FunctionName = functionName;
            this.Data = data;
        }
    }
}
