// Stand-in for the XNA Framework 3.1 renderer (Microsoft.Xna.Framework.Graphics): nothing is
// rendered; SpriteBatch keeps the text each frame draws so that Game.Run can print it.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat
    {
        Color
    }

    public enum MultiSampleType
    {
        None
    }

    public enum DepthFormat
    {
        Depth24Stencil8
    }

    public enum SpriteEffects
    {
        None
    }

    public enum SpriteBlendMode
    {
        None,
        Additive
    }

    public enum SpriteSortMode
    {
        Immediate
    }

    public enum SaveStateMode
    {
        SaveState
    }

    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color Black = new Color(0, 0, 0, 255);
        public static readonly Color CadetBlue = new Color(95, 158, 160, 255);
        public static readonly Color CornflowerBlue = new Color(100, 149, 237, 255);
        public static readonly Color DarkMagenta = new Color(139, 0, 139, 255);
        public static readonly Color DarkSeaGreen = new Color(143, 188, 143, 255);
        public static readonly Color DarkSlateBlue = new Color(72, 61, 139, 255);
        public static readonly Color DarkViolet = new Color(148, 0, 211, 255);
        public static readonly Color Gold = new Color(255, 215, 0, 255);
        public static readonly Color Gray = new Color(128, 128, 128, 255);
        public static readonly Color Lavender = new Color(230, 230, 250, 255);
        public static readonly Color Orange = new Color(255, 165, 0, 255);
        public static readonly Color Purple = new Color(128, 0, 128, 255);
        public static readonly Color Silver = new Color(192, 192, 192, 255);
        public static readonly Color SkyBlue = new Color(135, 206, 235, 255);
        public static readonly Color Violet = new Color(238, 130, 238, 255);
        public static readonly Color White = new Color(255, 255, 255, 255);
        public static readonly Color Yellow = new Color(255, 255, 0, 255);
        public static readonly Color YellowGreen = new Color(154, 205, 50, 255);
    }

    public class PresentationParameters
    {
        public MultiSampleType MultiSampleType;
        public int MultiSampleQuality;
    }

    public class GraphicsDevice
    {
        internal List<string> drawnText = new List<string>();

        public PresentationParameters PresentationParameters = new PresentationParameters();
        public DepthStencilBuffer DepthStencilBuffer;

        public GraphicsDevice()
        {
            DepthStencilBuffer = new DepthStencilBuffer(this, 0, 0, DepthFormat.Depth24Stencil8);
        }

        /// <summary>
        /// Does nothing in this stub, whereas XNA clears the current render target to the given
        /// colour.
        /// </summary>
        public void Clear(Color color)
        {
        }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
        }
    }

    public class DepthStencilBuffer
    {
        public DepthFormat Format;

        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format)
        {
            Format = format;
        }
    }

    /// <summary>
    /// A blank placeholder: there are no art files.
    /// </summary>
    public class Texture2D
    {
    }

    public class SpriteFont
    {
    }

    public class RenderTarget2D
    {
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
        {
        }

        /// <summary>
        /// Returns a new blank texture on every call, whereas XNA returns the texture that holds
        /// what was rendered into the target.
        /// </summary>
        public Texture2D GetTexture()
        {
            return new Texture2D();
        }
    }

    public class Effect
    {
        public EffectParameterCollection Parameters = new EffectParameterCollection();
        public EffectTechnique CurrentTechnique = new EffectTechnique();

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectParameterCollection
    {
        public EffectParameter this[string name]
        {
            // Any name gives a fresh parameter in this stub, whereas XNA returns null for a name
            // that the effect does not define.
            get { return new EffectParameter(); }
        }
    }

    public class EffectParameter
    {
        /// <summary>
        /// The value is discarded here, whereas XNA stores it in the effect for the next pass that
        /// it applies.
        /// </summary>
        public void SetValue(float value)
        {
        }

        public void SetValue(bool value)
        {
        }
    }

    public class EffectTechnique
    {
        public EffectPass[] Passes = { new EffectPass() };
    }

    public class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class SpriteBatch
    {
        GraphicsDevice graphicsDevice;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            this.graphicsDevice = graphicsDevice;
        }

        public void Begin()
        {
        }

        public void Begin(SpriteBlendMode blendMode)
        {
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
        }

        /// <summary>
        /// Draws and records nothing, unlike XNA, which queues the sprite; only DrawString leaves a
        /// trace in the printed frame.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
        }

        /// <summary>
        /// Keeps the text for the frame's printed line, marked with its alpha where that is below 255.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            graphicsDevice.drawnText.Add(color.A < 255 ? text + "@" + color.A : text);
        }

        public void End()
        {
        }
    }
}
