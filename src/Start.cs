/*
 * Splash form that, once loaded, opens a WebSocket connection on a background worker to the
 * address in the ServerUrl app setting and shows each received text message in label1. A mouse
 * press anywhere on the form opens the twoplayer game window, hides this form and asks the worker
 * to cancel.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using WebSocket4Net;

namespace WindowsFormsApp1
{
    public partial class Start : Form
    {
        public Start()
        {
            InitializeComponent();
        }

        private void Start_Load(object sender, EventArgs e)
        {
            // Cancellation must be enabled before the worker runs, otherwise the CancelAsync call
            // in Start_MouseDown throws InvalidOperationException.
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.RunWorkerAsync();
        }

        private void Start_MouseDown(object sender, MouseEventArgs e)
        {
            twoplayer twoplayer = new twoplayer();
            twoplayer.Show();
            this.Hide();
            backgroundWorker1.CancelAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void Ws_Closed(object sender, EventArgs e)
        {

        }

        private void Ws_Opened(object sender, EventArgs e)
        {
            Console.WriteLine("Opened");
        }

        private void Ws_DataReceived(object sender, DataReceivedEventArgs e)
        {
            Console.WriteLine($"{e.Data.Length} bytes received.");
        }

        private void Ws_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // The socket was opened from the background worker, so this handler may run off the UI
            // thread, and label1 may only be changed on the thread that created it; Invoke
            // marshals the update there.
            Invoke(new MethodInvoker(() => { label1.Text = e.Message;}));
            Console.WriteLine(e.Message);
        }

        private void backgroundWorker1_DoWork_1(object sender, DoWorkEventArgs e)
        {
            var ws = new WebSocket(ConfigurationManager.AppSettings["ServerUrl"]);
            ws.Opened += Ws_Opened;
            ws.Closed += Ws_Closed;
            ws.DataReceived += Ws_DataReceived;
            ws.MessageReceived += Ws_MessageReceived;
            ws.Open();
        }
    }
}
