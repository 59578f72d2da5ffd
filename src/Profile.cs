/*
 * Stores the user's identity and account state as an XML-serializable record that _PGS saves and
 * restores under one fixed key. The constructor fills in defaults: empty names, email and IDs, an
 * unverified, logged-out Android profile with ads on, and a creation time in UTC. While EMailID
 * stays empty, the player-progress key that _PGS builds from it is empty too.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
public class Profile
{
    #region Instance Variable
    [XmlAttribute("ID")]
    public string UserID;

    public string FirstName;
    public string LastName;

    [XmlElement("EMail")]
    public string EMailID;

    [XmlAttribute("Created On")]
    public string CreateTime;

    [XmlAttribute("Last Paly")]
    public string LastPlayTime;

    [XmlAttribute("Last Login")]
    public string LastLoginTime;

    [XmlElement("Registered As")]
    public string RegType;
    public string IsVerified;

    [XmlElement("Registered From")]
    public string OS;
    public string Status;
    public string PhotoPath;
    public string PhotoUrl;

    public List<string> UniqueIDs;

    public bool IsPhotoDownloaded;
    public bool IsDownloaded;
    public bool isShowAds;
    #endregion Instance Variable

    #region Public Function
    public Profile()
    {
        SetDefault();
    }
    private void SetDefault()
    {
        UserID = string.Empty;
        FirstName = string.Empty;
        LastName = string.Empty;
        EMailID = string.Empty;
        // Formats the time as day, abbreviated month name, year and 24-hour time; no culture is
        // passed, so the month name follows the current culture.
        CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
        LastPlayTime = string.Empty; 
        RegType = string.Empty;
        IsVerified = "No";
        UniqueIDs = new List<string>();
        // _PGS.Start skips the login form only when Status reads LOGIN in any case, so a new
        // profile starts at the form.
        Status = "logout";
        IsDownloaded = false;
        isShowAds = true;
        OS = "Android";
    }

    #endregion Public Function
}
