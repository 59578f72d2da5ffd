/*
 * Holds a level's target objects and maximum score, and counts the targets still active: present
 * and not tagged "Disable".
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
	
	
	public GameObject[] TargetObjects;
    public int MaxLevelScore;
	
	public int getTargetObjCount()
    {
        int count = 0;
        for (int i = 0; i < TargetObjects.Length; i++)
        {
            if (TargetObjects[i] != null && TargetObjects[i].tag != "Disable")
            {
                count++;
            }
        }
        return count;        
    }
}
