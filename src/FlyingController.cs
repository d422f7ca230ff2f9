/*
 * Drives the flight fuel gauge and thrust particles. UpdateFuel sets the vertical scale of a child
 * named Fuel to the remaining fraction. StopFlying turns off emission and starts a refill, which
 * Update runs over recoverTime seconds until the scale reaches 1. StartFlying cancels the refill
 * and restores emission.
 */
using UnityEngine;

public class FlyingController : MonoBehaviour 
{
	public ParticleSystem particles;
    public float particlesRate = 250;
    private Transform fuel;
    public float recoverTime = 5;
    /// <summary>
    /// Only y is changed. It is the fuel left, from 0 to 1, and is also used directly as the
    /// gauge's local scale.
    /// </summary>
    private Vector3 fuelLevel = Vector3.one;
    private bool doRefill;

	// Use this for initialization
	void Awake () 
    {
        fuel = transform.FindChild("Fuel");
	}

	void Start () 
    {
        StopFlying();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (doRefill) 
        {
            if (fuelLevel.y < 1) 
            {
                // With recoverTime 5, an empty gauge refills in 5 seconds at 0.2 per second.
                fuelLevel.y += Time.deltaTime /recoverTime;
                fuelLevel.y = Mathf.Clamp01(fuelLevel.y);
                fuel.transform.localScale = fuelLevel;
            }
            else 
            {
                doRefill = false;
            }
        }
	}

	public void StopFlying () 
    {
		particles.emissionRate = 0;
        doRefill = true;
	}

    public void StartFlying() 
    {
        doRefill = false;
        particles.emissionRate = particlesRate;
    }


    internal void UpdateFuel(float p) {
        // p is the consumed fraction, so p = 0.25 sets the gauge to 0.75.
        fuelLevel.y = 1- p;
        fuel.transform.localScale = fuelLevel;
    }

    public float GetFuelConsumed() {
        return 1 - fuelLevel.y;
    }

    public float GetFuelLeft() {
        return fuelLevel.y;
    }

    /// <summary>
    /// Resets for a new round: stops emission, fills the gauge immediately and removes live
    /// particles.
    /// </summary>
    public void DoReset() {
        StopFlying();
        Refill();
        particles.Clear();
    }

    public void Refill() {
        UpdateFuel(0);
    }
}
