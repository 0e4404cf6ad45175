using System.Collections;
using UnityEngine;

/// <summary>
/// The player's ship on the three lanes. It fires while in gameplay and drives the shield and the
/// beam from their power bars.
/// </summary>
public class Ship : MonoBehaviour
{
    // Lane -1, 0 or 1, the enemies' lanes at x = -36, 0, 36.
    public int gridPosition;
    public Vector2 hitBox = new Vector2(16f, 16f);
    // Damage per frame at gameSpeed 1 of the beam and of the shield on contact.
    public float laserDamage = 0.5f;
    public AudioSource audioSource;

    public PowerBar shieldBar;
    public PowerBar cannonBar;
    public BonusBar bonusBar;

    public Shield shield;
    public Cannon cannon;

    [Header("Bullets")]
    public float fireInterval = 0.2f;
    public int bulletDamage = 2;
    // Bullet damage is multiplied by this while the bonus bar shows.
    public int bonusFactor = 2;

    float shieldStartMax;
    float cannonStartMax;

    void Start()
    {
        // Upgrades make the bars bigger; Reset brings them back to these sizes.
        shieldStartMax = shieldBar.maxAmount;
        cannonStartMax = cannonBar.maxAmount;
    }

    void Update()
    {
        Vector3 position = transform.localPosition;
        position.x = 36 * gridPosition;
        transform.localPosition = position;

        // The bars count: the shield and the beam follow them and fade out once they run out.
        if (shieldBar.inUse)
        {
            shield.almostOver = shieldBar.almostOver;
        }
        else if (shield.active)
        {
            shield.Activate(false);
        }
        if (cannonBar.inUse)
        {
            cannon.almostOver = cannonBar.almostOver;
        }
        else if (cannon.active)
        {
            cannon.Activate(false);
        }
    }

    public void buttonDown(int direction)
    {
        gridPosition = Mathf.Clamp(gridPosition + direction, -1, 1);
    }

    public void Begin()
    {
        StopAllCoroutines();
        StartCoroutine(Fire());
    }

    public void Stop()
    {
        StopAllCoroutines();
        shieldBar.inUse = false;
        cannonBar.inUse = false;
    }

    public void Reset()
    {
        gameObject.SetActive(true);
        gridPosition = 0;
        shieldBar.ChangeMax(shieldStartMax);
        shieldBar.Reset();
        cannonBar.ChangeMax(cannonStartMax);
        cannonBar.Reset();
        bonusBar.gameObject.SetActive(false);
    }

    public void ActivateShield()
    {
        if (shieldBar.Use())
        {
            shield.Activate(true);
        }
    }

    public void ActivateCannon()
    {
        if (cannonBar.Use())
        {
            cannon.Activate(true);
        }
    }

    IEnumerator Fire()
    {
        while (true)
        {
            if (Core.Instance.gameState == GameState.Gameplay)
            {
                Bullet bullet = BulletsManager.Instance.Spawn(transform.localPosition + new Vector3(0f, 8f, 0f), 0);
                bullet.velocity = new Vector3(0f, 1f, 0f);
                bullet.damage = bonusBar.gameObject.activeSelf ? bulletDamage * bonusFactor : bulletDamage;
            }
            yield return new WaitForSeconds(fireInterval);
        }
    }
}
