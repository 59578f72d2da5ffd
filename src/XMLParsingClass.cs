/*
 * Persists the player's progress as XML in GameInfo.xml under the persistent data path.
 * getGameInfo starts from a fresh PlayerPrefeb and either loads the file into PlayerSelection or
 * writes the defaults to create it. UpdateDataBase migrates an existing file whose Scores array is
 * shorter than a new PlayerPrefeb's. Serialize and Deserialize convert between objects and XML
 * text, and SavePlayerData and LoadPlayerData move that text to and from disk.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class XMLParsingClass : MonoBehaviour {

    /// <summary>
    /// File name without extension; SavePlayerData and LoadPlayerData add the .xml suffix.
    /// </summary>
    public static string XMLFileName = "GameInfo";
    //================================GAME PLAY CONTROLLING ====================================
    public static PlayerPrefeb PlayerSelection;

    //==========================================================================================
    //Xml Code========================================================================================================
    /// <summary>
    ///  =============SAVE & RETRIVEAL FUNCTION===========
    /// </summary>

    /// <summary>
    ///  updating database if number of levels are incresed in new build game..   
    /// </summary>
    public static void UpdateDataBase()
    {
        string xmlPath = Application.persistentDataPath + "/" + XMLFileName + ".xml";
        if (File.Exists(xmlPath)) { readOldData(); }
    }


    /// <summary>
    /// Always returns true. When the file is missing, the freshly built defaults are saved, so the
    /// next run takes the load path.
    /// </summary>
    public static bool getGameInfo()
    {
        PlayerSelection = new PlayerPrefeb();
        string xmlPath = Application.persistentDataPath + "/" + XMLFileName + ".xml";
        if (File.Exists(xmlPath))
        {
            LoadPlayerPrefabs();

        }
        else
        {
            SavePlayerPrefabs();

        }
        return true;
    }








    /// <summary>
    /// Unlike loading, any failure while serializing or writing is caught and reported as false.
    /// </summary>
    public static bool SavePlayerPrefabs()
    {
        bool isSaved = false;
        try
        {
            string serializedData = string.Empty;

            serializedData = Serialize(typeof(PlayerPrefeb), PlayerSelection);
            isSaved = SavePlayerData(
                                    XMLFileName, serializedData

                                  );

            Debug.Log("Data save in Try completed");
        }
        catch (System.Exception ex)
        {
            isSaved = false;
            Debug.Log("Data save in Catch Incompleted" + ex);
        }
        return isSaved;
    }



    /// <summary>
    /// Nothing is caught here, so a missing file or malformed XML throws; callers check File.Exists
    /// first. Every call that does not throw returns true.
    /// </summary>
    public static bool LoadPlayerPrefabs()
    {
        bool isLoaded = false;
        string serializedData = string.Empty;

        isLoaded = LoadPlayerData(
                                XMLFileName, ref serializedData

                            );
        if (isLoaded == true)
        {
            PlayerSelection = (PlayerPrefeb)Deserialize(typeof(PlayerPrefeb), serializedData);

        }
        return true;
    }

    private static void readOldData()
    {
        PlayerPrefeb oldData;
        bool isLoaded = false;
        string serializedData = string.Empty;

        isLoaded = LoadPlayerData(XMLFileName, ref serializedData);
        if (isLoaded == true)
        {
            oldData = (PlayerPrefeb)Deserialize(typeof(PlayerPrefeb), serializedData);
            PlayerPrefeb newData = new PlayerPrefeb();
            print(newData.Scores.Length + "<====UpdateDataBase====>" + oldData.Scores.Length);
            // Migration runs only when the new build's default Scores array is longer. For
            // example, 20 stored entries against 30 new ones copies the 20 and leaves the last 10
            // at their defaults.
            if (newData.Scores.Length > oldData.Scores.Length)
            {
                print("updating database=>");
                newData.UnLockZone = oldData.UnLockZone;
                newData.UnLockLevel = oldData.UnLockLevel;
                newData.TotalCoins = oldData.TotalCoins;
                // Stars and Coins are indexed up to the old Scores length, so both arrays in each
                // object must be at least that long.
                for (int i = 0; i < oldData.Scores.Length; i++)
                {
                    newData.Stars[i] = oldData.Stars[i];
                    newData.Scores[i] = oldData.Scores[i];
                    newData.Coins[i] = oldData.Coins[i];
                }
                for (int i = 0; i < oldData.GunUpGrade.Length; i++)
                {
                    newData.GunUpGrade[i] = oldData.GunUpGrade[i];
                }
              

                string newSerializedData = string.Empty;

                newSerializedData = Serialize(typeof(PlayerPrefeb), newData);
                // Errors from this write are not caught here.
                bool isSaved = SavePlayerData(XMLFileName, newSerializedData);
                print("updating database=>" + isSaved);
            }
        }
    }


    public static bool SavePlayerData(
                                        string playerID, string gameData
                                     )
    {
        // WriteAllText replaces the whole file each time.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/" + playerID + ".xml", gameData);
        return true;
    }
    public static bool LoadPlayerData(
                                            string playerID, ref string gameData
                                     )
    {
        // ReadAllText throws if the file does not exist, so the method returns true whenever it
        // returns at all.
        gameData = System.IO.File.ReadAllText(Application.persistentDataPath + "/" + playerID + ".xml");
        return true;

    }

    /// <summary>    
    /// Serializes an object.    
    /// </summary>    
    /// <param name="objectType"></param>    
    /// <param name="serializableObject"></param>    
    public static string Serialize(System.Type objectType, object serializableObject)
    {
        string serializedString = string.Empty;
        XmlSerializer serializer = new XmlSerializer(objectType);

        TextWriter textWriter = new StringWriter();
        serializer.Serialize(textWriter, serializableObject);
        serializedString = textWriter.ToString();

        serializer = null;
        textWriter.Close();
        textWriter = null;

        return serializedString;
    }

    /// <summary>    
    ///Deserializes an xml string into an object    
    /// </summary>    
    /// <param name="objectType"></param>    
    /// <param name="serializedString"></param>    
    /// <returns></returns>    
    public static object Deserialize(System.Type objectType, string serializedString)
    {
        object deserializedObject = new object();
        XmlSerializer serializer = new XmlSerializer(objectType);

        TextReader textReader = new StringReader(serializedString);
        XmlReaderSettings settings = new XmlReaderSettings();
        // With XmlResolver set to null, the reader fetches no external resources named in the XML.
        settings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(textReader, settings);
        // XmlSerializer throws InvalidOperationException when the text does not match objectType.
        deserializedObject = serializer.Deserialize(xmlReader);
        xmlReader.Close();
        textReader.Close();

        textReader = null;
        serializer = null;

        return deserializedObject;
    }
}
