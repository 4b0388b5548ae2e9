/*
 * Keeps only the AR model whose root object name matches the saved selection, using "Taylor" when
 * no selection is stored or it is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class VippetAR : MonoBehaviour
{
    public string lastSelectedVippet = string.Empty;

    // Use this for initialization
    public virtual void Start ()
    {
        if (PlayerPrefs.HasKey("LastSelectedVippet"))
            lastSelectedVippet = PlayerPrefs.GetString("LastSelectedVippet");
        else
        {
            lastSelectedVippet = "Taylor";
            print("AR forced Taylor");
        }
        
        if (lastSelectedVippet == string.Empty)
        {
            lastSelectedVippet = "Taylor";
            print("AR forced Taylor");
        }
        

        // A mismatch switches off the whole root hierarchy, while a match attaches this transform
        // under the scene's "ImageTarget" object.
        if ((transform.root.gameObject).name != lastSelectedVippet)
            (transform.root.gameObject).SetActiveRecursively(false);
        else
            transform.parent = GameObject.Find("ImageTarget").transform;
    }


}
