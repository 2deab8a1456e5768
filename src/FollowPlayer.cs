/*
 * Each physics step, copies the player's x and z onto this object while keeping its own height. It
 * needs PlayerController.Start to have run.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	Transform m_transThis;

	void Start () {
		m_transThis = transform;
	}
	
	void FixedUpdate() {
		m_transThis.position = new Vector3(PlayerController.TransThis.position.x,
		                                   m_transThis.position.y,
		                                   PlayerController.TransThis.position.z);
	}
}
