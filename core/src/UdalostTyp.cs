/*
 * Kind of a status message raised by gateways, the web service and the user interface. The English
 * names used by CSMS are the same values as the Czech ones.
 */
namespace core
{
    /// <summary>Typ události (stavové zprávy)</summary>
    public enum UdalostTyp
    {
        Nic,
        Debug,
        Informace,
        Varovani,
        Chyba,
        Warning = Varovani,
        Error = Chyba
    }
}
