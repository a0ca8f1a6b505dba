/*
 * Loads the "Intro" scene as soon as this object starts.
 */
using UnityEngine;

public class EmptyCut : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel("Intro");
	}
}
