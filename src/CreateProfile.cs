/*
 * Drives a sign-up and login form built from 3D TextMesh fields, edited through the on-screen
 * keyboard in Update each frame. A tap is raycast from ProfileCam. It first commits whatever field
 * was being edited, putting back placeholder text and material if that field was left empty. It
 * then clears every edit flag and, if the hit collider's name matches a field background, focuses
 * that field and opens the keyboard. While a flag is set, that field's block copies the keyboard
 * text into the matching static string, caps its length and draws it with a blinking cursor,
 * masking passwords with asterisks; focusing also raises the form toward a camera offset, and it
 * eases back to zero once the keyboard closes.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;
using System;

public class CreateProfile : MonoBehaviour
{
    /// <summary>
    /// Static, so these values belong to the class and are shared by every instance. Both email
    /// fields write EMailID, and the sign-up and login password fields both write Password, so the
    /// last field edited wins.
    /// </summary>
    public static string FirstName = string.Empty, LastName = string.Empty, EMailID = string.Empty, Password = string.Empty, RetypePassword = string.Empty;
    public Camera ProfileCam;
    /// <summary>
    /// Each field shows either its placeholder with FontMat[0] or entered text with FontMat[1]. The
    /// placeholder strings are compared literally when a field is focused, so changing one means
    /// changing it in the tap handler, the switch and the done block alike.
    /// </summary>
    public TextMesh FirstNameSU, LastNameSU, EMailIDSU, PasswordSU, RetypePasswordSU, EMailIDLI, PasswordLI;
    /// <summary>
    /// Index 0 goes with placeholder text and index 1 with typed text, so the array needs at least
    /// two entries.
    /// </summary>
    public Material[] FontMat;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// At most one is true at a time: the tap handler clears all seven before setting one, and each
    /// done block clears its own. A flag is only set right after OSKeyboard is opened, which the
    /// input blocks rely on when they read the keyboard.
    /// </summary>
    private bool isFirstNameSU, isLastNameSU, isEMailIDSU, isPasswordSU, isRetypePasswordSU, isEMailIDLI, isPasswordLI;
    /// <summary>
    /// Time of the last cursor toggle; reset on every focus so the cursor starts a fresh blink
    /// phase.
    /// </summary>
    private DateTime cursorDateTime;
    private bool isCursor;
    /// <summary>
    /// Static and replaced on every focus, so only the most recently opened keyboard is ever read.
    /// </summary>
    public static TouchScreenKeyboard OSKeyboard;
    /// <summary>
    /// While true, Update eases the form toward camYOffset; while false, it eases the form back
    /// toward local y 0.
    /// </summary>
    public static bool IsMoveScreen = false;
    /// <summary>
    /// Target local y for the form while the keyboard is up, picked per field when that field is
    /// focused.
    /// </summary>
    private float camYOffset;
    /// <summary>
    /// Asterisk string for whichever password field is being edited. Only one field uses it at a
    /// time, and the tap handler reads it to tell whether anything was typed before clearing it.
    /// </summary>
    private string passwordMask = string.Empty;

    private void Start()
    {
        // The text is revealed as the user enters the text.  
        TouchScreenKeyboard.hideInput = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Without UI access the whole frame is skipped, so no tap is handled, the form does not
        // move, the cursor does not blink and no keyboard text is read.
        if (!IxlaVel.Gaming.Engine._PGS.IsUIAccess)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Only colliders within 100 units along the tap ray count; a miss leaves the focused
            // field and its flag as they are.
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100))
            {
                // The name of the hit collider's GameObject selects the field in the switch below.
                string tapButtonName = hit.collider.name;
                // A hit commits the password field being edited: the mask is shown without the
                // cursor, or the eight-asterisk placeholder returns if nothing was typed. This has
                // to run before the flags are cleared, since they are what say which field was
                // active.
                if (isPasswordSU)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        PasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                        PasswordSU.text = "********";
                    }
                    else
                    {
                        PasswordSU.text = passwordMask;
                    }

                    passwordMask = string.Empty;
                }
                if (isRetypePasswordSU)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        RetypePasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                        RetypePasswordSU.text = "********";
                    }
                    else
                    {
                        RetypePasswordSU.text = passwordMask;
                    }

                    passwordMask = string.Empty;
                }
                if (isPasswordLI)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        PasswordLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
                        PasswordLI.text = "********";
                    }
                    else
                    {
                        PasswordLI.text = passwordMask;
                    }

                    passwordMask = string.Empty;
                }

                // Name and email fields may still end in the blinking cursor, so it is trimmed
                // from both ends, and a field left empty gets its placeholder and placeholder
                // material back. These steps run on every hit, whether or not that field was the
                // one focused.
                FirstNameSU.text = FirstNameSU.text.Trim(IxlaVel.Gaming.Engine._PGS.Cursor);
                if (string.IsNullOrEmpty(FirstNameSU.text))
                {
                    FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    FirstNameSU.text = "FIRST NAME";
                }
                LastNameSU.text = LastNameSU.text.Trim(IxlaVel.Gaming.Engine._PGS.Cursor);
                if (string.IsNullOrEmpty(LastNameSU.text))
                {
                    LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    LastNameSU.text = "LAST NAME";
                }
                EMailIDLI.text = EMailIDLI.text.Trim(IxlaVel.Gaming.Engine._PGS.Cursor);
                if (string.IsNullOrEmpty(EMailIDLI.text))
                {
                    EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    EMailIDLI.text = "VALID EMAIL ID";
                }
                EMailIDSU.text = EMailIDSU.text.Trim(IxlaVel.Gaming.Engine._PGS.Cursor);
                if (string.IsNullOrEmpty(EMailIDSU.text))
                {
                    EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    EMailIDSU.text = "VALID EMAIL ID";
                }

                #region Added 3-June-14
                // Every flag is cleared before focusing, so a tap on anything that is not a field
                // background leaves no field in edit mode.
                isFirstNameSU = false;
                isLastNameSU = false;
                isEMailIDSU = false;
                isPasswordSU = false;
                isRetypePasswordSU = false;
                isPasswordLI = false;
                isEMailIDLI = false;
                #endregion

                switch (tapButtonName)
                {
                    // Each case plays the touch sound, restarts the blink timer, sets its flag,
                    // opens a keyboard and picks the camera offset. Open's boolean arguments are
                    // autocorrection, multiline, secure and alert: the name fields open
                    // non-secure, while the email and password fields open secure.
                    case "BGFName":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isFirstNameSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        // The keyboard starts empty when the field shows its placeholder and
                        // otherwise with the field's text, so editing continues from what was
                        // typed; the chained assignment sets the static string and the keyboard
                        // text together.
                        if (FirstNameSU.text == "FIRST NAME")
                        {
                            OSKeyboard.text = FirstName = string.Empty;
                        }
                        else
                        {
                            OSKeyboard.text = FirstName = FirstNameSU.text;
                        }
                        FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        IsMoveScreen = true;
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        break;
                    case "BGLName":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isLastNameSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (LastNameSU.text == "LAST NAME")
                        {
                            OSKeyboard.text = LastName = string.Empty;
                        }
                        else
                        {
                            OSKeyboard.text = LastName = LastNameSU.text;
                        }
                        LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        IsMoveScreen = true;
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        break;
                    case "BGEMail":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        //TouchScreenKeyboardType.Default = The default keyboard layout, allowing input of any character by switching between different layouts.
                        //TouchScreenKeyboardType.ASCIICapable = An English keyboard layout, button to switch remains available.
                        //TouchScreenKeyboardType.NumbersAndPunctuation = An English keyboard layout numbers and punctuation.
                        //TouchScreenKeyboardType.URL = An English keyboard layout with slash, dot and .com buttons.
                        //TouchScreenKeyboardType.NumberPad = A phone style 0-9 keypad.
                        //TouchScreenKeyboardType.PhonePad = A 0-9 keypad with * and # buttons
                        //TouchScreenKeyboardType.NamePhonePad = Like PhonePad, but allowing switching between numbers to namekeyboard.
                        //TouchScreenKeyboardType.EmailAddress = Like Default keypad, but adds an @ button.
                        cursorDateTime = DateTime.UtcNow;
                        isEMailIDSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);
                        if (EMailIDSU.text == "VALID EMAIL ID")
                        {
                            OSKeyboard.text = EMailID = string.Empty;
                        }
                        else
                        {
                            OSKeyboard.text = EMailID = EMailIDSU.text;
                        }
                        EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        // The sign-up email and both sign-up password fields rise to CamYKeyboard
                        // minus CamYOffsetKeyboard, while the name and login fields use
                        // CamYKeyboard alone.
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard;
                        IsMoveScreen = true;
                        break;
                    case "BGPassword":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isPasswordSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        // Password fields are never prefilled: the keyboard opens empty and the
                        // field is blanked, so focusing one starts that password over.
                        PasswordSU.text = string.Empty;
                        PasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        IsMoveScreen = true;
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard;
                        break;
                    case "BGRetypePassword":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isRetypePasswordSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        RetypePasswordSU.text = string.Empty;
                        RetypePasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        IsMoveScreen = true;
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard;
                        break;
                    case "BGEMailLI":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isEMailIDLI = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);
                        if (EMailIDLI.text == "VALID EMAIL ID")
                        {
                            OSKeyboard.text = EMailID = string.Empty;
                        }
                        else
                        {
                            OSKeyboard.text = EMailID = EMailIDLI.text;
                        }                        
                        EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        IsMoveScreen = true;
                        break;
                    case "BGPasswordLI":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isPasswordLI = true;
                        OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordLI.text = string.Empty;
                        PasswordLI.gameObject.GetComponent<Renderer>().material = FontMat[1];
                        IsMoveScreen = true;
                        this.camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        break;
                    // An unmatched name only leaves every field unfocused after the commit steps
                    // above.
                    default:
                        break;
                }
            }
        }

        #region Update - Screen Move
        if (IsMoveScreen)
        {
            // Lerp with 0.2 closes a fifth of the remaining gap each frame. From y 0 toward a
            // target of 10 the form goes to 2, then 3.6, then 4.88, approaching the target without
            // snapping to it.
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, this.camYOffset, 0.2f), transform.localPosition.z);
        }
        else if (!IsMoveScreen)
        {
            // Easing back only runs while y is not exactly 0.
            if (transform.localPosition.y != 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 0, 0.2f), transform.localPosition.z);
            }
        }
        #endregion

        #region Update - Datetime
        // Flips the cursor each time CURSOR_SPEED seconds have passed since the last flip, so one
        // full on-and-off cycle takes twice that long.
        if (cursorDateTime.AddSeconds(IxlaVel.Gaming.Engine._PGS.CURSOR_SPEED) < DateTime.UtcNow)
        {
            isCursor = !isCursor;
            cursorDateTime = DateTime.UtcNow;
        }
        #endregion

        #region Get user input - FirstName
        // While the keyboard is up, the field is left-aligned and its text is rebuilt every frame
        // from the keyboard text.
        if (isFirstNameSU && OSKeyboard.active)
        {
            FirstNameSU.alignment = TextAlignment.Left;
            FirstNameSU.anchor = TextAnchor.MiddleLeft;

            // The cut is applied to the keyboard's own text, so input cannot grow past 18
            // characters; a 20-character entry keeps its first 18.
            if (OSKeyboard.text.Length > 18)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 18);
            }

            FirstNameSU.GetComponent<Renderer>().material = FontMat[1];
            FirstName = OSKeyboard.text;

            // The cursor is appended only for display during the visible half of the blink;
            // FirstName itself never contains it.
            if (!isCursor)
            {
                FirstNameSU.text = FirstName;
            }
            else
            {
                FirstNameSU.text = FirstName + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        // On confirm, the field shows the final text without the cursor and the form starts easing
        // back; an empty result restores the placeholder and its material.
        if (isFirstNameSU && OSKeyboard.done)
        {
            string typedText = OSKeyboard.text;
            FirstNameSU.text = typedText;
            FirstName = typedText;
            isFirstNameSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                FirstNameSU.text = "FIRST NAME";
                FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Get user input - LastName
        // Same steps as the first name, for the last name, with the same 18-character cap.
        if (isLastNameSU && OSKeyboard.active)
        {
            LastNameSU.alignment = TextAlignment.Left;
            LastNameSU.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 18)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 18);
            }

            LastNameSU.GetComponent<Renderer>().material = FontMat[1];
            LastName = OSKeyboard.text;

            if (!isCursor)
            {
                LastNameSU.text = LastName;
            }
            else
            {
                LastNameSU.text = LastName + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isLastNameSU && OSKeyboard.done)
        {
            string typedText = OSKeyboard.text;
            LastNameSU.text = typedText;
            LastName = typedText;
            isLastNameSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                LastNameSU.text = "LAST NAME";
                LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Get user input - Email SignUp
        // Email fields cap input at 50 characters; otherwise the steps match the name fields.
        if (isEMailIDSU && OSKeyboard.active)
        {
            EMailIDSU.alignment = TextAlignment.Left;
            EMailIDSU.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 50)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 50);
            }

            EMailIDSU.GetComponent<Renderer>().material = FontMat[1];
            EMailID = OSKeyboard.text;

            if (!isCursor)
            {
                EMailIDSU.text = EMailID;
            }
            else
            {
                EMailIDSU.text = EMailID + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isEMailIDSU && OSKeyboard.done)
        {
            string typedText = OSKeyboard.text;
            EMailIDSU.text = typedText;
            EMailID = typedText;
            isEMailIDSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                EMailIDSU.text = "VALID EMAIL ID";
                EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Get user input - Password SignUp
        if (isPasswordSU && OSKeyboard.active)
        {
            PasswordSU.alignment = TextAlignment.Left;
            PasswordSU.anchor = TextAnchor.MiddleLeft;

            // Passwords are capped at 15 characters. Password holds the real text, while the field
            // only ever shows one asterisk per character.
            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }
            Password = OSKeyboard.text;
            PasswordSU.text = string.Empty;

            passwordMask = string.Empty;
            // Typing "abc" builds "***", which is shown with the cursor appended during the
            // visible half of the blink.
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                passwordMask += "*";
            }

            if (!isCursor)
            {
                PasswordSU.text = passwordMask;
            }
            else
            {
                PasswordSU.text = passwordMask + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        // The field shows the mask of the final text, without the cursor.
        if (isPasswordSU && OSKeyboard.done)
        {
            // An empty entry brings back the eight-asterisk placeholder with FontMat[0], so an
            // empty field and a typed one differ by material as well as text.
            Password = OSKeyboard.text;
            isPasswordSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                PasswordSU.text = "********";
                PasswordSU.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                PasswordSU.text = new string('*', OSKeyboard.text.Length);
                PasswordSU.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Get user input - RetypePassword SignUp
        // Same masking as the sign-up password, writing RetypePassword instead of Password.
        if (isRetypePasswordSU && OSKeyboard.active)
        {
            RetypePasswordSU.alignment = TextAlignment.Left;
            RetypePasswordSU.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }
            RetypePassword = OSKeyboard.text;
            RetypePasswordSU.text = string.Empty;

            passwordMask = string.Empty;
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                passwordMask += "*";
            }

            if (!isCursor)
            {
                RetypePasswordSU.text = passwordMask;
            }
            else
            {
                RetypePasswordSU.text = passwordMask + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isRetypePasswordSU && OSKeyboard.done)
        {
            RetypePassword = OSKeyboard.text;
            isRetypePasswordSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                RetypePasswordSU.text = "********";
                RetypePasswordSU.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                RetypePasswordSU.text = new string('*', OSKeyboard.text.Length);
                RetypePasswordSU.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Get user input - Email Login
        // The login email writes the same static EMailID as the sign-up email field.
        if (isEMailIDLI && OSKeyboard.active)
        {
            EMailIDLI.alignment = TextAlignment.Left;
            EMailIDLI.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 50)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 50);
            }

            EMailIDLI.GetComponent<Renderer>().material = FontMat[1];
            EMailIDLI.text = EMailID = OSKeyboard.text;

            if (!isCursor)
            {
                EMailIDLI.text = EMailID;
            }
            else
            {
                EMailIDLI.text = EMailID + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isEMailIDLI && OSKeyboard.done)
        {
            string typedText = OSKeyboard.text;
            EMailIDLI.text = typedText;
            EMailID = typedText;
            isEMailIDLI = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                EMailIDLI.text = "VALID EMAIL ID";
                EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Get user input - Password Login
        // The login password writes the same static Password as the sign-up password field, under
        // the same 15-character cap.
        if (isPasswordLI && OSKeyboard.active)
        {
            PasswordLI.alignment = TextAlignment.Left;
            PasswordLI.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }
            Password = OSKeyboard.text;
            PasswordLI.text = string.Empty;
            
            passwordMask = string.Empty;
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                passwordMask += "*";
            }

            if (!isCursor)
            {
                PasswordLI.text = passwordMask;
            }
            else
            {
                PasswordLI.text = passwordMask + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        // Done commits the same way as the sign-up password: real text in Password and only
        // asterisks on screen.
        if (isPasswordLI && OSKeyboard.done)
        {
            Password = OSKeyboard.text;
            isPasswordLI = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                PasswordLI.text = "********";
                PasswordLI.GetComponent<Renderer>().material = FontMat[0];
            }
            else
            {
                PasswordLI.text = new string('*', OSKeyboard.text.Length);
                PasswordLI.GetComponent<Renderer>().material = FontMat[1];
            }
        }
        #endregion

        #region Screen move
        // However the keyboard goes away, this stops the form's raise; the null check covers
        // frames before any field has been focused.
        if (OSKeyboard != null && !OSKeyboard.active)
        {
            IsMoveScreen = false;
        }
        #endregion
    }
}
