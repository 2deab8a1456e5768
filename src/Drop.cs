/*
 * Makes a drop that recycles itself. Start lowers its spawn height by a random 0 to 10 units and
 * stores it, and touching Floor or Umbrella sends it back there.
 */
using UnityEngine;

public class Drop : MonoBehaviour {

	Rigidbody m_rigidThis;
	Transform m_transThis;
	Vector3 m_v3InitPos;
	
	void Start () {
		m_rigidThis = rigidbody;
		m_transThis = transform;
		m_v3InitPos = new Vector3(m_transThis.position.x,
		                          m_transThis.position.y - 10 * Random.value,
		                          m_transThis.position.z);
		m_transThis.position = m_v3InitPos;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Floor" || other.tag == "Umbrella"){
			// Offsets are taken from the stored point, not the current one, so each respawn lands
			// within 1 unit in x and 2 in z of it.
			m_transThis.position = new Vector3(m_v3InitPos.x - 1 * Random.value,
			                                   m_v3InitPos.y,
			                                   m_v3InitPos.z - 2 * Random.value);
			m_rigidThis.velocity = Vector3.zero;
		}
	}
}
