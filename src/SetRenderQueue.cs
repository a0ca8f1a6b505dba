using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
	public int queueValue;
	
	// Use this for initialization
	void Start () 
	{
		// Runs once at start. Reading renderer.material gives this object its own material
		// instance.
		renderer.material.renderQueue = queueValue;
	}
}
