/*
 * Enumerations of the SMSservice30 web service. The member names are the texts on the wire.
 */
namespace SMSservice {

    /// <summary>
    /// PosliPlacenouSDorucenkou returns one of these per chunk. CBranaPlacena.Odesli returns false
    /// on Chyba, pauses on the three credit and login states, and keeps the returned ID on
    /// Odeslano.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.example/SMSservice30")]
    public enum StavOdeslaniZpravy {
        Odeslano,
        Chyba,
        KreditNenacten,
        NedostatekKreditu,
        Neprihlasen,
    }

    /// <summary>
    /// This is what DejDorucenku returns, taken from WebService.DorucenkaPlaceneZpravy for one
    /// message's service ID.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.example/SMSservice30")]
    public enum StavDoruceniZpravy {
        DORUCENO,
        NEUSPESNE,
        CHYBA,
        NEPRIHLASEN,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.example/SMSservice30")]
    public enum StavPrihlaseni {
        Prihlasen,
        SpatneJmenoHeslo,
        Chyba,
    }

    /// <summary>
    /// This enum and the next one carry a different XML namespace from the three above.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    public enum RegistrationState {
        Chyba,
        Registrovano,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    public enum RegistrationRequestState {
        Chyba,
        Prijato,
    }
}
