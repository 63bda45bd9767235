using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reaches the forms' own controls and handlers, as a user's clicks would, against the stand-in
/// server started here with the tests' own data (port 5081, as App.config says).
/// </summary>
static class Forms
{
    public static StandInServer Server;

    public static PosForm SignIn()
    {
        if (Server == null)
        {
            Server = new StandInServer(5081, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
            new Thread(Server.Run) { IsBackground = true }.Start();
        }
        Assert.Equal(string.Empty, PosForm.Login("tester", "pass"));
        PosForm pos = new PosForm();
        pos.Show();
        return pos;
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    public static void Click(Form form, string button)
    {
        Field<Button>(form, button).PerformClick();
    }

    public static T Open<T>() where T : Form
    {
        return Application.OpenForms.OfType<T>().Last();
    }

    /// <summary>
    /// Acts on the next form of type T once it is ready, from within the modal loop that shows it.
    /// </summary>
    public static void WhenReady<T>(Func<T, bool> ready, Action<T> act) where T : Form
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += delegate
        {
            T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && ready(f));
            if (form == null)
                return;
            timer.Dispose();
            act(form);
        };
        timer.Start();
    }

    /// <summary>
    /// Closes every message box shown until disposed, keeping its text.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public MessageBoxes()
        {
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Texts.Add(Field<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
