// Stand-in for the XNA Framework 3.1 content pipeline (Microsoft.Xna.Framework.Content): there
// are no asset files, so each asset name loads as a blank placeholder.
using System;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
