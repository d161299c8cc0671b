/*
 * Tracks whether an animator state is playing and, on the exit that balances the last outstanding
 * enter, has WeaponController check its temporary parts, so overlapping re-entries don't trigger
 * that check early.
 */
using UnityEngine;

public class AnimEndTempParts : StateMachineBehaviour
{
    public static AnimEndTempParts instance;

    bool isPlaying = false;
    int EnterCnt = 0;
    int ExitCnt = 0;

    public bool GetIsPlaying()
    {
        return isPlaying;
    }


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        instance = this;
        isPlaying = true;

        EnterCnt++;
    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isPlaying = true;
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // For example, with two enters then two exits, the first exit sees 2 - 0 and is skipped,
        // and the second sees 2 - 1 and fires.
        if(EnterCnt - ExitCnt == 1) //마지막에 나갈 때
        {
            WeaponController.instance.TempPartsCheck();
        }

        ExitCnt++;
        isPlaying = false;
    }

}
