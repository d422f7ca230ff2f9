/*
 * Tints every SpriteRenderer and sets the start color of every ParticleSystem under an object to
 * one color. Start applies it only when the color differs from white, ColorNow applies it
 * unconditionally, and ColorizeParticles can be given objects created separately.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour {
    public Color color = Color.white;
    private Color lastColor = Color.white;


    void Start () {
        // lastColor starts as white, so a white color skips the recolor at start.
        if (!color.Equals(lastColor)) {
            ColorEverything();
            lastColor = color;
        }
    }


    public void ColorNow() {
        ColorEverything();
    }

    private void ColorEverything() {
        foreach (SpriteRenderer renderer in gameObject.transform.GetComponentsInChildren<SpriteRenderer>()) {
            renderer.color = color;
        }
        ColorizeParticles(gameObject);
    }

    public void ColorizeParticles(GameObject o) {
        foreach (ParticleSystem particles in o.transform.GetComponentsInChildren<ParticleSystem>()) {
            particles.startColor = color;
        }
    }

}
