/*
 * Shows the verification-code dialog on the owner form's UI thread and blocks the calling thread
 * until the user answers. The entered code, or null after a cancel, is written back into the
 * KodEventArgs. Requests are shown one at a time under a lock, and the pending count is passed to
 * the open form.
 */
using System;

namespace core
{
    /// <summary>
    /// Spravuje ruzne dotazy na kontrolni kod, pripadne MessageBloky
    /// kdyz je na to sance.
    /// </summary>
    [CLSCompliant(true)]
    public class CKontrolniKodManager 
        : IDisposable
    {
        #region constructor
        public CKontrolniKodManager()
        {
        }
        #endregion
        #region public
        /// <summary>
        /// synchronni
        /// Prepne se do general threadu, pokud to jiste nekde blokuje general thread,
        /// udela to neco neplechu.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="e"></param>
        public void ZadatKod(System.Windows.Forms.Form owner, KodEventArgs e)
        {
            // The count is raised before the lock so that a dialog already on screen shows the new
            // number of waiting requests while this call waits; it changes atomically both ways.
            System.Threading.Interlocked.Increment(ref pocet);
            if (frm != null && !frm.IsDisposed)
                frm.ZbyvaZadatKodu = pocet;

            lock (syncLock)
            {
               
                frm = new frmKontrolniKod();
                frm.ZbyvaZadatKodu = pocet;
                frm.ImageOriginal = e.Image;
                frm.Kod = e.Kod;
                frm.Prijemce = e.PrijemceJmeno;

                // Invoke runs the dialog synchronously on the owner's thread, so the lock is held
                // until the user closes it.
                owner.Invoke((System.Windows.Forms.MethodInvoker)delegate()
                {
                    if (frm.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                    {
                        e.Kod = frm.Kod;
                    }
                    else
                    {
                        // Null tells the caller that no code was entered.
                        e.Kod = null;
                    }
                    frm.Dispose();
                });

                System.Threading.Interlocked.Decrement(ref pocet);
            }
        }
        #endregion

        #region privates
        private frmKontrolniKod frm;
        private int pocet;
        private object syncLock = new object();
        #endregion

        #region Implementation of IDisposable
        private bool disposed;
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Each form is disposed once answered; this one may still be on screen.
                    if (frm != null)
                        frm.Dispose();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// uklidi instanci a smaze se z paměti.
        /// Melo by se zavolat na konci.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
