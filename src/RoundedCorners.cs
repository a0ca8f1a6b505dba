/*
 * Pins four 32-pixel corner textures to the screen corners once at start, using the current screen
 * size.
 */
using UnityEngine;

public class RoundedCorners : MonoBehaviour {
	
	public GameObject topLeft;
	public GameObject topRight;
	public GameObject bottomLeft;
	public GameObject bottomRight;
	
	// Use this for initialization
	private void Start () 
	{
		SetCorners();
	}
	
	private void SetCorners()
	{	
		topLeft.transform.position = Vector3.zero;
		topLeft.guiTexture.pixelInset = new Rect(0, Screen.height-32, 32, 32);
		
		topRight.transform.position = Vector3.zero;
		// A negative width makes the rect extend leftward from the right edge. The bottom corners
		// use a negative height the same way, running from y=32 down to 0.
		topRight.guiTexture.pixelInset = new Rect(Screen.width, Screen.height-32, -32, 32);
		
		bottomLeft.transform.position = Vector3.zero;
		bottomLeft.guiTexture.pixelInset = new Rect(0, 32, 32, -32);
		
		bottomRight.transform.position = Vector3.zero;
		bottomRight.guiTexture.pixelInset = new Rect(Screen.width, 32, -32, -32);
	}
}
