// The phone host: it plays the Android phone that the Guide app runs on (the Forms platform,
// screen, touch, dialogs, GPS and lifecycle) and starts App, as no phone or Forms platform can be
// had here. It shows each screen as text and takes typed commands; it is not part of the app.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Guide.Controls;
using Guide.Helpers;
using Guide.Interfaces;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PinchZoomImage;

namespace Guide.Phone
{
    /// <summary>
    /// Holds one run of the app. The constructor redirects storage, console output and Forms
    /// services, and Start makes the calling thread the main thread. Each Command acts, then
    /// settles the loop, whose AfterEach runs Update to raise page lifecycle events. Screen
    /// rebuilds the tap targets that Find searches, which is why Command draws the screen before
    /// acting.
    /// </summary>
    public class Phone : IDisposable
    {
        /// <summary>What a tap can reach, in the order a tap looks for it.</summary>
        enum Kind { Dialog, Tab, Toolbar, Row, Pin, Picture, Checkbox, Radio, Button, Label }

        /// <summary>
        /// Read once when the class is first used, then set again by each constructor, so a culture
        /// the app sets during one Phone does not carry into the next.
        /// </summary>
        static readonly CultureInfo DeviceCulture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Alerts and action sheets that pages have raised and that are not yet answered; back
        /// answers the newest.
        /// </summary>
        readonly List<object> dialogs = new List<object>();
        /// <summary>
        /// Item views per ItemsView, kept with the source object they came from, so Screen reuses
        /// them until ItemsSource is a different object.
        /// </summary>
        readonly Dictionary<ItemsView, (IEnumerable source, List<View> views)> realized = new Dictionary<ItemsView, (IEnumerable, List<View>)>();
        /// <summary>
        /// The real standard output, taken before Console.Out is replaced, so screens and system
        /// lines bypass PhoneWriter.
        /// </summary>
        readonly TextWriter screenOut;
        /// <summary>
        /// Pages that received Appearing at the last Update, outermost first.
        /// </summary>
        List<Page> shown = new List<Page>();
        /// <summary>
        /// Replaced on each Screen call, so Find only reaches what the last drawn screen offered.
        /// </summary>
        List<(Kind kind, string text, Action tap)> targets = new List<(Kind, string, Action)>();
        List<PinchZoom> pinchables = new List<PinchZoom>();
        List<Slider> sliders = new List<Slider>();
        /// <summary>
        /// The MainPage seen at the last Update; a different one makes Update clear the modal
        /// stack.
        /// </summary>
        Page mainPage;

        public MainLoop Loop { get; } = new MainLoop();
        /// <summary>
        /// Registered as the app's IUnityUtils, so the app and the phone share this instance.
        /// </summary>
        public UnityUtils Unity { get; } = new UnityUtils();
        public App App { get; private set; }

        /// <summary>What the phone's own screens showed: mail composer, browser, share sheet, Unity.</summary>
        public List<string> SystemLines { get; } = new List<string>();

