/*
 * Each LateUpdate, until the game ends, clamps one world axis of the position into [min, max].
 * Casting the enum gives 0, 1 or 2 for the Vector3 indexer.
 */
using UnityEngine;

public class ClampTranslationOnAxis : MonoBehaviour {
	
	private Transform m_transThis;
	public enum ConstraintAxis { X, Y, Z };
	public ConstraintAxis m_axis;
	public float min;
	public float max;
	
	void Start () {
		m_transThis = transform;
	}
	
	void LateUpdate () {
		if(!Manager.GameEnd){
			float clampFlt = Mathf.Clamp(m_transThis.position[(int)m_axis], min, max);
			// position returns a copy, so the edited vector must be assigned back.
			var newPos = m_transThis.position;
			newPos[(int)m_axis] = clampFlt;
			m_transThis.position = newPos;
		}
	}
}
