using UnityEngine;

/// <summary>
/// Scrolls Category's article list: a drag that starts on the container moves it up and down with
/// the finger, kept between the limits that Category.ComposeList sets.
/// </summary>
public class SmoothScroll : MonoBehaviour
{
	private float minY;
	private float maxY;
	private bool dragging;
	private float lastTouchY;
	
	public void SetMinAndMax(float min, float max)
	{
		minY = min;
		maxY = max;
	}
	
	void Update()
	{
		float touchY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
		
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			dragging = Physics.Raycast(ray, out hit, 100) && hit.transform == transform;
		}
		else if (dragging && Input.GetMouseButton(0))
		{
			Vector3 pos = transform.position;
			pos.y += touchY - lastTouchY;
			
			// A list shorter than the screen has its max below its min, and stays at the min.
			if (pos.y > maxY)
				pos.y = maxY;
			if (pos.y < minY)
				pos.y = minY;
			
			transform.position = pos;
		}
		else
		{
			dragging = false;
		}
		
		lastTouchY = touchY;
	}
}
