/*
 * Moves a guide hand along with fake part objects. moveFakeItem shows a fake part and tweens it to
 * a target, and moveHand1 or moveHand2 makes Update copy that part's world position onto the hand
 * every frame. Awake keeps the first fake part's start position so that stopFakeItem1 can hide the
 * part and put it back.
 */
using UnityEngine;

/// <summary>
/// The assemble guide's hand: it shows a fake part sliding to its target and follows it.
/// </summary>
public class NewPlayerGuideHand : MonoBehaviour
{
    public Transform fakeItem1;
    public Transform fakeItem2;

    Vector3 fakeItem1Start;
    /// <summary>
    /// Null until a moveHand call, and never cleared here, so the hand keeps following its part
    /// after stopFakeItem1.
    /// </summary>
    Transform follow;

    void Awake()
    {
        // Kept as a local position, so the reset stays correct if the parent has moved.
        fakeItem1Start = fakeItem1.localPosition;
    }

    void Update()
    {
        if (follow != null)
        {
            transform.position = follow.position;
        }
    }

    public void moveHand1()
    {
        follow = fakeItem1;
    }

    public void moveHand2()
    {
        follow = fakeItem2;
    }

    public void moveFakeItem1(Vector3 target, float time)
    {
        moveFakeItem(fakeItem1, target, time);
    }

    public void moveFakeItem2(Vector3 target, float time)
    {
        moveFakeItem(fakeItem2, target, time);
    }

    void moveFakeItem(Transform item, Vector3 target, float time)
    {
        // The part is activated first, so a hidden part shows while it moves.
        item.gameObject.SetActiveRecursively(true);
        TweenPosition.Begin(item.gameObject, time, target);
    }

    public void stopFakeItem1()
    {
        fakeItem1.gameObject.SetActiveRecursively(false);
        fakeItem1.localPosition = fakeItem1Start;
    }
}
