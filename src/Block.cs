/*
 * Holds one block's drawing values and an index vector as public fields. Position and index have
 * no starting value, so both begin as zero vectors until set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LightBikes360
{
    public class Block
    {
        public Vector2 position;
        public Vector2 origin = new Vector2(33, 33);
        public float rotation = 0;
        public float scale = 1;
        public Color color = Color.White;
        public Vector2 index;
    }
}
