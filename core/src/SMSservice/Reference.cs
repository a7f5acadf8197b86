namespace SMSservice {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SMSservice30Soap", Namespace="http://sms-posilac.example/SMSservice30")]
    public class SMSservice30 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SMSservice30() {
            this.Url = "https://sms-posilac.example/SMSservice30.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/ErrorMessageLogged", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ErrorMessageLogged(string stack, string popis, string login, string pass, string baseUIver) {
            object[] results = this.Invoke("ErrorMessageLogged", new object[] {
                        stack,
                        popis,
                        login,
                        pass,
                        baseUIver});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginErrorMessageLogged(string stack, string popis, string login, string pass, string baseUIver, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ErrorMessageLogged", new object[] {
                        stack,
                        popis,
                        login,
                        pass,
                        baseUIver}, callback, asyncState);
        }
        
        public bool EndErrorMessageLogged(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/ErrorMessage", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ErrorMessage(string stack, string popis, string baseUIver) {
            object[] results = this.Invoke("ErrorMessage", new object[] {
                        stack,
                        popis,
                        baseUIver});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginErrorMessage(string stack, string popis, string baseUIver, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ErrorMessage", new object[] {
                        stack,
                        popis,
                        baseUIver}, callback, asyncState);
        }
        
        public bool EndErrorMessage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/PosliPlacenouBezDorucenky", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PlacenaZprava PosliPlacenouBezDorucenky(string login, string pass, string prijemce, string zprava) {
            object[] results = this.Invoke("PosliPlacenouBezDorucenky", new object[] {
                        login,
                        pass,
                        prijemce,
                        zprava});
            return ((PlacenaZprava)(results[0]));
        }
        
        public System.IAsyncResult BeginPosliPlacenouBezDorucenky(string login, string pass, string prijemce, string zprava, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PosliPlacenouBezDorucenky", new object[] {
                        login,
                        pass,
                        prijemce,
                        zprava}, callback, asyncState);
        }
        
        public PlacenaZprava EndPosliPlacenouBezDorucenky(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PlacenaZprava)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/PosliPlacenouSDorucenkou", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PlacenaZprava PosliPlacenouSDorucenkou(string login, string pass, string prijemce, string zprava) {
            object[] results = this.Invoke("PosliPlacenouSDorucenkou", new object[] {
                        login,
                        pass,
                        prijemce,
                        zprava});
            return ((PlacenaZprava)(results[0]));
        }
        
        public System.IAsyncResult BeginPosliPlacenouSDorucenkou(string login, string pass, string prijemce, string zprava, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PosliPlacenouSDorucenkou", new object[] {
                        login,
                        pass,
                        prijemce,
                        zprava}, callback, asyncState);
        }
        
        public PlacenaZprava EndPosliPlacenouSDorucenkou(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PlacenaZprava)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DorucenkaPlaceneZpravy", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StavDoruceniZpravy DorucenkaPlaceneZpravy(string login, string pass, string id) {
            object[] results = this.Invoke("DorucenkaPlaceneZpravy", new object[] {
                        login,
                        pass,
                        id});
            return ((StavDoruceniZpravy)(results[0]));
        }
        
        public System.IAsyncResult BeginDorucenkaPlaceneZpravy(string login, string pass, string id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DorucenkaPlaceneZpravy", new object[] {
                        login,
                        pass,
                        id}, callback, asyncState);
        }
        
        public StavDoruceniZpravy EndDorucenkaPlaceneZpravy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StavDoruceniZpravy)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DejOdpovedi", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public OdpovedNaZpravu[] DejOdpovedi(string login, string pass, string[] smsID) {
            object[] results = this.Invoke("DejOdpovedi", new object[] {
                        login,
                        pass,
                        smsID});
            return ((OdpovedNaZpravu[])(results[0]));
        }
        
        public System.IAsyncResult BeginDejOdpovedi(string login, string pass, string[] smsID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DejOdpovedi", new object[] {
                        login,
                        pass,
                        smsID}, callback, asyncState);
        }
        
        public OdpovedNaZpravu[] EndDejOdpovedi(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((OdpovedNaZpravu[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/PosliEmail", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PosliEmail(string login, string pass, string prijemce, string zprava) {
            object[] results = this.Invoke("PosliEmail", new object[] {
                        login,
                        pass,
                        prijemce,
                        zprava});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginPosliEmail(string login, string pass, string prijemce, string zprava, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PosliEmail", new object[] {
                        login,
                        pass,
                        prijemce,
                        zprava}, callback, asyncState);
        }
        
        public bool EndPosliEmail(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/Login", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StavPrihlaseni Login([System.Xml.Serialization.XmlElementAttribute("login")] string login1, string pass, string kod, string baseUIver) {
            object[] results = this.Invoke("Login", new object[] {
                        login1,
                        pass,
                        kod,
                        baseUIver});
            return ((StavPrihlaseni)(results[0]));
        }
        
        public System.IAsyncResult BeginLogin(string login1, string pass, string kod, string baseUIver, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Login", new object[] {
                        login1,
                        pass,
                        kod,
                        baseUIver}, callback, asyncState);
        }
        
        public StavPrihlaseni EndLogin(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StavPrihlaseni)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/GetTicket", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTicket(string login, string pass) {
            object[] results = this.Invoke("GetTicket", new object[] {
                        login,
                        pass});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTicket(string login, string pass, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTicket", new object[] {
                        login,
                        pass}, callback, asyncState);
        }
        
        public string EndGetTicket(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/IncStats", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void IncStats(string login, string pass, int branaID, int pocet) {
            this.Invoke("IncStats", new object[] {
                        login,
                        pass,
                        branaID,
                        pocet});
        }
        
        public System.IAsyncResult BeginIncStats(string login, string pass, int branaID, int pocet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IncStats", new object[] {
                        login,
                        pass,
                        branaID,
                        pocet}, callback, asyncState);
        }
        
        public void EndIncStats(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/LoadCGroupList", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactGroup[] LoadCGroupList(string login, string pass) {
            object[] results = this.Invoke("LoadCGroupList", new object[] {
                        login,
                        pass});
            return ((ContactGroup[])(results[0]));
        }
        
        public System.IAsyncResult BeginLoadCGroupList(string login, string pass, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadCGroupList", new object[] {
                        login,
                        pass}, callback, asyncState);
        }
        
        public ContactGroup[] EndLoadCGroupList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ContactGroup[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/InsertContactGroup", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertContactGroup(string login, string pass, ContactGroup group) {
            object[] results = this.Invoke("InsertContactGroup", new object[] {
                        login,
                        pass,
                        group});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginInsertContactGroup(string login, string pass, ContactGroup group, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InsertContactGroup", new object[] {
                        login,
                        pass,
                        group}, callback, asyncState);
        }
        
        public int EndInsertContactGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/EditContactGroup", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool EditContactGroup(string login, string pass, ContactGroup group) {
            object[] results = this.Invoke("EditContactGroup", new object[] {
                        login,
                        pass,
                        group});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginEditContactGroup(string login, string pass, ContactGroup group, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EditContactGroup", new object[] {
                        login,
                        pass,
                        group}, callback, asyncState);
        }
        
        public bool EndEditContactGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DeleteContactGroup", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteContactGroup(string login, string pass, int id, int newID) {
            object[] results = this.Invoke("DeleteContactGroup", new object[] {
                        login,
                        pass,
                        id,
                        newID});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteContactGroup(string login, string pass, int id, int newID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteContactGroup", new object[] {
                        login,
                        pass,
                        id,
                        newID}, callback, asyncState);
        }
        
        public bool EndDeleteContactGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DeleteContactWithGroup", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteContactWithGroup(string login, string pass, int id) {
            object[] results = this.Invoke("DeleteContactWithGroup", new object[] {
                        login,
                        pass,
                        id});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteContactWithGroup(string login, string pass, int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteContactWithGroup", new object[] {
                        login,
                        pass,
                        id}, callback, asyncState);
        }
        
        public bool EndDeleteContactWithGroup(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/LoadCList", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Contact[] LoadCList(string login, string pass) {
            object[] results = this.Invoke("LoadCList", new object[] {
                        login,
                        pass});
            return ((Contact[])(results[0]));
        }
        
        public System.IAsyncResult BeginLoadCList(string login, string pass, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadCList", new object[] {
                        login,
                        pass}, callback, asyncState);
        }
        
        public Contact[] EndLoadCList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Contact[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/InsertContacts", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertContacts(string login, string pass, ref Contact[] contacts) {
            object[] results = this.Invoke("InsertContacts", new object[] {
                        login,
                        pass,
                        contacts});
            contacts = ((Contact[])(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginInsertContacts(string login, string pass, Contact[] contacts, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InsertContacts", new object[] {
                        login,
                        pass,
                        contacts}, callback, asyncState);
        }
        
        public string EndInsertContacts(System.IAsyncResult asyncResult, out Contact[] contacts) {
            object[] results = this.EndInvoke(asyncResult);
            contacts = ((Contact[])(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/UpdateContacts", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateContacts(string login, string pass, ref Contact[] contacts) {
            object[] results = this.Invoke("UpdateContacts", new object[] {
                        login,
                        pass,
                        contacts});
            contacts = ((Contact[])(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUpdateContacts(string login, string pass, Contact[] contacts, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateContacts", new object[] {
                        login,
                        pass,
                        contacts}, callback, asyncState);
        }
        
        public string EndUpdateContacts(System.IAsyncResult asyncResult, out Contact[] contacts) {
            object[] results = this.EndInvoke(asyncResult);
            contacts = ((Contact[])(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DeleteContacts", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteContacts(string login, string pass, int[] contactIDs) {
            object[] results = this.Invoke("DeleteContacts", new object[] {
                        login,
                        pass,
                        contactIDs});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteContacts(string login, string pass, int[] contactIDs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteContacts", new object[] {
                        login,
                        pass,
                        contactIDs}, callback, asyncState);
        }
        
        public bool EndDeleteContacts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DejFoto", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DejFoto(string login, string pass, int id) {
            object[] results = this.Invoke("DejFoto", new object[] {
                        login,
                        pass,
                        id});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginDejFoto(string login, string pass, int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DejFoto", new object[] {
                        login,
                        pass,
                        id}, callback, asyncState);
        }
        
        public string EndDejFoto(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/UpdateFoto", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateFoto(string login, string pass, int id, string fotoBase64) {
            object[] results = this.Invoke("UpdateFoto", new object[] {
                        login,
                        pass,
                        id,
                        fotoBase64});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUpdateFoto(string login, string pass, int id, string fotoBase64, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateFoto", new object[] {
                        login,
                        pass,
                        id,
                        fotoBase64}, callback, asyncState);
        }
        
        public string EndUpdateFoto(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/GetKredit", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal GetKredit(string login, string pass) {
            object[] results = this.Invoke("GetKredit", new object[] {
                        login,
                        pass});
            return ((decimal)(results[0]));
        }
        
        public System.IAsyncResult BeginGetKredit(string login, string pass, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetKredit", new object[] {
                        login,
                        pass}, callback, asyncState);
        }
        
        public decimal EndGetKredit(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((decimal)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/InformaceOTarifu", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Tarif InformaceOTarifu(string login, string pass) {
            object[] results = this.Invoke("InformaceOTarifu", new object[] {
                        login,
                        pass});
            return ((Tarif)(results[0]));
        }
        
        public System.IAsyncResult BeginInformaceOTarifu(string login, string pass, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InformaceOTarifu", new object[] {
                        login,
                        pass}, callback, asyncState);
        }
        
        public Tarif EndInformaceOTarifu(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Tarif)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/GetPublicGates", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] GetPublicGates() {
            object[] results = this.Invoke("GetPublicGates", new object[0]);
            return ((int[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetPublicGates(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublicGates", new object[0], callback, asyncState);
        }
        
        public int[] EndGetPublicGates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/RequestRegistration", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegistrationRequestResponse RequestRegistration(RegistrationRequestMobile info) {
            object[] results = this.Invoke("RequestRegistration", new object[] {
                        info});
            return ((RegistrationRequestResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginRequestRegistration(RegistrationRequestMobile info, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RequestRegistration", new object[] {
                        info}, callback, asyncState);
        }
        
        public RegistrationRequestResponse EndRequestRegistration(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegistrationRequestResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/GetRegistrationResultMobile", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegistrationResult GetRegistrationResultMobile(RegistrationRequestMobile info, int varSymbol) {
            object[] results = this.Invoke("GetRegistrationResultMobile", new object[] {
                        info,
                        varSymbol});
            return ((RegistrationResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRegistrationResultMobile(RegistrationRequestMobile info, int varSymbol, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegistrationResultMobile", new object[] {
                        info,
                        varSymbol}, callback, asyncState);
        }
        
        public RegistrationResult EndGetRegistrationResultMobile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegistrationResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/GetRegistrationResult", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegistrationResult GetRegistrationResult(string login, string pass, RegistrationRequest info, int varSymbol) {
            object[] results = this.Invoke("GetRegistrationResult", new object[] {
                        login,
                        pass,
                        info,
                        varSymbol});
            return ((RegistrationResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRegistrationResult(string login, string pass, RegistrationRequest info, int varSymbol, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegistrationResult", new object[] {
                        login,
                        pass,
                        info,
                        varSymbol}, callback, asyncState);
        }
        
        public RegistrationResult EndGetRegistrationResult(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegistrationResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms-posilac.example/SMSservice30/DejOdkazy", RequestNamespace="http://sms-posilac.example/SMSservice30", ResponseNamespace="http://sms-posilac.example/SMSservice30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Odkazy DejOdkazy() {
            object[] results = this.Invoke("DejOdkazy", new object[0]);
            return ((Odkazy)(results[0]));
        }
        
        public System.IAsyncResult BeginDejOdkazy(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DejOdkazy", new object[0], callback, asyncState);
        }
        
        public Odkazy EndDejOdkazy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Odkazy)(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.example/SMSservice30")]
    [System.Serializable()]
    public class PlacenaZprava {
        
        public StavOdeslaniZpravy Stav;
        
        public string ID;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.example/SMSservice30")]
    [System.Serializable()]
    public class Odkaz {
        
        public string Text;
        
        public string Url;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "3.2.0.5396")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sms-posilac.example/SMSservice30")]
    [System.Serializable()]
    public class Odkazy {
        
        public Odkaz Levy;
        
        public Odkaz Pravy;
    }
}
