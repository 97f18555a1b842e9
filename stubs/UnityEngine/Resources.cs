// Stand-ins for UnityEngine.Resources and TextAsset: files under <program folder>/Resources, text files as TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }

        public override string ToString() => text;
    }

    public static class Resources
    {
        // Unity's resource path has no extension; a missing resource is null.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file))
                    return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(file) };
            return null;
        }
    }
}
