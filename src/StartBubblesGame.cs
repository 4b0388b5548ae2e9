/*
 * Halts whatever object enters this trigger and, after a one second delay, reveals the start
 * button, while leaving the trigger hides it again. OnTriggerEnter returns IEnumerator, so Unity
 * runs it as a coroutine, and the entered object is remembered so LateUpdate can keep it level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class StartBubblesGame : MonoBehaviour {

	public GameObject startButton;
	
	private GameObject vippet;
	
	private NavMeshAgent Nma;
	
	private VippetInPelu Vip;
	
	public virtual IEnumerator OnTriggerEnter( Collider vc  ){
		this.vippet = vc.transform.root.gameObject;
		this.Nma = ( this.vippet.GetComponent( "NavMeshAgent" ) as NavMeshAgent );
		this.Nma.Stop(  );
		this.Vip = ( this.vippet.GetComponent( "VippetInPelu" ) as VippetInPelu );
		this.Vip.vippetState = vippetStates.IDLE;
		yield return new WaitForSeconds( 1 );
		this.startButton.transform.FindChild( "OptimalPlane" ).renderer.enabled = true;
		this.startButton.transform.collider.enabled = true;
	}
	
	public virtual void OnTriggerExit( Collider vc  ){
		this.startButton.transform.FindChild( "OptimalPlane" ).renderer.enabled = false;
		this.startButton.renderer.enabled = false;
		this.startButton.collider.enabled = false;
	}
	
	public virtual void LateUpdate(){
		if ( this.vippet != null ) {
			// Zeroes pitch and roll after each frame's movement, keeping only the heading.
			this.vippet.transform.eulerAngles = new Vector3( 0, this.vippet.transform.eulerAngles.y, 0 );
		}
	}
	
	public virtual void Main(){
	}
	
}
