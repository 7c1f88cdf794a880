/*
 * Drives the lion's Spine skeleton as a chain of one-shot animations. Each public entry method
 * sets AnimationCategory, clears the tracks and starts a first animation on track 0.
 * LionAnimationsCompleteCallbacks, subscribed to the skeleton's Complete event, then picks the
 * next animation from that category and the name of the one that just finished. Counters kept
 * between calls make repeated entries cycle through variants, and sounds go through
 * Gameplay_lionSound.instance. The dolphin helpers move and animate dolphin objects found by child
 * index under this object's parent or by path under Gameplay.instance. Start must run before any
 * entry method, because it fetches the skeleton and subscribes the handler.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
public class LionAnimationGameplay : MonoBehaviour {

    /// <summary>
    /// The first instance to wake claims the static slot; later instances leave it unchanged, so
    /// instance does not follow the newest object.
    /// </summary>
    public static LionAnimationGameplay instance;
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Selects which table of transitions in LionAnimationsCompleteCallbacks applies; every entry
    /// method sets it before starting its first animation.
    /// </summary>
    string AnimationCategory = "Normal";
    private int count;
    /// <summary>
    /// Counts completed Idle plays so the idle loop can swap in Idle_EB and Idle_New; within this
    /// class it is reset to 0 only inside the completion handler.
    /// </summary>
    public int LionIdleCounter = 0;
    /// <summary>
    /// Step index 0 to 2 for CorrectMatchAnimation; it wraps back to 0 after step 2.
    /// </summary>
    int CorrectMatchCounter = 0;
    /// <summary>
    /// Step index 0 to 2 for LionTransactionAnimation: 0 is the dolphin ride, 1 the fan, 2 the
    /// surfboard.
    /// </summary>
    int LionTransactionCounter = 0;
    /// <summary>
    /// Parity counters read when Happy_Jumping or Idle_EB completes in their categories; the
    /// matching entry methods reset them to 0.
    /// </summary>
    int ObjectiveCompleteCounter = 0;
    int StickerCollectCounter = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        // Fetched here rather than in Awake, so an entry method called before Start sees only
        // whatever the inspector assigned.
        skeletonAnimation = transform.GetComponent<SkeletonAnimation>();
        // Every finished animation, and each loop of a looping one, reaches the handler, and that
        // is what advances all the chains below.
        skeletonAnimation.state.Complete += LionAnimationsCompleteCallbacks;
    }
    void OnDestroy()
    {
        // Unsubscribes so the skeleton's state stops calling into this destroyed component.
        skeletonAnimation.state.Complete -= LionAnimationsCompleteCallbacks;
    }
    void OnEnable()
    {

    }
    public void LionFanAnimation()
    {
        AnimationCategory = "Normal";
        // Clearing all tracks before setting track 0 is the pattern throughout, so the state's
        // string form that the handler compares holds just this one animation's name.
        skeletonAnimation.state.ClearTracks();
        // Only step 1 starts here; the handler chains steps 2 and 3, plays the fan-down sound as
        // step 3 starts, then returns to Idle.
        skeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_1", false);
        Gameplay_lionSound.instance.LionFanOn();
    }
    /// <summary>
    /// Returns the lion to its idle cycle from whatever is playing.
    /// </summary>
    public void IdleAnimation()
    {
        AnimationCategory = "Normal";
        // While the lion is in a dance loop it first plays Dance_Reverse, whose completion in the
        // Normal table starts Idle, so the dance is unwound rather than cut off.
        if (skeletonAnimation.state.ToString().Equals("Dance_Loop") || skeletonAnimation.state.ToString().Equals("Dance_Loop_EB"))
        {
            skeletonAnimation.state.ClearTracks();
            skeletonAnimation.state.SetAnimation(0, "Dance_Reverse", false);
        }
        else
        {
            skeletonAnimation.state.ClearTracks();
            skeletonAnimation.state.SetAnimation(0, "Idle", false);
        }

    }
    /// <summary>
    /// Delays the scene-entry animation by 1.2 s.
    /// </summary>
    public void EnterNewSceneAnimation()
    {
        // Invoke resolves the method by name, so this string must keep matching
        // EnterNewSceneAnimationCall.
        Invoke("EnterNewSceneAnimationCall", 1.2f);
    }
    public void EnterNewSceneAnimationCall()
    {
        AnimationCategory = "Normal";
        skeletonAnimation.state.ClearTracks();
        // The Normal table returns to Idle when this completes.
        skeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
    }
    /// <summary>
    /// Callers start this as a coroutine; the 0.3 s wait delays both the animation and the counter
    /// step.
    /// </summary>
    public IEnumerator CorrectMatchAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        // Cycles 0, 1, 2, 0 on successive calls: a clap, a dance step, then only a shadow fade,
        // which leaves the current lion animation playing.
        switch (CorrectMatchCounter)
        {
            case 0:
                Gameplay_lionSound.instance.PuZZleBrickFirstLetter();
                AnimationCategory = "Normal";
                skeletonAnimation.state.ClearTracks();
                skeletonAnimation.state.SetAnimation(0, "Clapping", false);
                Gameplay_lionSound.instance.LionClap();
                break;
            case 1:
                AnimationCategory = "Normal";
                Gameplay_lionSound.instance.ClapSoundFalse();
                skeletonAnimation.state.ClearTracks();
                skeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
                break;
            case 2:
                // The coroutine is started by name on the Gameplay component two levels up, so the
                // lion must sit exactly that deep below it.
                transform.parent.parent.GetComponent<Gameplay>().StartCoroutine("LionShadowFadeInOut", true);
                // Set to -1 so the increment below brings the cycle back to 0.
                CorrectMatchCounter = -1;
                break;
        }
        CorrectMatchCounter++;


    }
    /// <summary>
    /// Plays the head shake and its sound; the Normal table then returns to Idle.
    /// </summary>
    public void InCorrectMatchAnimation()
    {
        AnimationCategory = "Normal";
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, "Saying_No", false);
        Gameplay_lionSound.instance.LionSayingNo();
    }
    /// <summary>
    /// The Normal table follows Dance_Pose with a looping Dance_Loop, which lasts until
    /// IdleAnimation unwinds it.
    /// </summary>
    public void FunTimeLionDance()
    {
        AnimationCategory = "Normal";
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
    }
    /// <summary>
    /// Cycles 0, 1, 2, 0 like CorrectMatchAnimation, but the tracks are cleared before the switch,
    /// so case 0 leaves the lion with no animation until EnableDolphin runs.
    /// </summary>
    public int LionTransactionAnimation()
    {
        AnimationCategory = "Normal";
        skeletonAnimation.state.ClearTracks();
        switch (LionTransactionCounter)
        {
            case 1:
                skeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_1", false);
                Gameplay_lionSound.instance.LionFanOn();
                break;
            case 0:

                // The 0.4 s delay equals the tween time below, so the lion's jump starts as the
                // dolphin reaches its mark.
                Invoke("EnableDolphin", 0.4f);

                // Child 1 of the parent is the riding dolphin; DisableDolphin and
                // DolphinWibeOnComplete use the same index, so reordering the siblings affects all
                // three.
                GameObject Dolphin2 = transform.parent.GetChild(1).gameObject;
                Dolphin2.SetActive(true);
                // Resets the -50 degree tilt and far-off position that DisableDolphin left from
                // the previous ride.
                Dolphin2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                Dolphin2.transform.localPosition = new Vector3(-85, -260, 0);

                // Linear local move from (-85, -260) to (95, -164) over 0.4 s. iTween calls
                // DolphinSound on this object at the start and DolphinWibeOnComplete at the end,
                // both by name.
                iTween.MoveTo(Dolphin2, iTween.Hash("onstart", "DolphinSound", "onstarttarget", this.gameObject, "x", 95f, "y", -164f, "time", 0.4f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "DolphinWibeOnComplete", "oncompletetarget", this.gameObject));
                Gameplay.instance.StartCoroutine("LionDolphinParticle");
                break;
            case 2:
                skeletonAnimation.state.SetAnimation(0, "Surfboard_1", false);
                Gameplay.instance.StartCoroutine("LionSurfboardParticle");
                Gameplay_lionSound.instance.LionSurfBoard();
                Gameplay_lionSound.instance.SurfBoardWaterSound();
                // Set to -1 so the increment wraps the cycle to 0, the dolphin ride.
                LionTransactionCounter = -1;
                break;


        }
        LionTransactionCounter++;
        // Returns the step that just played, not the next one; after the surfboard the counter is
        // back at 0, and the step was 2.
        return (LionTransactionCounter + 2) % 3;
    }
    /// <summary>
    /// Called by iTween as the arrival tween starts.
    /// </summary>
    void DolphinSound()
    {
        // Started by name so the sound plays 0.9 s after the tween begins.
        StartCoroutine("DolphinMove");
    }
    IEnumerator DolphinMove()
    {
        yield return new WaitForSeconds(0.9f);
        Gameplay_lionSound.instance.DolphinMove();
    }
    /// <summary>
    /// Called by iTween when the dolphin reaches its mark.
    /// </summary>
    void DolphinWibeOnComplete()
    {
        GameObject Dolphin = transform.parent.GetChild(1).gameObject;
        GameObject DolphinJump = transform.parent.GetChild(0).gameObject;

        // Both dolphins, child 1 and child 0, punch 0.1 downward over 1 s, starting 0.8 s after
        // the arrival tween ends.
        iTween.PunchPosition(Dolphin, iTween.Hash("delay", 0.8f, "y", -0.1f, "time", 1f, "islocal", true));
        iTween.PunchPosition(DolphinJump, iTween.Hash("delay", 0.8f, "y", -0.1f, "time", 1f, "islocal", true));
    }
    /// <summary>
    /// Runs on every Complete event. It picks a table by AnimationCategory and, inside that table,
    /// the branch for the animation that just finished, which starts the next one. An animation
    /// with no branch in the current table gets no follow-up, and a looping one keeps looping.
    /// </summary>
    void LionAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        switch (AnimationCategory)
        {
            case "Normal":
                // Idle cycle traced: the count reaching 1 replays Idle, 2 plays Idle_EB (which
                // returns to Idle), and 3 plays Idle_New, whose completion resets the count to 0.
                // The played pattern is Idle, Idle, Idle_EB, Idle, Idle_New, repeating.
                if (state.ToString().Equals("Idle"))
                {
                    LionIdleCounter++;
                    if (LionIdleCounter >= 3)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Idle_New", false);
                    }
                    else if (LionIdleCounter >= 2)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Idle_EB", false);
                    }
                    else
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Idle", false);
                    }

                }
                else if (state.ToString().Equals("Idle_EB"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Idle_New"))
                {
                    LionIdleCounter = 0;
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Idle_New"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Showing_Alphabets"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);

                }
                else if (state.ToString().Equals("Clapping"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Dance_Step"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Happy_Jumping"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Saying_No"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Fan_On_Head_Step_1"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_2", false);
                }
                else if (state.ToString().Equals("Fan_On_Head_Step_2"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_3", false);
                    Gameplay_lionSound.instance.LionFanDown();
                }
                else if (state.ToString().Equals("Fan_On_Head_Step_3"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Lion_Jump_On_Dolphin_1"))
                {
                    skeletonAnimation.state.ClearTracks();
                    // Looped; the branch below ends it only once the loop count is high enough.
                    skeletonAnimation.state.SetAnimation(0, "Lion_Jump_On_Dolphin_2", true);
                }
                else if (state.ToString().Equals("Lion_Jump_On_Dolphin_2") && loopCount >= 3)
                {
                    // Reached on the first completion reporting a loopCount of 3 or more; earlier
                    // completions match no branch, so the jump keeps looping.
                    skeletonAnimation.state.ClearTracks();
                    // DisableDolphin runs 0.65 s into the dismount and sends the ridden dolphin
                    // off toward (1050, -500) while tilting it.
                    Invoke("DisableDolphin", 0.65f);
                    Gameplay_lionSound.instance.StartCoroutine("DolphinMoveOncomplteSound");
                    Gameplay_lionSound.instance.LionJumpOnDolphin();
                    skeletonAnimation.state.SetAnimation(0, "Lion_Jump_On_Dolphin_3", false);
                }
                else if (state.ToString().Equals("Lion_Jump_On_Dolphin_3"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                    // The small dolphin's jump starts 1.5 s after the lion is back in Idle.
                    Invoke("StartSmallDolphinJump", 1.5f);

                }
                else if (state.ToString().Equals("Surfboard_1"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Surfboard_2", true);

                }
                else if (state.ToString().Equals("Surfboard_2") && loopCount >= 2)
                {
                    // Surfboard_2 loops until a completion reports a loopCount of 2 or more; only
                    // then does the dismount play.
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Surfboard_3", false);

                }
                else if (state.ToString().Equals("Surfboard_3"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Dance_Pose"))
                {
                    skeletonAnimation.state.ClearTracks();
                    // Dance_Loop has no branch in the Normal table, so it loops until
                    // IdleAnimation sees it and plays Dance_Reverse.
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);

                }
                else if (state.ToString().Equals("Dance_Reverse"))
                {
                    skeletonAnimation.state.ClearTracks();
                    // Idle is looped here, unlike elsewhere; its completions still reach the Idle
                    // branch above, which replaces it with a non-looping Idle or a variant.
                    skeletonAnimation.state.SetAnimation(0, "Idle", true);
                }
                break;
            case "ObjectiveComplete":
                if (state.ToString().Equals("Happy_Jumping"))
                {
                    // Resets the idle count, so the next Idle cycle under the Normal table starts
                    // from step 0.
                    LionIdleCounter = 0;
                    skeletonAnimation.state.ClearTracks();
                    ObjectiveCompleteCounter++;
                    // Both parity branches play Blowing_Whistle and start its 0.5 s delayed
                    // whistle sound; only the order of the two calls differs.
                    if (ObjectiveCompleteCounter % 2 != 0)
                    {
                        skeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
                        StartCoroutine("BlowingWhistleObjectiveComplete");
                    }
                    else
                    {
                        StartCoroutine("BlowingWhistleObjectiveComplete");
                        skeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
                    }

                }
                else if (state.ToString().Equals("Blowing_Whistle"))
                {

                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);

                }
                else if (state.ToString().Equals("Dance_Pose"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);

                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    // Dance_Loop switches to Dance_Loop_EB on the completion reporting loopCount
                    // 2, and Dance_Loop_EB restarts Dance_Loop from a fresh count, so the two
                    // alternate until an entry method changes the category or the animation.
                    if (loopCount == 2)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", false);
                    }

                }
                else if (state.ToString().Equals("Dance_Loop_EB"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
                }
                break;
            case "StickerCollect":
                if (state.ToString().Equals("Blowing_Whistle"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (state.ToString().Equals("Idle"))
                {
                    // Sticker idle cycle: the first Idle completion replays Idle and the second
                    // plays Idle_EB. Idle_EB's completion resets the count and alternates, by
                    // StickerCollectCounter, between a jump with a shadow fade (odd) and the
                    // whistle (even).
                    LionIdleCounter++;
                    if (LionIdleCounter >= 2)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Idle_EB", false);
                    }
                    else
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Idle", false);
                    }
                }
                else if (state.ToString().Equals("Idle_EB"))
                {
                    LionIdleCounter = 0;
                    skeletonAnimation.state.ClearTracks();

                    StickerCollectCounter++;
                    if (StickerCollectCounter % 2 != 0)
                    {
                        Gameplay_lionSound.instance.LionJump();
                        skeletonAnimation.state.SetAnimation(0, "Happy_Jumping", false);
                        transform.parent.parent.GetComponent<Gameplay>().StartCoroutine("LionShadowFadeInOut", true);
                    }
                    else
                    {
                        skeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
                        StartCoroutine("BlowingWhistleObjectiveComplete");
                    }

                }
                else if (state.ToString().Equals("Happy_Jumping"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);

                }
                else if (state.ToString().Equals("Clapping"))
                {
                    skeletonAnimation.state.ClearTracks();
                    // Unlike the other Dance_Pose starts, this one loops; its completion still
                    // hits the Dance_Pose branch below, which moves on to Dance_Loop.
                    skeletonAnimation.state.SetAnimation(0, "Dance_Pose", true);

                }
                else if (state.ToString().Equals("Dance_Pose"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);

                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    if (loopCount == 2)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", false);
                    }

                }
                else if (state.ToString().Equals("Dance_Loop_EB"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
                }
                break;
            case "GiftBox":
                if (state.ToString().Equals("Blowing_Whistle"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);

                }

                else if (state.ToString().Equals("Dance_Pose"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);

                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    if (loopCount == 2)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", false);
                    }

                }
                else if (state.ToString().Equals("Dance_Loop_EB"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
                }
                break;
            case "GoodJob":
                if (state.ToString().Equals("Showing_Alphabets"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);

                }

                else if (state.ToString().Equals("Dance_Pose"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);

                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    if (loopCount == 2)
                    {
                        skeletonAnimation.state.ClearTracks();
                        skeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", false);
                    }

                }
                else if (state.ToString().Equals("Dance_Loop_EB"))
                {
                    skeletonAnimation.state.ClearTracks();
                    skeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
                }
                break;
            // Under this category the handler starts no follow-up for any animation.
            case "Default":
                break;

        }



    }

    /// <summary>
    /// Invoked 0.4 s after the dolphin step of LionTransactionAnimation.
    /// </summary>
    void EnableDolphin()
    {
        Gameplay_lionSound.instance.DolphinCome();
        // There is no ClearTracks here, because the transaction call cleared the tracks 0.4 s
        // earlier.
        skeletonAnimation.state.SetAnimation(0, "Lion_Jump_On_Dolphin_1", false);
        Gameplay_lionSound.instance.LionJumpOnDolphin();
    }
    /// <summary>
    /// Invoked 1.5 s after the dolphin dismount returns the lion to Idle.
    /// </summary>
    void StartSmallDolphinJump()
    {
        // Found by path under Gameplay.instance rather than by child index, so that hierarchy path
        // must stay as written.
        GameObject DolphinJumpGameObject = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Stat_Jump").gameObject;
        DolphinJumpGameObject.SetActive(true);
        DolphinJumpGameObject.GetComponent<DolphinAnimation>().startDolphinJump();
    }
    IEnumerator BlowingWhistleObjectiveComplete()
    {
        // The whistle sound follows the start of the whistle animation by 0.5 s.
        yield return new WaitForSeconds(0.5f);
        Gameplay_lionSound.instance.LionWhistle();
    }
    void DisableDolphin()
    {
        GameObject Dolphin = transform.parent.GetChild(1).gameObject;
        // Uses a speed of 500 rather than a fixed time, so the exit takes longer the farther the
        // dolphin is from (1050, -500); the tilt to -50 degrees takes 0.8 s.
        iTween.MoveTo(Dolphin, iTween.Hash("x", 1050f, "y", -500f, "speed", 500, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(Dolphin, iTween.Hash("z", -50f, "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true));
    }
    /// <summary>
    /// GoodJob dolphin sequence, timed from its start: at 1 s the jumping dolphin appears and plays
    /// Dolphin_Jump, with its trail triggered at 1.15 s. Its eye-blink sound plays at 1.9 s, its
    /// sorting order rises from 0 to 1 at 2.2 s, it is hidden at 3.0 s, and the clapping dolphin
    /// starts at 3.8 s.
    /// </summary>
    IEnumerator DolphinJumpAnimation()
    {
        yield return new WaitForSeconds(1f);
        GameObject Dolphin = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/DolphinJump").gameObject;
        Dolphin.SetActive(true);
        SkeletonAnimation DolphinSkeletonAnimation = Dolphin.GetComponent<SkeletonAnimation>();
        DolphinSkeletonAnimation.state.ClearTracks();
        DolphinSkeletonAnimation.state.SetAnimation(0, "Dolphin_Jump", false);
        StartCoroutine("DolphinTrailParticle");
        StartCoroutine(DolphinBigAnimation.instance.startDolphinParticle(0f));
        Dolphin.GetComponent<MeshRenderer>().enabled = true;
        // A higher sorting order draws over renderers with a lower one on the same sorting layer,
        // so raising it to 1 later changes what the dolphin covers.
        Dolphin.GetComponent<MeshRenderer>().sortingOrder = 0;


        yield return new WaitForSeconds(0.9f);
        Gameplay_lionSound.instance.DolphinEyeBlink();
        yield return new WaitForSeconds(0.3f);
        Dolphin.GetComponent<MeshRenderer>().sortingOrder = 1;
        yield return new WaitForSeconds(0.8f);
        // Only the renderer is disabled; the object itself stays active.
        Dolphin.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.8f);

        Dolphin = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Clap_Jump").gameObject;
        Dolphin.SetActive(true);
        DolphinSkeletonAnimation = Dolphin.GetComponent<SkeletonAnimation>();
        DolphinSkeletonAnimation.state.ClearTracks();
        DolphinSkeletonAnimation.state.SetAnimation(0, "Dolphin_Front_Dance_1", false);
        StartCoroutine(DolphinClapAnimation.instance.startDolphinClapParticleForGoodJob(0f));


    }
    /// <summary>
    /// Sets the trail Animator's Default trigger, the counterpart of the Jump trigger that
    /// DolphinTrailParticle sets.
    /// </summary>
    IEnumerator EndDolphinTrailParticle()
    {

        yield return new WaitForSeconds(0.01f);
        GameObject Dolphin = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/DolphinJump").gameObject;
        Dolphin.transform.parent.FindChild("trail").GetChild(0).GetComponent<Animator>().SetTrigger("Default");
    }
    /// <summary>
    /// Brings in the clapping dolphin 1 s after GiftBoxAnimation starts it.
    /// </summary>
    IEnumerator DolphinJumpAnimationGiftBox()
    {
        yield return new WaitForSeconds(1f);

        GameObject Dolphin = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Clap_Jump").gameObject;
        Dolphin.SetActive(true);
        SkeletonAnimation DolphinSkeletonAnimation = Dolphin.GetComponent<SkeletonAnimation>();
        DolphinSkeletonAnimation.state.ClearTracks();
        DolphinSkeletonAnimation.state.SetAnimation(0, "Dolphin_Front_Dance_1", false);
        StartCoroutine(DolphinClapAnimation.instance.startDolphinClapParticleForGoodJob(0f));


    }
    /// <summary>
    /// Brings in the clapping dolphin, with a splash sound, 4 s after StickerCollectAnimation
    /// starts it.
    /// </summary>
    IEnumerator DolphinJumpAnimationStickerCollect()
    {
        yield return new WaitForSeconds(4f);

        GameObject Dolphin = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Clap_Jump").gameObject;
        Dolphin.SetActive(true);
        SkeletonAnimation DolphinSkeletonAnimation = Dolphin.GetComponent<SkeletonAnimation>();
        DolphinSkeletonAnimation.state.ClearTracks();
        Gameplay_lionSound.instance.DolphinSpalshJump();
        DolphinSkeletonAnimation.state.SetAnimation(0, "Dolphin_Front_Dance_1", false);
        StartCoroutine(DolphinClapAnimation.instance.startDolphinClapParticleForGoodJob(0f));


    }
    /// <summary>
    /// Started by DolphinJumpAnimation; it fires 0.15 s after the jump animation begins.
    /// </summary>
    IEnumerator DolphinTrailParticle()
    {

        yield return new WaitForSeconds(0.15f);
        GameObject Dolphin = Gameplay.instance.transform.FindChild("Background/WaterParent/FishSpine/DolphinJump").gameObject;
        // The trail is a sibling of the dolphin under the same parent, and the trigger goes to the
        // Animator on the trail's first child.
        Dolphin.transform.parent.FindChild("trail").GetChild(0).GetComponent<Animator>().SetTrigger("Jump");
    }
    public void stopDolphinJumpAnimation()
    {
        // StopCoroutine with a string stops only coroutines started with the string overload,
        // which GoodJobAnimation uses. Objects the sequence has already activated stay as they
        // are.
        StopCoroutine("DolphinJumpAnimation");
    }

    /// <summary>
    /// Starts the objective-complete chain: jump, whistle, dance pose, then the alternating dance
    /// loop.
    /// </summary>
    public void ObjectiveCompleteAnimation()
    {

        AnimationCategory = "ObjectiveComplete";
        // Resetting to 0 makes the first Happy_Jumping completion count 1, which takes the odd
        // branch.
        ObjectiveCompleteCounter = 0;
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, "Happy_Jumping", false);
        Gameplay_lionSound.instance.LionJump();
        transform.parent.parent.GetComponent<Gameplay>().StartCoroutine("LionShadowFadeInOut", true);
    }
    /// <summary>
    /// Starts the sticker chain with a clap; the StickerCollect table follows it with Dance_Pose
    /// and the dance loop.
    /// </summary>
    public void StickerCollectAnimation()
    {

        AnimationCategory = "StickerCollect";
        StickerCollectCounter = 0;
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, "Clapping", false);
        Gameplay_lionSound.instance.LionClap();
        // Started by name, and no code here stops it, so the dolphin appears 4 s later even if
        // another entry method runs first.
        StartCoroutine("DolphinJumpAnimationStickerCollect");
    }
    /// <summary>
    /// Starts the gift-box chain: whistle, dance pose, then the alternating dance loop.
    /// </summary>
    public void GiftBoxAnimation()
    {

        AnimationCategory = "GiftBox";
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
        StartCoroutine("BlowingWhistleObjectiveComplete");
        // Both coroutines run alongside the whistle animation: the whistle sound at 0.5 s and the
        // clapping dolphin at 1 s.
        StartCoroutine("DolphinJumpAnimationGiftBox");

    }
    /// <summary>
    /// Starts the good-job chain: Showing_Alphabets, then dance pose and the alternating dance
    /// loop, with the dolphin sequence running beside it.
    /// </summary>
    public void GoodJobAnimation()
    {

        AnimationCategory = "GoodJob";
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
        // Started by name so that stopDolphinJumpAnimation can stop it.
        StartCoroutine("DolphinJumpAnimation");
    }
}
