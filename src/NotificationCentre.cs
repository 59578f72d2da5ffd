/*
 * Observers live as component-name pairs in one static list; every add and post first prunes
 * destroyed components, and each delivery finds the method anew by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Delivers named notifications to registered components by calling their method of that name
/// (private methods too), with the notification's Data when it has one. Destroyed observers are
/// dropped; a name with no matching method is ignored.
/// </summary>
public static class NotificationCentre
{
    /// <summary>
    /// AddObserver never stores an identical pair twice, so a double registration still yields one
    /// call.
    /// </summary>
    private static List<KeyValuePair<Component, string>> observers = new List<KeyValuePair<Component, string>>();

    public static void AddObserver(Component observer, string name)
    {
        // Unity's == reports destroyed components as null, so this drops them.
        observers.RemoveAll(o => o.Key == null);
        if (!observers.Exists(o => o.Key == observer && o.Value == name))
        {
            observers.Add(new KeyValuePair<Component, string>(observer, name));
        }
    }

    public static void PostNotification(Component sender, string name)
    {
        PostNotification(new IxlaVel.Gaming.Engine.Notification(sender, name));
    }

    public static void PostNotification(IxlaVel.Gaming.Engine.Notification notification)
    {
        observers.RemoveAll(o => o.Key == null);
        // Looping over a copy lets delivered methods add observers without breaking the
        // enumeration.
        foreach (KeyValuePair<Component, string> o in observers.ToArray())
        {
            if (o.Value == notification.FunctionName && o.Key != null)
            {
                Deliver(o.Key, notification.FunctionName, notification.Data);
            }
        }
    }

    private static void Deliver(Component observer, string name, object data)
    {
        // The runtime type is searched first, then each base type, so a subclass method of that
        // name wins.
        for (System.Type type = observer.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // A method qualifies with no parameter, or with one parameter the data fits; a
                // null Data fits any single parameter.
                if (method.Name != name || parameters.Length > 1 ||
                    (parameters.Length == 1 && data != null && !parameters[0].ParameterType.IsInstanceOfType(data)))
                {
                    continue;
                }
                try
                {
                    method.Invoke(observer, parameters.Length == 0 ? null : new object[] { data });
                }
                catch (TargetInvocationException e)
                {
                    MyDebug.LogError("NotificationCentre::" + name + " => " + e.InnerException);
                }
                // Only the first match is invoked; its exceptions are logged, not rethrown.
                return;
            }
        }
    }
}
