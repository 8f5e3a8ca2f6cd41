/*
 * On start, puts the attached particle renderer on sorting layer ID 0 with the configured sorting
 * order.
 */
using UnityEngine;

public class ParticleSorting : MonoBehaviour
{
	public int sortingOrder = 3;

	void Start ()
	{
		
		this.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingLayerID = 0;

		this.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = sortingOrder;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
