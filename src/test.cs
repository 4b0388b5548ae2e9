using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class test : MonoBehaviour
{
	public ScreenPrints screenPrints;
	public GameObject[] targets;

	public virtual void Update()
	{
		RaycastHit hit;
		string text = string.Empty;
		if (Input.touchCount > 0)
		{
			screenPrints.Print(RuntimeServices.op_Addition("TOUCHES: ", Input.touchCount), 1);
			int i = 0;
			
			// Touch i uses targets[i], so the touch count must not exceed the array length, which
			// the constructor sets to five.
			while (i < Input.touchCount)
			{
				Touch touch = Input.GetTouch(i);
				int nextId = i + 1;
				Ray ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0.0F));
				Debug.DrawRay(ray.origin, (ray.direction * 1000), Color.yellow);
				// The ray is capped at 1000 units, the same length as the debug ray drawn above.
				if (Physics.Raycast(ray, out hit, 1000))
				{
					targets[i].transform.position = (hit.point + new Vector3(0, 3, 0));
					targets[i].renderer.enabled = true;
				}
				else
				{
					targets[i].renderer.enabled = false;
				}
				// The last touch has no successor. With three touches, the text gets "Distance 0
				// to 1: d" and "Distance 1 to 2: d" joined with no separator, each d in screen
				// pixels.
				if (i < (Input.touchCount - 1))
				{
					text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Distance ", i.ToString()), " to "), nextId.ToString()), ": "), Vector2.Distance(touch.position, Input.GetTouch((i + 1)).position)));
				}
				i++;
			}
			screenPrints.Print(text, 2);
		}
	}

	public test()
	{
		targets = new GameObject[5];
	}
}
