/*
 * Animates trophy arrows by scrolling the main texture offset of a shared material and by starting
 * and stopping particle systems. Start makes fxElements arrow copies under highArrows, batches
 * their first children, hides mediumArrows and stops everything. StartArrowAnim runs the slow
 * scroll with particles playing. ArrowAll stops the particles and runs the quick scroll.
 * StopAnimation stops both. Both coroutines loop until stopped and share offsetX, which keeps its
 * value between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrophyAnims : MonoBehaviour
{
    public float tGlobalPosition;
    private  float offsetY;

    public Material material;
    public GameObject box;
    public GameObject fx_prefab;
    GameObject fxPrefabGet;
    GameObject[] fxPrefab;
    public int fxElements = 3;

    public bool offsetType = true;

    public float arrowShift = 3.75f;

    public float offsetX = 0f;

    public GameObject particleBoom;
    public GameObject highArrows;
    [Header("LOW QUALITY SETTINGS")]
    public GameObject mediumArrows;
    public float normalSpeed = 2f;
    public float fastSpeed = 3.5f;
    public ParticleSystem[] trophyParticles;

    void Start()
    {
        // fxElements is read only here, so changing it after Start does not change the number of
        // copies.
        fxPrefab = new GameObject[fxElements];
        GameObject[] fxToCOmbine = new GameObject[fxElements];
        for (int i = 0; i < fxElements; i++)
        {
            fxPrefab[i] = Instantiate(fx_prefab, this.transform.position, this.transform.rotation, highArrows.transform);
            // Copies are spaced arrowShift apart along local z: 0, 3.75 and 7.5 with the defaults.
            fxPrefab[i].transform.localPosition = new Vector3(0, 0, i * arrowShift);
            fxToCOmbine[i] = fxPrefab[i].transform.GetChild(0).gameObject;
        }
        // Static batching uses the parent as root, so after this the batched children should only
        // move together with that root.
        StaticBatchingUtility.Combine(fxToCOmbine, this.transform.parent.gameObject);
        mediumArrows.SetActive(false);
        StopAnimation();
    }

    internal void StopAnimation()
    {
        StopAllCoroutines();
        for (int i = 0; i < trophyParticles.Length; i++)
        {
            // Passing false stops only each listed system, not its child systems.
            trophyParticles[i].Stop(false);
        }
    }

    public void StartArrowAnim()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("MaterialOffset");
        for (int i = 0; i < trophyParticles.Length; i++)
        {
            trophyParticles[i].Play(false);
        }
    }

    public void ArrowAll()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        for (int i = 0; i < trophyParticles.Length; i++)
        {
            trophyParticles[i].Stop(false);
        }
        StartCoroutine("MaterialOffsetQuick");
    }

    IEnumerator MaterialOffset()
    {
        // The vertical offset comes from world x: x = 120 gives 120 % 50 = 20, then 20 / 50 = 0.4,
        // so offsetY is 0.6; x = -10 gives 1.2.
        offsetY = 1 - gameObject.transform.position.x % 50 / 50;

        // The negative x scale mirrors the texture horizontally.
        material.SetTextureScale("_MainTex", new Vector2(-0.01f, 0.02f));

        while (true)
        {
            // At 1.5 per second the offset wraps back to 0 after about 0.67 s.
            offsetX += Time.deltaTime * 1.5f;
            material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));

            if (offsetX >= 1)
            {
                offsetX = 0;
            }
            yield return null;
        }
    }

    IEnumerator MaterialOffsetQuick()
    {
        offsetY = 1 - gameObject.transform.position.x % 50 / 50;

        // A much smaller x scale than the slow scroll, combined with twice the speed.
        material.SetTextureScale("_MainTex", new Vector2(-0.0001f, 0.02f));

        while (true)
        {
            offsetX += Time.deltaTime * 3f;
            material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));

            if (offsetX >= 1)
            {
                offsetX = 0;
            }
            yield return null;
        }
    }
}
