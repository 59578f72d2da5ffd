#region Namespaces

using System;
using IxlaVel.Gaming.Engine;
using UnityEngine;

#endregion

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Music wheel rotation.
	/// </summary>
	public abstract class _MusicWheelRotation : MonoBehaviour
	{
	
		/// <summary>
		/// The display text.
		/// </summary>
		public string DisplayText = string.Empty;

		/// <summary>
		/// The tracker wheel.
		/// </summary>
		private MusicWheel trackerWheel;

		/// <summary>
		/// The bound degres.
		/// </summary>
		public int BoundDegres = 90;

		/// <summary>
		/// The max parts.
		/// </summary>
		public int MaxParts = 30;

		/// <summary>
		/// The rect touch area.
		/// </summary>
		private Rect rectTouchArea;

		/// <summary>
		/// The cam GU.
		/// </summary>
		private Camera camGUI;

		/// <summary>
		/// The center.
		/// </summary>
		private Vector2 center;

		/// <summary>
		/// The center top dir.
		/// </summary>
		private Vector2 centerTopDir;

		/// <summary>
		/// The ring offset.
		/// </summary>
		private GameObject ringOffset;

		/// <summary>
		/// The slider ring.
		/// </summary>
		private GameObject sliderRing;

		/// <summary>
		/// The text object.
		/// </summary>
		private GameObject textObject;

		/// <summary>
		/// The is display value.
		/// </summary>
		public bool IsDisplayValue;

		/// <summary>
		/// The value.
		/// </summary>
		public float Value;

		/// <summary>
		/// The text.
		/// </summary>
		private TextMesh text;

		/// <summary>
		/// The name of the object.
		/// </summary>
		private string objectName;

		/// <summary>
		/// The rotation direction.
		/// </summary>
		private RotaionDirection rotationDirection;

		/// <summary>
		/// The slider ring data.
		/// </summary>
		private TextZero sliderRingData;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake()
		{

			objectName = this.gameObject.name;

			// The children are looked up by path under this object's own name, so they must be
			// named exactly RingOffset, SliderRing and Text. This lookup runs in Awake so the
			// objects exist before Start uses them.
			ringOffset = GameObject.Find(objectName + @"/RingOffset");
			sliderRing = GameObject.Find(objectName + @"/SliderRing");
			textObject = GameObject.Find(objectName + @"/Text");
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{

			//Init touch gui manager
			this.camGUI = GameObject.FindWithTag("GUICamera").GetComponent<Camera>();
			// A camera tagged "GUICamera" must exist, or this line throws.
			this.rectTouchArea = GameEngine.GetBoundingRect(sliderRing.transform, this.camGUI);
			this.trackerWheel = new MusicWheel(this.transform.eulerAngles.z, ringOffset, sliderRing, this.MaxParts, this.BoundDegres, this.rectTouchArea);
			this.text = this.textObject.GetComponent<TextMesh>();
			// Value is a percentage (0 to 100). The wheel works in 0 to 1.
			this.trackerWheel.SetOffset(this.Value / 100);

		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			//Keep updated command data
			this.rectTouchArea = (GameEngine.GetBoundingRect(sliderRing.transform, this.camGUI));

			// The rect is rebuilt every frame because the ring can move on screen. The wheel
			// reacts only while the press falls inside it.
			if (this.rectTouchArea.Contains(_IxlaVelInput.TouchPressed)) {

				this.trackerWheel.TouchArea = this.rectTouchArea;
				this.Value = (Mathf.RoundToInt(this.trackerWheel.SetOffset(_IxlaVelInput.TouchPressed) * 100));

			}

			if(this.IsDisplayValue) {
				
				this.text.text = this.DisplayText + "\n" + this.Value;
			} else {

				this.text.text = this.DisplayText;
			}
		}


		/// <summary>
		/// Expects a percentage and stores the clamped, rounded result. Start must already have
		/// run, because that is where trackerWheel is created.
		/// </summary>
		public void SetValue(float value)
		{

			this.Value = Mathf.RoundToInt(this.trackerWheel.SetOffset(value / 100) * 100);
		}
	}
}
