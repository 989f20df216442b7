/*
 * Starts the first league's animator with "activation". Each X key press then swaps which animator
 * gets "activation" and which gets "deactivation", and cliked records whether the second league is
 * the active one.
 */
using UnityEngine;

public class LeagueTester : MonoBehaviour 
{
    public GameObject ligaPierwsza, ligaDruga;
    Animator a_pierwszy, a_drugi;
    bool cliked;

	// Use this for initialization
	void Start () 
    {
        a_pierwszy = ligaPierwsza.GetComponent<Animator>();
        a_drugi = ligaDruga.GetComponent<Animator>();

        a_pierwszy.SetTrigger("activation");
	}
	
	// Update is called once per frame
	void Update () 
    {
		if (Input.GetKeyDown("x"))
        {
            if (!cliked )
            {
                a_pierwszy.SetTrigger("deactivation");
                a_drugi.SetTrigger("activation");
                cliked = true;
            }
            else 
            {
                a_pierwszy.SetTrigger("activation");
                a_drugi.SetTrigger("deactivation");
                cliked = false;
            }
        }
	}
    
}
