/*
 * Every GLOW_DELAY seconds it shifts the GUIText material color by 0.1 per channel, counting steps
 * from 3 up to 6, then down to 0, then back up, so the text pulses.
 */
using UnityEngine;

public class TextGlowScript : MonoBehaviour {
	const int MAX_GLOWS = 6;
	const float GLOW_DELAY = 0.1f;
	float glowAccumulator;
	Color colorOffset = new Color(0.1f,0.1f,0.1f);
	int glowCount =3;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		glowAccumulator+=Time.deltaTime;
		if(glowAccumulator>GLOW_DELAY){
			glowAccumulator = 0f;
			if(glowCount==MAX_GLOWS || glowCount==0){
				colorOffset = new Color(-colorOffset.r, -colorOffset.g, -colorOffset.b);
			}
			guiText.material.color+= colorOffset;
			glowCount+= (int)(colorOffset.b/Mathf.Abs(colorOffset.b));
		}
		
		
	}
}
