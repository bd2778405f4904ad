// Stand-in for Syncfusion's SfPdfViewer (Syncfusion.SfPdfViewer.XForms), which is licensed and not served here:
// a plain view that holds the document stream it is given; the host reports the document it shows.
using System.IO;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public enum AnnotationMode { None, Highlight, Underline, StrikeOut, Ink }

    public class Toolbar : BindableObject
    {
        public bool Enabled { get; set; } = true;
    }

    public class SfPdfViewer : View
    {
        public static readonly BindableProperty InputFileStreamProperty = BindableProperty.Create(nameof(InputFileStream), typeof(Stream), typeof(SfPdfViewer), null);
        public static readonly BindableProperty ToolbarProperty = BindableProperty.Create(nameof(Toolbar), typeof(Toolbar), typeof(SfPdfViewer), null);
        /// <summary>
        /// AnnotationMode and IsTextSelectionEnabled are only stored here; Syncfusion's viewer uses
        /// them to start annotating and to allow or block text selection.
        /// </summary>
        public static readonly BindableProperty AnnotationModeProperty = BindableProperty.Create(nameof(AnnotationMode), typeof(AnnotationMode), typeof(SfPdfViewer), AnnotationMode.None);
        public static readonly BindableProperty IsTextSelectionEnabledProperty = BindableProperty.Create(nameof(IsTextSelectionEnabled), typeof(bool), typeof(SfPdfViewer), true);

        public Stream InputFileStream { get => (Stream)GetValue(InputFileStreamProperty); set => SetValue(InputFileStreamProperty, value); }
        public Toolbar Toolbar { get => (Toolbar)GetValue(ToolbarProperty); set => SetValue(ToolbarProperty, value); }
        public AnnotationMode AnnotationMode { get => (AnnotationMode)GetValue(AnnotationModeProperty); set => SetValue(AnnotationModeProperty, value); }
        public bool IsTextSelectionEnabled { get => (bool)GetValue(IsTextSelectionEnabledProperty); set => SetValue(IsTextSelectionEnabledProperty, value); }
    }
}
