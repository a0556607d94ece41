/*
 * Holds one bullet's state as public fields: placement and drawing values, range, speed, damage,
 * travelled distance, an alive flag and a player index. It has no methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LightBikes360
{
    public class Bullet
    {
        public Vector2 position;
        public float rotation = 0;
        public float scale = 1;
        public Vector2 origin = new Vector2(15, 15);
        public Color color = Color.Orange;
        public int range = 10;
        public float speed = 8;
        /// <summary>
        /// Damage has no starting value, so it is 0 until set.
        /// </summary>
        public int damage;
        public bool isAlive = true;
        public float distance;
        public int playerIndex;
    }
}
