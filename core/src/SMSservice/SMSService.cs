namespace SMSservice {
    #pragma warning disable 1591

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class RegistrationRequest {
        
        public string ComputerIdentifier;
        
        public string Verze;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class RegistrationResult {
        
        public string Data;
        
        public RegistrationState State;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class RegistrationRequestResponse {
        
        public RegistrationRequestState Stav;
        
        public int VarSymbol;
        
        public string CisloUctu;
        
        public decimal Castka;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class RegistrationRequestMobile {
        
        public string Platforma;
        
        public string DeviceID;
        
        public string IMEI;
        
        public string Verze;

        public string Email;
}
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class Tarif {
        
        public string Nazev;
        
        public decimal Pausal;
        
        public decimal CenaSMSSDorucenkou;
        
        public decimal CenaSMSBezDorucenky;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class Contact {
        
        public int ID;
        
        public string Jmeno;
        
        public string Prijmeni;
        
        public string Prezdivka;
        
        public string Cislo;
        
        public string Email;
        
        public string ICQ;

        public string Skype;

        public string XChat;
        
        public int BranaID;
        
        public int SkupinaID;
        
        public int FotoVelikost;
        
        public string FotoHash;
        
        public int HashCode;
        
        public bool OperaceOK;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ContactGroup {
        
        public int ID;
        
        public string Nazev;
        
        public int IconIndex;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.zenrerel.cz/SMSservice30")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class OdpovedNaZpravu {
        
        public string ID;
        
        public string ZpravaID;
        
        public string Text;
        
        public string Odesilatel;
        
        public System.DateTime DatumOdeslani;
    }
}
