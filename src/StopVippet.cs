/*
 * Marks when something enters this trigger: the VippetInPelu on the entering collider's root is
 * switched to IDLE and hasVippet is set, and leaving the trigger clears hasVippet.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class StopVippet : MonoBehaviour {

	public VippetInPelu vipScript;
	
	public NavMeshAgent nma;
	
	public float waitSecondsToStop;
	
	public bool hasVippet;
	
	public virtual void OnTriggerEnter( Collider vippet  ){
		this.vipScript = ( vippet.transform.root.gameObject.GetComponent( "VippetInPelu" ) as VippetInPelu );
		this.vipScript.vippetState = vippetStates.IDLE;
		this.hasVippet = true;
	}
	
	public virtual void OnTriggerExit( Collider vippet  ){
		this.hasVippet = false;
	}
	
	public virtual void Main(){
	}
	
}
