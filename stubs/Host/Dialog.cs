// Stands in for the phone's dialog boxes: what Page.DisplayAlert, DisplayActionSheet and DisplayPromptAsync show
// (Xamarin.Forms sends them through MessagingCenter for the platform to show), and the answer a finger gives.
// Until it is answered, the app's DisplayAlert never returns.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    public sealed class Dialog
    {
        readonly AlertArguments _alert;
        readonly ActionSheetArguments _sheet;
        readonly PromptArguments _prompt;

        internal Dialog(AlertArguments alert)
        {
            _alert = alert;
            Kind = "alert";
            Title = alert.Title;
            Message = alert.Message;
            Buttons = new[] { alert.Accept, alert.Cancel }.Where(b => !string.IsNullOrEmpty(b)).ToList();
        }

        internal Dialog(ActionSheetArguments sheet)
        {
            _sheet = sheet;
            Kind = "action sheet";
            Title = sheet.Title;
            Buttons = (sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Destruction, sheet.Cancel })
                .Where(b => !string.IsNullOrEmpty(b)).ToList();
        }

        internal Dialog(PromptArguments prompt)
        {
            _prompt = prompt;
            Kind = "prompt";
            Title = prompt.Title;
            Message = prompt.Message;
            Buttons = new[] { prompt.Accept, prompt.Cancel }.Where(b => !string.IsNullOrEmpty(b)).ToList();
        }

        /// <summary>alert, action sheet or prompt.</summary>
        public string Kind { get; }

        public string Title { get; }

        public string Message { get; }

        /// <summary>In the order shown: accept then cancel; an action sheet's buttons, destruction, cancel.</summary>
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>On one line: title / message [buttons].</summary>
        public string Text => string.Join(" ", (string.Join(" / ", new[] { Title, Message }.Where(t => !string.IsNullOrWhiteSpace(t)))
                              + " [" + string.Join("] [", Buttons) + "]").Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries));

        public override string ToString() => Text;

        /// <summary>The default answer: the first button (accept, or an action sheet's first choice).</summary>
        public static string AnswerFirst(Dialog dialog) => dialog.Buttons.FirstOrDefault() ?? "OK";

        /// <summary>Reads an answer: a button's text or number (1 is the first), or for an alert yes/no/ok/cancel,
        /// for a prompt the text typed. Returns what was chosen (a button, or a prompt's text) and how to give it to
        /// the app, or null when the answer fits none of the buttons.</summary>
        internal (string Chosen, Action Give)? Choose(string answer)
        {
            answer = (answer ?? "").Trim();
            var chosen = Buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase));
            if (chosen == null && int.TryParse(answer, out var number) && number >= 1 && number <= Buttons.Count)
                chosen = Buttons[number - 1];

            if (_alert != null)
            {
                var word = answer.ToLowerInvariant();
                if (_alert.Accept == null)
                    return (_alert.Cancel, () => _alert.SetResult(false)); // one button: any answer closes it
                if (chosen == null && new[] { "yes", "y", "ok", "accept", "true" }.Contains(word))
                    chosen = _alert.Accept;
                if (chosen == null && new[] { "no", "n", "cancel", "false", "back" }.Contains(word))
                    chosen = _alert.Cancel;
                if (chosen == null)
                    return null;
                var accepted = string.Equals(chosen, _alert.Accept, StringComparison.OrdinalIgnoreCase);
                return (chosen, () => _alert.SetResult(accepted));
            }

            if (_sheet != null)
            {
                if (chosen == null && (answer.Equals("cancel", StringComparison.OrdinalIgnoreCase) || answer.Equals("back", StringComparison.OrdinalIgnoreCase)))
                    chosen = _sheet.Cancel;
                if (chosen == null)
                    return null;
                return (chosen, () => _sheet.SetResult(chosen));
            }

            if (chosen != null && string.Equals(chosen, _prompt.Cancel, StringComparison.OrdinalIgnoreCase))
                return (chosen, () => _prompt.SetResult(null));
            var text = chosen != null && string.Equals(chosen, _prompt.Accept, StringComparison.OrdinalIgnoreCase) ? _prompt.InitialValue : answer;
            return (text, () => _prompt.SetResult(text));
        }
    }
}
