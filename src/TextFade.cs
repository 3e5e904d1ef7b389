/*
 * Shows a text line over a half-transparent panel, with optional child icons, all scaled from a
 * 906 by 482 reference screen. Start registers for "showText" and sizes the parts. _ShowText sets
 * the text and timing and starts the fade-ins. OnGUI starts the fade-out once per message.
 */
using System;
using UnityEngine;

[Serializable]
public class TextFade  : MonoBehaviour {
    private	 int fadeTime= 0;

    private	 float fadeOutDelay= 0f;

    private	 float startTime= 0f;

    private	 bool didFadeOut= false;

    private	 Transform child= null;

    public virtual void Start ()
    {
		Messenger.instance.Listen("showText",this);

		// Integer arithmetic: a screen 1812 pixels wide gives a font size of 90.
		GetComponent<GUIText>().fontSize = 45 * Screen.width / 906;
		
		GetComponent<GUIText>().transform.position = new Vector3(0.5f, 0.8f, 0);
		
		print("Screen width: " + Screen.width);
		print("Screen height: " + Screen.height);
		
		GetComponent<GUIText>().pixelOffset = new Vector2(0, 0);
		
		GetComponent<GUITexture>().pixelInset = new Rect(-300 * Screen.width / 906, -90 * Screen.height / 482, 600 * Screen.width / 906, 180 * Screen.height / 482);
		
		foreach(Transform child in transform){
			child.GetComponent<GUITexture>().pixelInset = new Rect(-50 * Screen.width / 906, -120 * Screen.height / 482, 100 * Screen.width / 906, 100 * Screen.width / 906);
		}
    }

    public virtual void OnGUI ()
    {
        // The fade-out starts once fadeOutDelay seconds have passed after the fade-in ends. For
        // example, with startTime 10, fadeTime 1 and delay 2, it begins just after 13 s.
        // didFadeOut stops it from restarting on every OnGUI call until the next message.
        if (!( fadeOutDelay >= Time.time - startTime - fadeTime) && !didFadeOut) {
			
			didFadeOut = true;
			
			StartCoroutine(Fade.use.Alpha(GetComponent<GUIText>(), 1f, 0, fadeTime));
			
			StartCoroutine(Fade.use.Alpha(GetComponent<GUITexture>(), 0.5f, 0, fadeTime));
			
			foreach(Transform child in transform){
				// Children still at zero alpha, such as icons that never got a texture, are not
				// faded.
				if (!( child.GetComponent<GUITexture>().color.a <= 0)) {
				
					StartCoroutine(Fade.use.Alpha(child.GetComponent<GUITexture>(), 0.75f, 0, fadeTime));
				}
				 
			}			
		}
    }

    public virtual void _ShowText (MessageShowText msg)
    {
        startTime = Time.time;
		
		GetComponent<GUIText>().text = msg.text;
		
		fadeOutDelay = msg.fadeOutDelay;
		
		fadeTime = msg.fadeTime;
		
		didFadeOut = false;
		
		if(msg.texture){
			foreach(Transform child in transform){

				child.GetComponent<GUITexture>().texture = msg.texture;
				
				StartCoroutine(Fade.use.Alpha(child.GetComponent<GUITexture>(),0,0.75f,fadeTime));
			}				
		}
		
		StartCoroutine(Fade.use.Alpha(GetComponent<GUIText>(),0,1f,fadeTime));
		
		StartCoroutine(Fade.use.Alpha(GetComponent<GUITexture>(), 0, 0.5f, fadeTime));
		
    }

    public virtual void Main ()
    {
    }
}