        public Phone()
        {
            // The app keeps its files in MyDocuments, which the phone's storage is: $HOME.
            var config = Directory.CreateTempSubdirectory("guide-phone").FullName;
            // .NET on Linux looks up MyDocuments in the user-dirs.dirs under XDG_CONFIG_HOME, so
            // this file and the variable below make it resolve to $HOME.
            File.WriteAllText(Path.Combine(config, "user-dirs.dirs"), $"XDG_DOCUMENTS_DIR=\"{Environment.GetEnvironmentVariable("HOME")}\"\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            screenOut = Console.Out;
            // From here on the app's console output passes through PhoneWriter, one character at a
            // time.
            Console.SetOut(new PhoneWriter(this));
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = DeviceCulture;
            // Update runs after every item the loop takes, and once before Settle starts waiting.
            Loop.AfterEach = Update;
            Device.PlatformServices = new PlatformServices(Loop);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.RegisterSingleton<IUnityUtils>(Unity);
            DependencyService.Register<IAugmentedReality, AugmentedReality>();
            // DisplayAlert and DisplayActionSheet send these signals and wait on the arguments'
            // task, which stays pending until Answer sets its result.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => dialogs.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => dialogs.Add(a));
        }

        public TextWriter Out => screenOut;

        /// <summary>Starts the app as Android's platform does: App, OnStart, the main page shown.</summary>
        public void Start()
        {
            // Attach comes first so the App constructor and OnStart run with this loop as main
            // thread and synchronization context, and their awaits resume on it.
            Loop.Attach();
            App = new App();
            App.SendStart();
            Loop.Settle();
        }

        public void Dispose()
        {
            App?.SendSleep();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            Console.SetOut(screenOut);
        }

        /// <summary>
        /// Runs one typed command and lets the app settle; returns what the phone says when the
        /// command reaches nothing, else null.
        /// </summary>
        public string Command(string line)
        {
            // Splits at the first space only: "tap Open map" gives command "tap" and argument
            // "Open map".
            var parts = line.Trim().Split(' ', 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            string answer = null;
            // Attach runs again so whichever thread calls Command becomes the main thread.
            Loop.Attach();
            // Drawn before acting so that targets, sliders and pinchables match the current
            // screen.
            Screen();
            switch (parts[0])
            {
                case "tap":
                    var target = Find(arg);
                    if (target == null)
                        answer = $"nothing to tap matches '{arg}'";
                    else
                        MainLoop.Run(target.Value.tap);
                    break;
                case "back":
                    answer = Back();
                    break;
                case "location":
                    // Numbers are read with a dot decimal point whatever the culture; the first
                    // two are taken as latitude and longitude.
                    var position = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    Environment.SetEnvironmentVariable("GUIDE_LOCATION", string.Format(CultureInfo.InvariantCulture, "{0},{1}", position[0], position[1]));
                    break;
                case "slide":
                    // Only the first slider of the drawn screen takes the value.
                    if (sliders.Count == 0)
                        answer = "no slider here";
                    else
                        sliders[0].Value = double.Parse(arg, CultureInfo.InvariantCulture);
                    break;
                case "pinch":
                    var zoom = pinchables.FirstOrDefault();
                    if (zoom == null)
                        answer = "nothing to pinch here";
                    else
                        Pinch(zoom, double.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "sleep":
                    App.SendSleep();
                    break;
                case "resume":
                    App.SendResume();
                    break;
                default:
                    answer = $"unknown command '{line}' (tap TEXT, back, location LAT LON, slide VALUE, pinch FACTOR, sleep, resume, quit)";
                    break;
            }
            // A GPS fix reaches the app with its next location update.
            Loop.Settle(parts[0] == "location" ? 600 : 0);
            return answer;
        }

        (Kind kind, string text, Action tap)? Find(string text)
        {
            // While any dialog is open only dialog buttons can be found, as a dialog covers the
            // page.
            var open = targets.Where(t => t.kind == Kind.Dialog).ToList();
            var candidates = open.Count > 0 ? open : targets;
            // Kinds are tried in enum order, so with "map" a tab titled "Map" wins over a label
            // that contains "map".
            foreach (Kind kind in Enum.GetValues(typeof(Kind)))
            {
                foreach (var t in candidates)
                {
                    // A case-insensitive substring match: "sett" finds "Settings".
                    if (t.kind == kind && t.text.Contains(text, StringComparison.OrdinalIgnoreCase))
                        return t;
                }
            }
            return null;
        }

        string Back()
        {
            // Back closes Unity first, then answers the newest dialog, then pops the innermost
            // navigation stack, then a modal page.
            if (Unity.IsRunning())
            {
                Unity.HideUnity();
                return null;
            }
            if (dialogs.Count > 0)
            {
                // A null button counts as cancel: an alert gets false, an action sheet its Cancel
                // text.
                Answer(dialogs.Last(), null);
                return null;
            }
            // The chain runs outermost to innermost, so LastOrDefault picks the innermost stack
            // deeper than one page, such as a tab's own stack before an outer one.
            var stack = ShownChain().OfType<NavigationPage>().LastOrDefault(n => n.Navigation.NavigationStack.Count > 1);
            if (stack != null)
                stack.PopAsync();
            else if (App.MainPage.Navigation.ModalStack.Count > 0)
                App.MainPage.Navigation.PopModalAsync();
            else
                return "the app is at its first page";
            return null;
        }

        void Answer(object dialog, string button)
        {
            dialogs.Remove(dialog);
            if (dialog is AlertArguments alert)
                alert.SetResult(button != null && button == alert.Accept);
            else if (dialog is ActionSheetArguments sheet)
                sheet.SetResult(button ?? sheet.Cancel);
        }

        static void Pinch(PinchZoom zoom, double factor)
        {
            var pinch = zoom.GestureRecognizers.OfType<PinchGestureRecognizer>().First();
            // One gesture at the view's centre in relative coordinates: started, one update
            // carrying the whole factor, ended, so "pinch 2" arrives as a single step of scale 2.
            pinch.SendPinchStarted(zoom, new Point(0.5, 0.5));
            pinch.SendPinch(zoom, factor, new Point(0.5, 0.5));
            pinch.SendPinchEnded(zoom);
        }

        /// <summary>
        /// After each message on the main loop: a new main page drops the old modal stack, as the
        /// Android platform does, and the pages that come into or leave view get Appearing and
        /// Disappearing.
        /// </summary>
        void Update()
        {
            // Before the app sets a main page there is nothing to show.
            if (App?.MainPage == null)
                return;
            if (App.MainPage != mainPage)
            {
                mainPage = App.MainPage;
                // Pops without animation until the new main page has no modal pages.
                while (mainPage.Navigation.ModalStack.Count > 0)
                    mainPage.Navigation.PopModalAsync(false);
            }
            var chain = ShownChain();
            // Pages gone from the chain get Disappearing, innermost first since the old list is
            // reversed.
            foreach (var page in Enumerable.Reverse(shown).Except(chain))
                page.SendDisappearing();
            foreach (var page in chain)
            {
                page.IsPlatformEnabled = true;
                // Forms' SendAppearing does nothing for a page that has already appeared, so
                // calling it for the whole chain only reaches pages new to the screen.
                page.SendAppearing();
            }
            shown = chain;
        }

        List<Page> ShownChain()
        {
            var chain = new List<Page>();
            // Starts at the top modal page, else MainPage, and follows CurrentPage down through
            // container pages, for example a TabbedPage, then the selected tab's NavigationPage,
            // then its top page.
            var page = App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;
            while (page != null)
            {
                chain.Add(page);
                page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return chain;
        }

        /// <summary>The screen as text; it also lays out what a tap can reach.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            targets = new List<(Kind, string, Action)>();
            pinchables = new List<PinchZoom>();
            sliders = new List<Slider>();
            // While Unity shows, only its four buttons are drawn, so the app's pages cannot be
            // tapped.
            if (Unity.IsRunning())
            {
                sb.AppendLine("== Unity view (back closes it) ==");
                // What Unity's scene offers and what the Android activity does on its callbacks.
                Add(sb, Kind.Button, "Capture", "[Capture]", Unity.Capture);
                Add(sb, Kind.Button, "Tracked", "[Tracked]", ARUtils.MarkHotspotTracked);
                Add(sb, Kind.Button, "Send captures", "[Send captures]", () => Email.ComposeAsync(ARUtils.ComposeCaptureEmail(Constants.GetCapturePath())));
                Add(sb, Kind.Button, "Don't ask again", "[Don't ask again]", () => Preferences.Set(Constants.HideARTrackingFailureNotice, true));
                return sb.ToString();
            }
            var chain = ShownChain();
            // The innermost page gives the title, toolbar items and content.
            var top = chain.Last();
            sb.AppendLine(string.IsNullOrEmpty(top.Title) ? "====" : $"== {top.Title} ==");
            // Tabs come from the innermost tabbed page in the chain.
            var tabs = chain.OfType<TabbedPage>().LastOrDefault();
            if (tabs != null)
            {
                sb.Append("tabs:");
                foreach (var child in tabs.Children)
                {
                    var current = child == tabs.CurrentPage;
                    sb.Append(current ? $" [*{child.Title}]" : $" [{child.Title}]");
                    targets.Add((Kind.Tab, child.Title, () => tabs.CurrentPage = child));
                }
                sb.AppendLine();
            }
            foreach (var item in top.ToolbarItems)
            {
                // An item with no text is named by its icon's file name, or empty if the icon is
                // not a file.
                var text = item.Text ?? FileName(item.IconImageSource);
                Add(sb, Kind.Toolbar, text, $"toolbar: [{text}]", () => ((IMenuItemController)item).Activate());
            }
            Walk(top, sb);
            // Dialogs are drawn after the page, from a copy of the list; while any is open, Find
            // only reaches their buttons.
            foreach (var dialog in dialogs.ToList())
            {
                if (dialog is AlertArguments alert)
                {
                    sb.AppendLine($"-- alert: {alert.Title} --").AppendLine(alert.Message);
                    foreach (var button in new[] { alert.Accept, alert.Cancel }.Where(b => b != null))
                        Add(sb, Kind.Dialog, button, $"[{button}]", () => Answer(dialog, button));
                }
                else if (dialog is ActionSheetArguments sheet)
                {
                    sb.AppendLine($"-- choice: {sheet.Title} --");
                    // Action sheet buttons come in order: its items, then Destruction, then
                    // Cancel, leaving out nulls.
                    foreach (var button in sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(b => b != null))
                        Add(sb, Kind.Dialog, button, $"[{button}]", () => Answer(dialog, button));
                }
            }
            return sb.ToString();
        }

        void Add(StringBuilder sb, Kind kind, string text, string line, Action tap)
        {
            sb.AppendLine(line);
            targets.Add((kind, text, tap));
        }

        void Walk(Element element, StringBuilder sb)
        {
            // A hidden element and everything under it are left out of the screen and of the
            // targets.
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    // Spans with gesture recognizers become link targets of their own, listed
                    // before the whole label.
                    foreach (var span in label.FormattedText?.Spans.Where(s => s.GestureRecognizers.Count > 0) ?? Enumerable.Empty<Span>())
                        Add(sb, Kind.Label, span.Text, $"link: {span.Text}", () => span.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(label));
                    var text = LabelText(label);
                    if (!string.IsNullOrWhiteSpace(text))
                        Add(sb, Kind.Label, text, text, () => Tap(label));
                    return;
                case Button button:
                    // A disabled button stays listed and can be found, but tapping it does
                    // nothing.
                    Add(sb, Kind.Button, button.Text, button.IsEnabled ? $"[{button.Text}]" : $"[{button.Text}] (disabled)", () =>
                    {
                        if (button.IsEnabled)
                            button.SendClicked();
                    });
                    return;
                case Image image:
                    var name = FileName(image.Source);
                    // Only file images are drawn; other sources give an empty name and are
                    // skipped.
                    if (name == "")
                        return;
                    // Scale 1.5 and opacity 0.4 give " zoomed x1.5 opacity 0.4"; scale 1 and
                    // opacity 1 add nothing.
                    var look = (image.Scale > 1 ? FormattableString.Invariant($" zoomed x{image.Scale:0.##}") : "") + (image.Opacity < 1 ? FormattableString.Invariant($" opacity {image.Opacity:0.##}") : "");
                    Add(sb, Kind.Picture, name, $"<picture {name}>{look}", () => Tap(image));
                    return;
                case Slider slider:
                    sliders.Add(slider);
                    sb.AppendLine(FormattableString.Invariant($"slider: {slider.Value:0.##} ({slider.Minimum} to {slider.Maximum})"));
                    return;
                case ProgressBar bar:
                    sb.AppendLine(FormattableString.Invariant($"progress: {bar.Progress * 100:0}%"));
                    return;
                case CheckBox box:
                    Add(sb, Kind.Checkbox, "checkbox", $"[{(box.IsChecked ? "x" : " ")}] checkbox", () => box.IsChecked = !box.IsChecked);
                    return;
                case RadioButton radio:
                    // The radio's text joins the texts of all labels in its content.
                    var radioText = string.Join(" ", Descendants((Element)radio.Content).OfType<Label>().Select(LabelText));
                    Add(sb, Kind.Radio, radioText, $"({(radio.IsChecked ? "o" : " ")}) {radioText}", () => radio.IsChecked = true);
                    return;
                case ListView list:
                    var cells = list.TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                    {
                        var cell = cells[i];
                        // Copied because the for variable is shared by all iterations, and each
                        // row's tap must keep its own index.
                        var index = i;
                        // Each row joins its labels' texts and image file names with " | ", for
                        // example "Museum | museum.png", skipping empty ones.
                        var row = string.Join(" | ", Descendants(((ViewCell)cell).View).Select(e => e is Label l ? LabelText(l) : e is Image im ? FileName(im.Source) : null).Where(t => !string.IsNullOrEmpty(t)));
                        Add(sb, Kind.Row, row, $"- {row}", () => list.NotifyRowTapped(index, cell));
                    }
                    return;
                case CarouselView carousel:
                    // Only the item at Position is walked; Position 1 of five items shows "2 of
                    // 5".
                    var pages = Realize(carousel);
                    if (pages.Count > 0)
                    {
                        sb.AppendLine($"carousel: {carousel.Position + 1} of {pages.Count}");
                        Walk(pages[carousel.Position], sb);
                    }
                    return;
                // Comes after the CarouselView case, since a carousel is also an ItemsView.
                case ItemsView items:
                    foreach (var view in Realize(items))
                        Walk(view, sb);
                    return;
                case CustomMap map:
                    DrawMap(map, sb);
                    return;
                case PinchZoom zoom:
                    // Unlike the cases above, this one falls through, so the pinch view's children
                    // are walked too.
                    pinchables.Add(zoom);
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, sb);
        }

        /// <summary>The map as the app's map renderer draws it: region, user circle, numbered pins.</summary>
        void DrawMap(CustomMap map, StringBuilder sb)
        {
            var region = map.VisibleRegion;
            // Centre to seven decimals and radius in whole metres, in invariant format.
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "map: {0:0.0000000}, {1:0.0000000}, radius {2:0} m", region.Center.Latitude, region.Center.Longitude, region.Radius.Meters));
            foreach (var circle in map.MapElements.OfType<Xamarin.Forms.Maps.Circle>())
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  you: circle at {0:0.0000000}, {1:0.0000000}, radius {2:0} m", circle.Center.Latitude, circle.Center.Longitude, circle.Radius.Meters));
            foreach (var pin in map.CustomPins)
            {
                var text = $"pin {pin.Number}: {pin.Label}";
                // Tapping a pin raises its marker click.
                Add(sb, Kind.Pin, text, string.Format(CultureInfo.InvariantCulture, "  {0} at {1:0.0000000}, {2:0.0000000}", text, pin.Position.Latitude, pin.Position.Longitude), pin.SendMarkerClick);
            }
        }

