/*
 * Base class for menu screens, shown and hidden by switching every child object on or off. Input
 * only counts after a short delay. Derived menus check menuActive in Update before handling
 * clicks, and call Start, ShowMenu and HideMenu through base.
 */
using UnityEngine;

//Add this to all menus!
public class MenuClass : MonoBehaviour
{
	//Arrays
	public GameObject[] layerOne;
	public GameObject[] layerTwo;
	public GameObject[] layerThree;
	public GameObject[] layerFour;
	public GameObject[] layerFive;
	
	protected bool menuActive;
	
	protected void Start()
	{
		menuActive = false;
		HideMenu();
		
		// These are transparent-range render queues, and a higher queue draws later. So layerFive
		// draws over layerFour, and so on down to layerOne.
		for (int i = 0; i < layerOne.Length; i++)
			layerOne[i].renderer.material.renderQueue = 3001;
		
		for (int i = 0; i < layerTwo.Length; i++)
			layerTwo[i].renderer.material.renderQueue = 3002;
		
		for (int i = 0; i < layerThree.Length; i++)
			layerThree[i].renderer.material.renderQueue = 3003;
		
		for (int i = 0; i < layerFour.Length; i++)
			layerFour[i].renderer.material.renderQueue = 3004;
		
		for (int i = 0; i < layerFive.Length; i++)
			layerFive[i].renderer.material.renderQueue = 3005;
	}
	
	private void DelayedActive()
	{
		menuActive = true;
	}
	
	public void ShowMenu()
	{		
		// menuActive turns on 0.2 seconds after showing, so input gated on it is ignored for that
		// time.
		Invoke("DelayedActive", 0.2f);
		for (int i = 0; i < transform.childCount; i++)
		{ 
			//Get the child
			GameObject child = transform.GetChild(i).gameObject;
			child.SetActive(true);
		}
	}
	
	public void HideMenu()
	{
		// Cancelling the pending DelayedActive stops a menu hidden within 0.2 seconds of showing
		// from turning active again.
		CancelInvoke("DelayedActive");
		menuActive = false;
		for (int i = 0; i < transform.childCount; i++)
		{ 
			//Get the child
			GameObject child = transform.GetChild(i).gameObject;
			child.SetActive(false);
		}
	}
}
