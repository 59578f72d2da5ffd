/*
 * Makes one message box button. Awake gives it the button material and the second mesh of the
 * shared model. Start takes the screen rect through the camera the box assigned and builds a
 * centred label on layer 28. Update checks each frame whether the last release point lies in that
 * rect; if so it plays a sound effect and sends its result value to the parent box's GetResult.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public abstract class _MessageButton : MonoBehaviour
    {
        /// <summary>
        /// Cam, Text and ButtonValue are assigned by the box right after Instantiate and are first
        /// read in this button's Start.
        /// </summary>
        [HideInInspector]
        public Camera Cam;
        [HideInInspector]
        public string Text;
        [HideInInspector]
        public MessageResult ButtonValue;

        /// <summary>
        /// Set in Awake; the box reads its mesh bounds to lay out the buttons.
        /// </summary>
        [HideInInspector]
        public MeshFilter ButtonMeshFilter;

        GameObject gameObjectText;
        Rect buttonRect;
        Font buttonFont;
        GameObject tempGameObject;

        [HideInInspector]
        public Vector3 TextRotation = new Vector3(0f, 180, 0f);
        [HideInInspector]
        public Color FontColor = Color.white;

        public Rect ButtonRect
        {
            get
            {
                return buttonRect;
            }
        }

        void Awake()
        {
            buttonFont = new Font();
            gameObjectText = new GameObject("Text", typeof(TextMesh), typeof(MeshRenderer));

            GetComponent<Renderer>().material = Resources.Load("_Models/UI/Comman/Materials/uiMatMessageButton") as Material;

            ButtonMeshFilter = gameObject.GetComponent<MeshFilter>();
            tempGameObject = Instantiate((Resources.Load("_Models/UI/Comman/uiMesMassgae"))) as GameObject;
            // Takes the second child MeshFilter of the model; the box background uses the first.
            ButtonMeshFilter.mesh = tempGameObject.GetComponentsInChildren<MeshFilter>()[1].mesh;
            Destroy(tempGameObject);
        }

        void Start()
        {
            // Measured once in Start, which runs after the box's SetButtonPosition has moved the
            // button, so the rect covers its final place; it isn't updated if the button moves
            // later.
            buttonRect = GameEngine.GetBoundingRect(transform, Cam);
            buttonFont = (Font)Resources.Load("Fonts/MessageButtonText");

            gameObjectText.transform.parent = gameObject.transform;
            gameObjectText.GetComponent<TextMesh>().font = buttonFont;
            gameObjectText.GetComponent<Renderer>().material = (Material)Resources.Load("Fonts/MessageButtonText", typeof(Material));
            gameObjectText.GetComponent<Renderer>().material.SetColor("_Color", this.FontColor);
            gameObjectText.GetComponent<TextMesh>().text = Text;
            gameObjectText.GetComponent<TextMesh>().alignment = TextAlignment.Center;
            gameObjectText.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            gameObjectText.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
            gameObjectText.transform.localPosition = new Vector3(0f, 0f, 0.25f);
            gameObjectText.transform.eulerAngles = TextRotation;

            gameObject.layer = 28;
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = 28;
            }
        }

        void Update()
        {
            if (buttonRect.Contains(_IxlaVelInputMBox.TouchUp))
            {
                _SFXController.AudioPlaySFX(1);
                // Goes to the parent, which must be the box, since the box's GetResult closes it
                // and forwards the value.
                transform.parent.SendMessage("GetResult", ButtonValue, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

/// <summary>
/// Concrete component type that the box instantiates from a prefab and looks up with GetComponent.
/// </summary>
public class MessageButton : IxlaVel.Gaming.Engine._MessageButton
{
}
