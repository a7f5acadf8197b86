/*
 * Email gateway: a recipient belongs to it when it is a dot-separated name with at least one
 * letter or underscore, and sending mails each prepared message part to the recipient with Domena
 * appended, through the shared web service.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace core
{
    [CLSCompliant(false)]
    public abstract class CEmailovaBrana : CWebovaBrana
    {
        public abstract string Domena { get; }

        protected CEmailovaBrana(COperator op)
            : base(op)
        {
        }


        public override bool JeMeCislo(string cislo)
        {
            return this.JeCisloPlatne(cislo) && Regex.IsMatch(cislo, @"[_a-zA-Z]");
        }

        public override bool JeCisloPlatne(string cislo)
        {
            return Regex.IsMatch(cislo, @"^[_a-zA-Z0-9-]+(\.[_a-zA-Z0-9-]+)*$");
        }

        public override bool Odesli(BackgroundWorker bgw)
        {
            // The part index is not reset here, so after a cancellation or failed send, another
            // call resumes from the first unsent part.
            while (_odesilanaZprava < _zpravy.Length)
            {
                if (bgw.CancellationPending)
                {
                    return false;
                }
                if (!WebService.Instance.PosliEmail(_prijemce + Domena, _zpravy[_odesilanaZprava]))
                {
                    return false;
                }
                _odesilanaZprava++;
            }
            return true;
        }

    }
}
