/*
 * Shows a window, while show is set, telling how many points remain before a blocked character
 * opens. Start reads four per-player point totals from PlayerPrefs and turns each into a count
 * left out of 1000. OnGUI sizes the window from the background texture, fills a localized
 * '#'-separated template, and draws it with a close button that clears show.
 */
using System;
using UnityEngine;

[Serializable]
public class VippetBlockedWindow : MonoBehaviour
{
    public GUISkin vGUISkin;
    public GUISkin guiSkinSmall;
    public float smallScreen;
    private float scale = 1;

    public Texture2D backGroundTexture;
    public Rect windowRect;
    public Rect windowTextRect;
    public Rect closeBtnRect;

    public bool show = false;

    public string finalWindowText;

    int pointsTaylor;
    int pointsAlex;
    int pointsGwen;
    int pointsJuliet;

    public PlayerData pd;

    public string vippet;
    public string[] preText;

    public virtual void Start()
    {
        pd = GameObject.Find("PlayerData").GetComponent("PlayerData") as PlayerData;

        // Keys join the player number and the character name, so player 2 reads "2TaylorPoints"; a
        // stored 350 leaves 650, and a missing key reads as 0, leaving 1000.
        pointsTaylor = 1000 - PlayerPrefs.GetInt(pd.numPlayer.ToString() + "TaylorPoints");
        pointsAlex = 1000 - PlayerPrefs.GetInt(pd.numPlayer.ToString() + "AlexPoints");
        pointsGwen = 1000 - PlayerPrefs.GetInt(pd.numPlayer.ToString() + "GwenPoints");
        pointsJuliet = 1000 - PlayerPrefs.GetInt(pd.numPlayer.ToString() + "JulietPoints");

        // Totals above 1000 would give negative counts, so they are held at zero.
        if (pointsTaylor < 0) pointsTaylor = 0;
        if (pointsAlex < 0) pointsAlex = 0;
        if (pointsGwen < 0) pointsGwen = 0;
        if (pointsJuliet < 0) pointsJuliet = 0;
    }

    public virtual void OnGUI()
    {
        if (show)
        {
            if (Screen.width < smallScreen){ // android es 854 x 480
                Debug.LogWarning("Using small skin");
                GUI.skin = guiSkinSmall;
                scale = 0.8f;
            }
            else {
                GUI.skin = vGUISkin;
                scale = 1;
                        }

            GUI.skin = vGUISkin;
            GUI.depth = 10000;
            // Centred horizontally, one and a half texture heights from the top; a 400-wide
            // texture at scale 0.8 on an 854-wide screen gives x = 427 - 160 = 267.
            windowRect = new Rect(Screen.width / 2 - backGroundTexture.width/2*scale, backGroundTexture.height * 1.5f, backGroundTexture.width * scale, backGroundTexture.height * scale);
                                         
            // The template must split into at least four pieces, since up to preText[3] is
            // indexed.
            preText = Languages.GetText("BlockedVippet").Split('#');

            // Only "Nyla" and "LadyGigi" set the text; any other vippet keeps whatever
            // finalWindowText already held.
            if (vippet == "Nyla") //Nyla o Heartslide
                finalWindowText = "Nyla " + preText[0] + pointsAlex.ToString() + preText[1] + "Alex" + preText[2] + pointsTaylor.ToString() + preText[3] + "Taylor"; 

            if (vippet == "LadyGigi")
                finalWindowText = "Lady Gigi " + preText[0] + pointsGwen.ToString() + preText[1] + "Gwen" + preText[2] + pointsJuliet.ToString() + preText[3] + "Juliet";

            GUI.BeginGroup(windowRect);
                GUI.DrawTexture(new Rect(0,0,backGroundTexture.width*scale,backGroundTexture.height*scale),backGroundTexture);
                // At the small scale the text and button rectangles are overwritten, keeping the
                // close button 50 pixels inside the window's right edge.
                if (scale == 1){
                    GUI.Label(windowTextRect, finalWindowText);

                    if (GUI.Button(closeBtnRect, string.Empty))
                        Close();
                }

                else{
                     windowTextRect.y = 15;
                     windowTextRect.x = 10;
                     windowTextRect.width = 375;
                     closeBtnRect.x = windowRect.width-50;
                     GUI.Label(windowTextRect, finalWindowText);

                     if (GUI.Button(closeBtnRect, string.Empty))
                        Close();
                        }
            GUI.EndGroup();
        }
    }

    public virtual void Close()
    {
        show = false;
    }

}
