/*
 * Demo buttons that slide testObject along its local X axis, alternating between a move to x=400
 * over 2 seconds and a move to x=-400 over 1 second. Button 1 also passes each tween to
 * SetTargetId with the object and "test"; button 2 starts a bare tween.
 */
using Dranonor.Extensions;
using DG.Tweening;
using UnityEngine;

public class DemoDranonorDoTween : MonoBehaviour
{
    public GameObject testObject;
    /// <summary>
    /// Starts false, so the first press of either button goes left to -400.
    /// </summary>
    bool moveRight;

    public void TestDoTweenBtn1()
    {
        if (moveRight)
        {
            testObject.transform.DOLocalMoveX(400, 2).SetTargetId(testObject, "test");
        }
        else
        {
            testObject.transform.DOLocalMoveX(-400, 1).SetTargetId(testObject, "test");
        }
        moveRight = !moveRight;

    }

    /// <summary>
    /// Shares moveRight with TestDoTweenBtn1, so both buttons toggle the same direction.
    /// </summary>
    public void TestDoTweenBtn2()
    {
        if (moveRight)
        {
            testObject.transform.DOLocalMoveX(400, 2);
        }
        else
        {
            testObject.transform.DOLocalMoveX(-400, 1);
        }
        moveRight = !moveRight;
    }
}
