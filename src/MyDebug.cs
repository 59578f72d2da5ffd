/*
 * Wraps Unity's console logging and prefixes each message with a tag for its level.
 */
using UnityEngine;

public class MyDebug {
	public static void Log(object data){
        UnityEngine.Debug.Log("LOG: " + data);
	}

	public static void LogError(object data){
        UnityEngine.Debug.LogError("LOG-ERROR: " + data);
	}

    public static void LogWarning(object data){
        UnityEngine.Debug.LogWarning("LOG-WARNING: " + data);
    }
}
