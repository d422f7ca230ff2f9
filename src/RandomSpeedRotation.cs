/*
 * Spins the object about the z axis at a speed picked once in Start, between minSpeed and maxSpeed
 * degrees per second.
 */
using UnityEngine;

public class RandomSpeedRotation : MonoBehaviour {

	[Range(10f,45f)]
	public float minSpeed = 30f;

	[Range(45f,360f)]
	public float maxSpeed = 90f;

	private float rotationSpeed;

	void Start ()
	{
		rotationSpeed = Random.Range(minSpeed, maxSpeed);
	}
	
	void Update ()
	{
		transform.Rotate(Vector3.back, rotationSpeed * Time.deltaTime);
	}
}
