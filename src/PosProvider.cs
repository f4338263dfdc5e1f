using UnityEngine;


// Application :Script code is attched to BAR object and Bound all checkers inside Bar so that
// -------- checkers on exit lands at given Postion 
/*
Postion stack :  -> single checker -> 1,2.. -> 1-> 2 -> 3 -> 4 -> 5 -> 6
	 |------|  |------|  |------|  |------|  |------|  |------|
	 |   2 >|  |   4 >|  |   1 >|  |   1 >|  |   1 >|  |   1 >|
	 |   2 >|  |   3 >|  |   1 >|  |   1 >|  |   1 >|  |   1 >|
	 |      |  |   2 >|  |      |  |   1 >|  |   1 >|  |   1 >|
	 |      |  |      |  |      |  |      |  |   1 >|  |   1 >|
	 |      |  |      |  |      |  |      |  |      |  |   1 >|
	 |      |  |      |  |      |  |      |  |      |  |      |
	 |      |  |      |  |      |  |      |  |      |  |      |

*/
public class PosProvider : MonoBehaviour
{

    /// <summary>
    /// Local slots for bar checkers. Index i is used for the (i+1)th child.
    /// </summary>
    public Vector3[] ParentChiledPostion;

    public Vector3 GetLocalPostion()
    {
        Vector3 destinationPosition;
        int childCount = this.transform.childCount;
        if (childCount < 5)
        {
            // childCount is assumed to be at least 1, meaning the incoming checker is already
            // parented. Five or more share slot 4.
            destinationPosition = ParentChiledPostion[childCount - 1];
        }
        else
        {
            destinationPosition = ParentChiledPostion[4];
        }

        // The x position is zeroed, so only the stacking offset in y and z is kept.
        destinationPosition.x = 0;// childCount is the count of checers which is boud inside bar board  

        return destinationPosition;
    }

    public void UpdateBarChildPostion()
    {
        // Every child gets its own slot, so this needs as many ParentChiledPostion entries as
        // there are children.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = ParentChiledPostion[i];
        }
    }
}
