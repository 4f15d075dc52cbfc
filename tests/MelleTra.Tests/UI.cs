[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelleTra.Tests
{
    /// <summary>Runs test code on one long-lived UI thread, as the program runs its forms on one.</summary>
    public static class UI
    {
        static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new();

        static UI()
        {
            var thread = new Thread(() => { foreach (var work in Work.GetConsumingEnumerable()) work(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Work.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Raises a control's event as the user's input does, through its protected On… method.</summary>
        public static void Raise(Control control, string handler, EventArgs args) =>
            typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, [args]);

        /// <summary>Runs the action on the UI thread, closing each message box it shows; returns their captions.</summary>
        public static List<string> DismissingMessageBoxes(Action action)
        {
            var captions = new List<string>();
            Run(() =>
            {
                using var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            });
            return captions;
        }

        /// <summary>Creates the form through Program, shows it, lets it draw, runs the check, then closes it.</summary>
        public static void WithForm(string name, Action<Form> check) => Run(() =>
        {
            using var form = Program.CreateForm(name);
            form.Show();
            Application.DoEvents();
            try { check(form); }
            finally { form.Close(); }
        });
    }
}
