/*
 * Gateway that sends each chunk as an email to the recipient name followed by the gateway's
 * Domena. It also claims only those recipients that look like a mailbox name rather than a plain
 * phone number.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace core
{
    /// <summary>
    /// Podla domeny urci o aki operator sa jedna.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class CEmailovaBrana
        : CWebovaBrana
    {
        /// <summary>
        /// @domena.com
        /// </summary>
        public abstract string Domena { get; }

        protected CEmailovaBrana(COperator op)
            : base(op)
        {
        }
        
        /// <summary>
        /// A digits-only number passes JeCisloPlatne but not the letter check, so it is left to
        /// number-based gateways.
        /// </summary>
        public override bool JeMeCislo(string cislo)
        {
            return JeCisloPlatne(cislo) && Regex.IsMatch(cislo, "[_a-zA-Z]");
        }

        public override bool JeCisloPlatne(string cislo)
        {
            return Regex.IsMatch(cislo, @"^[_a-zA-Z0-9-]+(\.[_a-zA-Z0-9-]+)*$");
        }

        public override bool Odesli(BackgroundWorker bgw)
        {
            while (!JeOdeslanoCele)
            {
                // Cancellation is checked before each chunk; a cancel stops sending with false,
                // and the chunks already sent stay sent.
                if (bgw.CancellationPending)
                    return false;

                if (WebService.Instance.PosliEmail(_prijemce + this.Domena, OdesilanaCast) == false)
                {
                    return false;
                }
               
                OnCastOdeslana();
            }

            return true;
        }
    }    
}
