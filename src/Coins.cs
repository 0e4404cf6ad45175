/*
 * Emits coinsCount particles pulled toward attractTarget, plays the coin sound 0.65 seconds later,
 * then returns the object to the pool after another lifetime seconds.
 */
using UnityEngine;
using System.Collections;

public class Coins : MonoBehaviour
{
    public ParticleSystem particleSystem;
    public ParticleAttractor particleAttractor;
    public float lifetime = 1f;

    public void SetInfo(Transform attractTarget, short coinsCount)
    {
        particleAttractor._attractorTransform = attractTarget;
        particleSystem.Emit(coinsCount);

        StartCoroutine(Delete());
    }

    IEnumerator Delete()
    {
        // WaitForSeconds uses scaled time, so a zero timeScale stalls this.
        yield return new WaitForSeconds(0.65f);
        Singleton<AudioManager>.Instance.PlaySound("Game_Coins");
        yield return new WaitForSeconds(lifetime);

        ObjectPool.Despawn(gameObject, 0f);
    }
}
