using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Sits on a music wheel's SliderRing and holds the direction the ring last turned.
    /// </summary>
    public class TextZero : MonoBehaviour
    {
        public RotaionDirection RotationMode { get; set; }
    }
}
