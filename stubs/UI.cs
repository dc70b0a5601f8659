// A stand-in for Unity's UI (UnityEngine.UI) and 2D pixel camera (UnityEngine.U2D), not Unity itself.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.U2D
{
    public class PixelPerfectCamera : Behaviour
    {
        public int assetsPPU { get; set; } = 16;

        /// <summary>
        /// Snaps x and y to the grid of assetsPPU pixels a unit.
        /// </summary>
        public Vector3 RoundToPixel(Vector3 position) =>
            new(MathF.Round(position.x * assetsPPU) / assetsPPU, MathF.Round(position.y * assetsPPU) / assetsPPU, position.z);
    }
}
