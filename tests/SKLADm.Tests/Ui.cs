using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OzonInternalLabelPrinter;
using SKLADm.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SKLADm.Tests
{
    /// <summary>Reaches the forms' private controls and handlers, as the designer wires them.</summary>
    internal static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object form, string field) => (T)form.GetType().GetField(field, Private).GetValue(form);

        public static object Call(object form, string method, params object[] args) => form.GetType().GetMethod(method, Private).Invoke(form, args);

        public static void Click(object form, string button) => Get<Button>(form, button).PerformClick();

        public static string Text(object form, string control) => Get<Control>(form, control).Text;

        public static bool Enabled(object form, string control) => Get<Control>(form, control).Enabled;

        public static string[] Stores(Form1 form)
        {
            ComboBox stores = Get<ComboBox>(form, "cmbStores");
            return stores.Items.Cast<object>().Select(stores.GetItemText).ToArray();
        }

        /// <summary>Pumps the message loop, so that awaited continuations and timers run, until done.</summary>
        public static void WaitUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(15)) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Adds a store through the store dialog's own fields and button.</summary>
        public static void AddStore(FormManageStores manager, string name, string clientId, string apiKey)
        {
            Get<TextBox>(manager, "txtStoreName").Text = name;
            Get<TextBox>(manager, "txtEditClientId").Text = clientId;
            Get<TextBox>(manager, "txtEditApiKey").Text = apiKey;
            Click(manager, "btnAddStore");
        }

        public static FormManageStores OpenEmptyStoreDialog()
        {
            Settings.Default.SavedStoresJson = "";
            var manager = new FormManageStores();
            manager.Show();
            return manager;
        }

        /// <summary>Starts with an empty store list and adds one store through the store dialog.</summary>
        public static void SaveOneStore(string clientId, string apiKey)
        {
            using (FormManageStores manager = OpenEmptyStoreDialog())
            {
                AddStore(manager, "Магазин", clientId, apiKey);
            }
        }
    }

    /// <summary>
    /// Answers every modal dialog (message box, page setup) that opens while it lives, and keeps
    /// each one's caption and message, so that no test hangs on a dialog.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public List<string> Shown { get; } = new List<string>();

        public Dialogs(DialogResult answer)
        {
            _timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && _answered.Add(f)).ToList())
                {
                    // Mono's message box draws its text itself and keeps it in this field.
                    object message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog);
                    Shown.Add($"{dialog.Text}: {message}");
                    dialog.DialogResult = answer;
                }
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();
    }

    /// <summary>
    /// The seller API stand-in, started once on a free port of 127.0.0.1. Each test points the program's API
    /// address at it again, since Settings.Default.Reload() in another test drops the address set here.
    /// </summary>
    internal static class SellerApi
    {
        private static readonly Lazy<int> Port = new Lazy<int>(() =>
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new Thread(() => OzonSellerApi.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
            Ui.WaitUntil(() =>
            {
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch (SocketException) { return false; }
            });
            return port;
        });

        public static void PointTheProgramAtIt() => Settings.Default["OzonApiBaseUrl"] = $"http://127.0.0.1:{Port.Value}/";
    }
}
