/*
 * Shows a control-code dialog on the owner form's UI thread and writes the entered code back into
 * the event arguments, or null when the dialog is not confirmed. A shared counter tracks pending
 * requests so an open dialog can show how many remain, while the lock lets only one request build
 * and show a dialog at a time.
 */
using System;
using System.Windows.Forms;

namespace core
{
    [CLSCompliant(true)]
    public class CKontrolniKodManager
    {
        frmKontrolniKod frm;
        int pocet;
        object syncLock;

        public CKontrolniKodManager()
        {
            this.syncLock = new object();
        }

        public void ZadatKod(Form owner, KodEventArgs e)
        {
            System.Threading.Interlocked.Increment(ref this.pocet);
            if (this.frm != null && !this.frm.IsDisposed)
                this.frm.ZbyvaZadatKodu = this.pocet;
            lock (syncLock)
            {
                this.frm = new frmKontrolniKod();
                frm.ZbyvaZadatKodu = this.pocet;
                this.frm.ImageOriginal = e.Image;
                this.frm.Kod = e.Kod;
                this.frm.Prijemce = e.PrijemceJmeno;
                // Invoke blocks until the dialog closes, so e.Kod is already filled in when
                // ZadatKod returns.
                owner.Invoke(new MethodInvoker(delegate()
                {
                    if (this.frm.ShowDialog(owner) == DialogResult.OK)
                        e.Kod = this.frm.Kod;
                    else
                        e.Kod = null;
                    this.frm.Dispose();
                })
                );
                System.Threading.Interlocked.Decrement(ref this.pocet);
            }
        }
    }
}
