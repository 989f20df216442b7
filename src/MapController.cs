/*
 * Holds the map's visuals and exposes them through the static instance set in Awake: background
 * sprite, cube mesh variant, opponent placement and several particle effects. Start subscribes to
 * SkillsManager's skill activation to keep the skill particles in step with skill state, and
 * OnDestroy removes that subscription. The background index is kept in PlayerPrefs so the same
 * background returns on the next launch until SetRandomBackground picks another.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MapController : MonoBehaviour
{
    public static MapController instance;
    
    // Refs
    [SerializeField] private Transform opponentPoint;
    [SerializeField] private MapCubeMatrix map;
    [SerializeField] private Sprite[] backgroundSprites;
    [SerializeField] private SpriteRenderer backgroundRenderer;
    [SerializeField] private ParticleSystem defeatParticles;
    [SerializeField] private AudioSource defeatSound;
    [SerializeField] private ParticleSystem skillParticleSystem;
    [SerializeField] private ParticleSystem portalParticleSystem;
    [SerializeField] private ParticleSystem currencyExplosionParticleSystem;
    [SerializeField] private ParticleSystem softCurrencyParticleSystem;
    [SerializeField] private ParticleSystem collectCurrencyParticleSystem;

    private const string BackgroundPrefsKey = "bg_index";

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        SkillsManager.ActivateSkillAction += RefreshSkillParticles;

        InitBackground();
    }
    
    public void PlayDefeatAnim()
    {
        defeatParticles.Play();
        defeatSound.Play();
    }

    private void RefreshSkillParticles()
    {
        // Particles run while either skill is active; comparing with isPlaying calls Play or Stop
        // only on a change, so a running system is not restarted.
        bool shouldPlay = SkillsManager.GetSkillActive(SkillID.Skill_1) || SkillsManager.GetSkillActive(SkillID.Skill_2);
        if (shouldPlay != skillParticleSystem.isPlaying)
        {
            if (shouldPlay)
            {
                skillParticleSystem.Play();
            }
            else
            {
                skillParticleSystem.Stop();
            }
        }
    }

    private void InitBackground()
    {
        // -1 means nothing saved; an out-of-range index, such as a stored 5 with only 4 sprites,
        // also falls back to a random pick.
        int saved = PlayerPrefs.GetInt(BackgroundPrefsKey, -1);

        if (saved == -1 || saved >= backgroundSprites.Length)
        {
            SetRandomBackground();
        }
        else
        {
            backgroundRenderer.sprite = backgroundSprites[saved];
        }
    }
    
    public void SetRandomBackground()
    {
        // Integer Random.Range excludes the upper bound, so the index fits the array when it is
        // not empty.
        int next = Random.Range(0, backgroundSprites.Length);
        backgroundRenderer.sprite = backgroundSprites[next];
        
        PlayerPrefs.SetInt(BackgroundPrefsKey, next);
        PlayerPrefs.Save();
    }

    public void SetPortalActive(bool active)
    {
        if (active != portalParticleSystem.isPlaying)
        {
            if (active)
            {
                portalParticleSystem.Play();
            }
            else
            {
                portalParticleSystem.Stop();
            }
        }
    }
    
    public void SetVariant(string variantName)
    {
        map.SetMesh(variantName);
    }

    public void SetOpponent(OpponentController opponent)
    {
        // worldPositionStays false keeps local values, and zeroing the position then puts the
        // opponent exactly on opponentPoint.
        opponent.transform.SetParent(opponentPoint, false);
        opponent.transform.localPosition = Vector3.zero;
    }

    public void PlayRewardParticles(bool soft, bool collect)
    {
        currencyExplosionParticleSystem.Play();

        if (soft)
        {
            softCurrencyParticleSystem.Play();
        }
        
        if (collect)
        {
            // Emits a single particle per call rather than playing the whole system.
            collectCurrencyParticleSystem.Emit(1);
        }
    }

    public void DebugSetCurrencyParticleCount(short count)
    {
        // Replaces all bursts with one burst of count particles at time 0.
        softCurrencyParticleSystem.emission.SetBursts(new [] { new ParticleSystem.Burst(0, count) });
    }
    
    private void OnDestroy()
    {
        SkillsManager.ActivateSkillAction -= RefreshSkillParticles;
    }
}
