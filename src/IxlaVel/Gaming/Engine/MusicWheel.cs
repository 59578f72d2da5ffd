#region Namespaces

using System;

using UnityEngine;

#endregion

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Music wheel.
	/// </summary>
	[Serializable]
	public class MusicWheel
	{

		/// <summary>
		/// The max set.
		/// </summary>
		private int maxSet;

		/// <summary>
		/// The center.
		/// </summary>
		private Vector2 center = Vector2.zero;

		/// <summary>
		/// The materail.
		/// </summary>
		private Material materail;

		/// <summary>
		/// The touch top direction.
		/// </summary>
		private Vector2 touchTopDirection = Vector2.zero;

		/// <summary>
		/// The texture offset value.
		/// </summary>
		private Vector2 textureOffsetValue;

		/// <summary>
		/// The rect.
		/// </summary>
		private Rect rect;

		/// <summary>
		/// The rect cam.
		/// </summary>
		private Camera rectCam;

		/// <summary>
		/// The offset slider.
		/// </summary>
		private Transform offsetSlider;

		/// <summary>
		/// The slider ring.
		/// </summary>
		private GameObject sliderRing;

		/// <summary>
		/// The touch angle.
		/// </summary>
		private float touchAngle;

		/// <summary>
		/// The clampes value.
		/// </summary>
		private float clamped = 0f;

		/// <summary>
		/// The clamped value set.
		/// </summary>
		private float clampedValueSet = 0f;

		/// <summary>
		/// The offset value.
		/// </summary>
		private float offsetValue = 0f;

		/// <summary>
		/// The bound angle.
		/// </summary>
		private int boundAngle = 30;

		/// <summary>
		/// The centre touch.
		/// </summary>
		private Vector2 centreTouch;

		/// <summary>
		/// The rotation value.
		/// </summary>
		private float rotationValue;

		/// <summary>
		/// The parent angle offset.
		/// </summary>
		private float parentAngleOffset;

		/// <summary>
		/// The rotationmode.
		/// </summary>
		private RotaionDirection rotationmode;

		/// <summary>
		/// The new angle offset.
		/// </summary>
		private float newAngleOffset;

		/// <summary>
		/// The last angle.
		/// </summary>
		private float lastAngle;

		/// <summary>
		/// Initializes a new instance of the <see cref="IxlaVel.Gaming.Engine.MusicWheel"/> class.
		/// </summary>
		/// <param name="parentAngle">Parent angle.</param>
		/// <param name="slider">Slider.</param>
		/// <param name="maxOffsetValue">Max offset value.</param>
		/// <param name="touchRect">Touch rect.</param>
		public MusicWheel(float parentAngle, GameObject offsetRing, GameObject slider, int maxOffsetValue, int boundAngle, Rect touchRect)
		{
			// offsetRing must have a Renderer. Reading .material gives this renderer its own
			// material instance, so the texture offset set later affects only this ring.
			this.maxSet = maxOffsetValue;
			this.offsetSlider = offsetRing.transform;
			this.rect = touchRect;
			this.boundAngle = boundAngle;
			this.parentAngleOffset = parentAngle;
			this.sliderRing = slider;
			// This must run after rect is assigned, because it derives the centre and reference
			// direction from it.
			CalculateRectTopDirection();
			this.materail = offsetSlider.GetComponent<Renderer>().material;
			this.textureOffsetValue = Vector2.zero;

			// calculate position;
			this.clamped = 360 - this.boundAngle;

			// The usable arc is the full circle minus the bound angle. Example: a bound of 90
			// gives a 270 degree arc, and with maxSet 30 the full texture offset is 270 * 30 / 360
			// = 22.5.
			this.clampedValueSet = this.clamped * this.maxSet / 360;
		}

		/// <summary>
		/// Gets or sets the rotation value.
		/// </summary>
		/// <value>The rotation value.</value>
		public float RotationValue {
			get { 
				return this.rotationValue; 
			}
            set {
				this.rotationValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the rotation mode.
		/// </summary>
		/// <value>The rotation mode.</value>
		public RotaionDirection RotationMode {
			get { 
				return this.rotationmode; 
			}
			set {
				this.rotationmode = value;
			}
		}

		/// <summary>
		/// Gets or sets the touch area.
		/// </summary>
		/// <value>The touch area.</value>
		public Rect TouchArea {
			get { 
				return this.rect; 
			}
			set {
				this.rect = value;
				// The centre and reference direction depend on the rect, so they are recomputed
				// whenever the touch area changes.
				this.CalculateRectTopDirection();
			}
		}
		
		/// <summary>
		/// Calculates the rect top direction.
		/// </summary>
		private void CalculateRectTopDirection()
		{
			// The reference vector points from the rect centre to the midpoint of the edge at
			// rect.y. Touch angles are measured from this vector.
			center = new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
			touchTopDirection.y = rect.y;
			touchTopDirection.x = center.x;
			
			//Calculate value
			touchTopDirection -= center;
		}

		/// <summary>
		/// Sets the offset.
		/// </summary>
		/// <returns>The offset.</returns>
		/// <param name="touchPos">Touch position.</param>
		public float SetOffset(Vector2 touchPos)
		{
			centreTouch = touchPos - center;
			// Vector2.Angle is unsigned (0 to 180). Flipping for negative x stretches the result
			// across the whole 0 to 360 circle.
			touchAngle = Vector2.Angle(touchTopDirection, centreTouch);
			if (centreTouch.x < 0) {

				touchAngle = 360 - touchAngle;
			}
			
			// Subtracting the parent rotation can make the angle negative. One wrap is enough
			// while the offset stays within 0 to 360.
			touchAngle -= parentAngleOffset; // special case to adjust parent rotation
			
			if (touchAngle < 0) {

				touchAngle = 360 + touchAngle;
			}

			lastAngle = this.rotationValue/clamped;

			newAngleOffset = touchAngle - lastAngle;
            sliderRing.transform.eulerAngles = new Vector3(0,0, newAngleOffset);

            // The angle is normalised over the usable arc, and touches inside the bound region
            // clamp to 1. Example: with a 270 degree arc, 135 gives 0.5 and 300 gives 1.
            this.rotationValue = Mathf.Clamp01(touchAngle / this.clamped);

			this.setRingBar();
			
			return this.rotationValue;
		}

		/// <summary>
		/// Sets the offset.
		/// </summary>
		/// <returns>The offset.</returns>
		/// <param name="rotaion01">Rotaion01.</param>
		public float SetOffset(float rotaion01)
		{
			// Input outside 0 to 1 is clamped, so the ring cannot be driven past either end.
			this.rotationValue = Mathf.Clamp01(rotaion01);
            
			this.setRingBar();
			
			return this.rotationValue;
		}

		/// <summary>
		/// Sets the ring bar.
		/// </summary>
		private void setRingBar()
		{

			// sliderRing must carry a TextZero component. The direction is decided by comparing
			// against the previous offset before it is overwritten. An unchanged offset leaves the
			// mode as it was.
			offsetValue = this.rotationValue * clampedValueSet;

			if (textureOffsetValue.x > offsetValue) {
				
				sliderRing.GetComponent<IxlaVel.Gaming.Engine.TextZero>().RotationMode = RotaionDirection.Reverse;
				
			} else if (textureOffsetValue.x < offsetValue) {
				
				sliderRing.GetComponent<IxlaVel.Gaming.Engine.TextZero>().RotationMode = RotaionDirection.Forward;
			}
			
			textureOffsetValue.x = offsetValue;
			materail.mainTextureOffset = textureOffsetValue;
		}
	}
}
