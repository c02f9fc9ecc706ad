/*
 * Checks the main window's first control, a button, by its caption and by whether this process
 * holds the database file open. One test toggles start and stop, then closes the window while
 * started; the other makes starting fail and expects an error dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;
using YZApplicationServerApp;

public class MainFormTests
{
    const string Db = "YZApplication.db";

    [DllImport("libc")]
    static extern int readlink(string path, byte[] buf, int size);

    // True while this process holds the database file open.
    static bool DbOpen()
    {
        var buf = new byte[4096];
        // A failed readlink returns -1, clamped to zero so that descriptor yields an empty name
        // that never matches.
        return Directory.GetFiles("/proc/self/fd").Any(fd => Encoding.UTF8.GetString(buf, 0, Math.Max(0, readlink(fd, buf, buf.Length))).EndsWith("/" + Db));
    }

    [Fact]
    public void StartStopAndCloseStopTheServer()
    {
        var form = new MainForm();
        form.Show();
        var button = (Button)form.Controls[0];
        Assert.Equal("Start", button.Text);
        button.PerformClick();
        Assert.Equal("Stop", button.Text);
        Assert.True(DbOpen());
        button.PerformClick();
        Assert.Equal("Start", button.Text);
        Assert.False(DbOpen());
        // Started again: closing the window must stop it.
        button.PerformClick();
        form.Close();
        Assert.False(DbOpen());
        File.Delete(Db);
    }

    [Fact]
    public void FailedStartShowsTheErrorAndKeepsTheCaption()
    {
        File.Delete(Db);
        // A directory with the database's name makes starting fail.
        Directory.CreateDirectory(Db);
        var form = new MainForm();
        form.Show();
        var button = (Button)form.Controls[0];
        bool boxShown = false;
        var timer = new Timer { Interval = 500 };
        timer.Tick += (s, e) => {
            timer.Stop();
            boxShown = Application.OpenForms.Count > 1;
            // The click blocks in the dialog, so the timer closes the newest form to let it
            // return.
            Application.OpenForms[Application.OpenForms.Count - 1].Close();
        };
        timer.Start();
        button.PerformClick();
        Directory.Delete(Db);
        Assert.True(boxShown);
        Assert.Equal("Start", button.Text);
        form.Close();
    }
}
