/*
 * Spawns one-shot particle effects at a world position, under this object or under the
 * GamePlayController. It plays the first particle system found in each effect and destroys the
 * effect after two seconds of real time. Instance holds the most recently awakened manager.
 */
using System.Collections;
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public static ParticleManager Instance;

    public GameObject StarShineParticle;
    public ParticleSystem ConfettiParticle;

    void Awake()
    {
        Instance = this;
    }

    public void CreateTheAnimation(GameObject particle, Vector3 position, bool isLocalGameObject)
    {
        Transform parent = isLocalGameObject ? transform : GamePlayController.Instance.transform;
        // The world position is set after parenting, so the parent's placement does not shift the
        // effect.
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
