using UnityEngine;
using UnityEngine.UI;

public class BlueprintAnimationController : MonoBehaviour
{
    public Animation blueprintAnimation;
    public Image icon;
    public Image icon2;
    private bool isTutorial;
    public GameObject particle;
    public Text blueprintNameDisplay;

    private void Start()
    {
        
    }

    public void Set(string blueprintName, Sprite newIcon, bool tutorial = false)
    {
        if (blueprintNameDisplay)
        {
            blueprintNameDisplay.text = blueprintName;
        }
        icon.sprite = newIcon;
        icon2.sprite = newIcon;

        isTutorial = tutorial;
    }

    /// <summary>
    /// In a tutorial the object always stays visible; otherwise it hides when the animation plays
    /// behind a full-screen window, until the next Play.
    /// </summary>
    private void Update()
    {
        if (isTutorial)
        {
            gameObject.SetActive(true);
            return;
        }
        if (blueprintAnimation.isPlaying && GameController.Instance.isFullScreenWindowOpen())
        {
            // Once the object is inactive this Update no longer runs; the next Play reactivates it.
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public void Play(bool destroy = false)
    {
        gameObject.SetActive(true);
        blueprintAnimation.Play();
        if (destroy)
            Invoke("Destroy", 5);
    }

    private void Destroy()
    {
        Destroy(this.gameObject);
    }
}
