/*
 * Shows a modal message box in front of the GUI camera and reports which button was pressed. A
 * static Show call stores the caller, the callback name, the style and two offsets in static
 * fields, then creates a fresh GameObject carrying a MessageBox and sets its text. Awake adds the
 * mesh, renderer and input components and creates the text object. Start loads the background and
 * the tint, places the box and its text on layer 28, then builds and lays out the buttons for the
 * stored style. A button's press calls GetResult, which destroys the box and sends the result by
 * name to the stored caller.
 */
using System.Collections.Generic;
using UnityEngine;
namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Abstract base for the global MessageBox class at the end of this file; Instance and Show add
    /// and look up that derived component.
    /// </summary>
    public abstract class _MessageBox : MonoBehaviour
    {
        Mesh meshSessageType;
        Material materialMessageType;
        MeshFilter meshFilter;
        GameObject tempGameObject;
        Font fontMessage;
        Camera guiCam;
        GameObject gameObjectText;
        Vector3 messagePosition;
        List<GameObject> buttons = new List<GameObject>();
        /// <summary>
        /// Static, so it holds whatever the latest Show set; CrateButtons reads it in Start to pick
        /// which buttons to build.
        /// </summary>
        static MessageBoxStyle messageBoxStyle = MessageBoxStyle.YesOkNo;
        /// <summary>
        /// Added to the text's local position in Start; a Vector2 passed to Show becomes this
        /// Vector3 with z = 0.
        /// </summary>
        public static Vector3 MessageOffset;
        /// <summary>
        /// Added to the box's world position in Start, after the box is placed relative to the
        /// camera.
        /// </summary>
        static Vector3 messageBoxOffsetFromScreen;
        float xPositions;
        int currentButtonNo;
        float leftSideButtons;
        int noOfButtons;
        Vector3 buttonPosition;
        public string Message = string.Empty;
        public Color FontColor = Color.white;

        /// <summary>
        /// Applied as world euler angles, so the label is turned 180 degrees about y regardless of
        /// the box's own rotation.
        /// </summary>
        public Vector3 TextRotation = new Vector3(0f, 180, 0f);

        /// <summary>
        /// Set by Show just before Instance is read, so each new box gets the name generated for
        /// it.
        /// </summary>
        static string messageBoxName;
        private static MessageBox instance;
        public static MessageBox Instance
        {
            get
            {
                // Every read creates another GameObject and MessageBox; nothing is cached, which
                // is why Show reads Instance once and then uses the field.
                instance = new GameObject(messageBoxName).AddComponent<MessageBox>();
                return instance;
            }
        }
        GameObject messageBackTint;
        /// <summary>
        /// Shared by all boxes: GetResult sends to whichever sender and action the most recent Show
        /// stored.
        /// </summary>
        static Component caller;
        static string callBackFunction;


        /// <summary>
        /// Runs inside AddComponent, before Show assigns Message, so this only sets up components
        /// and the unparented text object.
        /// </summary>
        void Awake()
        {
            gameObject.AddComponent(typeof(MeshFilter));
            gameObject.AddComponent(typeof(MeshRenderer));
            gameObject.AddComponent(typeof(IxlaVelInputMBox));

            gameObjectText = new GameObject("Message", typeof(TextMesh), typeof(MeshRenderer));

            // Same layer that Start gives the box and its children and that each button gives
            // itself.
            gameObjectText.layer = 28;

            fontMessage = new Font();
        }

        void Start()
        {
            // Requires an object tagged GUICamera; if none exists, FindWithTag returns null and
            // this line throws.
            guiCam = GameObject.FindWithTag("GUICamera").GetComponent<Camera>();
            buttons = new List<GameObject>();

            // Puts the box at the camera's position moved 3 units along negative z, then shifts it
            // by the offset stored by Show.
            transform.position = new Vector3(0.0f, 0.0f, -3.0f) + guiCam.transform.position;
            transform.position += messageBoxOffsetFromScreen;

            meshFilter = gameObject.GetComponent<MeshFilter>();
            GetComponent<Renderer>().material = Resources.Load("_Models/UI/Comman/Materials/uiMatMessageBackground") as Material;

            // Instantiates the shared model only to take the mesh of its first child MeshFilter,
            // then destroys the copy at once; buttons take the second one.
            tempGameObject = Instantiate((Resources.Load("_Models/UI/Comman/uiMesMassgae"))) as GameObject;
            meshFilter.mesh = tempGameObject.GetComponentsInChildren<MeshFilter>()[0].mesh;
            DestroyImmediate(tempGameObject);
            fontMessage = (Font)Resources.Load("Fonts/Message");

            // The tint becomes a child half a unit toward negative z and is scaled 100 by 100, so
            // it reaches far beyond the box.
            messageBackTint = Instantiate((Resources.Load("Prefabs/Engine/TintScreen"))) as GameObject;
            messageBackTint.transform.parent = transform;
            messageBackTint.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            messageBackTint.transform.localScale = new Vector3(100f, 100f, 0f);

            gameObject.layer = 28;
            // GetComponentsInChildren includes the box itself, so the box and the tint are set
            // here; the text was set in Awake and buttons set their own layer.
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = 28;
            }

            // Half the background mesh's bounds in x and y at z 0.15; for example, bounds 4 by 2
            // give (2, 1, 0.15) before MessageOffset is added.
            messagePosition = new Vector3(meshFilter.mesh.bounds.size.x / 2, meshFilter.mesh.bounds.size.y / 2, 0.15f);

            gameObjectText.transform.parent = gameObject.transform;
            gameObjectText.GetComponent<TextMesh>().font = fontMessage;
            gameObjectText.GetComponent<Renderer>().material = (Material)Resources.Load("Fonts/Message", typeof(Material));
            gameObjectText.GetComponent<Renderer>().material.SetColor("_Color", this.FontColor);
            // Show assigned Message right after the component was added, and Start runs later, so
            // the text is already set here.
            gameObjectText.GetComponent<TextMesh>().text = Message;
            gameObjectText.transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
            gameObjectText.transform.localPosition = messagePosition;
            gameObjectText.transform.localPosition += MessageOffset;
            gameObjectText.transform.eulerAngles = TextRotation;


            // The buttons must exist before they can be laid out, so creation comes first.
            CrateButtons();
            SetButtonPosition();
        }

        /// <summary>
        /// Instantiating each button runs its Awake, which sets ButtonMeshFilter before
        /// SetButtonPosition reads it; Cam, Text and ButtonValue are set before the button's Start.
        /// Any style without its own case gets Yes and No.
        /// </summary>
        void CrateButtons()
        {
            switch (messageBoxStyle)
            {
                case MessageBoxStyle.Ok:
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[0].GetComponent<MessageButton>().Text = "OK";
                    buttons[0].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[0].GetComponent<MessageButton>().ButtonValue = MessageResult.Ok;
                    break;
                case MessageBoxStyle.OkCancel:
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[0].GetComponent<MessageButton>().Text = "OK";
                    buttons[0].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[0].GetComponent<MessageButton>().ButtonValue = MessageResult.Ok;
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[1].GetComponent<MessageButton>().Text = "Cancel";
                    buttons[1].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[1].GetComponent<MessageButton>().ButtonValue = MessageResult.Cancel;
                    break;
                case MessageBoxStyle.YesOkNo:
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[0].GetComponent<MessageButton>().Text = "Yes";
                    buttons[0].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[0].GetComponent<MessageButton>().ButtonValue = MessageResult.Yes;
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[1].GetComponent<MessageButton>().Text = "Ok";
                    buttons[1].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[1].GetComponent<MessageButton>().ButtonValue = MessageResult.Ok;
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[2].GetComponent<MessageButton>().Text = "No";
                    buttons[2].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[2].GetComponent<MessageButton>().ButtonValue = MessageResult.No;
                    break;
                default:
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[0].GetComponent<MessageButton>().Text = "Yes";
                    buttons[0].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[0].GetComponent<MessageButton>().ButtonValue = MessageResult.Yes;
                    buttons.Add(Instantiate((Resources.Load("Prefabs/Engine/MessageButton"))) as GameObject);
                    buttons[1].GetComponent<MessageButton>().Text = "No";
                    buttons[1].GetComponent<MessageButton>().Cam = guiCam;
                    buttons[1].GetComponent<MessageButton>().ButtonValue = MessageResult.No;
                    break;
            }
        }

        /// <summary>
        /// Each button's centre is placed below the box origin by half the box height plus half a
        /// button height. Sideways, one button stays at x = 0. Two buttons go to +w/2 and -w/2,
        /// where w is the button mesh width, so they sit side by side. Three buttons go to +w, 0
        /// and -w.
        /// </summary>
        void SetButtonPosition()
        {
            noOfButtons = buttons.Count;
            leftSideButtons = 0;

            if (noOfButtons > 1)
            {
                // Integer division: 2 or 3 buttons give 1, which makes the offsets below 1, 0 and
                // -1 in list order.
                leftSideButtons = noOfButtons / 2;
            }

            currentButtonNo = 0;
            xPositions = 1;
            foreach (GameObject button in buttons)
            {
                button.transform.parent = gameObject.transform;

                buttonPosition = new Vector3(0f, -(meshFilter.mesh.bounds.size.y / 2), 0f);
                buttonPosition -= new Vector3(0.0f, button.GetComponent<MessageButton>().ButtonMeshFilter.mesh.bounds.size.y / 2, 0);

                if (leftSideButtons != 0)
                {
                    xPositions = (leftSideButtons - currentButtonNo);
                    xPositions = Mathf.RoundToInt(xPositions);

                    if (noOfButtons == 2)
                    {
                        // With two buttons the second offset would be 0 and sit in the middle, so
                        // it becomes -1 to mirror the first.
                        xPositions = xPositions == 0 ? -1 : xPositions;
                        buttonPosition += new Vector3((button.GetComponent<MessageButton>().ButtonMeshFilter.mesh.bounds.size.x / 2) * xPositions, 0f, 0f);
                    }
                    else
                    {
                        buttonPosition += new Vector3((button.GetComponent<MessageButton>().ButtonMeshFilter.mesh.bounds.size.x) * xPositions, 0, 0);
                    }
                }

                button.transform.localPosition = buttonPosition;

                currentButtonNo++;
            }
        }

        #region SHOW_METHODS

        /// <summary>
        /// Each short overload fills in defaults and forwards to the full Show: null sender, empty
        /// action, Ok style and zero offsets. A Vector2 moves the text, a Vector3 moves the box,
        /// and without a sender no callback is made.
        /// </summary>
        public static void Show(string message, MessageBoxStyle style)
        {
            Show(null, string.Empty, message, style, Vector2.zero, Vector3.zero);
        }

        public static void Show(string message, MessageBoxStyle style, Vector3 messageBoxOffset)
        {
            Show(null, string.Empty, message, style, Vector2.zero, messageBoxOffset);
        }

        public static void Show(string message, MessageBoxStyle style, Vector2 messageOffset)
        {
            Show(null, string.Empty, message, style, messageOffset, Vector3.zero);
        }

        public static void Show(string message, MessageBoxStyle style, Vector2 messageOffset, Vector3 messageBoxOffset)
        {
            Show(null, string.Empty, message, style, messageOffset, messageBoxOffset);
        }

        public static void Show(Component sender, string action, string message)
        {
            Show(sender, action, message, MessageBoxStyle.Ok, Vector2.zero, Vector3.zero);
        }

        public static void Show(Component sender, string action, string message, Vector2 messageOffset)
        {
            Show(sender, action, message, MessageBoxStyle.Ok, messageOffset, Vector3.zero);
        }

        public static void Show(Component sender, string action, string message, Vector3 messageBoxOffset)
        {
            Show(sender, action, message, MessageBoxStyle.Ok, Vector2.zero, messageBoxOffset);
        }

        public static void Show(Component sender, string action, string message, MessageBoxStyle style)
        {
            Show(sender, action, message, style, Vector2.zero, Vector3.zero);
        }

        public static void Show(Component sender, string action, string message, MessageBoxStyle style, Vector2 messageOffset)
        {
            Show(sender, action, message, style, messageOffset, Vector3.zero);
        }

        public static void Show(Component sender, string action, string message, MessageBoxStyle style, Vector3 messageBoxOffset)
        {
            Show(sender, action, message, style, Vector2.zero, messageBoxOffset);
        }

        /// <summary>
        /// Fills every static setting before the box is created, because the new box's Start reads
        /// the style and the offsets from these fields. For example, a draw of 7 names the box
        /// "MessageBox_007".
        /// </summary>
        public static void Show(Component sender, string action, string message, MessageBoxStyle style, Vector2 messageOffset, Vector3 messageBoxOfset)
        {
            caller = sender;
            callBackFunction = action;
            messageBoxOffsetFromScreen = messageBoxOfset;
            MessageOffset = messageOffset;
            messageBoxStyle = style;
            messageBoxOffsetFromScreen = messageBoxOfset;

            // The box is named with a value from 0 to 499, so two open boxes may share a name.
            messageBoxName = "MessageBox_" + Random.Range(0, 500).ToString().PadLeft(3, '0');

            // Reading Instance here creates the box; the lines below use the field so a second box
            // isn't made.
            if (Instance == null)
            {
                return;
            }
            GameObject box = instance.gameObject;
            box.GetComponent<MessageBox>().Message = message;
            box.SetActive(true);
            // Raised for as long as a box is open; GetResult lowers it.
            GameEngine.IsMessageOn = true;
        }

        #endregion

        /// <summary>
        /// Called by name from a child button. Destroy takes effect at the end of the frame, so the
        /// callback and the flag reset below still run. The callback is skipped when the sender is
        /// null or the action is empty, and a receiver without that method is ignored.
        /// </summary>
        void GetResult(MessageResult result)
        {
            Destroy(gameObject);
            if (caller != null && callBackFunction != string.Empty)
            {
                caller.SendMessage(callBackFunction, result, SendMessageOptions.DontRequireReceiver);
            }
            GameEngine.IsMessageOn = false;
        }
    }
}

/// <summary>
/// Concrete component type that the base adds with AddComponent and looks up with GetComponent.
/// </summary>
public class MessageBox : IxlaVel.Gaming.Engine._MessageBox
{
}
