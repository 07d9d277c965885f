// Stand-in: the phone's screen and the user's finger. No Android device can be had here, so the screen
// shows as text what the app has on it (the top popup, else the top modal page, else the main page's
// current page), one visible element a line, with a number [n] on everything a finger can use, and the
// commands act on those numbers as a finger would. stubs/Device prints it; the tests drive the app with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using LORVORIX.MobileCustomer.ServiceClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Phone
{
    public static class Screen
    {
        sealed class Target
        {
            public Element Element;
            public Action Tap;
        }

        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> built = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        static List<string> lines = new List<string>();
        static List<Target> targets = new List<Target>();

        /// <summary>
        /// Points the app at its back end, gives the phone its data folder (a new one is a fresh install) and
        /// launches the app; returns when its first screen is up, before the app settles.
        /// </summary>
        public static void Launch(string api, string data)
        {
            if (api != null)
                WebServiceDetails.BaseUri = api;
            if (data != null)
                Handset.DataFolder = data;
            Handset.Screen = () => { Capture(); return string.Join(Environment.NewLine, lines); };
            MainThread.Post(() => AndroidHost.Launch(Assembly.Load("LORVORIX.MobileCustomer.Droid")));
            MainThread.RunUntilSettled(TimeSpan.FromSeconds(0.5), TimeSpan.FromSeconds(0.5));
        }

        /// <summary>Runs the app's main thread until it settles: nothing queued for half a second, ten seconds at most.</summary>
        public static void Settle() => MainThread.RunUntilSettled(TimeSpan.FromSeconds(0.5), TimeSpan.FromSeconds(10));

        /// <summary>Carries out one command, lets the app settle and returns the screen; a wrong command returns what is wrong.</summary>
        public static string Run(string command)
        {
            var wrong = Do(command);
            if (wrong != null)
                return wrong;
            Settle();
            return Show();
        }

        /// <summary>Carries out one command on the main thread (without settling); returns what is wrong with it, or null.</summary>
        public static string Do(string command)
        {
            var words = (command ?? "").Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0].ToLowerInvariant() : "";
            var rest = words.Length > 1 ? words[1].Trim() : "";
            var host = Handset.Host;
            switch (verb)
            {
                case "show":
                    return null;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) || seconds < 0)
                        return "Say wait SECONDS.";
                    MainThread.RunUntilSettled(TimeSpan.FromSeconds(seconds), TimeSpan.FromSeconds(seconds));
                    return null;
                case "answer":
                    if (rest == "")
                        return "Say answer OK, CANCEL, a button or a text.";
                    var buttons = Handset.Requests.LastOrDefault()?.Buttons;
                    return Handset.Answer(buttons?.FirstOrDefault(b => string.Equals(b, rest, StringComparison.OrdinalIgnoreCase)) ?? rest) ? null : "No dialog is open.";
                case "back":
                case "sleep":
                case "resume":
                case "link":
                    if (host == null)
                        return "The app is not running.";
                    if (verb != "link")
                        MainThread.Post(verb == "back" ? host.Back : verb == "sleep" ? (Action)host.Sleep : host.Resume);
                    else if (Uri.TryCreate(rest, UriKind.Absolute, out var uri))
                        MainThread.Post(() => host.Link(uri));
                    else
                        return "Say link URI.";
                    return null;
                case "tap":
                case "type":
                case "pick":
                case "date":
                case "toggle":
                    return Act(verb, rest);
                default:
                    return "Unknown command. Say tap N, type N TEXT, pick N INDEX, date N yyyy-MM-dd, toggle N, answer TEXT, back, link URI, sleep, resume, wait SECONDS, show or quit.";
            }
        }

        static string Act(string verb, string rest)
        {
            var words = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            var text = words.Length > 1 ? words[1].Trim() : "";
            if (words.Length == 0 || !int.TryParse(words[0], NumberStyles.None, CultureInfo.InvariantCulture, out var n))
                return $"Say {verb} N{(verb == "type" ? " TEXT" : verb == "pick" ? " INDEX" : verb == "date" ? " yyyy-MM-dd" : "")}.";
            Capture();
            if (n < 1 || n > targets.Count)
                return $"There is no [{n}] on the screen.";
            var target = targets[n - 1];
            if (!Usable(target.Element))
                return $"[{n}] is disabled.";
            Action action = null;
            switch (verb == "tap" ? null : target.Element)
            {
                case null:
                    action = target.Tap;
                    break;
                case InputView input when verb == "type":
                    action = () => Edit(input, () =>
                    {
                        // The whole text goes in with one assignment, so TextChanged fires once
                        // with the final value, unlike a phone keyboard, which changes it one key
                        // at a time. Completed is then always raised, as if the keyboard's action
                        // key had been pressed, which a real user may never do.
                        input.Text = input.MaxLength >= 0 && text.Length > input.MaxLength ? text.Substring(0, input.MaxLength) : text;
                        (input as Entry)?.SendCompleted();
                    });
                    break;
                case Picker picker when verb == "pick":
                    if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var index) || index >= picker.Items.Count)
                        return $"[{n}] has no item {text}.";
                    action = () => Edit(picker, () => picker.SelectedIndex = index);
                    break;
                case DatePicker picker when verb == "date":
                    if (!DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        return "Say date N yyyy-MM-dd.";
                    action = () => Edit(picker, () => picker.Date = date);
                    break;
                case Switch toggle when verb == "toggle":
                    action = () => toggle.IsToggled = !toggle.IsToggled;
                    break;
                case CheckBox box when verb == "toggle":
                    action = () => box.IsChecked = !box.IsChecked;
                    break;
            }
            if (action == null)
                return $"[{n}] takes no {verb}.";
            MainThread.Post(action);
            return null;
        }

        /// <summary>Focuses the view, changes it and leaves it, as a keyboard or a picker dialog does.</summary>
        static void Edit(VisualElement view, Action change)
        {
            view.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            change();
            view.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        /// <summary>The screen as text: what stand-ins reported, loading and open dialogs, then the page.</summary>
        public static string Show()
        {
            var text = new StringBuilder();
            foreach (var report in Handset.TakeReports())
                text.AppendLine("! " + Flat(report));
            if (Handset.Loading != null)
                text.AppendLine("... " + Flat(Handset.Loading));
            foreach (var request in Handset.Requests)
                text.AppendLine($"? {request.Kind}: " + string.Join(" - ", new[] { request.Title, request.Message }.Select(Flat).Where(s => s != ""))
                    + string.Concat(request.Buttons.Select(b => $" [{b}]")));
            Capture();
            foreach (var line in lines)
                text.AppendLine(line);
            return text.ToString().TrimEnd();
        }

        /// <summary>The page on the screen: the top popup, else the top modal page, else the main page's current page.</summary>
        public static Page Page
        {
            get
            {
                var main = Application.Current?.MainPage;
                var page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? main?.Navigation.ModalStack.LastOrDefault() ?? main;
                while (true)
                    switch (page)
                    {
                        case NavigationPage navigation: page = navigation.CurrentPage; break;
                        case TabbedPage tabs: page = tabs.CurrentPage; break;
                        case FlyoutPage flyout: page = flyout.IsPresented ? flyout.Flyout : flyout.Detail; break;
                        default: return page;
                    }
            }
        }

        static void Capture()
        {
            lines = new List<string>();
            targets = new List<Target>();
            var page = Page;
            if (page == null || AndroidHost.Current != null && AndroidHost.Current.Top == null)
            {
                lines.Add(page == null ? "(nothing on the screen)" : "(the app is closed)");
                return;
            }
            lines.Add($"== {(page is PopupPage ? "popup " : "")}{page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + Flat(page.Title))} ==");
            foreach (var item in page.ToolbarItems)
                Add(item, "toolbar " + Flat(item.Text), ((IMenuItemController)item).Activate);
            Walk(page, false);
        }

        /// <summary>Prints the element and what is inside it; inside a numbered view only what has a number prints.</summary>
        static void Walk(Element element, bool inside)
        {
            // IsVisible is the only thing that hides an element here. Anything scrolled out of
            // view, clipped or covered by another view still prints and can still be tapped, which
            // a finger on a real screen could not do.
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Button button:
                    Add(button, "button " + Flat(button.Text), button.SendClicked);
                    return;
                case ImageButton button:
                    Add(button, "button " + Text(button), button.SendClicked);
                    return;
                case InputView input when input is Entry || input is Editor:
                    var shown = input is Entry entry && entry.IsPassword ? new string('*', input.Text?.Length ?? 0) : Flat(input.Text);
                    var placeholder = Flat(input is Entry e ? e.Placeholder : ((Editor)input).Placeholder);
                    Add(input, $"{(input is Entry ? "entry" : "editor")} \"{shown}\"{(placeholder == "" ? "" : $" ({placeholder})")}", null);
                    return;
                case Picker picker:
                    Add(picker, $"picker \"{Flat(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "")}\""
                        + (string.IsNullOrEmpty(picker.Title) ? "" : $" ({Flat(picker.Title)})") + string.Concat(picker.Items.Select((s, i) => $" {i}:{Flat(s)}")), null);
                    return;
                case DatePicker picker:
                    Add(picker, "date " + picker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), null);
                    return;
                case Switch toggle:
                    Add(toggle, "switch " + (toggle.IsToggled ? "on" : "off"), null);
                    return;
                case CheckBox box:
                    Add(box, "check " + (box.IsChecked ? "on" : "off"), null);
                    return;
                case ListView list:
                    if (list.Header is View header)
                        Walk(header, inside);
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                    {
                        var cell = cells[i];
                        var index = i;
                        Row(list, (cell as ViewCell)?.View, cell is TextCell t ? Flat(t.Text + " " + t.Detail) : null, () =>
                        {
                            list.NotifyRowTapped(index, cell);
                            Tap((cell as ViewCell)?.View);
                        });
                    }
                    if (list.Footer is View footer)
                        Walk(footer, inside);
                    return;
                case ItemsView items:
                    foreach (var item in items.ItemsSource?.Cast<object>().Where(o => o != null) ?? Enumerable.Empty<object>())
                    {
                        var view = Built(items, item);
                        if ((items as SelectableItemsView)?.SelectionMode == SelectionMode.None)
                        {
                            if (view != null)
                                Walk(view, inside);
                        }
                        else
                            Row(items, view, view == null ? Flat(item.ToString()) : null, () =>
                            {
                                Choose(items, item);
                                Tap(view);
                            });
                    }
                    return;
            }
            // A tappable view that only wraps another one (a list cell around its tappable template) is
            // the finger on that one: the inner view takes the tap.
            if (element is View tappable && Tappable(tappable)
                && !(((IElementController)tappable).LogicalChildren is var kids && kids.Count == 1 && kids[0] is View only && Tappable(only)))
            {
                Add(tappable, TextIn(tappable), () => Tap(tappable));
                inside = true;
            }
            else if (!inside && Text(element) is string text)
                lines.Add(text);
            var rows = element is Layout && element.GetType().Assembly != typeof(Layout).Assembly
                && element.GetType().GetProperty("ItemsSource")?.GetValue(element) is IEnumerable source ? source.Cast<object>().ToList() : null;
            foreach (var child in ((IElementController)element).LogicalChildren)
                if (rows != null && child is View row && rows.Contains(row.BindingContext))
                    Row(row, row, null, () => Tap(Tappable(row) ? row : Descendants(row).OfType<View>().FirstOrDefault(Tappable)));
                else
                    Walk(child, inside);
        }

        /// <summary>A row of a list: numbered, tapped as a finger on the row; what has a number inside it follows.</summary>
        static void Row(Element owner, View view, string text, Action tap)
        {
            if (view != null && !view.IsVisible)
                return;
            Add(view ?? owner, "row " + (text ?? TextIn(view)), tap);
            if (view != null)
                foreach (var child in ((IElementController)view).LogicalChildren)
                    Walk(child, true);
        }

        static void Choose(ItemsView items, object item)
        {
            if (items is CarouselView carousel)
                carousel.CurrentItem = item;
            else if (items is SelectableItemsView selectable && selectable.SelectionMode == SelectionMode.Single)
                selectable.SelectedItem = item;
            else if (items is SelectableItemsView many && !many.SelectedItems.Remove(item))
                many.SelectedItems.Add(item);
        }

        /// <summary>The view an item of a Xamarin.Forms ItemsView shows, made from its template once.</summary>
        static View Built(ItemsView items, object item)
        {
            var views = built.GetOrCreateValue(items);
            if (!views.TryGetValue(item, out var view))
            {
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                view = views[item] = template?.CreateContent() as View;
                if (view != null)
                {
                    view.BindingContext = item;
                    view.Parent = items;
                }
            }
            return view;
        }

        static bool Tappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>
        /// SendTapped runs each recognizer's Tapped event and Command whatever its
        /// NumberOfTapsRequired is, so a double-tap recognizer fires here on one tap, unlike on a
        /// device.
        /// </summary>
        static void Tap(View view)
        {
            foreach (var gesture in view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>())
                gesture.SendTapped(view);
        }

        static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.Where(c => !(c is VisualElement v) || v.IsVisible).SelectMany(c => new[] { c }.Concat(Descendants(c)));

        static void Add(Element element, string what, Action tap)
        {
            targets.Add(new Target { Element = element, Tap = tap });
            lines.Add($"[{targets.Count}] {what}{(Usable(element) ? "" : " (disabled)")}");
        }

        static bool Usable(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement visual && !visual.IsEnabled || e is MenuItem item && !item.IsEnabled)
                    return false;
            return true;
        }

        /// <summary>What a label, an image or a web view shows, else null.</summary>
        static string Text(Element element)
        {
            switch (element)
            {
                case Label label:
                    var text = Flat(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                    return text == "" ? null : text;
                case WebView web:
                    // The HTML is never rendered and its scripts never run. Frames print by their
                    // src address without being loaded, and the text is the markup with its head,
                    // script and style blocks and every tag removed, so text that scripts or CSS
                    // would show or hide on a device can differ.
                    if (web.Source is HtmlWebViewSource html) // the page's embedded frames by their address, and its text, as the user reads it
                        return "(web page) " + string.Concat(System.Text.RegularExpressions.Regex.Matches(html.Html ?? "", @"<iframe\b[^>]*?\bsrc=""([^""]*)""").Select(m => "(frame " + m.Groups[1].Value + ") ")) + string.Join(" ", System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(html.Html ?? "", @"(?s)<(head|script|style)\b.*?</\1>", " "), "<[^>]*>", " ")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                    // A web view with a URL source prints only its address here, and no page is
                    // loaded, unlike a real WebView.
                    return web.Source == null ? null : "(web " + (web.Source is UrlWebViewSource url ? url.Url : "page") + ")";
            }
            var source = element.GetType().GetProperty("Source", typeof(ImageSource))?.GetValue(element);
            var name = source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : source?.GetType().Name;
            return string.IsNullOrEmpty(name) ? null : $"(image {name})";
        }

        /// <summary>The text inside a view, as one line.</summary>
        static string TextIn(View view)
        {
            var parts = new[] { view }.Concat(Descendants(view)).Select(e => e is Button b ? Flat(b.Text) : Text(e)).Where(s => !string.IsNullOrEmpty(s)).ToList();
            return parts.Count == 0 ? "(area)" : string.Join(" ", parts);
        }

        static string Flat(string text) => (text ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ').Trim();
    }
}
