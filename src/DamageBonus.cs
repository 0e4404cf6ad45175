/*
 * A bonus that, after the base pickup, activates the ship's bonus bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageBonus : Bonus
{
    public override void Use(CollisionManager collisionManager)
    {
        base.Use(collisionManager);
        collisionManager.ship.bonusBar.Activate();
    }
}
