/*
 * Resolves gameplay collisions each frame in the Gameplay state, using axis-aligned rectangles
 * centred on each object's local position. An enemy pass applies player bullets, the beam and ship
 * contact, and drops enemies whose movingPos reached 1. A bullet pass culls off-screen bullets and
 * lets enemy bullets hit the ship. A bonus pass collects or drops bonuses. A last pass turns each
 * enemy marked deleteMe into effects, coins and score. It edits the EnemiesManager and
 * BulletsManager lists in place and ends the game through Core.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionManager : MonoBehaviour
{
    public Ship ship;
    public EnemiesManager enemiesManager;
    public Score score;

    [Header("Explosion")]
    public GameObject explosionPrefab;
    public GameObject shipExplosionPrefab;
    public Transform explosionsPath;

    [Header("ScorePopUp")]
    public GameObject scorePopUpPrefab;
    public Transform scorePopUpPath;

    [Header("Coins")]
    public GameObject coinsPrefab;

    /// <summary>
    /// Any bullet at or above y = limit is culled, and an enemy bullet at or below -limit is
    /// culled; the beam also ignores enemies at or above limit.
    /// </summary>
    public int limit = 64;

    /// <summary>
    /// Counts down by gameSpeed each frame, and every hit sound sets it to 2. At gameSpeed 1, hit
    /// sounds of all kinds therefore share one slot every second frame.
    /// </summary>
    float soundAllowedDelay = 0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Core.Instance.gameState == GameState.Gameplay)
        {
            soundAllowedDelay -= 1f * Global.gameSpeed;

            // The rectangle is built from the centre. For example, a ship at (10, -50) with hitBox
            // (8, 8) covers (6, -54) to (14, -46).
            Rect hitBox = new Rect(ship.transform.localPosition.x - ship.hitBox.x / 2, ship.transform.localPosition.y - ship.hitBox.y / 2, ship.hitBox.x, ship.hitBox.y);

            // Runs backwards so that RemoveAt(i) at the end of an iteration does not shift enemies
            // still to be visited.
            for (int i = enemiesManager.enemies.Count - 1; i >= 0; i--)
            {
                Enemy enemy = enemiesManager.enemies[i];
                Rect hitBoxEnemy = new Rect(enemy.transform.localPosition.x - enemy.hitBox.x / 2, enemy.transform.localPosition.y - enemy.hitBox.y / 2, enemy.hitBox.x, enemy.hitBox.y);

                // Only player bullets are tested against enemies, each as a single point at its
                // local position.
                for (int j = BulletsManager.Instance.bullets.Count - 1; j >= 0; j--)
                {
                    if (BulletsManager.Instance.bullets[j].player && hitBoxEnemy.Contains(BulletsManager.Instance.bullets[j].transform.localPosition))
                    {
                        // GotHit reports whether the enemy died. Removal and reward wait for the
                        // deleteMe pass at the end.
                        bool dead = enemy.GotHit(BulletsManager.Instance.bullets[j].damage);

                        if (dead)
                        {
                            enemy.deleteMe = true;
                        }
                        else
                        {
                            if (soundAllowedDelay <= 0f)
                            {
                                soundAllowedDelay = 2f;
                                enemy.audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Enemy_Hit"]);
                            }
                        }

                        ObjectPool.Despawn(BulletsManager.Instance.bullets[j].gameObject);
                        BulletsManager.Instance.bullets.RemoveAt(j);
                        // The killing bullet is spent too, then the bullet loop ends; the enemy
                        // still goes through the beam and contact checks below.
                        if (dead)
                            break;
                    }
                }

                // Beam: an enemy below limit whose rectangle spans the ship's x takes laserDamage
                // scaled by gameSpeed on every frame.
                if (ship.cannonBar.inUse)
                {
                    // This continue also skips the contact and end-of-path checks for this enemy
                    // on this frame.
                    if (enemy.transform.localPosition.y >= limit)
                        continue;

                    if (ship.transform.localPosition.x >= hitBoxEnemy.x)
                    {
                        if (ship.transform.localPosition.x <= hitBoxEnemy.x + hitBoxEnemy.width)
                        {
                            bool dead = enemy.GotHit(ship.laserDamage * Global.gameSpeed);

                            if (dead)
                            {
                                enemy.deleteMe = true;
                                // Unlike the break in the bullet loop, this one leaves the enemy
                                // loop, so enemies not yet visited this frame are checked on the
                                // next frame.
                                break;
                            }
                            else
                            {
                                if (soundAllowedDelay <= 0f)
                                {
                                    soundAllowedDelay = 2f;
                                    enemy.audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Enemy_Hit"]);
                                }
                            }
                        }
                    }
                }

                // On contact, a raised shield makes the enemy take laserDamage scaled by
                // gameSpeed; without the shield the ship is destroyed.
                if (hitBox.Overlaps(hitBoxEnemy))
                {
                    if (ship.shieldBar.inUse)
                    {
                        bool dead = enemy.GotHit(ship.laserDamage * Global.gameSpeed);

                        if (dead)
                        {
                            enemy.deleteMe = true;
                            break;
                        }
                        else
                        {
                            if (soundAllowedDelay <= 0f)
                            {
                                soundAllowedDelay = 2f;
                                enemy.audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Enemy_Hit"]);
                                ship.audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Shield_Hit"]);
                            }
                        }
                    }
                    else
                    {
                        DestroyShip();
                    }
                }

                // movingPos 1 means the enemy finished its path. It is removed here with no
                // explosion, coins or score.
                if (enemiesManager.enemies[i].movingPos >= 1f)
                {
                    ObjectPool.Despawn(enemiesManager.enemies[i].gameObject);
                    enemiesManager.enemies.RemoveAt(i);
                }
            }

            // Runs after the enemy pass, so bullets spent on enemies are already gone from the
            // list.
            for (int i = BulletsManager.Instance.bullets.Count - 1; i >= 0; i--)
            {
                if (BulletsManager.Instance.bullets[i].transform.localPosition.y >= limit)
                {
                    ObjectPool.Despawn(BulletsManager.Instance.bullets[i].gameObject);
                    BulletsManager.Instance.bullets.RemoveAt(i);
                }
                else
                {
                    if(BulletsManager.Instance.bullets[i].player == false)
                    {
                        if(BulletsManager.Instance.bullets[i].transform.localPosition.y <= -limit)
                        {
                            ObjectPool.Despawn(BulletsManager.Instance.bullets[i].gameObject);
                            BulletsManager.Instance.bullets.RemoveAt(i);
                            // Skips the ship test for a bullet that was just removed.
                            continue;
                        }
                    }

                    if(BulletsManager.Instance.bullets[i].player == false)
                    {
                        if (hitBox.Contains(BulletsManager.Instance.bullets[i].transform.localPosition))
                        {
                            // The bullet is removed either way; the shield only decides between a
                            // shield sound and game over.
                            ObjectPool.Despawn(BulletsManager.Instance.bullets[i].gameObject);
                            BulletsManager.Instance.bullets.RemoveAt(i);

                            if (ship.shieldBar.inUse)
                            {
                                if(soundAllowedDelay <= 0f)
                                {
                                    soundAllowedDelay = 2f;
                                    ship.audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Shield_Hit"]);
                                }
                            }
                            else
                            {
                                DestroyShip();
                            }
                        }
                    }

                }
            }

            // A bonus touching the ship is used, with a screen light boost, before it leaves the
            // list. A bonus that reached movingPos 1 is dropped unused.
            for (int i = enemiesManager.bonuses.Count - 1; i >= 0; i--)
            {
                Bonus bonus = enemiesManager.bonuses[i];
                Rect hitBoxBonus = new Rect(bonus.transform.localPosition.x - bonus.hitBox.x / 2, bonus.transform.localPosition.y - bonus.hitBox.y / 2, bonus.hitBox.x, bonus.hitBox.y);
                if (hitBox.Overlaps(hitBoxBonus))
                {
                    ScreenLightColor.Instance.Boost();
                    // Use receives this manager so a bonus can reach the ship, as DamageBonus does
                    // through collisionManager.ship.
                    bonus.Use(this);
                    enemiesManager.bonuses.RemoveAt(i);
                    ObjectPool.Despawn(bonus.gameObject);
                }
                else if (enemiesManager.bonuses[i].movingPos >= 1f)
                {
                    enemiesManager.bonuses.RemoveAt(i);
                    ObjectPool.Despawn(bonus.gameObject);
                }
            }

            // Runs after all damage checks, so an enemy killed this frame by bullet, beam or
            // shield is rewarded here and removed.
            for (int i = enemiesManager.enemies.Count - 1; i >= 0; i--)
            {
                if (enemiesManager.enemies[i].deleteMe)
                {
                    GameObject explosion = ObjectPool.Spawn(explosionPrefab, explosionsPath);
                    explosion.transform.localPosition = enemiesManager.enemies[i].transform.localPosition;

                    explosion = ObjectPool.Spawn(coinsPrefab, explosionsPath);
                    explosion.transform.localPosition = enemiesManager.enemies[i].transform.localPosition;
                    // The coin argument is price / 25 in integer division: price 100 passes 4 and
                    // price 30 passes 1.
                    explosion.GetComponent<Coins>().SetInfo(ship.transform, (short)( enemiesManager.enemies[i].price / 25));

                    explosion = ObjectPool.Spawn(scorePopUpPrefab, scorePopUpPath);
                    explosion.transform.localPosition = enemiesManager.enemies[i].transform.localPosition;
                    explosion.GetComponent<Text>().text = "+" + enemiesManager.enemies[i].price;

                    // explosion now holds the score popup, which sits at the enemy's position, so
                    // the distortion is centred there.
                    UVDistort.Instance.Add(explosion.transform.localPosition, 64f, 1f, 1f);
                    Shake.Instance.colorMagnitude = 1f;
                    score.AddScore(enemiesManager.enemies[i].price);
                    ObjectPool.Despawn(enemiesManager.enemies[i].gameObject);
                    enemiesManager.enemies.RemoveAt(i);
                    Shake.Instance.shakeMagnitude = 2f;
                    Shake.Instance.colorMagnitude = 4f;
                    Vibration.Vibrate(0.1f);
                }
            }
        }
    }

    /// <summary>
    /// Clears popups and explosions. Counting down the child index keeps unvisited children in
    /// place if despawning detaches them.
    /// </summary>
    public void Reset()
    {
        for (int i = scorePopUpPath.childCount - 1; i >= 0; i--)
        {
            ObjectPool.Despawn(scorePopUpPath.GetChild(i).gameObject);
        }
        for (int i = explosionsPath.childCount - 1; i >= 0; i--)
        {
            ObjectPool.Despawn(explosionsPath.GetChild(i).gameObject);
        }
    }

    private void DestroyShip()
    {
        // Contact and enemy bullets may all reach the ship in one frame; the first ends the game.
        if (Core.Instance.gameState == GameState.GameOver)
            return;
        GameObject explosion = ObjectPool.Spawn(shipExplosionPrefab, explosionsPath);
        explosion.transform.localPosition = ship.transform.localPosition;
        UVDistort.Instance.Add(explosion.transform.localPosition, 64f, 4f, 2f);
        // Core.GameOver switches gameState to GameOver. Both the guard above and the Gameplay
        // check in Update read that state.
        Core.Instance.GameOver();
        Vibration.Vibrate(1f);
        AudioManager.Instance.PlaySound("Voice_GameOver");
    }
}
