// Stand-in for Unity's WWW: loads at once; file:// addresses are read, any other address fails (no network).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            bytes = new byte[0];
            if (url != null && url.StartsWith("file://", StringComparison.Ordinal))
            {
                try
                {
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }
            else
            {
                error = "no network";
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas Unity's WWW disposes the request behind it.
        /// </summary>
        public void Dispose() { }

        // Spaces become '+'; every byte other than ASCII letters, digits, '-', '_' and '.' becomes %XX.
        public static string EscapeURL(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.')
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
