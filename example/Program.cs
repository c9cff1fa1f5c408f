// Example caller: plays the host EMR's part, opening the note form and talking with it through the hub.
using System;
using System.IO;
using System.Windows.Forms;
using beldaNia.UIHandler;
using HospitalDb;
using pelnodexModCommon;
using pelnodexModCommon.Hubs;
using pelnodexRefInterface;
using pelnodexRepositories.Cs2002;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // Sets the shared database before anything reads it, since the user-name lookup on the
        // next lines goes through HospitalDatabase.Current. The path is the first argument, or
        // sample-db.json beside the executable when no argument is given.
        HospitalDatabase.Current = HospitalDatabase.Load(args.Length > 0 ? args[0]
            : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-db.json"));
        // The second argument is the signed-in user's id; "doc1" is used when it is absent.
        string userId = args.Length > 1 ? args[1] : "doc1";
        // One hub is used by both sides: the handler passes it on to each form it builds, and this
        // caller sends and listens on it.
        var hub = new EventHub();
        var user = new ActiveUser() { Id = userId, Name = modCommon.userNameSeek(userId) };
        var handler = new FormHandler(hub, user, new TnoteRepository(), new TnoteItemRepository());

        var caller = new Form() { Text = "Caller", Size = new System.Drawing.Size(640, 120) };
        var chart = new TextBox() { Text = "10001" };
        var ymd = new TextBox() { Text = DateTime.Now.ToString("yyyyMMdd") };
        var kind = new TextBox() { Text = "진료" };
        var open = new Button() { Text = "노트 열기", AutoSize = true };
        var send = new Button() { Text = "보내기", AutoSize = true };
        var received = new Label() { AutoSize = true };
        var bar = new FlowLayoutPanel() { Dock = DockStyle.Fill };
        bar.Controls.AddRange(new Control[] { chart, ymd, kind, open, send, received });
        caller.Controls.Add(bar);

        // Each click builds and shows a new note form. The caller's window handle goes in as the
        // parent handle, so replies can be addressed to this window.
        open.Click += (s, e) => handler.ShowTnoteForm(new CreateTnoteFormArgs()
        {
            ParentFormHandle = caller.Handle, Chart = chart.Text, Ymd = ymd.Text, Kind = kind.Text,
        });
        send.Click += (s, e) => hub.Notify(new CallerToTClickData() { Chart = chart.Text, Ymd = ymd.Text });
        hub.Register<TClickToCallerData>(caller, data =>
        {
            // The hub hands every TClickToCallerData to every handler registered for that type, so
            // replies meant for other callers' forms are dropped here.
            if (data.ParentFormHandle == caller.Handle)
            {
                received.Text = "받은 차트: " + data.Chart;
            }
        });
        Application.Run(caller);
    }
}
