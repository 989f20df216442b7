/*
 * Fires the "Race" or "Finish" trigger on the assigned animator, chosen by finish. Start fires it
 * once. activateAnim sets finish, enables the object and fires the matching trigger again. If this
 * is the first enable, Start may then fire the same trigger a second time.
 */
using UnityEngine;

public class MenuAnimTournamentRaceScript : MonoBehaviour
{
    public int player;
    public Transform playerHolder;
    public Transform[] opponentHolder;
    public bool finish;
    public Animator animator;
    public int[] opponent = new int[7];

    // Use this for initialization
    void Start()
    {
        if (!finish)
        {
            animator.SetTrigger("Race");
        }
        else
        {
            animator.SetTrigger("Finish");
        }
    }


    public void activateAnim(bool tournamentFinish)
    {
        finish = tournamentFinish;
        this.gameObject.SetActive(true);
        if(finish)
        {
            animator.SetTrigger("Finish");
        }
        else
        {
            animator.SetTrigger("Race");

        }
    }

    public void deactivateAnim()
    {
        this.gameObject.SetActive(false);
    }

    public void LoadCars(int player, ref int[] opp)
    {
    }
}
