using System;
using UnityEngine;

[System.Serializable]
public class RotateObject : MonoBehaviour {
	// Mirem el axis que volem controlar
	public Axises axis;
	// Posem una velocitat de rotacio
	public float speed;
	// Guardem on fer la rotacio
	private Vector3 rotateVector;

	#region ROTATEOBJECT
		/// <summary>
		/// The axis is fixed in Start, so changing axis afterwards has no effect. An axis outside
		/// X, Y or Z leaves a zero vector, and the object does not rotate.
		/// </summary>
		public virtual void Start(){
			switch(axis){
				case Axises.X:
					rotateVector = new Vector3(1, 0, 0);
					break;
				case Axises.Y:
					rotateVector = new Vector3(0, 1, 0);
					break;
				case Axises.Z:
					rotateVector = new Vector3(0, 0, 1);
					break;
			}
		}

		/// <summary>
		/// Speed is in degrees per second around local space, because it is scaled by deltaTime.
		/// </summary>
		public virtual void Update(){
			// Fem la rotacio de l'objecte sobre el seu mateix eix
			transform.Rotate(rotateVector * speed * Time.deltaTime);
		}
	#endregion
}
