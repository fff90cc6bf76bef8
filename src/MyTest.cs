/*
 * Holds an inspector-assigned ScrollRect; its Awake does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTest : MonoBehaviour
{
    public ScrollRect sc;
    private void Awake()
    {
    }
}
