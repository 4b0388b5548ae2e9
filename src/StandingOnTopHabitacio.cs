/*
 * When a collider tagged Vippet enters this trigger, the VippetInHabitacio on that collider's root
 * is set to IDLE; leaving does nothing.
 */
using UnityEngine;

[System.Serializable]
public class StandingOnTopHabitacio : MonoBehaviour{
	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.transform.tag == "Vippet")	((VippetInHabitacio)other.transform.root.gameObject.GetComponent(typeof(VippetInHabitacio))).vippetState = vippetStates.IDLE;
	}
	public virtual void  OnTriggerExit ( Collider other  ){
	}
	public void Main(){
	}
}
