// Stands in for the health plan's document store and PDF renderer: writes a small real PDF 1.4
// file (one page, Helvetica text lines, a correct cross-reference table) for the EOBs, referral
// letters and product documents, which the app receives as BitConverter.ToString hex.
using System.Text;

namespace StubServer;

public static class Pdf
{
    public static byte[] Create(string title, IEnumerable<string> lines)
    {
        var content = new StringBuilder();
        content.Append("BT\n/F1 16 Tf\n72 720 Td\n(").Append(Escape(title)).Append(") Tj\n/F1 11 Tf\n0 -30 Td\n");
        foreach (var line in lines.Take(40))
            content.Append('(').Append(Escape(line)).Append(") Tj\n0 -16 Td\n");
        content.Append("ET\n");
        var stream = content.ToString();

        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            $"<< /Length {stream.Length} >>\nstream\n{stream}\nendstream",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
        foreach (var offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
        pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
        // Every character is ASCII (Escape makes sure), so string length = byte offset.
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    /// <summary>The app's wire form of a PDF: upper-case hex pairs joined by '-'.</summary>
    public static string Hex(byte[] bytes) => BitConverter.ToString(bytes);

    private static string Escape(string text)
    {
        var sb = new StringBuilder();
        foreach (var ch in text ?? "")
        {
            if (ch == '(' || ch == ')' || ch == '\\') sb.Append('\\').Append(ch);
            else if (ch >= 32 && ch < 127) sb.Append(ch);
            else sb.Append('?');
        }
        return sb.ToString();
    }
}
