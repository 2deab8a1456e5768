using UnityEngine;

public class TriggerConstantForce : MonoBehaviour {

	public float m_fConstantForce;
	Transform m_transThis;

	void Start () {
		m_transThis = transform;
	}

	void OnTriggerStay(Collider other){
		Debug.Log("Trigger_" + other.name);
		if(other.name == "Body"){
			Debug.Log("Area_?"+other.tag);
			Debug.Log("Repulse");
			
			// towardPlayer points from the field to the player, so a positive force pushes away
			// from the field, harder the farther the player is.
			PlayerController.m_rigidThis.AddForce(towardPlayer() * m_fConstantForce, ForceMode.Force);
		}
		if(other.name == "Person")   {
			Debug.Log("Repulse Person");
			// Persons are matched by object name, not tag, are pushed away from the field from
			// their own position, and get five times the force as Acceleration, ignoring their mass.
			other.rigidbody.AddForce((other.transform.position - m_transThis.position) * m_fConstantForce*5, ForceMode.Acceleration);
		}
	}
	
	Vector3 towardPlayer(){
		return PlayerController.TransThis.position - m_transThis.position;
	}
}
