/*
 * Shows energy as a UI Image whose width is the bar count times the sprite's own width. UpdateBar
 * ignores an unchanged count; otherwise it starts a coroutine that records the count, fires a
 * particle shot from the bar's corner unless the bar is full, and resizes after half a second. A
 * bar mirrored by a negative x scale sets dir to -1 so the shot offset follows the flip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PowerBarController : MonoBehaviour {

    public int maxEnergy = 10;

    RectTransform rect;
    Image image;

    Vector2 barSize = Vector2.zero;
    float dir = 1;

    Vector3[] corners = new Vector3[4];

    ParticleSystem particles;
    public GameObject particlesPrefab;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        image = GetComponent<Image>();

        barSize.x = image.sprite.rect.width;
        barSize.y = image.sprite.rect.height;

        if ( rect.transform.localScale.x < 0 )
        {
            dir = -1;
        }

        SDebug.Log("Bar width: " + barSize);

        particles = ((GameObject)Instantiate(particlesPrefab)).GetComponent<ParticleSystem>();
        particles.transform.parent = transform;
        particles.startColor = image.color;

        // currentBars starts at 0, so this first UpdateBar(maxEnergy) goes through, and because
        // the bar is full it fires no particles.
        DoReset();
    }

    public void DoReset()
    {
        UpdateBar(maxEnergy);
    }

    int currentBars;
    public void UpdateBar(int bars)
    {
        // The coroutine sets currentBars before its first yield, so a repeat call with the same
        // count right afterward is already ignored.
        if ( currentBars == bars )
        {
            return;
        }

        StartCoroutine(UpdateBarCoroutine(bars));
    }

    IEnumerator UpdateBarCoroutine( int bars )
    {
        currentBars = bars;

        if (bars != maxEnergy)
        {
            PlayParticlesShot();
        }

        yield return new WaitForSeconds(0.5f);

        Vector2 delta = rect.sizeDelta;
        // For example, 7 bars of a 32-pixel sprite make the rect 224 wide.
        delta.x = bars * barSize.x;
        rect.sizeDelta = delta;
    }

    private void PlayParticlesShot()
    {
        rect.GetWorldCorners(corners);
        // corners[3] is the bottom-right corner in GetWorldCorners order; the offset moves a
        // quarter sprite inward, mirrored by dir, and a quarter up.
        Vector3 startPoint = corners[3];

        startPoint.x -= barSize.x * 0.25f * dir;
        startPoint.y += barSize.y * 0.25f;

        startPoint = Camera.main.ScreenToWorldPoint(startPoint);

        // Setting z to 0 puts the particles on the game's 2D plane.
        startPoint.z = 0;

        particles.transform.position =  startPoint;
        particles.Clear();
        particles.Play();
    }

}
