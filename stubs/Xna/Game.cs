// Stand-in for the XNA Framework 3.1 game host (Microsoft.Xna.Framework): the engine loop,
// driven by pad steps read from standard input, with each changed frame's text printed to
// standard output.
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public class GameTime
    {
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            Vector2 d = a - b;
            return (float)Math.Sqrt(d.X * d.X + d.Y * d.Y);
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public class GraphicsDeviceManager
    {
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }

        public GraphicsDeviceManager(Game game)
        {
            game.GraphicsDevice = new GraphicsDevice();
        }

        /// <summary>
        /// There is no window to resize.
        /// </summary>
        public void ApplyChanges()
        {
        }
    }

    public class Game : IDisposable
    {
        bool exiting = false;

        public GraphicsDevice GraphicsDevice { get; internal set; }
        public ContentManager Content { get; private set; }

        public Game()
        {
            Content = new ContentManager();
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Exit()
        {
            exiting = true;
        }

        /// <summary>
        /// Each line of standard input is one step of pad presses, run as one or more updates, each
        /// followed by a draw; a frame whose text differs from the last one printed is printed.
        /// The loop ends on Exit or at the end of input.
        /// </summary>
        public void Run()
        {
            Initialize();
            GameTime gameTime = new GameTime();
            int frame = 0;
            string lastText = null;
            string line;
            while (!exiting && (line = Console.In.ReadLine()) != null)
            {
                for (int count = GamePad.ReadStep(line); count > 0; count--)
                {
                    frame++;
                    Update(gameTime);
                    if (exiting) break;

                    GraphicsDevice.drawnText.Clear();
                    Draw(gameTime);
                    string text = string.Join(" | ", GraphicsDevice.drawnText);
                    if (text != lastText) Console.Out.WriteLine("frame " + frame + ": " + text);
                    lastText = text;
                }
            }
            UnloadContent();
        }

        public void Dispose()
        {
        }
    }
}
