/*
 * Shrinks a UI element as its horizontal offset grows, and brings near-full-size elements in front
 * of their siblings.
 */
using UnityEngine;

public class DistanceScaler : MonoBehaviour
{
    private RectTransform rect;
    public float maxDistance = 320f;
    public float minScale = 0.5f;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    void Update()
    {
        float d = Mathf.Abs(rect.anchoredPosition.x);
        // Lerp clamps the ratio, so past maxDistance the scale stays at minScale; with the
        // defaults, d of 160 gives 0.75.
        float scale = Mathf.Lerp(1f, minScale, d / maxDistance);
        rect.localScale = new Vector3(scale, scale, 1f);

        // Закрываем дальние
        if (scale > 0.9f) rect.SetAsLastSibling();
    }
}
