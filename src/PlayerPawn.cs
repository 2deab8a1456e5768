/*
 * Drives the player's umbrella, self-esteem and love state. Start resets the shared statics and
 * caches the esteem area and umbrella. Space toggles the umbrella through DeployUmbrella or, after
 * the game ends, reloads the level. Trigger contacts do the rest: a Person becomes the lover and
 * refills esteem, a Drop cuts esteem while the umbrella is closed, and One ends the game. State
 * comparisons rely on the enum order Down, Normal, InLove, TrueLove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerPawn : MonoBehaviour {
	
	public enum PlayerState{Down,Normal, InLove, TrueLove};
	PlayerState m_ePlayerState;
	
	//Person manager
	static PersonIA s_IALover;
	/// <summary>
	/// Setting null, as PersonIA.endRelationship does, also raises m_bLeftButIALover. Start writes
	/// the field directly, so a reset does not.
	/// </summary>
	public static PersonIA S_IALover{
		set{
			s_IALover = value;
			
			//Player left
			if(value == null)
				m_bLeftButIALover = true;
		}
		get{ return s_IALover;}
	}

	public TriggerConstantForce m_forceField;
	
	public float m_fMaxSelfEsteem;
	public static float s_fSelfEsteem;
	public float m_fNbDropCuts;
	float m_fCut;
	bool m_bDropHit = false;
	
	static bool s_bIsUmbrellaDeployed = true;
	public static bool IsUmbrellaDeployed{
		get{return s_bIsUmbrellaDeployed;}
	}
	public float m_fDropSpacing;
	public GameObject m_gobjEsteemArea;
	Transform m_transEsteemArea;
	Renderer m_renderEsteemArea;
	public Renderer[] m_renderChilds;
	bool isUmbrellaAvailable = true;
	
	public GameObject m_gobjUmbrella;
	Transform m_transUmbrella;
	Vector3 m_posUmbrellaInit;
	Vector3 m_scaleUmbrellaInit;
	
	static bool m_bLeftButIALover;
	public TextMesh m_text;
	public TextMesh m_text2;

	
	public float m_fDeploySpeed;
	
	Color m_colorCutEsteemArea;
	
	public Material m_matDropHit;
	public Material m_matNormal;
	public Material m_matTrueLove;

	void Start () {
		
		s_IALover = null;
		
		s_fSelfEsteem = m_fMaxSelfEsteem;
		// Statics outlive a reload, so each round starts the way the first did.
		Manager.GameEnd = Manager.GameStarted = false;
		PersonIA.s_iNbBroken = PersonIA.s_iNbRelation = 0;
		s_bIsUmbrellaDeployed = true;

		m_ePlayerState = PlayerState.Normal;
		
		m_transEsteemArea = m_gobjEsteemArea.transform;
		m_renderEsteemArea = m_gobjEsteemArea.renderer;
		
		m_transUmbrella = m_gobjUmbrella.transform;
		
		m_posUmbrellaInit = m_transUmbrella.position;
		m_scaleUmbrellaInit = m_transUmbrella.localScale;
		
		// Esteem lost per drop. For example, max 10 with 5 cuts gives 2, so five hits empty it.
		m_fCut = m_fMaxSelfEsteem / m_fNbDropCuts ;
		m_colorCutEsteemArea = Auto.ColorCutTo(m_matNormal.color, m_matDropHit.color, 1);
	}
	
	void Update(){
		if (Input.GetKeyDown(KeyCode.Space)) {
			if (!Manager.GameEnd) {
				// The deployed flag changes only when the animation ends, and presses made in the
				// meantime are dropped by DeployUmbrella.
				Umbrella (!s_bIsUmbrellaDeployed);
			} else {
				Application.LoadLevel (Application.loadedLevel);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(m_ePlayerState != PlayerState.TrueLove){
			if(other.tag == "One"){
				m_ePlayerState = PlayerState.TrueLove;
				m_fMaxSelfEsteem *= 3;
				Destroy(m_forceField.gameObject);
				PlayerController.m_rigidThis.velocity = Vector3.zero;
				Manager.GameEnd = true;
				m_text.text = "What a love life! You've broken "+ PersonIA.s_iNbBroken + " hearts...";
				m_text2.text = " And in the end you get only one but the only one true love.";
			}
			if(other.tag == "Person" && s_IALover == null && s_bIsUmbrellaDeployed){
				var personIaTemp = other.gameObject.GetComponent<PersonIA>();
				// Below InLove means Normal or Hoping, so InLove or Broken people cannot be won.
				if(personIaTemp.m_ePersonState < PersonIA.PersonState.InLove ){
					StartCoroutine(RestoreEsteem(m_fDropSpacing));
					personIaTemp.startRelationship();
					s_IALover = personIaTemp;
				}
			}
			
			// Below InLove means Down or Normal, so having a lover shields the player from drops.
			if(other.tag == "Drop" && Manager.GameStarted && m_ePlayerState < PlayerState.InLove && !s_bIsUmbrellaDeployed){
				StartCoroutine(WaitBetweenDropHit(m_fDropSpacing));
			}
		}
	}
	
	IEnumerator WaitBetweenDropHit(float _duration){
		// m_bDropHit lets one cut run at a time, and drops that land during the scale tween are
		// ignored. In Down nothing is cut and the gate reopens at once.
		if(m_bDropHit == false){
			m_bDropHit = true;
			Debug.Log("DropHit_ "+s_fSelfEsteem + " -" + m_fCut);
			if(m_ePlayerState > PlayerState.Down){
				Debug.Log("m_ePlayerStateIN" +m_ePlayerState);
				
				// For example, esteem 4 minus cut 2 leaves 2, and the area is scaled to 2 in x and
				// z. Max makes the result exactly 0 instead of negative, which the equality check
				// below relies on.
				s_fSelfEsteem = Mathf.Max( 0 , s_fSelfEsteem - m_fCut);
				Color _color = m_renderEsteemArea.material.color - m_colorCutEsteemArea;
				StartCoroutine(m_renderEsteemArea.ColorTo(_color, 1 , Ease.Linear));
				yield return StartCoroutine(m_transEsteemArea.ScaleTo(new Vector3(s_fSelfEsteem, m_transEsteemArea.localScale.y, s_fSelfEsteem),
				                                                      _duration ,
				                                                      Ease.BackInOut ));
				
				if(s_fSelfEsteem == 0)
					m_ePlayerState = PlayerState.Down;
			}
			m_bDropHit = false;
		}
	}
	
	IEnumerator RestoreEsteem(float _duration){

		m_ePlayerState = PlayerState.InLove;
		s_fSelfEsteem = m_fMaxSelfEsteem;
		// This tween is not yielded, so scale and colour run together and, sharing _duration, end
		// together.
		StartCoroutine(m_transEsteemArea.ScaleTo(new Vector3(s_fSelfEsteem, m_transEsteemArea.localScale.y, s_fSelfEsteem),
		                                         _duration ,
		                                         Ease.BackInOut ));
		yield return StartCoroutine(m_renderEsteemArea.ColorTo(m_matNormal.color, _duration , Ease.Linear));
		
	}
	
	public void Umbrella(bool _bDeploy){
		StartCoroutine(DeployUmbrella(_bDeploy, m_fDeploySpeed));
	}
	
	IEnumerator DeployUmbrella(bool _bDeploy, float _duration){
		if(isUmbrellaAvailable){
			isUmbrellaAvailable = false;
			// Deploying scales back up in half the time, then returns to the start position.
			// Folding moves by 0.5 in x and 0.12 in z, then shrinks to zero width and depth.
			if(_bDeploy){
				yield return StartCoroutine(m_transUmbrella.ScaleTo(m_scaleUmbrellaInit, _duration/2 , Ease.BackOut ));
				yield return StartCoroutine(m_transUmbrella.MoveTo(m_posUmbrellaInit, _duration , Ease.BackOut ));
			}
			else{
				yield return StartCoroutine(m_transUmbrella.MoveTo (new Vector3 (m_posUmbrellaInit.x + 0.5f, m_posUmbrellaInit.y, m_posUmbrellaInit.z + 0.12f), _duration, Ease.BackIn));
				yield return StartCoroutine(m_transUmbrella.ScaleTo(new Vector3(0,1.5f,0), _duration/2 , Ease.BackIn));
			}
			
			// The flag is read before the update below, so this branch runs when a closed umbrella
			// opens. Down or InLove go back to Normal, and TrueLove stays.
			if(!s_bIsUmbrellaDeployed)
				if(m_ePlayerState < PlayerState.TrueLove)
					m_ePlayerState = PlayerState.Normal;
			
			s_bIsUmbrellaDeployed  = _bDeploy;
			isUmbrellaAvailable = true;
		}
	}
	
}
