/*
 * Handles a projectile touching an object tagged "Target": it constructs score and special-flag
 * messages, then either swaps the target for a smoke instance or loosens its child pieces so they
 * can come apart. Start registers this component with Messenger under "skeetDestroyed".
 */
using UnityEngine;
using System;

[Serializable]
public class Shot : MonoBehaviour
{
    FixedJoint fixJoint;
    BoxCollider boxCol;
    public bool smokeOn;
    public Transform smokePrefab;
    
    virtual public void Start () {
        Messenger.instance.Listen("skeetDestroyed",this);
        
    }
    
    virtual public void OnTriggerEnter(Collider other) {
        if(other.gameObject.CompareTag("Target"))
        {
            new MessageScorePoints(1);
            SkeetDown skeetDown = other.gameObject.GetComponent<SkeetDown>();
	        if(skeetDown.specialFlag>0)
			    new MessageSetSpecial(skeetDown.specialFlag);
            if(smokeOn)
                emitSmoke(other);
            else
            {
                // Only direct children are visited, and each is expected to carry both a
                // FixedJoint and a BoxCollider.
                foreach(Transform iter in other.gameObject.transform)
                {
                    fixJoint = iter.GetComponent<FixedJoint>();
                    // A break force of 1 lets almost any contact snap the joint, freeing the
                    // piece.
                    fixJoint.breakForce = 1;

                    boxCol = iter.GetComponent<BoxCollider>();
                    boxCol.enabled = true;
                }
            }
        }
    }

    virtual public void emitSmoke(Collider other) {
        // instantiate at position of shttle

        Transform smokeInstance = Instantiate(smokePrefab);
        smokeInstance.transform.position = other.transform.position;

        Destroy(other.gameObject);    
    }
}
