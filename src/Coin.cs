/*
 * Animates the attached Image by stepping through sprite every 0.1 s from Awake onward, wrapping
 * after the last frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class Coin : MonoBehaviour
{
    public Sprite[] sprite;
    private int spriteIndex = 0;//图片下标

    private void Awake()
    {
        // 0毫秒后开始调用，0.1秒调用一次
        InvokeRepeating("ChangeSprite", 0, 0.1f);
    }

    private void ChangeSprite()
    {
        spriteIndex = (spriteIndex + 1) % sprite.Length;
        this.GetComponent<Image>().sprite = sprite[spriteIndex];
    }
}
