/*
 * Decides at Start whether a trophy counts as owned. Free trophies keep the serialized owned
 * value, and one hard-coded name is always owned. Every other trophy reads the PlayerPrefs key
 * trophyName + " owned", where a stored 1 means owned and a missing key means not owned.
 */
using System;
using UnityEngine;

[Serializable]
public class TrophyDetails  : MonoBehaviour {
    public	 string trophyName= "Trophy";

    public	 string trophyDetails= String.Empty;

    public	 bool free= true;

    public	 bool owned= false;

    public	 int cost= 0;

    public virtual void Start ()
    {
        if (!( free )) { // Trophy is locked
            if (( trophyName == "Browning B15 Grade 9"))
                // Trophy Unlocked on complete 10 meta trophies
                owned = true;
            else
                owned = ((int)PlayerPrefs.GetInt(trophyName + " owned", 0)) == 1;
        }
    }

    public virtual void Update ()
    {
    }

    public virtual void Main ()
    {
    }
}
