using UnityEngine;
using System;

[Serializable]
public class AnimatedTexture : MonoBehaviour {
		public int uvAnimationTileX;
		public int uvAnimationTileY;
		public float framesPerSecond;
		
		
		//constructor
		public AnimatedTexture () {
				this.uvAnimationTileX = 24;
				this.uvAnimationTileY = 1;
				this.framesPerSecond = 10.0f;
				
		}
		
		//methods
		public virtual void  Update () {
				// Frame count grows with game time at framesPerSecond.
				int  index = (int)(Time.time * framesPerSecond);
				
				// Wraps the frame into the sheet; with the defaults of 24x1 tiles at 10 fps,
				// Time.time 3.0 gives frame 30, which wraps to 6.
				index = index % (uvAnimationTileX * uvAnimationTileY);
				
				// Size of every tile
				Vector2 size = new Vector2 (1.0f /uvAnimationTileX,1.0f / uvAnimationTileY);
				
				// split into horizontal and vertical index
				int  uIndex = index % uvAnimationTileX;
				// Stays below uvAnimationTileY because index is already wrapped.
				int  vIndex = index / uvAnimationTileX;

				
				// build offset
				// v coordinate is the bottom of the image in opengl so we need to invert.
				Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
				
				renderer.material.SetTextureOffset ("_MainTex", offset);
				renderer.material.SetTextureScale ("_MainTex", size);
		}
		
}
