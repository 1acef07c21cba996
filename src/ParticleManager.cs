using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the level scene's particle effects: star shines on upgrades and unlocks, confetti on a
/// completed level. Each star shine is a fresh copy of the prefab, removed after 2 real seconds.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is reachable through it.
    /// </summary>
    public static ParticleManager Instance;

    /// <summary>
    /// Prefab holding a ParticleSystem, copied for each shine.
    /// </summary>
    public GameObject StarShineParticle;
    public ParticleSystem ConfettiParticle;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A local effect is placed under this manager, on the menu canvas, so it shows over the
    /// menus; otherwise it is placed in the level, under the GamePlayController.
    /// </summary>
    public void CreateTheAnimation(GameObject particle, Vector3 position, bool isLocalGameObject)
    {
        Transform parent = isLocalGameObject ? transform : GamePlayController.Instance.transform;
        GameObject effect = Instantiate(particle, parent, false);
        effect.transform.position = position;
        effect.GetComponentInChildren<ParticleSystem>().Play();
        StartCoroutine(DestroyAfterLifeTime(effect));
    }

    public void CreateInGameAnimation(GameObject particle, Vector3 position)
    {
        CreateTheAnimation(particle, position, false);
    }

    /// <summary>
    /// Waits in real time, so an effect created just before a pause still goes away.
    /// </summary>
    IEnumerator DestroyAfterLifeTime(GameObject effect)
    {
        yield return new WaitForSecondsRealtime(2f);
        Destroy(effect);
    }
}
