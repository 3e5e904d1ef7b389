using UnityEngine;

[System.Serializable]
public class Intro : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// Needs an Animator on the same object with a state named "IntroAnimation".
		Animator intro = GetComponent<Animator>();
		intro.Play("IntroAnimation");
	}
	
	// Update is called once per frame
    public void Update()
    {

    }
    
    }
