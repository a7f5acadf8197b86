/*
 * Stand-in for the SMS web service's storage (not part of the program): what the stand-in keeps per
 * account (groups, contacts with photos, credit, paid messages and their replies, send
 * statistics), written as one XML file per account in the stub's data folder so it survives a
 * restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Stubs
{
    public class StavUctu
    {
        /// <summary>Last ID given to a group or contact of the account (IDs are > 0).</summary>
        public int PosledniID;
        public decimal Kredit;
        public List<Skupina> Skupiny = new List<Skupina>();
        public List<Kontakt> Kontakty = new List<Kontakt>();
        public List<Zprava> Zpravy = new List<Zprava>();
        public List<Statistika> Statistiky = new List<Statistika>();

        public static StavUctu Nacti(string soubor)
        {
            // A new account has one group: the program's group dialogs expect at least one.
            if (!File.Exists(soubor))
                return new StavUctu() { PosledniID = 1, Skupiny = { new Skupina() { ID = 1, Nazev = "Kontakty" } } };
            using (FileStream fs = File.OpenRead(soubor))
                return (StavUctu)new XmlSerializer(typeof(StavUctu)).Deserialize(fs);
        }

        public void Uloz(string soubor)
        {
            string docasny = soubor + ".tmp";
            using (FileStream fs = File.Create(docasny))
                new XmlSerializer(typeof(StavUctu)).Serialize(fs, this);
            File.Delete(soubor);
            File.Move(docasny, soubor);
        }
    }

    public class Skupina
    {
        public int ID;
        public string Nazev;
        public int IconIndex;
    }

    public class Kontakt
    {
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
        /// <summary>Photo as sent by UpdateFoto (base64); null when the contact has none.</summary>
        public string Foto;
    }

    /// <summary>A paid message the service took for sending.</summary>
    public class Zprava
    {
        public string ID;
        public string Prijemce;
        public string Text;
        public bool SDorucenkou;
        public decimal Cena;
        public DateTime Odeslano;
        /// <summary>Delivery queries answered "not yet" so far.</summary>
        public int Dotazu;
        public List<Odpoved> Odpovedi = new List<Odpoved>();
    }

    /// <summary>A reply the phone network (POST /odpoved) delivered for a message.</summary>
    public class Odpoved
    {
        public string ID;
        public string Odesilatel;
        public string Text;
        public DateTime Datum;
    }

    public class Statistika
    {
        public int BranaID;
        public int Pocet;
    }
}
