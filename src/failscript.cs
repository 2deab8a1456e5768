using UnityEngine;

public class failscript : MonoBehaviour {
	public Transform customer; //setup the customer object which is in the scene
	private Vector3 startpos; //setup starting position which is also the position he will be teleported after fading into black space.

	
	void Start () {
		// customer must be assigned: Start reads it without a null check.
		startpos = customer.position;//save the location of customer pos
	}

	void Update () {
		
		if  (customer != null)
		{
			// Below -3 a warning shows; past -30 it is cleared and the customer is put back.
			if (customer.position.y < -3f) 
			{ //if customer's position is lower than -3.0f write "Uh-Oh"
				guiText.text = "Uh oh!"; //warning the player we're almost fall into infinity
			}
		}
		
		// if coustomer is still dropping...it then fade out screen to black, even the customer is still dropping
		if (customer != null) 
		{
			// This check runs after the warning in the same frame, so the cleared text wins.
			if (customer.position.y < -30f) 
			{
				guiText.text = string.Empty; //remove warning the player we already fall into the fading.
				customer.position = startpos; //teleport customer from wherever it is right now to its original location (startpos)
			}
		}
	}
}
