// Stand-in for the GhostSprites asset (fading after-images behind a moving sprite): a component holding its setting only.
using UnityEngine;

public class GhostSprites : MonoBehaviour
{
    public float alphaFluctuationOverride;
}
