/*
 * Plain data holders for four kinds of game object: ammo, sparks, trail pieces and mines. Each
 * keeps a position, and all but Sparks also carry sprite drawing values such as rotation, scale,
 * origin and a color. The classes have only public fields and no methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LightBikes360
{    
    public class Ammo
    {
       public Vector2 position;
       public float rotation = 0;
       public float scale = 1;
       public Vector2 origin = new Vector2(25, 25);
       public bool isAlive = true;
       public Color color = Color.White;
    }
    
    //Sparks
    public class Sparks
    {
        public Vector2 position;
        public int playerIndex;
        public int frame = 55;
    }
    //Trails
    public class Trail
    {
        public Vector2 position;
        public float life;
        public Color trailColor = Color.White;
        /// <summary>
        /// Defaults to 1, not 0, as it does in Mine.
        /// </summary>
        public int playerIndex = 1;
        public int frame = 100;
        public Vector2 origin = new Vector2(25, 25);
        public float rotation = 0;
        public float scale = 1;
    }

    //Mines
    public class Mine
    {
        public Vector2 position;
        public float timer;
        public bool isAlive;
        public float scale = 0.5f;
        public float rotation = 0;
        /// <summary>
        /// Set to (100, 100) here, while Ammo and Trail use (25, 25).
        /// </summary>
        public Vector2 origin = new Vector2(100, 100);
        public Color color = Color.SkyBlue;
        public int frame = 10;
        public int playerIndex = 1;
    }



}
