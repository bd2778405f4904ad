// Stands in for the phone's screen: instead of drawing the current page, it reads it as text. The title and the
// visible elements in order, each with a number that the finger's commands use: labels, entries and their values,
// autocomplete suggestions, buttons, toolbar items, switches, pickers, date pickers, elements that react to a tap,
// list items and the list footer, busy indicators, PDF documents, images and maps; then an open dialog (alert,
// action sheet or picker). No layout and no colours: this is not a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Syncfusion.ListView.XForms;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.SfPdfViewer.XForms;
using SVG.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace PhoneStandIn
{
    /// <summary>One numbered thing on the screen.</summary>
    public sealed class ScreenElement
    {
        internal ScreenElement(int number, string kind, string text, object target)
        {
            Number = number;
            Kind = kind;
            Text = text;
            Target = target;
        }

        public int Number { get; }

        /// <summary>label, entry, editor, autocomplete, suggestion, button, toolbar, switch, picker, date, tap,
        /// item, footer, loading, pdf, image, map, pin, answer.</summary>
        public string Kind { get; }

        public string Text { get; }

        /// <summary>The Xamarin.Forms object behind it (for a suggestion: its SfAutoComplete).</summary>
        public object Target { get; }

        internal string Value { get; set; }

        public string Line => $"[{Number}] {Kind}: {Text}";

        public override string ToString() => Line;
    }

    sealed class ScreenReader
    {
        static Dictionary<char, string> s_iconNames;

        readonly List<ScreenElement> _elements = new List<ScreenElement>();
        readonly StringBuilder _text = new StringBuilder();
        readonly Action<VisualElement> _seen;

        ScreenReader(Action<VisualElement> seen) => _seen = seen;

        public IReadOnlyList<ScreenElement> Elements => _elements;

        public string Text => _text.ToString();

        /// <summary>Reads what the phone shows now. seen is called for every element of the page, visible or
        /// not (the host hooks the pickers there).</summary>
        public static ScreenReader Read(Application app, Picker openPicker, Dialog dialog, Action<VisualElement> seen)
        {
            var reader = new ScreenReader(seen);
            reader.ReadPage(app?.MainPage);
            if (openPicker != null)
                reader.ReadPicker(openPicker);
            if (dialog != null)
                reader.ReadDialog(dialog);
            return reader;
        }

        /// <summary>The page the user sees and the pages around it (for the toolbar), as the phone would pick it.</summary>
        public static Page VisiblePage(Page page, List<Page> chain = null, List<string> notes = null)
        {
            if (page == null)
                return null;
            var modal = page.Navigation?.ModalStack?.LastOrDefault();
            if (modal != null && chain == null)
                page = modal;
            while (true)
            {
                chain?.Add(page);
                if (page is MasterDetailPage drawer)
                {
                    if (drawer.IsPresented)
                    {
                        notes?.Add("drawer open");
                        page = drawer.Master;
                    }
                    else
                    {
                        page = drawer.Detail;
                    }
                }
                else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                {
                    page = container.CurrentPage;
                }
                else
                {
                    return page;
                }
                if (page == null)
                    return chain?.LastOrDefault();
            }
        }

        void ReadPage(Page root)
        {
            var chain = new List<Page>();
            var notes = new List<string>();
            var page = VisiblePage(root, chain, notes);
            if (page == null)
            {
                _text.AppendLine("=== (no page) ===");
                return;
            }
            notes.Insert(0, page.GetType().Name);
            if (chain.OfType<NavigationPage>().Any(n => n.Navigation.NavigationStack.Count > 1))
                notes.Add("back goes to the previous page");
            _text.AppendLine($"=== {(string.IsNullOrWhiteSpace(page.Title) ? "(untitled)" : page.Title.Trim())} ({string.Join(", ", notes)}) ===");
            foreach (var item in Enumerable.Reverse(chain).SelectMany(p => p.ToolbarItems))
                Add("toolbar", item.Text + (item.IsEnabled ? "" : " (disabled)"), item);
            if (page is ContentPage content)
                Walk(content.Content, false);
            else if (page is MasterDetailPage || page is IPageContainer<Page>)
                _text.AppendLine("(empty)");
            else
                foreach (var child in ((IElementController)page).LogicalChildren)
                    Walk(child, false);
        }

        void Walk(Element element, bool inTappable)
        {
            if (element == null)
                return;
            if (element is VisualElement visual)
            {
                _seen(visual);
                if (!Shown(visual))
                {
                    See(element);
                    return;
                }
            }

            switch (element)
            {
                case SfListView list:
                    ReadList(list);
                    return;
                case Button button:
                    Add("button", (button.Text ?? "") + Disabled(button), button);
                    return;
                case SfAutoComplete auto:
                    Add("autocomplete", EntryText(auto.Placeholder, auto.Text, false) + Disabled(auto), auto);
                    foreach (var suggestion in auto.Suggestions)
                        Add("suggestion", suggestion, auto).Value = suggestion;
                    return;
                case Entry entry:
                    // A real Entry with IsPassword masks what was typed, but here the text is
                    // printed in full and the field is only marked with (password).
                    Add("entry", EntryText(entry.Placeholder, entry.Text, entry.IsPassword) + Disabled(entry), entry);
                    return;
                case Editor editor:
                    Add("editor", EntryText(editor.Placeholder, editor.Text, false) + Disabled(editor), editor);
                    return;
                case Switch toggle:
                    Add("switch", (toggle.IsToggled ? "on" : "off") + SiblingLabel(toggle) + Disabled(toggle), toggle);
                    return;
                case Picker picker:
                    Add("picker", PickerText(picker) + Disabled(picker), picker);
                    return;
                case DatePicker date:
                    // The date is always written as yyyy-MM-dd, and the DatePicker's Format
                    // property is ignored; on a phone that property sets how the date is shown,
                    // and it is the short date "d" by default.
                    Add("date", date.Date.ToString("yyyy-MM-dd") + Disabled(date), date);
                    return;
                case SfBusyIndicator busy:
                    Add("loading", "(loading)", busy);
                    return;
                case ActivityIndicator activity:
                    if (activity.IsRunning)
                        Add("loading", "(loading)", activity);
                    return;
                case SfPdfViewer pdf:
                    // A real viewer draws the document's pages, but here only the stream's length
                    // is given; a stream that cannot report its length is shown as -1 bytes.
                    Add("pdf", pdf.InputFileStream == null ? "PDF document, none" : $"PDF document, {SafeLength(pdf.InputFileStream)} bytes", pdf);
                    return;
                case Xamarin.Forms.Maps.Map map:
                    Add("map", $"{map.Pins.Count} pins", map);
                    // Every pin is listed, whatever part of the map is in view, while a phone
                    // draws only the pins inside the map's visible region.
                    foreach (var pin in map.Pins)
                        Add("pin", $"{pin.Label} {pin.Address}".Trim(), pin);
                    return;
                case Label label:
                {
                    var text = LabelText(label);
                    if (IsTappable(label))
                        Add("tap", string.IsNullOrEmpty(text) ? "(no text)" : text, label);
                    else if (!inTappable && !string.IsNullOrWhiteSpace(text))
                        Add("label", text, label);
                    return;
                }
                case Image image:
                    if (IsTappable(image))
                        Add("tap", ImageName(image.Source), image);
                    else if (!inTappable)
                        Add("image", ImageName(image.Source), image);
                    return;
                case SvgImage svg:
                    if (IsTappable(svg))
                        Add("tap", ResourceName(svg.SvgPath), svg);
                    else if (!inTappable)
                        Add("image", ResourceName(svg.SvgPath), svg);
                    return;
            }

            if (element is View view && IsTappable(view))
            {
                var texts = Texts(view);
                Add("tap", texts.Count == 0 ? "(no text)" : string.Join(" | ", texts), view);
                inTappable = true;
            }
            foreach (var child in Children(element))
                Walk(child, inTappable);
        }

        void ReadList(SfListView list)
        {
            var children = list.Children.ToList();
            for (var i = 0; i < children.Count; i++)
            {
                var child = children[i];
                _seen(child);
                if (!Shown(child))
                    continue;
                var isFooter = list.LoadMoreOption != LoadMoreOption.None && i == children.Count - 1;
                if (isFooter && child is Button button)
                {
                    Add("footer", button.Text, button);
                    continue;
                }
                var texts = Texts(child, true);
                Add(isFooter ? "footer" : "item", texts.Count == 0 ? "(no text)" : string.Join(" | ", texts), child);
                // What inside the item reacts to a finger of its own (buttons, switches, tappable icons).
                foreach (var inner in Children(child))
                    Walk(inner, true);
            }
        }

        void ReadPicker(Picker picker)
        {
            var existing = _elements.FirstOrDefault(e => e.Target == picker);
            var number = existing?.Number ?? Add("picker", PickerText(picker), picker, false).Number;
            _text.AppendLine($"--- picker open: {picker.Title ?? "(no title)"} (pick {number} INDEX; back closes it) ---");
            for (var i = 0; i < picker.Items.Count; i++)
                _text.AppendLine($"    {i}: {(string.IsNullOrEmpty(picker.Items[i]) ? "(blank)" : picker.Items[i])}{(i == picker.SelectedIndex ? "  (selected)" : "")}");
        }

        void ReadDialog(Dialog dialog)
        {
            _text.AppendLine($"--- {dialog.Kind} (answer on the next line: a button's text or number) ---");
            if (!string.IsNullOrEmpty(dialog.Title))
                _text.AppendLine(dialog.Title);
            if (!string.IsNullOrEmpty(dialog.Message))
                _text.AppendLine(dialog.Message);
            foreach (var button in dialog.Buttons)
                Add("answer", button, dialog).Value = button;
        }

        ScreenElement Add(string kind, string text, object target, bool print = true)
        {
            var element = new ScreenElement(_elements.Count + 1, kind, Clean(text), target);
            _elements.Add(element);
            if (print)
                _text.AppendLine(element.Line);
            return element;
        }

        /// <summary>Lets the host see the hidden part of the page too (for its pickers).</summary>
        void See(Element element)
        {
            foreach (var child in Children(element))
            {
                if (child is VisualElement visual)
                    _seen(visual);
                See(child);
            }
        }

        internal static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ContentPage page:
                    return One(page.Content);
                // The whole content of a ScrollView is read, not only the part that a phone would
                // show scrolled into view.
                case ScrollView scroll:
                    return One(scroll.Content);
                case ContentView content:
                    return One(content.Content);
                case Grid grid:
                    return grid.Children.Select((c, i) => (c, i))
                        .OrderBy(x => Grid.GetRow(x.c)).ThenBy(x => Grid.GetColumn(x.c)).ThenBy(x => x.i)
                        .Select(x => (Element)x.c).ToList();
                case Layout<View> layout:
                    return layout.Children.ToList();
                case Layout other:
                    return ((IElementController)other).LogicalChildren.ToList();
                default:
                    return Enumerable.Empty<Element>();
            }
        }

        static IEnumerable<Element> One(Element element) => element == null ? Enumerable.Empty<Element>() : new[] { element };

        /// <summary>A phone shows nothing of an element that is hidden or fully transparent.</summary>
        static bool Shown(VisualElement element) => element.IsVisible && element.Opacity > 0;

        static bool IsTappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>The texts a tappable area or a list item shows, in order; pictures: name every picture (a list
        /// item's may tell its state), else only one that comes first.</summary>
        static List<string> Texts(Element element, bool pictures = false)
        {
            var texts = new List<string>();
            void Collect(Element e)
            {
                if (e is VisualElement v && !Shown(v))
                    return;
                switch (e)
                {
                    case Label label:
                        var text = LabelText(label);
                        if (!string.IsNullOrWhiteSpace(text))
                            texts.Add(Clean(text));
                        return;
                    case Button button:
                        if (!string.IsNullOrWhiteSpace(button.Text))
                            texts.Add(Clean(button.Text));
                        return;
                    case Entry entry:
                        if (!string.IsNullOrWhiteSpace(entry.Text))
                            texts.Add(Clean(entry.Text));
                        return;
                    case Image image when texts.Count == 0 || pictures:
                        texts.Add(ImageName(image.Source));
                        return;
                }
                foreach (var child in Children(e))
                    Collect(child);
            }
            Collect(element);
            return texts;
        }

        /// <summary>The label beside a switch (the next in its layout, else the one before), as " (text)".</summary>
        static string SiblingLabel(View view)
        {
            if (!(view.Parent is Element parent))
                return "";
            var siblings = Children(parent).ToList();
            var index = siblings.IndexOf(view);
            var label = siblings.Skip(index + 1).Concat(siblings.Take(Math.Max(0, index)).Reverse())
                .OfType<Label>().FirstOrDefault(l => l.IsVisible && !string.IsNullOrWhiteSpace(LabelText(l)));
            return label == null ? "" : $" ({Clean(LabelText(label))})";
        }

        static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

        static string EntryText(string placeholder, string text, bool isPassword)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(placeholder))
                sb.Append($"({placeholder}) ");
            if (isPassword)
                sb.Append("(password) ");
            sb.Append('"').Append(text ?? "").Append('"');
            return sb.ToString();
        }

        static string PickerText(Picker picker)
        {
            var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null;
            var title = string.IsNullOrEmpty(picker.Title) ? "" : $"({picker.Title}) ";
            return title + (string.IsNullOrEmpty(selected) ? "(none)" : selected);
        }

        static long SafeLength(System.IO.Stream stream)
        {
            try
            {
                return stream.Length;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        internal static string LabelText(Label label)
        {
            var text = label.FormattedText != null
                ? string.Concat(label.FormattedText.Spans.Select(s => s.Text))
                : label.Text;
            return text;
        }

        /// <summary>One line; icon font glyphs (private-use characters) as [icon name].</summary>
        static string Clean(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                // A character with no single-character FontAwesomeIcon constant is printed as a
                // bare [icon], while a phone would draw whatever glyph the icon font has for it.
                if (c >= '\uE000' && c <= '\uF8FF')
                    sb.Append(IconNames().TryGetValue(c, out var name) ? $"[icon {name}]" : "[icon]");
                else if (c == '\r' || c == '\n' || c == '\t')
                    sb.Append(' ');
                else
                    sb.Append(c);
            }
            return string.Join(" ", sb.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>The names of the app's FontAwesome glyph constants (FAHome → Home).</summary>
        static Dictionary<char, string> IconNames()
        {
            if (s_iconNames != null)
                return s_iconNames;
            var names = new Dictionary<char, string>();
            var type = typeof(MemberMobileApp.App).Assembly.GetType("MemberMobileApp.Controls.FontAwesomeIcon");
            if (type != null)
            {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(string)))
                {
                    var value = (string)field.GetRawConstantValue();
                    if (value?.Length == 1 && !names.ContainsKey(value[0]))
                        names[value[0]] = field.Name.StartsWith("FA") ? field.Name.Substring(2) : field.Name;
                }
            }
            return s_iconNames = names;
        }

        /// <summary>A picture's name: its file, address or embedded resource, else "image".</summary>
        internal static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return string.IsNullOrEmpty(file.File) ? "image" : file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString() ?? "image";
                case StreamImageSource stream:
                    return ResourceName(FindString(stream.Stream, 3));
                default:
                    return "image";
            }
        }

        /// <summary>An embedded picture's name without the app's images folder.</summary>
        static string ResourceName(string name)
        {
            const string prefix = "MemberMobileApp.images.";
            if (string.IsNullOrEmpty(name))
                return "image";
            return name.StartsWith(prefix) ? name.Substring(prefix.Length) : name;
        }

        /// <summary>ImageSource.FromResource keeps the resource name in the closure of its stream function.</summary>
        static string FindString(Delegate function, int depth)
        {
            if (function?.Target == null || depth == 0)
                return null;
            foreach (var field in function.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var value = field.GetValue(function.Target);
                if (value is string s && !string.IsNullOrEmpty(s))
                    return s;
                if (value is Delegate inner && FindString(inner, depth - 1) is string found)
                    return found;
            }
            return null;
        }
    }
}