        /// <summary>The views a CollectionView or CarouselView renderer makes from its template.</summary>
        List<View> Realize(ItemsView items)
        {
            var source = items.ItemsSource;
            // Built again only when ItemsSource is a different object; changes inside the same
            // collection reuse the views made before.
            if (!realized.TryGetValue(items, out var entry) || entry.source != source)
            {
                var views = new List<View>();
                foreach (var item in source ?? new object[0])
                {
                    var view = (View)items.ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    // With the parent set, a tap on an item view can climb to recognizers on the
                    // ItemsView and above.
                    view.Parent = items;
                    views.Add(view);
                }
                realized[items] = entry = (source, views);
            }
            return entry.views;
        }

        /// <summary>A touch reaches the tap recognizer of the element or its nearest ancestor.</summary>
        static void Tap(View view)
        {
            // Walks up Parent links to the first view with a tap recognizer; if none has one, the
            // tap does nothing.
            for (Element e = view; e != null; e = e.Parent)
            {
                var recognizer = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (recognizer != null)
                {
                    recognizer.SendTapped((View)e);
                    return;
                }
            }
        }

        /// <summary>
        /// Depth-first, each element before its children; a null element yields nothing.
        /// </summary>
        static IEnumerable<Element> Descendants(Element element)
        {
            if (element == null)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var e in Descendants(child))
                    yield return e;
        }

