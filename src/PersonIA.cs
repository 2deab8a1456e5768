/*
 * Runs a person's reaction to the player as a state machine each physics step. With the umbrella
 * open, Normal people within half of PlayerPawn.s_fSelfEsteem start Hoping, and anyone not Broken
 * in that radius is pulled in. Leaving the radius breaks a Hoping person. Leaving it or closing
 * the umbrella breaks a lover. Broken is never left, and the game's end forces it.
 */
using UnityEngine;

public class PersonIA : MonoBehaviour {
	Rigidbody m_rigidThis;
	Transform m_transThis;
	public Renderer[] m_renderChilds;
	public float m_speed;
	
	public enum PersonState{Normal,Hoping, InLove,Broken};
	public PersonState m_ePersonState;
	public static int s_iNbRelation = 0;
	public Material m_matBroken;
	public Material m_matLove;
	public static int s_iNbBroken;

	void Start () {
		m_rigidThis = rigidbody;
		m_transThis = transform;
	}
	
	void FixedUpdate() {
		var distance = Vector3.Distance(m_transThis.position, PlayerController.TransThis.position);

		if(Manager.GameEnd)
			m_ePersonState = PersonState.Broken;

		if (PlayerPawn.IsUmbrellaDeployed) {
			if(distance < PlayerPawn.s_fSelfEsteem / 2){
				if(m_ePersonState == PersonState.Normal)
					startHoping();

				if(m_ePersonState != PersonState.Broken)
					moveTowardPlayer();
			}

			else{
				if(m_ePersonState == PersonState.Hoping)
					endHoping();
				
				if(m_ePersonState == PersonState.InLove)
					endRelationship();
			}
		
		}
		else{
			if(m_ePersonState == PersonState.InLove)
				endRelationship();
		}
	}
	
	void moveTowardPlayer(){
		Vector3 directionToPlayer = PlayerController.TransThis.position - m_transThis.position;
		// The force scales with the unnormalised offset, so a person 3 units away with m_speed 2
		// is pushed with magnitude 6.
		m_rigidThis.AddForce(directionToPlayer * m_speed, ForceMode.Force);
	}
	
	public void startHoping() {
		m_ePersonState = PersonState.Hoping;
	}
	
	public void endHoping() {
		m_ePersonState = PersonState.Broken;
		changeMaterial(m_matBroken);
		++s_iNbBroken;

	}
	
	public void startRelationship() {
		m_ePersonState = PersonState.InLove;
		changeMaterial(m_matLove);
		++s_iNbRelation;
	}
	
	public void endRelationship() {
		m_ePersonState = PersonState.Broken;
		changeMaterial(m_matBroken);
		// Clearing the player's lover lets PlayerPawn accept another Person.
		PlayerPawn.S_IALover = null;
		++s_iNbBroken;

	}

	public void changeMaterial(Material _mat){
		// Only each child's colour is tweened over one second; the renderers keep their material.
		for(int i=0;i<m_renderChilds.Length;i++)
			StartCoroutine(m_renderChilds[i].ColorTo(_mat.color, 1, Ease.Linear));
	}
}
