// Stand-in for the desktop program SBDDesktop (absent): how a scripted run goes on while a command holds a
// modal dialog open. The steps run one per tick of a timer on the UI thread, so the steps after a command
// that shows a dialog (or a message box) run inside that dialog's message loop and act on it:
//   --show                  prints the top dialog's title, the tabs of its tab controls and the rows of its lists
//                           (of a message box: its message)
//   --show=<control name>   prints that control's text (and whether it is checked)
//   --set=<name>=<text>     puts the focus in a control (as a click into it does) and sets its text
//   --tab=<tab text>        selects that tab page
//   --click=<name or text>  clicks a button, checks a radio button, toggles a check box; as a mouse click, it
//                           first moves the focus there: the control left is validated, and a validation
//                           that cancels keeps the focus and stops the click
//   --validate              validates the dialog's controls (as leaving a field does)
//   --wait=<ms>             lets the dialog run that long before the next step
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DesktopHost
{
    public partial class Desktop
    {
        private int _next;
        private DateTime _resumeAt;

        private string[] Steps() { return _script.Where(s => s != "--close").ToArray(); }

        /// <summary>
        /// Each step gets a timer of its own, started before the step runs, so that it ticks inside the
        /// step's dialog (a timer does not tick again while its own tick is running).
        /// </summary>
        private void StartScript()
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                timer.Dispose();
                string[] steps = Steps();
                if (DateTime.Now < _resumeAt)
                    StartScript();
                else if (_next >= steps.Length)
                {
                    if (_script.Contains("--close")) _main.Close();
                }
                else
                {
                    string step = steps[_next++];
                    StartScript();
                    RunStep(step);
                }
            };
            timer.Start();
        }

        /// <summary>The dialog on top: the last visible form opened after the main window.</summary>
        private Form TopDialog()
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f != _main && f.Visible);
        }

        private static Control Find(Control parent, string name)
        {
            Control found = parent.Controls.Find(name, true).FirstOrDefault();
            if (found != null) return found;
            foreach (Control child in parent.Controls)
            {
                if (child.Visible && (child is ButtonBase) && child.Text.Replace("&", "") == name) return child;
                found = child.Visible ? Find(child, name) : null;
                if (found != null) return found;
            }
            return null;
        }

        private bool DialogStep(string step)
        {
            string[] parts = step.Split(new[] { '=' }, 3);
            switch (parts[0])
            {
                case "--wait":
                    _resumeAt = DateTime.Now.AddMilliseconds(int.Parse(parts[1]));
                    return true;
                case "--show": case "--set": case "--tab": case "--click": case "--validate":
                    break;
                default:
                    return false;
            }
            Form dialog = TopDialog();
            if (dialog == null)
            {
                Console.WriteLine("dialog: none open");
                return true;
            }
            Control control = parts.Length > 1 && parts[0] != "--tab" ? Find(dialog, parts[1]) : null;
            if (parts.Length > 1 && parts[0] != "--tab" && control == null)
                Console.WriteLine("dialog {0}: no control {1}", dialog.Text, parts[1]);
            else if (parts[0] == "--validate")
                Console.WriteLine("dialog {0}: validated {1}", dialog.Text, dialog.ValidateChildren());
            else if (parts[0] == "--show" && control == null)
            {
                Console.WriteLine("dialog {0}: tabs {1}", dialog.Text, string.Join(", ", Tabs(dialog).SelectMany(t => t.TabPages.Cast<TabPage>()).Select(p => p.Text)));
                // Mono's message box draws its text itself, from a field of its form
                object message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog);
                if (message != null) Console.WriteLine("dialog {0}: message {1}", dialog.Text, message);
                foreach (ListView list in Lists(dialog))
                    foreach (ListViewItem row in list.Items)
                        Console.WriteLine("dialog {0}: {1}: row {2}", dialog.Text, list.Parent.Text, string.Join(" | ", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text)));
            }
            else if (parts[0] == "--show")
                Console.WriteLine("dialog {0}: {1} = {2}{3}", dialog.Text, parts[1], control.Text,
                    control is CheckBox ? (((CheckBox)control).Checked ? " (checked)" : "") : control is RadioButton ? (((RadioButton)control).Checked ? " (checked)" : "") : "");
            else if (parts[0] == "--set")
            {
                TakeFocus(control);
                control.Text = parts.Length > 2 ? parts[2] : "";
            }
            else if (parts[0] == "--tab")
            {
                foreach (TabControl tabs in Tabs(dialog))
                    foreach (TabPage page in tabs.TabPages)
                        if (page.Text == parts[1]) tabs.SelectedTab = page;
            }
            else if (!TakeFocus(control))
                return true;
            else if (control is RadioButton)
                ((RadioButton)control).Checked = true;
            else if (control is CheckBox)
                ((CheckBox)control).Checked = !((CheckBox)control).Checked;
            else if (control is Button)
                ((Button)control).PerformClick();
            return true;
        }

        /// <summary>What a mouse click does first: the focus moves to the control clicked, so the control left runs its
        /// validation; a validation that cancels keeps the focus, and the click does not happen.</summary>
        private static bool TakeFocus(Control control)
        {
            control.Focus();
            return control.Focused || !control.CanFocus;
        }

        private static System.Collections.Generic.IEnumerable<ListView> Lists(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is ListView) yield return (ListView)child;
                foreach (ListView list in Lists(child)) yield return list;
            }
        }

        private static System.Collections.Generic.IEnumerable<TabControl> Tabs(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is TabControl) yield return (TabControl)child;
                foreach (TabControl tabs in Tabs(child)) yield return tabs;
            }
        }
    }
}
