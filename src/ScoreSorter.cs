using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class ScoreSorter : IComparer {
    public virtual int Compare(object left, object right)
    {
        //left, right will each come from a row in the high score's text
        //we only care about left and right are both an Array
        if (left is Array && right is Array) {
            var A = left as Array;
            var B = right as Array;

            // Descending order by the first column, so the highest score sorts first. Rows that
            // are not arrays compare equal.
            return (System.Convert.ToInt32(B[0]) - System.Convert.ToInt32(A[0]));
        }
        else
            return 0;
    }
}