        static string LabelText(Label label) => label.FormattedText?.ToString() ?? label.Text;

        /// <summary>
        /// Empty for any source that is not a file image.
        /// </summary>
        static string FileName(ImageSource source) => source is FileImageSource file ? Path.GetFileName(file.File) : "";

        /// <summary>
        /// Console output of the app goes to the log (stderr), as logcat would take it; lines that
        /// the phone's own screens print ("[mail composer]", "[browser]", ...) are shown.
        /// </summary>
        class PhoneWriter : TextWriter
        {
            readonly Phone phone;
            readonly StringBuilder line = new StringBuilder();
            /// <summary>
            /// Whether the previous line was shown, so lines indented by two spaces can continue a
            /// shown block.
            /// </summary>
            bool shown;

            public PhoneWriter(Phone phone)
            {
                this.phone = phone;
            }

            public override Encoding Encoding => Encoding.UTF8;

            /// <summary>
            /// TextWriter routes its other writes down to this one per character; a line is handled
            /// only when its newline arrives.
            /// </summary>
            public override void Write(char value)
            {
                if (value != '\n')
                {
                    line.Append(value);
                    return;
                }
                var text = line.ToString();
                line.Clear();
                // "[mail composer] to x" is shown, and a following "  subject" line too; an
                // indented line after a log line goes to stderr.
                shown = text.StartsWith("[") || (shown && text.StartsWith("  "));
                if (shown)
                {
                    phone.SystemLines.Add(text);
                    phone.screenOut.WriteLine(text);
                }
                else
                {
                    Console.Error.WriteLine(text);
                }
            }
        }
    }
}
