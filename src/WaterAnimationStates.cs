/*
 * Moves a mode's letter board into the water object while one Animator state is active and puts it
 * back afterwards. On entering, it finds the Tracing, Learning and FillTheBlank panels among the
 * children of the animator's grandparent, takes the LetterBackGround of the first active one, and
 * reparents it under the animator's object. On exiting, it returns the board to whichever panel is
 * active at that moment. The panels found on enter are kept in fields that exit reads, so exit
 * depends on an earlier enter.
 */
using UnityEngine;

public class WaterAnimationStates : StateMachineBehaviour
{
    /// <summary>
    /// Cached by OnStateEnter and reused by OnStateExit.
    /// </summary>
    GameObject LetterBoard, WaterParent;
    GameObject FillTheBlank, Learning, Tracing;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateinfo, int layer)
    {
        Tracing = animator.gameObject.transform.parent.parent.FindChild("Tracing").gameObject;
        Learning = animator.gameObject.transform.parent.parent.FindChild("Learning").gameObject;
        FillTheBlank = animator.gameObject.transform.parent.parent.FindChild("FillTheBlank").gameObject;
        WaterParent = animator.gameObject;

        // Checked in the order Tracing, Learning, FillTheBlank; only the first active panel's
        // board moves.
        if (Tracing.activeSelf)
        {
            LetterBoard = animator.gameObject.transform.parent.parent.FindChild("Tracing/LetterBackGround").gameObject;
            LetterBoard.transform.localPosition = new Vector3(1157, 75, 0);
            // With worldPositionStays false, the local position set just before survives the
            // reparent, so the board lands at (1157, 75) inside the water object.
            LetterBoard.transform.SetParent(WaterParent.transform, false);
            LetterBoard.transform.localScale = Vector3.one;
            // ScreenScale is added for the stay in the water and destroyed again on exit.
            LetterBoard.AddComponent<ScreenScale>();
        }
        else if (Learning.activeSelf)
        {
            LetterBoard = animator.gameObject.transform.parent.parent.FindChild("Learning/LetterBackGround").gameObject;
            LetterBoard.transform.localPosition = new Vector3(1157, 75, 0);
            LetterBoard.transform.SetParent(WaterParent.transform, false);
            LetterBoard.transform.localScale = Vector3.one;
            LetterBoard.AddComponent<ScreenScale>();
        }
        else if (FillTheBlank.activeSelf)
        {
            LetterBoard = animator.gameObject.transform.parent.parent.FindChild("FillTheBlank/LetterBackGround").gameObject;
            LetterBoard.transform.localPosition = new Vector3(1157, 75, 0);
            LetterBoard.transform.SetParent(WaterParent.transform, false);
            LetterBoard.transform.localScale = Vector3.one;
            LetterBoard.AddComponent<ScreenScale>();
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateinfo, int layer)
    {
        if (Tracing.activeSelf)
        {
            // Looked up under the water object, where OnStateEnter placed it.
            LetterBoard = animator.gameObject.transform.FindChild("LetterBackGround").gameObject;
            LetterBoard.transform.localPosition = new Vector3(50, 75, 0);
            LetterBoard.transform.SetParent(Tracing.transform, false);
            int Index = Tracing.transform.FindChild("LettersPanel").GetSiblingIndex();
            // Taking LettersPanel's sibling index shifts LettersPanel one place later, so the
            // board comes before it among the panel's children.
            LetterBoard.transform.SetSiblingIndex(Index);
            Destroy(LetterBoard.GetComponent<ScreenScale>());
            LetterBoard.transform.localScale = Vector3.one;
        }
        else if (Learning.activeSelf)
        {
            LetterBoard = animator.gameObject.transform.FindChild("LetterBackGround").gameObject;
            LetterBoard.transform.localPosition = new Vector3(50, 75, 0);
            LetterBoard.transform.SetParent(Learning.transform, false);
            int Index = Learning.transform.FindChild("LettersPanel").GetSiblingIndex();
            LetterBoard.transform.SetSiblingIndex(Index);
            Destroy(LetterBoard.GetComponent<ScreenScale>());
            LetterBoard.transform.localScale = Vector3.one;
        }
        else if (FillTheBlank.activeSelf)
        {
            LetterBoard = animator.gameObject.transform.FindChild("LetterBackGround").gameObject;
            LetterBoard.transform.localPosition = new Vector3(50, 75, 0);
            LetterBoard.transform.SetParent(FillTheBlank.transform, false);
            int Index = FillTheBlank.transform.FindChild("LettersPanel").GetSiblingIndex();
            LetterBoard.transform.SetSiblingIndex(Index);
            Destroy(LetterBoard.GetComponent<ScreenScale>());
            LetterBoard.transform.localScale = Vector3.one;

        }
        // A GiftBox found under the water object is moved up to the water's parent before
        // Gameplay.instance.setMyParentCall runs.
        if (WaterParent.transform.FindChild("GiftBox") != null)
        {
            WaterParent.transform.FindChild("GiftBox").SetParent(WaterParent.transform.parent);
            Gameplay.instance.setMyParentCall();
        }

    }
}
