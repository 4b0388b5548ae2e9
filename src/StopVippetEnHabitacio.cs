/*
 * Ends the walk when an object tagged Vippet enters this trigger while canLoad is set. It freezes
 * the object by disabling its audio, behaviour and navigation components, then saves points and
 * the selected Vippet to PlayerPrefs. It waits waitSecondsToStop seconds and then loads the Street
 * scene behind the loading screen. OnTriggerEnter returns IEnumerator, so Unity runs it as a
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class StopVippetEnHabitacio : MonoBehaviour {

	public VippetInHabitacio vipScript;
	
	public NavMeshAgent nmaScript;
	
	public NavMeshDest nmdScript;
	
	public Loading loading;
	
	public float waitSecondsToStop;
	
	public PlayerData pd;
	
	public bool canLoad;
	
	public virtual IEnumerator OnTriggerEnter( Collider vippet  ){
		if ( vippet.transform.tag == "Vippet" && this.canLoad) {
			// Components are read from the collider's direct parent, not its root.
			this.vipScript = ( vippet.transform.parent.gameObject.GetComponent( "VippetInHabitacio" ) as VippetInHabitacio );
			this.vipScript.gameObject.audio.enabled = false;
			GameObject.Find( "VippetsCos" ).animation.Play( "idle" );
			GameObject.Find( "Cabell" ).animation.Play( "Idle" );
			this.vipScript.vippetState = vippetStates.IDLE;
			this.vipScript.enabled = false;
			this.nmaScript = ( vippet.transform.parent.gameObject.GetComponent( "NavMeshAgent" ) as NavMeshAgent );
			this.nmaScript.enabled = false;
			this.nmdScript = ( vippet.transform.parent.gameObject.GetComponent( "NavMeshDest" ) as NavMeshDest );
			this.nmdScript.enabled = false;
			PlayerPrefs.SetString( "LastSelectedVippet", this.vipScript.gameObject.name );
			this.pd = ( (PlayerData)GameObject.Find( "PlayerData" ).GetComponent( "PlayerData" ) );
			this.pd.SavePoints(  );
			// Overwrites the value written above, so the root object's name is what gets saved.
			PlayerPrefs.SetString( "LastSelectedVippet", vippet.transform.root.gameObject.name );
			print( "exitting street " + vippet.transform.root.gameObject.name );
			PlayerPrefs.SetString( "LastScene", "Habitacio" );
			PlayerPrefs.Save(  );
			yield return new WaitForSeconds( this.waitSecondsToStop );
			// The loading object is looked up by name only after the wait.
			this.loading = ( (Loading)GameObject.Find( "Loading" ).GetComponent( "Loading" ) );
			this.loading.SetVisible( true );
			Application.LoadLevel( "Street" );
		}
	}
	
	public virtual void Main(){
	}
	
}
