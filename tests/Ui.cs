using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs Windows Forms code on one UI thread with a message loop, as the program does, and
    /// answers the modal dialogs that the code opens, in the order the test expects them.
    /// </summary>
    public static class Ui
    {
        class Answer
        {
            public Func<Form, bool> Match;
            public Action<Form> Act;
            public string What;
        }

        static Form host;
        static readonly List<Answer> answers = new List<Answer>();
        public static readonly List<string> Messages = new List<string>();
        public static Exception Unhandled;
        static Exception answerError;

        /// <summary>Started on first use, not in a static constructor: the UI thread reads this class's fields.</summary>
        static void Start()
        {
            if (host != null) return;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                Application.ThreadException += (sender, e) => Unhandled = e.Exception;
                host = new Form { ShowInTaskbar = false };
                IntPtr handle = host.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += AnswerOpenDialog;
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        static void AnswerOpenDialog(object sender, EventArgs e)
        {
            Answer next;
            lock (answers)
            {
                if (answers.Count == 0) return;
                next = answers[0];
            }
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (Environment.GetEnvironmentVariable("UI_TRACE") != null) Console.WriteLine("open: " + form.GetType().Name + " visible " + form.Visible + " waiting for " + next.What);
                if (form == host || !form.Visible || !next.Match(form)) continue;
                lock (answers) answers.Remove(next);
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    // Mono drops an exception thrown here: it fails the test instead, and the dialog closes.
                    try { next.Act(form); }
                    catch (Exception error)
                    {
                        answerError = error;
                        form.Close();
                    }
                }));
                return;
            }
        }

        static void Expect(string what, Func<Form, bool> match, Action<Form> act)
        {
            lock (answers) answers.Add(new Answer { What = what, Match = match, Act = act });
        }

        /// <summary>The next dialog of type T (with that title, if given) is handed to act.</summary>
        public static void Expect<T>(Action<T> act, string title = null) where T : Form
        {
            Expect(title ?? typeof(T).Name, form => form is T && (title == null || form.Text == title), form => act((T)form));
        }

        /// <summary>The next message box is answered with the button of that text; its text goes to Messages.</summary>
        public static void ExpectMessage(string button)
        {
            Expect("message box answered " + button, form => form.GetType().Name == "MessageBoxForm", form =>
            {
                string text = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).FirstOrDefault(t => t != null && t != form.Text);
                lock (Messages) Messages.Add(text);
                Click(form, button);
            });
        }

        /// <summary>Clicks the button with that text (an accelerator's &amp; aside).</summary>
        public static void Click(Control parent, string text)
        {
            Find<Button>(parent, b => b.Text.Replace("&", "") == text).PerformClick();
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t && match(t)) return t;
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Run(Action action)
        {
            Run<object>(() => { action(); return null; });
        }

        /// <summary>Runs func on the UI thread; after three minutes the open dialogs are closed and the test fails.</summary>
        public static T Run<T>(Func<T> func)
        {
            lock (answers) Start();
            T result = default(T);
            Exception error = null;
            IAsyncResult call = host.BeginInvoke(new MethodInvoker(() =>
            {
                try { result = func(); }
                catch (Exception e) { error = e; }
            }));
            if (!call.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(3)))
            {
                string open = Pending();
                host.BeginInvoke(new MethodInvoker(() =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) form.Close();
                }));
                call.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10));
                error = new TimeoutException("hung on a dialog; dialogs not answered: " + open);
            }
            error = error ?? Interlocked.Exchange(ref answerError, null);
            if (error != null) throw new TargetInvocationException(error);
            return result;
        }

        /// <summary>Waits, with the UI thread running, until the condition holds on it.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out; dialogs not answered: " + Pending() + "; unhandled: " + Unhandled);
                Thread.Sleep(100);
            }
        }

        public static void WaitForAnswers(int seconds = 60)
        {
            WaitFor(() => { lock (answers) return answers.Count == 0; }, seconds);
            Thread.Sleep(300);
        }

        static string Pending()
        {
            lock (answers) return string.Join(", ", answers.Select(a => a.What));
        }

        /// <summary>Clears what an earlier test left behind.</summary>
        public static void Reset()
        {
            lock (answers) answers.Clear();
            lock (Messages) Messages.Clear();
            Unhandled = null;
            answerError = null;
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Calls a handler or method as the designer or the program wires it.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.True(method != null, "no method " + name);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
