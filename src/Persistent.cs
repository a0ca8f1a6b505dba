using UnityEngine;

public class Persistent : MonoBehaviour
{
	/// <summary>
	/// Keeps the first copy alive across scene loads and destroys any copies made on later loads.
	/// </summary>
	void Awake()
	{
		//Check for existance, Destroy if one exists, Keep if not! without a savefile, it thinks each load is a fresh one!
		if(!StatVars.ReturnHasSetPersistants())
			DontDestroyOnLoad(gameObject);
		else 
			Destroy(gameObject);
	}
}
