/*
 * Plays a race or finish menu animation in front of four tunnel copies. activateAnim prepares
 * render texture slot 2 through GlobalRenderTexture and stores finish before enabling the object.
 * deactivateAnim releases the same slot and disables it. On each enable, OnEnable reads finish to
 * pick the animator trigger and rebuilds the tunnel copies on layer 13.
 */
using UnityEngine;
using MIVEFEN;

public class MenuAnimPrefabTournamentRaceTunelScript : MonoBehaviour
{

    public Transform tunelHolder;
    public GameObject tunelPrefab;
    public bool finish;
    Animator animator;

    GameObject playerPrefab;
    private int showLayer = 13;

    public void activateAnim(bool tournamentFinish)
    {
        GlobalRenderTexture.instance.PrepareRT(2);
        // finish must be set before SetActive, because the OnEnable call that SetActive triggers
        // reads it.
        finish = tournamentFinish;
        this.gameObject.SetActive(true);
    }

    GameObject[] go = new GameObject[4];

    public void deactivateAnim()
    {
        GlobalRenderTexture.instance.ReleaseRT(2);
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        animator = this.GetComponent<Animator>();
        if (!finish)
        {
            animator.SetTrigger("Race");
        }
        else
        {
            animator.SetTrigger("Finish");
        }
        if (tunelPrefab)
        {
            // Runs on every enable; copies from earlier enables are destroyed first.
            for (int i = 0; i < go.Length; i++)
            {
                if (go[i]) Destroy(go[i]);
                go[i] = Instantiate(tunelPrefab, this.transform.position, this.transform.rotation, tunelHolder);
                // Copies sit 400 units apart along -z (0, -400, -800, -1200) and are doubled in
                // size.
                go[i].transform.localPosition = new Vector3(0, 0, i * -400);
                go[i].transform.localScale = new Vector3(2, 2, 2);
                go[i].layer = 13;
            }
        }
        LayerHelper.SetLayerRecursively(tunelHolder.gameObject, showLayer);
    }
}
