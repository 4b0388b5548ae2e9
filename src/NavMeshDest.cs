/*
 * Each frame sets this object's NavMeshAgent destination to goal's current position, so the agent
 * keeps following a goal that moves.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class NavMeshDest : MonoBehaviour
{
	public GameObject goal;

	public NavMeshDest()
	{
	}

	public virtual void Update()
	{
		((NavMeshAgent)GetComponent(typeof(NavMeshAgent))).destination = goal.transform.position;
	}

	public virtual void Main()
	{
	}
}
