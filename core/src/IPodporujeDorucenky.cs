/*
 * A gateway that can ask the web service whether a message it sent was delivered.
 */
namespace core
{
    public interface IPodporujeDorucenky
    {
        /// <summary>Stav doručení zprávy s daným ID služby.</summary>
        SMSservice.StavDoruceniZpravy DejDorucenku(string smsID);
    }
}
