/*
 * Runs the main form as a single instance: a later launch passes its arguments through a shared
 * event to the running one and exits, while the first launch listens for such signals until its
 * form closes.
 */
using System;
using baseUI;
using System.Windows.Forms;
using System.Threading;

namespace SMS
{
    public class Esemeska
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += new ThreadExceptionEventHandler(MainForm.Application_ThreadException);

            evnt = new Event();
            // Reading Handle forces the form's window handle to exist before the event is bound to
            // the form.
            IntPtr hwnd = MainForm.Instance.Handle;
            evnt.SetObject(MainForm.Instance);

            if (evnt.EventAlreadyExists())
            {
                evnt.SignalEvent(args);
                return;
            }

            MainForm.Instance.eventSignalled +=
                new baseUI.EventSignalledHandler(
                    MainForm.Instance.evnt_EventSignalled);

            bool isNewMutex;
            mutex = new Mutex(true, "Global\\SMSposilac.exe", out isNewMutex);
            if (isNewMutex)
                mutex.ReleaseMutex();

            Application.Run(MainForm.Instance);

            // After the form closes, the event is marked stopped and signalled once with no
            // arguments.
            evnt.Running = false;
            evnt.SignalEvent(null);
        }
        static private Event evnt;
        static private Mutex mutex;
    }
}
