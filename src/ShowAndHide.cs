/*
 * Hides its game object one second, in scaled time, after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowAndHide : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(HideAfterOneSecond());
    }

    IEnumerator HideAfterOneSecond()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }
}
