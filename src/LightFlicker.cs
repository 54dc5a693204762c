/*
 * Flickers a Light by setting its intensity each frame from Perlin noise scaled into minIn to
 * maxIn; with the defaults, noise 0.5 gives 1.25.
 */
using UnityEngine;

[RequireComponent (typeof(Light))]

public class LightFlicker : MonoBehaviour {

	private Light light;
	public float minIn = 1f;
	public float maxIn = 1.5f;
	public float flickerSpd = 8.5f;

	// Use this for initialization
	void Start () {
		light = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		float range = maxIn - minIn;

		light.intensity = Mathf.PerlinNoise(Time.time * flickerSpd, Time.time * -flickerSpd) * range + minIn;
	}
}
