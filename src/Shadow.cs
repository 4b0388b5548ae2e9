using UnityEngine;

[System.Serializable]
public class Shadow : MonoBehaviour{
	public Transform vippet;
	public Vector3 desfase;
	// Use this for initialization
	public virtual void  Start (){
		// Detaches from the character's hierarchy, so the shadow follows only its position and not
		// its rotation.
		vippet = this.transform.root.transform;
		this.transform.parent = null;
	}
	// Update is called once per frame
	public virtual void  Update (){
		this.transform.position = vippet.position+desfase;	
	}
	public Shadow (){
		// A small vertical lift stops the shadow from z-fighting with the floor.
		desfase = new Vector3(0,0.03f,0);
	}
	public void Main(){
	}
}
