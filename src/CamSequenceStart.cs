/*
 * Plays an intro camera sequence and then hands control to the game. Start chains Move1 and Move2
 * through Seq. Each yield return StartCoroutine waits for the inner tween to finish before the
 * next step begins. Update polls Space every frame. destroyAll then waits one second, enables
 * camTop, removes this camera and sets Manager.GameStarted, which PlayerPawn checks before a drop
 * can hurt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamSequenceStart : MonoBehaviour {
	Transform m_thisTrans;
	Camera m_thisCam;
	public GameObject camTop;
	public Transform m_t1;
	public Transform m_t2;
	public Transform m_t3;
	public Renderer m_backg;
	public Material m_mat1;
	public Material m_mat2;
	public GameObject m_trueLove;
	public GameObject m_only;
	public GameObject m_start;
	
	void Start () {
		m_thisTrans = transform;
		m_thisCam = GetComponent<Camera>();

		StartCoroutine(Seq());
	}
	
	IEnumerator Seq(){
		yield return StartCoroutine(Move1());
		yield return StartCoroutine(Move2());
	}
	
	IEnumerator Move1(){
		yield return StartCoroutine(m_thisTrans.MoveTo(m_t1.position, 1.5f, Ease.Linear));
		yield return StartCoroutine(m_backg.ColorTo(m_mat1.color, 1.5f, Ease.Linear));
		m_trueLove.layer = 0;
		m_only.layer = 8;
		yield return StartCoroutine(Auto.Wait(1.0f));
	}
	
	IEnumerator Move2(){
		yield return StartCoroutine(m_thisTrans.MoveTo(m_t2.position, 3.5f, Ease.Linear));
		// This fade is not yielded, so it runs alongside the move to m_t3 instead of delaying it.
		StartCoroutine(m_backg.ColorTo(m_mat2.color, 1.5f, Ease.Linear));
		m_trueLove.layer = 8;
		Destroy(m_trueLove);
		Destroy(m_only);
		yield return StartCoroutine(m_thisTrans.MoveTo(m_t3.position, 1.0f, Ease.Linear));
		yield return StartCoroutine(Auto.Wait(2.0f));
		m_start.layer = 0;
	}
	
	void Update(){
		if(Input.GetKey(KeyCode.Space)){
			ActivateCams();
			Destroy(m_start);
		}
	}
	
	void ActivateCams(){
		StartCoroutine(destroyAll());
	}
	
	IEnumerator destroyAll(){
		yield return StartCoroutine(Auto.Wait(1.0f));
		camTop.SetActive(true);
		// Destroy takes effect at the end of the frame, so the flag below is still set.
		Destroy(gameObject);
		Manager.GameStarted = true;
	}
}
