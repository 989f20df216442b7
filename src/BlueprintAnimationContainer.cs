/*
 * Queues blueprint reward animations and plays them one at a time. AddBlueprint enqueues a name
 * and sprite and starts PlayAnim unless the gate is set. PlayAnim spawns the prefab under the GUI
 * root and restarts itself for the next entry. AnimBlock holds the gate for 1.5 seconds after each
 * spawn, so queued blueprints appear at least that far apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlueprintAnimationContainer : MonoBehaviour {

    public GameObject blueprintPrefab;

    private class BlueprintInfo
    {
        public string name;
        public Sprite icon;
    }

    private Queue<BlueprintInfo> queue;
    private bool animBlock;

    void Start ()
    {
        queue = new Queue<BlueprintInfo>();
        animBlock = false;
    }

    public void AddBlueprint(string carName, Sprite sprite)
    {
        var newInfo = new BlueprintInfo();
        newInfo.name = carName;
        newInfo.icon = sprite;

        queue.Enqueue(newInfo);

        if (!animBlock)
        {
            StartCoroutine(PlayAnim());
        }
    }

    private IEnumerator PlayAnim()
    {
        // Waits a frame, then until the gate clears. Several waiting coroutines may exist, but
        // each dequeues only while entries remain.
        yield return null;

        while (animBlock)
        {
            yield return null;
        }

        if (queue.Count > 0)
        {
            StartCoroutine("AnimBlock");

            BlueprintInfo info = queue.Dequeue();

            GameObject blueprint = Instantiate(blueprintPrefab, GUIController.instance.gameObject.transform);
            blueprint.transform.localPosition = Vector3.zero;
            blueprint.transform.localScale = Vector3.one;

            var blueprintController = blueprint.GetComponent<BlueprintAnimationController>();
            blueprintController.Set(info.name, info.icon, false);
            blueprintController.Play(true);

            StartCoroutine(PlayAnim());
        }
    }

    private IEnumerator AnimBlock()
    {
        animBlock = true;
        yield return new WaitForSeconds(1.5f);
        animBlock = false;
    }
}
