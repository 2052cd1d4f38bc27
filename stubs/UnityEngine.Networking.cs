// Stand-in for Unity's web requests (namespace UnityEngine.Networking): not Unity. Only texture
// requests for file:// paths are served: the file is read at once, and a file that can't be read
// is reported as a network error.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly string uri;
        internal Texture2D texture;
        public UnityWebRequest(string uri) { this.uri = uri; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => false;
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                texture = Texture2D.FromPng(File.ReadAllBytes(new Uri(uri).LocalPath));
                texture.name = Path.GetFileNameWithoutExtension(uri);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidDataException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri);
    }

    public static class DownloadHandlerTexture
    {
        public static Texture2D GetContent(UnityWebRequest www) => www.texture;
    }
}
