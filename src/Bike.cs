/*
 * Holds one bike's state as public fields with starting values: placement and drawing values,
 * combat counters, match statistics, status flags and three vibration values. It has no methods,
 * so other code reads and changes these fields directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace LightBikes360
{
    public class Bike
    {
        public Vector2 position = new Vector2(300, 400);
        public float rotation = 1;
        public Vector2 origin = new Vector2(25, 25);
        public float scale = 1;
        public float speed = 4;
        public Color color = Color.CadetBlue;
        public int health = 100;
        public int ammo = 0;
        public int fireRate = 10;
        public int mineCount = 0;
        public int bulletsFired = 0;
        public int minesDeployed = 0;
        public int killed = 0;
        public int kills = 0;
        public int score = 0;
        public int accuracy = 0;
        public int ranking = 1;
        public bool isExploding = false;
        public int explodeFrame = 2;
        /// <summary>
        /// Starts false even though health starts at 100, so a new bike is not alive until this
        /// flag is set.
        /// </summary>
        public bool isAlive = false;
        public bool isTowered = true;
        public string AI = "Default";
        public int gunTimer = 0;
        public int vibD = 0;
        public int vibL = 0;
        public int vibR = 0;
    }
}
