/*
 * Tests the real KknA form by building it as Program.Main does and driving it on its own STA
 * thread. Private members such as the progress timer and its tick handler are reached through
 * reflection, so ticks can be fired at once instead of waited for. Dialogs are caught by a polling
 * Windows Forms timer that records and closes the first extra open form. Exceptions from the UI
 * thread are carried back and rethrown so xUnit sees them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Xunit;

namespace KKNA.Tests
{
    public class KknATests
    {
        // Builds and shows the real form as Program.Main does, and drives it on a UI thread of its own.
        private static void WithForm(Action<KknA> test)
        {
            // Assertion failures happen on the UI thread; capturing them here lets them be
            // rethrown on the test thread with their original stack trace.
            ExceptionDispatchInfo failure = null;
            var thread = new Thread(() =>
            {
                var form = new KknA();
                form.Show();
                try
                {
                    test(form);
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    // Disposing in finally frees the form even when the test fails; the Exit test
                    // has already disposed it, and disposing twice is harmless.
                    form.Dispose();
                }
            });
            // Windows Forms needs a single-threaded apartment for its controls and dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            failure?.Throw();
        }

        private static T Find<T>(Form form, string name) where T : class
        {
            // Single throws unless exactly one control anywhere in the tree has this name; a
            // control of the wrong type gives null.
            return form.Controls.Find(name, true).Single() as T;
        }

        private static ToolStripItem MenuItem(Form form, string menu, string item)
        {
            return ((ToolStripMenuItem) form.MainMenuStrip.Items[menu]).DropDownItems[item];
        }

        private static Timer ProgressTimer(KknA form)
        {
            return (Timer) typeof (KknA).GetField("timerProgress", BindingFlags.Instance | BindingFlags.NonPublic)
                                        .GetValue(form);
        }

        private static void Tick(KknA form)
        {
            // Calling the handler directly advances the bar once, with no need for the timer to be
            // enabled or for its interval to pass.
            typeof (KknA).GetMethod("timerProgress_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
                         .Invoke(form, new object[] {form, EventArgs.Empty});
        }

        // Runs the action, closes the first message box it opens and returns that box's caption and text.
        private static Tuple<string, string> MessageBoxOf(Action action)
        {
            Tuple<string, string> shown = null;
            var closer = new Timer {Interval = 100};
            // This handler can only fire while a message loop runs, which is the modal loop of the
            // box the action opens; if no box appears, shown stays null.
            closer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is KknA));
                if (box == null) return;
                // Stopping first makes sure only one box is recorded and closed.
                closer.Stop();
                var text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                // The text comes from a private field named msgbox_text; if the box has no such
                // field, the text is null.
                shown = Tuple.Create(box.Text, (string) text?.GetValue(box));
                box.Close();
            };
            closer.Start();
            action();
            closer.Dispose();
            return shown;
        }

        [Fact]
        public void StartWithAnIntervalStartsTheCycle()
        {
            WithForm(form =>
            {
                Find<MaskedTextBox>(form, "maskedTextBoxInterval").Text = "15";
                Find<Button>(form, "buttonStart").PerformClick();

                Assert.True(ProgressTimer(form).Enabled);
                // The test expects 15 to give 9000 ms per step; at one step per tick and a full
                // bar at 100, one cycle takes 900000 ms.
                Assert.Equal(9000, ProgressTimer(form).Interval);
                Assert.False(Find<MaskedTextBox>(form, "maskedTextBoxInterval").Enabled);
                Assert.False(Find<Button>(form, "buttonStart").Enabled);
                Assert.True(Find<Button>(form, "buttonStop").Enabled);
            });
        }

        [Fact]
        public void StartWithAnEmptyOrZeroIntervalShowsTheErrorInstead()
        {
            WithForm(form =>
            {
                // Empty and zero are both checked, so each must be rejected separately.
                foreach (var interval in new[] {"", "0"})
                {
                    Find<MaskedTextBox>(form, "maskedTextBoxInterval").Text = interval;
                    var shown = MessageBoxOf(() => Find<Button>(form, "buttonStart").PerformClick());

                    Assert.Equal("Error", shown.Item1);
                    Assert.False(ProgressTimer(form).Enabled);
                    Assert.True(Find<Button>(form, "buttonStart").Enabled);
                }
            });
        }

        [Fact]
        public void EachTickAdvancesTheBarAndAFullBarReloadsAndRestartsAtOne()
        {
            WithForm(form =>
            {
                var bar = Find<ProgressBar>(form, "progressBarKknA");
                Tick(form);
                Tick(form);
                Assert.Equal(2, bar.Value);

                // Setting the bar to 100 stands in for a full bar without running a hundred ticks.
                bar.Value = 100;
                Tick(form);
                Assert.Equal(1, bar.Value);
            });
        }

        [Fact]
        public void StopRewindsAndUnlocks()
        {
            WithForm(form =>
            {
                Find<Button>(form, "buttonStart").PerformClick();
                Tick(form);
                Tick(form);
                Find<Button>(form, "buttonStop").PerformClick();

                Assert.Equal(0, Find<ProgressBar>(form, "progressBarKknA").Value);
                Assert.False(ProgressTimer(form).Enabled);
                Assert.True(Find<MaskedTextBox>(form, "maskedTextBoxInterval").Enabled);
                Assert.True(Find<Button>(form, "buttonStart").Enabled);
                Assert.False(Find<Button>(form, "buttonStop").Enabled);
            });
        }

        [Fact]
        public void FileExitClosesTheForm()
        {
            WithForm(form =>
            {
                MenuItem(form, "fileToolStripMenuItem", "exitToolStripMenuItem").PerformClick();

                // A form shown without a modal loop is disposed when it is closed, so IsDisposed
                // shows that Exit closed it.
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void HelpAboutShowsTheAboutBox()
        {
            WithForm(form =>
            {
                var shown = MessageBoxOf(() => MenuItem(form, "helpToolStripMenuItem", "aboutToolStripMenuItem").PerformClick());

                Assert.Equal("About", shown.Item1);
                Assert.StartsWith("KknA - Keep kotnet Alive", shown.Item2);
            });
        }
    }
}
