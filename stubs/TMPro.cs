// Stand-in for TextMeshPro, not TextMeshPro: a text with its links, and the link under a point in a
// plain one-line layout of fixed-width glyphs that starts at the text's position.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        string value = "";
        public TMP_TextInfo textInfo { get; } = new();

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                var links = new List<TMP_LinkInfo>();
                int visible = 0;
                // Any tag but link counts here as visible glyphs, unlike TextMeshPro, which hides
                // the rich-text tags it knows.
                foreach (Match m in Regex.Matches(value, "<link=\"([^\"]*)\">|</link>|[^<]+|<"))
                {
                    if (m.Groups[1].Success) links.Add(new TMP_LinkInfo { id = m.Groups[1].Value, first = visible });
                    else if (m.Value == "</link>" && links.Count > 0)
                        links[^1] = links[^1] with { length = visible - links[^1].first };
                    else visible += m.Length;
                }
                textInfo.linkInfo = links.ToArray();
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = Array.Empty<TMP_LinkInfo>();
    }

    public struct TMP_LinkInfo
    {
        internal string id;
        internal int first, length;
        public string GetLinkID() => id;
    }

    public static class TMP_TextUtilities
    {
        /// <summary>Glyph width and line height, in world units.</summary>
        public const float GlyphWidth = 0.1f, LineHeight = 0.3f;

        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            // A null camera throws here, while TextMeshPro takes null for a screen-space overlay
            // canvas.
            Vector3 p = camera.ScreenToWorldPoint(position) - text.transform.position;
            if (p.x < 0 || Math.Abs(p.y) > LineHeight / 2) return -1;
            int glyph = (int)(p.x / GlyphWidth);
            return Array.FindIndex(text.textInfo.linkInfo, l => glyph >= l.first && glyph < l.first + l.length);
        }
    }
}
