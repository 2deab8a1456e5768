/*
 * Moves the single player with WASD forces until the game ends, and exposes its rigidbody and
 * transform statically to the other scripts. Both are null until Start runs.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	public static Rigidbody m_rigidThis;
	static Transform m_transThis;
	
	public float m_speed;
	
	public static Transform TransThis{
		get { return m_transThis; }
	}

	void Start () {
		m_rigidThis = rigidbody;
		m_transThis = transform;
	}
	
	void FixedUpdate() {
		if(!Manager.GameEnd){
			if (Input.GetKey(KeyCode.W))
			{
				// Forces are in world axes, so opposite keys cancel and a diagonal gives about
				// 1.41 times m_speed.
				m_rigidThis.AddForce(Vector3.forward * m_speed, ForceMode.Force);
			}
			
			if (Input.GetKey(KeyCode.S))
			{
				m_rigidThis.AddForce(Vector3.back * m_speed, ForceMode.Force);
			}
			
			if (Input.GetKey(KeyCode.A))
			{
				m_rigidThis.AddForce(Vector3.left * m_speed, ForceMode.Force);
			}
			
			if (Input.GetKey(KeyCode.D))
			{
				m_rigidThis.AddForce(Vector3.right * m_speed, ForceMode.Force);
			}
		}
	}
}
