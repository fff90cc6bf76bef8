using UnityEngine;
using CommonLibrary.Http;

/// <summary>
/// Has no behavior; Start is empty.
/// </summary>
public class TestScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
