// Stand-in for Unity's WWW and the UnityEngine.Networking namespace: no network here; a local file loads at once as a
// blank texture, anything else ends with an error and a blank texture, as a failed download does.
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (!File.Exists(path)) error = "Cannot connect to destination host";
        }
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        public Texture2D texture { get { return new Texture2D(8, 8) { name = Path.GetFileNameWithoutExtension(url) }; } }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    internal static class NamespaceAnchor { }
}
