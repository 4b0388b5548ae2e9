/*
 * Shows a character card, a portrait with a text panel beside it, chosen by LoadFitxa and hidden
 * by UnloadFitxa. LoadFitxa sets the portrait and localized text and places the card one portrait
 * height above the top; Update then eases it down each frame while OnGUI draws it scaled to the
 * design resolution.
 */
using UnityEngine;
using System;

[Serializable]
public class Fitxes : MonoBehaviour {
		public GUISkin guiSkin;
		public GUISkin guiSkinSmall;
		public float smallScreen;
		private float scale = 1;
		
		public bool show;
		
		//textures i texts de cada vippet
		public Texture2D fotoFitxa;
		
		public Texture2D Alex;
		public Texture2D Nyla;
		public Texture2D LadyGigi;
		public Texture2D Taylor;
		public Texture2D Juliet;
		public Texture2D Gwen;
		
		public Texture2D fitxaBg;
		
		public String fitxaText;
		
		public String fitxaTextAlex;
		public String fitxaTextNyla;
		public String fitxaTextLadyGigi;
		public String fitxaTextTaylor;
		public String fitxaTextJuliet;
		public String fitxaTextGwen;
		
		//rect de la fitxa sencera i rects de cada zona de la fitxa (label i textureimage)
		public Rect fitxaRect;
		public Rect fotoRect;
		public Rect textBgRect;
		public Rect textRect;
		
		public float textMargin;
		
		public float yPosition;
		public float totalWidth;
		public float speed;
		
		public float designScreenWidth;
		public float designScreenHeight;
		
		public float scaleX;
		public float scaleY;
		
		public virtual  void  Update () {
				// Below 1024 pixels wide the horizontal scale shrinks a further 4 percent; e.g.
				// 960 wide on a 1024 design gives 0.9375 times 0.96, about 0.9.
				if (Screen.width < 1024  )scaleX = Screen.width / designScreenWidth * 0.96f; else scaleX = Screen.width / designScreenWidth;
				
				scaleY = Screen.height / designScreenHeight;
				
				// Slides the card down toward 0 from where LoadFitxa placed it, speed times the
				// frame time of the way each frame.
				yPosition = Mathf.Lerp( yPosition , 0, Time.deltaTime * speed);
		}
		
		public virtual  void  OnGUI () {
				if (show) {
					// Screens narrower than smallScreen use the small skin and half scale, which
					// also halves the computed card width.
					if(!(Screen.width >= smallScreen ) ){
							Debug.LogWarning("Using small skin");
							GUI.skin = guiSkinSmall;
							scale = 0.5f;
					}else{
							GUI.skin = guiSkin;
							scale = 1;
					}
						GUI.depth = 10;
						
						//Calculem amplada de la fitxa amb totes les fotos i calculem el lloc que ocupen quan es mostren
						totalWidth = (fotoFitxa.width + fitxaBg.width)*scaleX*scale;
						// The card is centered using totalWidth, the scaled sum of the portrait
						// and text background widths, and its y comes from yPosition times scaleY.
						fitxaRect = new Rect((Screen.width / 2 - totalWidth / 2)*scaleX , yPosition*scaleY, totalWidth, fotoFitxa.height);
						fotoRect = new Rect(0*scaleX, 0*scaleY, fotoFitxa.width*scaleX, fotoFitxa.height*scaleY);
						textRect = new Rect((fotoFitxa.width + textMargin)*scaleX, (35+textMargin)*scaleY, (fitxaBg.width - textMargin)*scaleX, (fitxaBg.height - textMargin)*scaleY);
					
					// At half scale the text and card widths are replaced by fixed pixel sizes and
					// shifted left.
					if(scale<1){
						textRect.width=325;
						textRect.x=textRect.x-10;
						fitxaRect.width=500;
						fitxaRect.x=fitxaRect.x-75;
					}
						GUI.BeginGroup(fitxaRect);
						
								GUI.DrawTexture(fotoRect, fotoFitxa);
								GUI.DrawTexture(textBgRect, fitxaBg);
								
								GUI.Label(textRect, fitxaText);
						
						GUI.EndGroup();
				}
		}
		
		public virtual  void  LoadFitxa ( String  name  ){
				show = true;//activem la fitxa
				
				// A name not listed leaves the previous portrait and text in place.
				switch (name) {
				
						case "Alex":
								fotoFitxa = Alex;
								fitxaText = Languages.GetText("FitxaTextAlex");
								break;
						
						case "Nyla":
								fotoFitxa = Nyla;
								fitxaText = Languages.GetText("FitxaTextNyla");
								break;
						
						case "LadyGigi":
								fotoFitxa = LadyGigi;
								fitxaText = Languages.GetText("FitxaTextLadyGigi");
								break;
						
						case "Gwen":
								fotoFitxa = Gwen;
								fitxaText = Languages.GetText("FitxaTextGwen");
								break;
						
						case "Taylor":
								fotoFitxa = Taylor;
								fitxaText = Languages.GetText("FitxaTextTaylor");
								break;
						
						case "Juliet":
								fotoFitxa = Juliet;
								fitxaText = Languages.GetText("FitxaTextJuliet");
								break;
				}
				
				// Starting at minus the portrait height puts the card just above the top edge;
				// e.g. a 300 tall portrait starts at -300 and the Update lerp then brings it
				// toward 0.
				yPosition = -fotoFitxa.height;
		}
		
		public virtual  void  UnloadFitxa () {
				show = false;
		}
}
