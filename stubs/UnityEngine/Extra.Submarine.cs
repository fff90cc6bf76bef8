// Stand-in for the Unity engine members that only the older submarine version (the root files of src/) uses.
namespace UnityEngine
{
    public partial class Camera
    {
        /// <summary>Viewport (0..1) to world; the stand-in's world is the screen (1 unit = 1 pixel).</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }
    }
}
