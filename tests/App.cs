using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Menu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// Starts the stand-in server and the program once, as Program.Main does, on a UI thread of its
    /// own, with its data folder and the proxy setting pointed at this run's temporary folder and
    /// server. Tests reach the UI through Ui(..).
    /// </summary>
    public class AppFixture : IDisposable
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(new Uri(typeof(AppFixture).Assembly.CodeBase).LocalPath, "../../../../.."));
        public readonly string Root = Path.Combine(Path.GetTempPath(), "radio-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string Catalogue;
        public readonly List<string> Requests = new List<string>();
        /// <summary>The URLs the program asked to open, one a line.</summary>
        public readonly string Opened;
        readonly Process server;

        public AppFixture()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            Catalogue = Path.Combine(Root, "catalogue.xml");
            File.Copy(Path.Combine(Repo, "stubs/data/catalogue.xml"), Catalogue);
            // Programs placed in Root are found on PATH; a test's stand-in for a URL notes it in
            // Opened when the program asks for that URL to be opened.
            Opened = Path.Combine(Root, "opened.txt");
            Environment.SetEnvironmentVariable("PATH", Root + ":" + Environment.GetEnvironmentVariable("PATH"));

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("python3", string.Format("stubs/server.py {0} {1}", port, Catalogue))
            {
                WorkingDirectory = Repo,
                UseShellExecute = false,
                RedirectStandardError = true
            });
            server.ErrorDataReceived += (s, e) => { lock (Requests) if (e.Data != null) Requests.Add(e.Data); };
            server.BeginErrorReadLine();
            WaitFor(() => { lock (Requests) return Requests.Count > 0; });
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);

            Thread ui = new Thread(() => typeof(MainWindow).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "CG", "30" } }));
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // The timers start at the end of Load.
            WaitFor(() => MainWindow.GetInstance() != null && Field<System.Windows.Forms.Timer>(MainWindow.GetInstance(), "InfoUpdater").Enabled, 60);
            // The pointer of a new display sits in its middle, over the window: it goes to the
            // corner, so that only the tests move over the boxes.
            Ui(() => Cursor.Position = new System.Drawing.Point(0, 0));
            // The first catalogue update starts with the program; the tests begin once it is cached.
            WaitFor(() => BrivoNor.Model.StationManager.instance.Stations.Count > 0 && File.Exists(DataPath("Data/data.srg")), 60);
        }

        public MainWindow Window
        {
            get { return MainWindow.GetInstance(); }
        }

        public string DataPath(string file)
        {
            return Path.Combine(Root, "V-Radio", file);
        }

        public void Ui(Action action)
        {
            Window.Invoke(action);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Window.Invoke(func);
        }

        /// <summary>
        /// Runs the action on the UI thread, waits for the message box it shows, closes it and
        /// returns its text.
        /// </summary>
        public string Dialog(Action action)
        {
            Window.BeginInvoke(action);
            Form box = null;
            WaitFor(() => (box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null);
            string text = Ui(() => string.Join("|", box.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { Field<string>(box, "msgbox_text") })));
            Ui(() => box.Close());
            return text;
        }

        public int RequestCount(string path)
        {
            lock (Requests)
                return Requests.Count(r => r.Contains(path));
        }

        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public static T Field<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target is Type ? null : target);
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(target is Type ? null : target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(name);
        }

        /// <summary>
        /// A left click at the point, raised on the control as Windows Forms raises it.
        /// </summary>
        public static void Click(Control control, int x = 1, int y = 1, MouseButtons button = MouseButtons.Left)
        {
            MouseEventArgs e = new MouseEventArgs(button, 1, x, y, 0);
            Call(control, "OnMouseDown", e);
            Call(control, "OnMouseUp", e);
            Call(control, "OnMouseClick", e);
        }

        public void Dispose()
        {
            // Closed as on a language change, which skips the program's exit, so that its UI
            // thread ends with the message loop and the test domain can unload.
            Ui(() =>
            {
                Window.LanguageChanged = true;
                Window.Close();
            });
            try { server.Kill(); } catch { }
        }
    }
}
