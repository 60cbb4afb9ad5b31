using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace GALRANIA.Common
{
    /// <summary>
    /// File-name patterns: tags like &lt;BatchName&gt; or &lt;DocNumberWithZero[8]&gt; and literal text in
    /// double quotes. The text box shows the tags under their captions (Localize), the settings keep
    /// their names (Normalize).
    /// </summary>
    public class EvaluateFileName
    {
        public static EvaluateFileName Instance { get; } = new EvaluateFileName();

        const string Zero = "DocNumberWithZero", Index = "IndexField", IndexCaption = "Index field";
        static readonly (string Name, string Caption, string Hint)[] s_Tags =
        {
            ("BatchName", "Batch name", "Name of the batch"),
            ("BatchDate", "Batch date", "Date the export of the batch started (YYYYMMDD)"),
            ("BatchTime", "Batch time", "Time the export of the batch started (HHMMSS)"),
            ("DocNumber", "Document number", "Number of the document in the batch"),
            (Zero, "Document number with zeros", "Document number padded with zeros to [n] digits"),
            ("PageCount", "Page count", "Number of pages of the document"),
            ("Date", "Date", "Current date (YYYYMMDD)"),
            ("Time", "Time", "Current time (HHMMSS)"),
            ("FileTypeExtension", "File type extension", "Kept for compatibility: the file type's extension is always added"),
            (Index, IndexCaption, null),
        };
        static readonly Regex s_Token = new Regex(@"\G(?:""(?<t>[^""]*)""|<(?<n>\w+)(?:\[(?<p>\d{1,3})\])?>)");
        static readonly Regex s_Names = new Regex(@"""[^""]*""?|<([^<>\[""]*)");

        /// <summary>
        /// Builds a name from the pattern; throws on an unknown tag, a missing or unexpected [n]
        /// parameter, text outside quotes, an unclosed tag or quote, or an empty result.
        /// </summary>
        public string Evaluate(string pattern, string batchName, DateTime batchStart, int documentNumber, int pageCount, DateTime now, List<string> indexValues)
        {
            var name = new StringBuilder();
            var inv = CultureInfo.InvariantCulture;
            for (int i = 0; i < pattern.Length;)
            {
                Match m = s_Token.Match(pattern, i);
                if (!m.Success) throw new FormatException($"Invalid file name pattern at position {i + 1}.");
                i = m.Index + m.Length;
                if (m.Groups["t"].Success) { name.Append(m.Groups["t"].Value); continue; }
                string tag = m.Groups["n"].Value;
                int n = m.Groups["p"].Success ? int.Parse(m.Groups["p"].Value, inv) : -1;
                if ((tag == Zero || tag == Index) != (n >= 0)) throw new FormatException($"Wrong parameter for <{tag}>.");
                switch (tag)
                {
                    case "BatchName": name.Append(batchName); break;
                    case "BatchDate": name.Append(batchStart.ToString("yyyyMMdd", inv)); break;
                    case "BatchTime": name.Append(batchStart.ToString("HHmmss", inv)); break;
                    case "DocNumber": name.Append(documentNumber.ToString(inv)); break;
                    case Zero: name.Append(documentNumber.ToString(inv).PadLeft(n, '0')); break;
                    case "PageCount": name.Append(pageCount.ToString(inv)); break;
                    case "Date": name.Append(now.ToString("yyyyMMdd", inv)); break;
                    case "Time": name.Append(now.ToString("HHmmss", inv)); break;
                    case "FileTypeExtension": break;
                    case Index: name.Append(indexValues[n - 1]); break;
                    default: throw new FormatException($"Unknown tag <{tag}>.");
                }
            }
            if (name.Length == 0) throw new FormatException("The file name is empty.");
            return name.ToString();
        }

        /// <summary>Shown text to stored pattern: tag captions become tag names.</summary>
        public string Normalize(string text) => Convert(text, t => t.Caption, t => t.Name);

        /// <summary>Stored pattern to shown text: tag names become tag captions.</summary>
        public string Localize(string pattern) => Convert(pattern, t => t.Name, t => t.Caption);

        static string Convert(string text, Func<(string Name, string Caption, string Hint), string> from, Func<(string Name, string Caption, string Hint), string> to) =>
            s_Names.Replace(text ?? string.Empty, m =>
            {
                if (!m.Groups[1].Success) return m.Value;
                int i = Array.FindIndex(s_Tags, t => from(t) == m.Groups[1].Value);
                return "<" + (i < 0 ? m.Groups[1].Value : to(s_Tags[i]));
            });

        /// <summary>One item per tag, then one per index field (by position); items insert shown text.</summary>
        public void UpdateMenu(PopupMenu menu, ItemClickEventHandler handler, List<string> indexFieldNames)
        {
            menu.ItemLinks.Clear();
            foreach (var t in s_Tags)
                if (t.Name != Index) EvaluateText.AddItem(menu, handler, t.Caption, t.Hint, $"<{t.Caption}{(t.Name == Zero ? "[8]" : "")}>");
            for (int i = 0; i < indexFieldNames.Count; i++)
                EvaluateText.AddItem(menu, handler, indexFieldNames[i], $"Value of the index field '{indexFieldNames[i]}'", $"<{IndexCaption}[{i + 1}]>");
        }
    }

    /// <summary>
    /// Date formats made of the parts YYYY, YY, MM and DD; any other character must match as is.
    /// </summary>
    public class EvaluateDateFormat
    {
        public static EvaluateDateFormat Instance { get; } = new EvaluateDateFormat();

        static readonly (string Part, string Net, string Caption, string Hint)[] s_Parts =
        {
            ("YYYY", "yyyy", "Year (YYYY)", "Year with 4 digits"),
            ("YY", "yy", "Year (YY)", "Year with 2 digits"),
            ("MM", "MM", "Month (MM)", "Month with 2 digits"),
            ("DD", "dd", "Day (DD)", "Day of the month with 2 digits"),
        };
        static readonly Regex s_Part = new Regex("YYYY|YY|MM|DD|.", RegexOptions.Singleline);

        /// <summary>Reads a date written in the format; throws FormatException on a mismatch.</summary>
        public DateTime Parse(string value, string dateFormat)
        {
            string format = s_Part.Replace(dateFormat, m => Array.Find(s_Parts, p => p.Part == m.Value).Net ?? "\\" + m.Value);
            return DateTime.ParseExact(value.Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        public void UpdateMenu(PopupMenu menu, ItemClickEventHandler handler, List<string> indexFieldNames)
        {
            menu.ItemLinks.Clear();
            foreach (var p in s_Parts) EvaluateText.AddItem(menu, handler, p.Caption, p.Hint, p.Part);
        }
    }

    /// <summary>Popup items that insert their text (held in Tag) into a text box.</summary>
    public static class EvaluateText
    {
        internal static void AddItem(PopupMenu menu, ItemClickEventHandler handler, string caption, string hint, string text)
        {
            var item = new BarButtonItem(menu.Manager, caption) { Hint = hint, Tag = text };
            item.ItemClick += handler;
            menu.AddItem(item);
        }

        /// <summary>Replaces the selection with the item's text and puts the caret after it.</summary>
        public static void UpdateText(TextEdit textEdit, BarItem item)
        {
            string text = textEdit.Text ?? string.Empty, insert = (string)item.Tag;
            int start = Math.Min(textEdit.SelectionStart, text.Length);
            textEdit.Text = text.Remove(start, Math.Min(textEdit.SelectionLength, text.Length - start)).Insert(start, insert);
            textEdit.SelectionStart = start + insert.Length;
            textEdit.SelectionLength = 0;
        }

        /// <summary>Shows the highlighted item's hint below the mouse, or hides it when none is.</summary>
        public static void ToolTip(BarManager manager, BarItemLink link)
        {
            if (link == null) manager.ToolTipController?.HideHint();
            else manager.ToolTipController?.ShowHint(link.Item.Hint, Control.MousePosition + new System.Drawing.Size(0, 20));
        }
    }
}
