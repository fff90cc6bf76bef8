/*
 * A component whose only member is an empty Awake, so attaching it adds no behavior by itself.
 */
using UnityEngine;

namespace FishGame.UI.Widget
{
    public class FlyBox : MonoBehaviour
    {
        private void Awake()
        {
        }
    }
}
