/*
 * Defines two serializable classes with identical fields, a sender string, a value string and a
 * MenuExecutation action type, each with the same three constructors.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    [System.Serializable]
    public class MenuEventArgs
    {
        public string Sender = string.Empty;
        public string Value = string.Empty;
        public MenuExecutation ActionType;

        /// <summary>
        /// Sender stays empty through its initializer, and the action defaults to SelectionTap.
        /// </summary>
        public MenuEventArgs()
        {
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }

        /// <summary>
        /// Without a sender argument, Sender is set to an empty string.
        /// </summary>
        public MenuEventArgs(string value, MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }

        public MenuEventArgs(string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }
    }

    [System.Serializable]
    public class NotificationData
    {
        public string Sender = string.Empty;
        public string Value = string.Empty;
        public MenuExecutation ActionType;

        /// <summary>
        /// These constructors behave exactly like those of MenuEventArgs.
        /// </summary>
        public NotificationData()
        {
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }

        public NotificationData(string value, MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }

        public NotificationData(string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }
    }
}
