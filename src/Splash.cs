/*
 * Flags that the menu was reached from the splash, then loads MainMenu.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{  
    public static bool IsFromSplash;
    // Use this for initialization
    void Start()
    {		
		IsFromSplash = true;
        Application.LoadLevel("MainMenu");	
    }
}
