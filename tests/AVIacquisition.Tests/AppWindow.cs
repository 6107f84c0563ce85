using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lumenera.USB;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AVIacquisition.Tests
{
    /// <summary>
    /// The program's main window as Program.Main creates it, shown and driven on the test's
    /// thread. Message boxes are read and answered as they open; other dialogs go to OnDialog.
    /// </summary>
    sealed class AppWindow : IDisposable
    {
        static readonly List<Exception> errors = new List<Exception>();

        public readonly AVIAcquisition Form;
        public readonly List<string> Messages = new List<string>();
        public readonly string Folder;
        public Func<Form, bool> OnDialog;
        readonly System.Windows.Forms.Timer watcher;
        bool watching;

        static AppWindow()
        {
            Application.ThreadException += (s, e) => errors.Add(e.Exception);
        }

        public AppWindow()
        {
            ResetCameras();
            errors.Clear();
            Folder = Path.Combine(Path.GetTempPath(), "avi-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            watcher = new System.Windows.Forms.Timer { Interval = 100 };
            watcher.Tick += Watch;
            watcher.Start();
            Form = new AVIAcquisition();
            Form.Show();
            Pump(300);
        }

        /// <summary>
        /// Stops whatever a test left streaming and puts both cameras back to their defaults.
        /// </summary>
        static void ResetCameras()
        {
            foreach (dll.LucamExternalInterface hw in new[] { dll.LucamExternalInterface.USB, dll.LucamExternalInterface.GigEyeTM })
            {
                api.SelectExternInterface(hw);
                for (int i = 1; i <= api.NumCameras(); i++)
                {
                    IntPtr h = api.CameraOpen(i);
                    api.CameraReset(h);
                    api.CameraClose(h);
                }
            }
        }

        /// <summary>
        /// Message boxes are answered at once. The other dialogs go to OnDialog after the tick, so
        /// that the watcher still ticks in a box that answering them opens; OnDialog itself is
        /// not entered twice.
        /// </summary>
        void Watch(object sender, EventArgs e)
        {
            List<Form> dialogs = new List<Form>();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    if (f.DialogResult == DialogResult.None)
                    {
                        Messages.Add((string)Field(f, "msgbox_text"));
                        // Answered OK, which also confirms an overwrite.
                        f.DialogResult = DialogResult.OK;
                    }
                }
                else if (f != Form && f.Visible)
                    dialogs.Add(f);
            }
            if (watching || dialogs.Count == 0 || OnDialog == null)
                return;
            watching = true;
            Form.BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    foreach (Form f in dialogs)
                        if (f.Visible && OnDialog != null)
                            OnDialog(f);
                }
                finally
                {
                    watching = false;
                }
            });
        }

        public void Dispose()
        {
            OnDialog = null;
            ResetCameras();
            Pump(100);
            watcher.Stop();
            Form.Dispose();
            Directory.Delete(Folder, true);
            Assert.Empty(errors);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public T Find<T>(string name) where T : Control
        {
            return Find<T>(Form, name);
        }

        public TextBox Box(string name)
        {
            return Find<TextBox>(name);
        }

        public void Click(string button)
        {
            Find<Button>(button).PerformClick();
            Pump(50);
        }

        /// <summary>
        /// Clicks a label, which has no PerformClick.
        /// </summary>
        public void ClickLabel(string label)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Label>(label), new object[] { EventArgs.Empty });
        }

        public CamObject Camera
        {
            get { return (CamObject)Field(Form, "camera"); }
        }

        /// <summary>
        /// The tab control the output tabs are added to.
        /// </summary>
        public TabControl Output
        {
            get { return (TabControl)Field(Form, "OutputControl"); }
        }

        /// <summary>
        /// The newest output tab: two taken in the same second share a name, and selecting by
        /// that name finds the older one.
        /// </summary>
        public TabPage LastTab
        {
            get { return Output.TabPages[Output.TabCount - 1]; }
        }

        public void CloseSelectedTab()
        {
            ((ToolStripMenuItem)Field(Form, "closeTabTSMI")).PerformClick();
            Pump(50);
        }

        public static string Status(Control control, string label)
        {
            return ((ToolStripItem)Field(control, label)).Text;
        }

        /// <summary>
        /// Answers a file dialog: types the file name, picks a type by index and presses Save or
        /// Open. False for any other window.
        /// </summary>
        public static bool ChooseFile(Form dialog, string path, int typeIndex = -1)
        {
            if (dialog.GetType().Name != "DialogForm")
                return false;
            List<ComboBox> combos = dialog.Controls.OfType<ComboBox>().ToList();
            ComboBox type = combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDownList);
            ComboBox name = combos.First(c => c.DropDownStyle != ComboBoxStyle.DropDownList && c.GetType() == typeof(ComboBox));
            if (typeIndex >= 0)
                type.SelectedIndex = typeIndex;
            name.Text = path;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            return true;
        }

        /// <summary>
        /// Mean red, green and blue over a band of rows of a picture, top band first.
        /// </summary>
        public static double[] Mean(Bitmap picture, int top, int bottom)
        {
            double[] sum = new double[3];
            int n = 0;
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < picture.Width; x += 3)
                {
                    Color c = picture.GetPixel(x, y);
                    sum[0] += c.R;
                    sum[1] += c.G;
                    sum[2] += c.B;
                    n++;
                }
            return sum.Select(s => s / n).ToArray();
        }
    }
}
