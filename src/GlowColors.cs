/*
 * Keeps switching a sprite to a random entry of colors at random intervals between minChangeTime
 * and maxChangeTime seconds, using an endless coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class GlowColors : MonoBehaviour {

    public Color[] colors;
    SpriteRenderer sprite;
    public float minChangeTime = 1f;
    public float maxChangeTime = 5f;

    void Awake()
    {
        sprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
    }

    void Start()
    {
        StartCoroutine(ChangeColors());
    }

    IEnumerator ChangeColors()
    {
        float sleepTime = 0;
        int idx = 0;

        while (true)
        {
            // The int overload excludes the upper bound, so any index 0..Length-1 can come up,
            // including the current color again.
            idx = Random.Range(0, colors.Length);
            Color newColor = colors[idx];
            // Only the hue changes; the sprite's current transparency is kept.
            newColor.a = sprite.color.a;
            sprite.color = newColor;

            sleepTime = Random.Range(minChangeTime, maxChangeTime);
            yield return new WaitForSeconds(sleepTime);
        }
    }
}
