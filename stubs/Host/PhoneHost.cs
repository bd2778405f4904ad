// Stands in for the phone that runs MemberMobileApp: the Android head's start (platform init, the device services
// it registers, new App(), SendStart), the screen (printed as text after each step, once the app is idle) and
// the finger (tap, type, toggle, pick, the back and menu buttons, sleep and resume, the network switch, answers
// to dialogs). The console program and the tests use it the same way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MemberMobileApp;
using MemberMobileApp.Helpers;
using MemberMobileApp.Services.AppVersion;
using MemberMobileApp.Services.Gps.Abstractions;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.Session;
using MemberMobileApp.Services.Share;
using Microsoft.AspNetCore.Builder;
using Plugin.Connectivity;
using Plugin.Fingerprint;
using Plugin.Share;
using StubServer;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    public sealed class PhoneHost : IDisposable
    {
        static readonly string s_defaultDeviceFolder = StandIn.DeviceStorage.Folder;
        static readonly HttpClient s_browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        static readonly bool s_trace = Environment.GetEnvironmentVariable("PHONEHOST_TRACE") == "1";
        static PhoneHost s_running;

        readonly HostOptions _options;
        readonly TextWriter _out;
        readonly Dispatcher _dispatcher = new Dispatcher();
        readonly object _lock = new object();
        readonly List<string> _lines = new List<string>();
        readonly List<string> _dialogs = new List<string>();
        readonly List<Exception> _errors = new List<Exception>();
        readonly List<Dialog> _openDialogs = new List<Dialog>();
        readonly ConditionalWeakTable<VisualElement, object> _hooked = new ConditionalWeakTable<VisualElement, object>();
        readonly OutputFolder _output;
        WebApplication _server;
        App _app;
        Picker _openPicker;
        Func<string, Task<bool>> _browserDelegate;
        bool _disposed;

        PhoneHost(HostOptions options)
        {
            _options = options;
            _out = options.Out == null ? null : TextWriter.Synchronized(options.Out);
            _output = new OutputFolder(options.OutputFolderOrDefault, Print);
            _dispatcher.UnhandledException += OnAppError;
        }

        /// <summary>Starts the phone: the server stand-in (unless options.ServerUrl names one), the platform, the
        /// device services, then new App() and SendStart(); returns once the first screen is shown.</summary>
        public static async Task<PhoneHost> StartAsync(HostOptions options = null)
        {
            options ??= new HostOptions();
            lock (typeof(PhoneHost))
            {
                if (s_running != null)
                    throw new InvalidOperationException("A PhoneHost is running already: dispose it first (Xamarin.Forms has one Application per process).");
            }
            var host = new PhoneHost(options);
            lock (typeof(PhoneHost))
                s_running = host;
            try
            {
                if (options.ServerUrl == null)
                {
                    host._server = await ServerStandIn.StartAsync("http://127.0.0.1:0");
                    host.ServerAddress = host._server.BaseAddress();
                }
                else
                {
                    host.ServerAddress = options.ServerUrl.TrimEnd('/');
                }
                await Task.Run(host.StartApp);
                return host;
            }
            catch
            {
                host.Dispose();
                throw;
            }
        }

        /// <summary>The server stand-in's address, e.g. http://127.0.0.1:41234.</summary>
        public string ServerAddress { get; private set; }

        /// <summary>Where print and share put their files.</summary>
        public string OutputFolder => _output.Path;

        /// <summary>The phone's storage folder (StandIn.DeviceStorage.Folder).</summary>
        public string DataFolder => StandIn.DeviceStorage.Folder;

        /// <summary>The running app.</summary>
        public Application App => _app;

        /// <summary>The screen last printed.</summary>
        public string Screen { get; private set; } = "";

        /// <summary>The numbered elements of the screen last printed.</summary>
        public IReadOnlyList<ScreenElement> Elements { get; private set; } = Array.Empty<ScreenElement>();

        /// <summary>False when the last step did not become idle within the limit.</summary>
        public bool IsIdle { get; private set; }

        /// <summary>The host's own lines, in order: "Browser: …", "App link: …", "Open: …", "Print: …", "Share: …",
        /// dialogs and their answers, "App error: …", and notes.</summary>
        public IReadOnlyList<string> Lines
        {
            get
            {
                lock (_lock)
                    return _lines.ToList();
            }
        }

        /// <summary>Every dialog shown, as "title / message [buttons] -> answer".</summary>
        public IReadOnlyList<string> Dialogs
        {
            get
            {
                lock (_lock)
                    return _dialogs.ToList();
            }
        }

        /// <summary>Exceptions that escaped the app (async-void methods, handlers) or a step.</summary>
        public IReadOnlyList<Exception> Errors
        {
            get
            {
                lock (_lock)
                    return _errors.ToList();
            }
        }

        /// <summary>The dialog waiting for an answer (only when options.AnswerDialog is null), else null.</summary>
        public Dialog OpenDialog
        {
            get
            {
                lock (_lock)
                    return _openDialogs.FirstOrDefault();
            }
        }

        /// <summary>The number of the first element whose text contains text (ignoring case), optionally of one
        /// kind (button, entry, tap, item, …). Throws, with the screen, when there is none.</summary>
        public int Find(string text, string kind = null)
        {
            var element = Elements.FirstOrDefault(e => (kind == null || e.Kind == kind) && e.Text.Contains(text, StringComparison.OrdinalIgnoreCase));
            if (element == null)
                throw new InvalidOperationException($"No {kind ?? "element"} on the screen contains \"{text}\". The screen:\n{Screen}");
            return element.Number;
        }

        /// <summary>Whether the screen shows the text anywhere (ignoring case).</summary>
        public bool Shows(string text) => Screen.Contains(text, StringComparison.OrdinalIgnoreCase);

        /// <summary>The element with that number on the screen last printed.</summary>
        public ScreenElement Element(int number)
        {
            var element = Elements.FirstOrDefault(e => e.Number == number);
            if (element == null)
                throw new ArgumentException($"There is no element {number} on the screen:\n{Screen}");
            return element;
        }

        /// <summary>A finger's tap: a button, toolbar item, tappable element, list item or footer, suggestion,
        /// picker (opens it), switch, map pin or a dialog's button.</summary>
        public void Tap(int number)
        {
            var element = Element(number);
            if (element.Kind == "answer")
            {
                Answer(element.Value);
                return;
            }
            if (Refused("Tap", element))
                return;
            Act(() =>
            {
                switch (element.Target)
                {
                    case SfAutoComplete auto when element.Kind == "suggestion":
                        auto.ChooseSuggestion(element.Value);
                        SetFocused(auto, false);
                        break;
                    case Button button:
                        button.SendClicked();
                        break;
                    case ToolbarItem item:
                        ((IMenuItemController)item).Activate();
                        break;
                    case Picker picker:
                        _openPicker = picker;
                        SetFocused(picker, true);
                        break;
                    case Switch toggle:
                        toggle.IsToggled = !toggle.IsToggled;
                        break;
                    case Xamarin.Forms.Maps.Pin pin:
                        pin.SendTap();
                        break;
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            tap.SendTapped(view);
                        break;
                    case InputView input:
                        SetFocused(input, true);
                        Print($"Tap: the field {number} has the focus; type {number} TEXT types into it.");
                        break;
                    default:
                        Print($"Tap: nothing happens on {element.Line}.");
                        break;
                }
            });
        }

        /// <summary>Types into an entry, editor or autocomplete box (replacing its text). An entry or editor then
        /// gets Completed and loses the focus, as when the finger moves on; an autocomplete box keeps the focus and
        /// shows its suggestions.</summary>
        public void Type(int number, string text)
        {
            var element = Element(number);
            if (Refused("Type", element))
                return;
            Act(() =>
            {
                switch (element.Target)
                {
                    case SfAutoComplete auto:
                        SetFocused(auto, true);
                        auto.Text = text;
                        break;
                    case Entry entry:
                        SetFocused(entry, true);
                        entry.Text = text;
                        entry.SendCompleted();
                        SetFocused(entry, false);
                        break;
                    case Editor editor:
                        SetFocused(editor, true);
                        editor.Text = text;
                        SetFocused(editor, false);
                        editor.SendCompleted();
                        break;
                    default:
                        throw new ArgumentException($"Element {number} is not a text field: {element.Line}");
                }
            });
        }

        /// <summary>Flips a switch.</summary>
        public void Toggle(int number)
        {
            var element = Element(number);
            if (!(element.Target is Switch toggle))
                throw new ArgumentException($"Element {number} is not a switch: {element.Line}");
            if (Refused("Toggle", element))
                return;
            Act(() => toggle.IsToggled = !toggle.IsToggled);
        }

        /// <summary>Chooses a picker's item by index (-1: none); the picker closes.</summary>
        public void Pick(int number, int index)
        {
            var element = Element(number);
            if (!(element.Target is Picker picker))
                throw new ArgumentException($"Element {number} is not a picker: {element.Line}");
            if (Refused("Pick", element))
                return;
            var count = _dispatcher.Invoke(() => picker.Items.Count);
            if (index < -1 || index >= count)
                throw new ArgumentException($"The picker {number} has items 0 to {count - 1}.");
            Act(() =>
            {
                picker.SelectedIndex = index;
                ClosePicker(picker);
            });
        }

        /// <summary>A picker: an index or an item's text; a date picker: a date as yyyy-MM-dd.</summary>
        public void Pick(int number, string value)
        {
            var element = Element(number);
            if (element.Target is Picker picker)
            {
                if (!int.TryParse(value, out var index))
                {
                    index = _dispatcher.Invoke(() => picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase))));
                    if (index < 0)
                        throw new ArgumentException($"The picker {number} has no item \"{value}\".");
                }
                Pick(number, index);
                return;
            }
            if (element.Target is DatePicker datePicker)
            {
                if (!DateTime.TryParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
                    throw new ArgumentException($"A date is written yyyy-MM-dd, not \"{value}\".");
                if (Refused("Pick", element))
                    return;
                Act(() =>
                {
                    SetFocused(datePicker, true);
                    datePicker.Date = date;
                    SetFocused(datePicker, false);
                });
                return;
            }
            throw new ArgumentException($"Element {number} is not a picker: {element.Line}");
        }

        /// <summary>The hardware back button: closes an open picker or the drawer, else the page handles it.</summary>
        public void Back()
        {
            if (OpenDialog != null)
            {
                Answer("back");
                return;
            }
            Act(() =>
            {
                if (_openPicker != null)
                {
                    ClosePicker(_openPicker);
                    return;
                }
                var main = _app?.MainPage;
                if (main is MasterDetailPage drawer && drawer.IsPresented)
                {
                    drawer.IsPresented = false;
                    return;
                }
                if (main == null || !main.SendBackButtonPressed())
                    Print("Back: nothing to go back to (on a phone the app would go to the background).");
            });
        }

        /// <summary>Opens or closes the drawer (the hamburger button).</summary>
        public void Menu()
        {
            Act(() =>
            {
                var chain = new List<Page>();
                ScreenReader.VisiblePage(_app?.MainPage, chain);
                var drawer = chain.OfType<MasterDetailPage>().LastOrDefault();
                if (drawer == null)
                    Print("Menu: this page has no drawer.");
                else
                    drawer.IsPresented = !drawer.IsPresented;
            });
        }

        /// <summary>The phone goes to sleep (the app's OnSleep).</summary>
        public void Sleep() => Act(() => _app.SendSleep());

        /// <summary>The phone wakes up (the app's OnResume). minutes: first move the app's stored idle time back
        /// that far, as if the phone had slept that long.</summary>
        public void Resume(int minutes = 0)
        {
            ThrowIfDisposed();
            _dispatcher.InvokeAsync(async () =>
            {
                if (minutes > 0)
                {
                    var session = DependencyInjection.Resolve<ISessionService>();
                    var idle = session == null ? null : await session.GetIdleTimeAsync();
                    if (idle.HasValue)
                        await session.SetIdleTimeAsync(idle.Value.AddMinutes(-minutes));
                    else
                        Print("Resume: the app has no idle time stored, so there is nothing to move back.");
                }
                _app.SendResume();
            });
            Settle();
        }

        /// <summary>Switches the network off.</summary>
        public void Offline() => Act(() =>
        {
            CrossConnectivity.Current.IsConnected = false;
            Print("Network: off");
        });

        /// <summary>Switches the network on.</summary>
        public void Online() => Act(() =>
        {
            CrossConnectivity.Current.IsConnected = true;
            Print("Network: on");
        });

        /// <summary>Answers the open dialog: a button's text or number (1 is the first), yes/no for an alert, the
        /// text for a prompt.</summary>
        public void Answer(string answer)
        {
            var dialog = OpenDialog ?? throw new InvalidOperationException("No dialog is open.");
            AnswerDialog(dialog, answer);
            Settle();
        }

        /// <summary>Runs code of a test's on the phone's main thread (as the app's own code would run), then waits
        /// for the app and prints the screen.</summary>
        public void Run(Action action) => Act(action);

        /// <summary>Waits until the app is idle and prints the screen again.</summary>
        public void Refresh()
        {
            ThrowIfDisposed();
            Settle();
        }

        /// <summary>Runs one command line as the console does; false for quit.</summary>
        public bool Execute(string line)
        {
            line = (line ?? "").Trim();
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var command = parts.Length == 0 ? "" : parts[0].ToLowerInvariant();
            if (command == "quit" || command == "exit")
                return false;
            try
            {
                if (OpenDialog != null && command != "help")
                {
                    // A dialog takes the next line as its answer (or a tap on one of its buttons).
                    if (command == "tap" && parts.Length == 2 && int.TryParse(parts[1], out var n) && Elements.Any(e => e.Number == n && e.Kind == "answer"))
                        Tap(n);
                    else
                        Answer(line);
                    return true;
                }
                switch (command)
                {
                    case "":
                    case "screen":
                        Refresh();
                        break;
                    case "tap":
                        Tap(Number(parts, 1));
                        break;
                    case "type":
                        Type(Number(parts, 1), parts.Length > 2 ? parts[2] : "");
                        break;
                    case "toggle":
                        Toggle(Number(parts, 1));
                        break;
                    case "pick":
                        if (parts.Length < 3)
                            throw new ArgumentException("pick N INDEX (or pick N yyyy-MM-dd for a date)");
                        Pick(Number(parts, 1), parts[2].Trim());
                        break;
                    case "back":
                        Back();
                        break;
                    case "menu":
                        Menu();
                        break;
                    case "sleep":
                        Sleep();
                        break;
                    case "resume":
                        Resume(parts.Length > 1 ? Number(parts, 1) : 0);
                        break;
                    case "offline":
                        Offline();
                        break;
                    case "online":
                        Online();
                        break;
                    default:
                        Write(Help);
                        break;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException || ex is FormatException)
            {
                Write("? " + ex.Message.Split('\n')[0] + Environment.NewLine);
            }
            return true;
        }

        public const string Help =
            "Commands: tap N | type N TEXT | toggle N | pick N INDEX | pick N yyyy-MM-dd | back | menu | sleep | resume [MINUTES] |\n" +
            "          offline | online | screen | quit.  A dialog is answered on the next line (a button's text or number).\n";

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            if (CrossShare.Current.Browser == _browserDelegate)
                CrossShare.Current.Browser = null;
            try
            {
                _dispatcher.Invoke(() =>
                {
                    if (_app != null)
                    {
                        _app.PropertyChanged -= OnAppPropertyChanged;
                        _app.DescendantAdded -= OnDescendantAdded;
                    }
                    if (Application.Current == _app)
                        Application.Current = null;
                });
            }
            catch (Exception)
            {
                // The phone is being switched off; what the app was doing no longer matters.
            }
            _dispatcher.Dispose();
            if (_server != null)
            {
                try
                {
                    _server.StopAsync().Wait(TimeSpan.FromSeconds(10));
                    _server.DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(10));
                }
                catch (Exception)
                {
                    // Stopping the server stand-in is best effort.
                }
            }
            lock (typeof(PhoneHost))
            {
                if (s_running == this)
                    s_running = null;
            }
        }

        void StartApp()
        {
            // The phone's storage, the app's settings: before the App exists.
            StandIn.DeviceStorage.Folder = _options.DataFolder ?? s_defaultDeviceFolder;
            GlobalSettings.BaseAddress = ServerAddress;

            // Forms.Init and the services the Android head registers.
            HostPlatformServices.Init(_dispatcher, Print);
            DependencyService.RegisterSingleton<ILocalize>(new HostLocalize());
            DependencyService.RegisterSingleton<IAppVersionService>(new HostAppVersion());
            DependencyService.RegisterSingleton<IPrintService>(new HostPrintService(_output));
            DependencyService.RegisterSingleton<IShareService>(new HostShareService(_output));
            CrossGeolocator.Current = new HostGeolocator(_options.Position.Latitude, _options.Position.Longitude, ServerAddress + "/geocode");
            Xamarin.Forms.Maps.Geocoder.ServiceUri = ServerAddress + "/geocode";
            CrossFingerprint.Current.Accepts = _options.Fingerprint;
            CrossConnectivity.Current.IsConnected = true;
            CrossShare.Current.Browser = _browserDelegate = OpenBrowserAsync;

            // The platform shows the dialogs that pages ask for.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => AddDialog(new Dialog(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => AddDialog(new Dialog(args)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => AddDialog(new Dialog(args)));

            Print($"Phone: server {ServerAddress}, data {StandIn.DeviceStorage.Folder}, output {_output.Path}");

            // What MainActivity.OnCreate does: LoadApplication(new App()), and the rooted-device check after it.
            _dispatcher.Invoke(() =>
            {
                Application.Current = null;
                _app = new App();
                if (_options.Rooted)
                    MemberMobileApp.App.CheckForRootedDevice(true);
                _app.PropertyChanged += OnAppPropertyChanged;
                _app.DescendantAdded += OnDescendantAdded;
                EnablePages();
                _app.SendStart();
            });
            Settle();
        }

        /// <summary>Runs a finger's action on the main thread, then waits for the app and prints the screen.</summary>
        void Act(Action action)
        {
            ThrowIfDisposed();
            try
            {
                _dispatcher.Invoke(action);
            }
            catch (Exception ex) when (!(ex is ArgumentException))
            {
                OnAppError(ex);
            }
            Settle();
        }

        /// <summary>A phone lets no finger act on a control that is disabled, or inside one that is: says so and
        /// prints the screen again.</summary>
        bool Refused(string action, ScreenElement element)
        {
            var enabled = _dispatcher.Invoke(() =>
            {
                if (element.Target is MenuItem item)
                    return item.IsEnabled;
                for (var e = element.Target as Element; e != null; e = e.Parent)
                    if (e is VisualElement visual && !visual.IsEnabled)
                        return false;
                return true;
            });
            if (!enabled)
                Act(() => Print($"{action}: nothing happens on {element.Line}: it is disabled."));
            return !enabled;
        }

        void Settle()
        {
            var answered = 0;
            while (true)
            {
                var idle = _dispatcher.WaitForIdle(_options.QuietPeriod, _options.IdleLimit, () => OpenDialog != null);
                var dialog = OpenDialog;
                if (dialog != null && _options.AnswerDialog != null && answered++ < 100)
                {
                    AnswerDialog(dialog, _options.AnswerDialog(dialog));
                    continue;
                }
                Render(idle);
                return;
            }
        }

        void Render(bool idle)
        {
            var reader = _dispatcher.Invoke(() =>
            {
                EnablePages();
                // A picker is a dialog over its page: it closes when another page comes up.
                if (_openPicker != null && ScreenReader.VisiblePage(_app?.MainPage) != PageOf(_openPicker))
                    ClosePicker(_openPicker);
                return ScreenReader.Read(_app, _openPicker, OpenDialog, Hook);
            });
            IsIdle = idle;
            Elements = reader.Elements;
            Screen = reader.Text + (idle ? "" : "(the app is still busy)" + Environment.NewLine);
            Write(Screen);
        }

        void AnswerDialog(Dialog dialog, string answer)
        {
            var choice = dialog.Choose(answer);
            if (choice == null)
                throw new ArgumentException($"\"{answer}\" is none of the buttons: {string.Join(", ", dialog.Buttons)}");
            lock (_lock)
            {
                _openDialogs.Remove(dialog);
                _dialogs.Add(dialog.Text + " -> " + choice.Value.Chosen);
            }
            Print($"{Capital(dialog.Kind)}: {dialog.Text} -> {choice.Value.Chosen}");
            _dispatcher.Invoke(choice.Value.Give);
        }

        void AddDialog(Dialog dialog)
        {
            lock (_lock)
                _openDialogs.Add(dialog);
        }

        /// <summary>The phone's browser: shows the address; a page of the server stand-in is fetched (without
        /// following redirects), and a redirect to the app's own scheme comes back to the app as an app link.</summary>
        Task<bool> OpenBrowserAsync(string url)
        {
            Print("Browser: " + url);
            if (ServerAddress != null && url != null && url.StartsWith(ServerAddress, StringComparison.OrdinalIgnoreCase))
            {
                var work = _dispatcher.TrackWork();
                _ = Task.Run(async () =>
                {
                    try
                    {
                        using (var response = await s_browser.GetAsync(url))
                        {
                            var location = response.Headers.Location?.OriginalString;
                            if (string.IsNullOrEmpty(location))
                            {
                                Print($"Browser: the page answered {(int)response.StatusCode} {response.ReasonPhrase}");
                            }
                            else if (location.StartsWith("brarodormemberapp://", StringComparison.OrdinalIgnoreCase))
                            {
                                Print("App link: " + location);
                                var uri = new Uri(location);
                                _dispatcher.Post(_ => Application.Current?.SendOnAppLinkRequestReceived(uri), null);
                            }
                            else
                            {
                                Print("Browser: redirected to " + location);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Print("Browser: " + ex.Message);
                    }
                    finally
                    {
                        work.Dispose();
                    }
                });
            }
            return Task.FromResult(true);
        }

        void OnAppPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                EnablePages();
        }

        void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement visual)
                Hook(visual);
        }

        /// <summary>What a renderer does for each element it shows: pages become "platform enabled" (only then
        /// does Page.DisplayAlert send its message), pickers open when the app calls Focus().</summary>
        void Hook(VisualElement element)
        {
            if (element is Page page)
            {
                if (!page.IsPlatformEnabled)
                    page.IsPlatformEnabled = true;
                return;
            }
            if (!(element is Picker) && !(element is DatePicker))
                return;
            lock (_hooked)
            {
                if (_hooked.TryGetValue(element, out _))
                    return;
                _hooked.Add(element, null);
            }
            element.FocusChangeRequested += OnFocusChangeRequested;
        }

        void EnablePages()
        {
            void Enable(Page page)
            {
                if (page == null)
                    return;
                Hook(page);
                foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
                    Enable(child);
                if (page is MasterDetailPage drawer)
                {
                    Enable(drawer.Master);
                    Enable(drawer.Detail);
                }
            }
            var main = _app?.MainPage;
            Enable(main);
            foreach (var modal in main?.Navigation?.ModalStack ?? Array.Empty<Page>())
                Enable(modal);
        }

        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs args)
        {
            args.Result = true;
            var element = (VisualElement)sender;
            if (args.Focus)
            {
                if (element is Picker picker)
                    _openPicker = picker;
                SetFocused(element, true);
            }
            else if (element is Picker picker)
            {
                ClosePicker(picker);
            }
            else
            {
                SetFocused(element, false);
            }
        }

        static Page PageOf(Element element)
        {
            while (element != null && !(element is Page))
                element = element.Parent;
            return (Page)element;
        }

        void ClosePicker(Picker picker)
        {
            if (_openPicker == picker)
                _openPicker = null;
            SetFocused(picker, false);
        }

        /// <summary>What the platform tells Xamarin.Forms when a field gets or loses the focus (Focused/Unfocused).</summary>
        static void SetFocused(VisualElement element, bool focused)
        {
            if (element.IsFocused != focused)
                element.SetValue(VisualElement.IsFocusedPropertyKey, focused);
        }

        void OnAppError(Exception ex)
        {
            lock (_lock)
                _errors.Add(ex);
            var inner = ex;
            while ((inner is AggregateException || inner is TargetInvocationException || inner is TypeInitializationException) && inner.InnerException != null)
                inner = inner.InnerException;
            var where = inner.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains("MemberMobileApp."));
            Print($"App error: {inner.GetType().Name}: {inner.Message}" + (where == null ? "" : $" ({where})"));
            if (s_trace)
                Console.Error.WriteLine(ex);
        }

        void Print(string line)
        {
            lock (_lock)
                _lines.Add(line);
            _out?.WriteLine(line);
        }

        void Write(string text) => _out?.Write(text);

        void ThrowIfDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(PhoneHost));
        }

        static int Number(string[] parts, int index)
        {
            if (parts.Length <= index || !int.TryParse(parts[index], out var number))
                throw new ArgumentException("A number is missing: " + Help.Split('\n')[0]);
            return number;
        }

        static string Capital(string text) => string.IsNullOrEmpty(text) ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
    }
}
