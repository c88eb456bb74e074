using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Minesweeper02;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minesweeper02.Tests
{
    /// <summary>
    /// Each test runs in a folder of its own holding the two resource files the build made, as the
    /// game's working folder; the helpers reach MainForm's private parts and read what it shows.
    /// </summary>
    public abstract class Game : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected Game()
        {
            Directory.CreateDirectory(folder);
            foreach (string f in new[] { "Minesweeper.resources", "Play.resources" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(folder, f));
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(folder, true);
        }

        protected static MineResourceSet Play => new MineResourceSet("Play.resources");

        protected static T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        protected static void Menu(Form f, string name) => Get<MenuItem>(f, name).PerformClick();

        protected static void Button(Form f, string name) => Get<Button>(f, name).PerformClick();

        protected static StatusMine[] Cells(MainForm f) => Get<StatusMine[]>(Get<MathBase>(f, "mb"), "cells");

        /// <summary>Raises mineform's MouseDown, MouseMove or MouseUp at pixel (x, y).</summary>
        protected static void Mouse(MainForm f, string what, MouseButtons b, int x, int y) =>
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<PictureBox>(f, "mineform"), new object[] { new MouseEventArgs(b, 1, x, y, 0) });

        protected static void Press(MainForm f, MouseButtons b, int i) => Mouse(f, "Down", b, i % 9 * 16 + 8, i / 9 * 16 + 8);

        protected static void Release(MainForm f, MouseButtons b, int i) => Mouse(f, "Up", b, i % 9 * 16 + 8, i / 9 * 16 + 8);

        /// <summary>Clicks cell i of a Beginner board with one button.</summary>
        protected static void Click(MainForm f, MouseButtons b, int i)
        {
            Press(f, b, i);
            Release(f, b, i);
        }

        /// <summary>The index in the set of the image whose flat colour shows at (x, y).</summary>
        private static int Shown(Image img, int x, int y, Image[] set)
        {
            int c = ((Bitmap)img).GetPixel(x, y).ToArgb();
            return Array.FindIndex(set, s => ((Bitmap)s).GetPixel(4, 4).ToArgb() == c);
        }

        /// <summary>The arrayMineStatus index that cell i of a Beginner board shows.</summary>
        protected static int Cell(MainForm f, int i) =>
            Shown(Get<PictureBox>(f, "mineform").Image, i % 9 * 16 + 8, i / 9 * 16 + 8, Get<Image[]>(f, "arrayMineStatus"));

        protected static int Face(MainForm f) => Shown(Get<PictureBox>(f, "face").Image, 12, 12, Get<Image[]>(f, "arrayFace"));

        /// <summary>The three digits that the counter ("remainmine") or the clock shows, '-' for a minus.</summary>
        protected static string Number(MainForm f, string box)
        {
            string s = "";
            for (int d = 0; d < 3; d++)
            {
                int n = Shown(Get<PictureBox>(f, box).Image, d * 13 + 6, 11, Get<Image[]>(f, "arrayNumber"));
                s += n == 10 ? '-' : (char)('0' + n);
            }
            return s;
        }

        protected static void RunMain() =>
            typeof(MainForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        /// <summary>
        /// Runs run, which shows windows, and hands each step in turn the newest open window, from a
        /// timer of this thread, so a step can answer a modal dialog. Once the steps are done or one
        /// fails, every window that opens is closed.
        /// </summary>
        protected static void Drive(Action run, params Action<Form>[] steps)
        {
            var left = new Queue<Action<Form>>(steps);
            Exception error = null;
            System.Windows.Forms.Timer last = null;
            Action arm = null;
            arm = () =>
            {
                var t = last = new System.Windows.Forms.Timer { Interval = 100 };
                t.Tick += (s, e) =>
                {
                    FormCollection open = Application.OpenForms;
                    Form top = open.Count > 0 ? open[open.Count - 1] : null;
                    if (top == null || !top.Visible) return;
                    t.Stop();
                    arm();
                    if (error != null || left.Count == 0) { top.Close(); return; }
                    try { left.Dequeue()(top); }
                    catch (Exception x) { error = x; top.Close(); }
                };
                t.Start();
            };
            arm();
            run();
            last.Stop();
            if (error != null) throw new Exception("a step failed", error);
            Assert.Empty(left);
        }

        /// <summary>Waits up to ten seconds for a window of the type that another thread shows.</summary>
        protected static Form WaitFor(Type window)
        {
            for (int n = 0; n < 200; n++)
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType() == window && f.Visible) return f;
                Thread.Sleep(50);
            }
            throw new TimeoutException(window.Name);
        }
    }
}
