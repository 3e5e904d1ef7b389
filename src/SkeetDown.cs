/*
 * Marks a target's kind and special flags. On its first collision with an object tagged "ground"
 * it flags itself down, constructs missed and down messages, and moves itself to layer 0.
 */
using UnityEngine;
using System;

[Serializable]
public class SkeetDown : MonoBehaviour {
    public bool isSkeet;
    public int specialFlag;
    public int uniqueFlag;
    public bool down;
	
    public SkeetDown()
    {
        isSkeet = true;
    }
    
    // Use this for initialization
    virtual public void Start()
    {
      
    }
    
        // Update is called once per frame
    virtual public void Update() {
        
    }
    
    virtual public void  OnCollisionEnter(Collision collision){
        
        if(!down && collision.gameObject.CompareTag("ground"))
        {
            down = true;
            new MessageSkeetMissed(specialFlag);
            new MessageSkeetDown(1);
            // Layer 0 takes it out of Shotgun's layer 8 raycasts.
            gameObject.layer =0;
        }
    }
}
