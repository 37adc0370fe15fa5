/*
 * A one-shot damage area: the constructor damages every overlapping hurtable entity and then
 * deletes the box, so it never outlives its creation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    internal class HurtBox : Entity
    {
        public HurtBox(Vector2 centerPos, float size, int damage, int digDamage, Vector3 hitDirection, Entity owner, Weapon ownerWeapon = null)
        {
            _position = new Vector3(centerPos.X, centerPos.Y, 0f);
            // The box is a square of half the given size centred on the point; size 32 spans 8
            // pixels each way. Weapon durability drops at most once per box, however many entities
            // it hits.
            _collisionRect = new FloatRect(centerPos.X - size/4, centerPos.Y - size/4, size/2, size/2);
            bool hit = false;
            for (int i = 0; i < Global.currentScene.Entities.Count; i++)
            {
                Entity entity = Global.currentScene.Entities[i];
                if (entity != owner && !(entity is HurtBox) && entity.IsHurtable && CollisionRect.Intersects(entity.CollisionRect))
                {
                    entity.OnHurt(damage, digDamage, hitDirection, 1f);
                    if (ownerWeapon != null && !hit)
                    {
                        ownerWeapon.HurtDurability();
                        hit = true;
                        Global.soundManager.Get("hit").Play(0.5f, Global.random.Next(-50, 50) / 100f, 0f);
                    }
                }
            }
            Delete();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
