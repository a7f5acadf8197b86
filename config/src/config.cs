/*
 * Defines the typed schema that the .NET configuration system reads from and writes to the
 * application's config file. At the root is a section holding window layout, remembered login and
 * startup options, plus a keyed collection of per-user settings. Each user element holds its own
 * messaging, notification, contact-list and display preferences. It also nests two keyed
 * collections: operators, each with a default gate ID, and gates, each with a login, a password
 * and optional custom settings. Every property reads and writes through the base
 * ConfigurationElement indexer under the name given in its ConfigurationProperty attribute, so the
 * string in the attribute, the getter and the setter must stay identical. When loading, each
 * collection builds its empty elements through CreateNewElement and keys them by operator ID, gate
 * ID or user name, and its Remove methods look entries up by that key.
 */
using System;
using System.Configuration;
using System.Drawing;

namespace config
{
    /// <summary>
    /// Maps one operator entry: an operator ID paired with the ID of the gate used by default for
    /// it. The operator ID is also the key under which COperatorSettingsCollection stores the
    /// entry.
    /// </summary>
    public class COperatorSettings : ConfigurationElement
    {
        /// <summary>
        /// The parameterless constructor is needed because
        /// COperatorSettingsCollection.CreateNewElement builds empty instances, which the
        /// configuration system then fills from the file.
        /// </summary>
        public COperatorSettings()
        {
        }

        /// <summary>
        /// Both values go through the property setters, so they land in the same indexer storage
        /// that loading from the file uses.
        /// </summary>
        public COperatorSettings(int operatorID, int defGateID)
        {
            OperatorID = operatorID;
            DefGateID = defGateID;
        }

        [ConfigurationProperty("id")]
        public int OperatorID
        {
            get { return (int)this["id"]; }
            set { this["id"] = value; }
        }

        [ConfigurationProperty("defaultgate")]
        public int DefGateID
        {
            get { return (int)this["defaultgate"]; }
            set { this["defaultgate"] = value; }
        }
    }

    /// <summary>
    /// Maps one gate entry. GateID is the collection key, and the login and password are kept as
    /// ordinary string attributes beside it.
    /// </summary>
    public class CWebGateSettings : ConfigurationElement
    {
        public CWebGateSettings() : base() { }

        /// <summary>
        /// Sets the ID and credentials through the properties, leaving CustomSettings at its
        /// declared default of null.
        /// </summary>
        public CWebGateSettings(int gateID, string login, string pass)
        {
            GateID = gateID;
            Login = login;
            Pass = pass;
        }

        /// <summary>
        /// Chains to the three-argument constructor first, so the ID and credentials are in place
        /// before CustomSettings is set.
        /// </summary>
        public CWebGateSettings(int gateID, string login, string pass, string settings)
            : this(gateID, login, pass)
        {
            this.CustomSettings = settings;
        }

        [ConfigurationProperty("id")]
        public int GateID
        {
            get { return (int)this["id"]; }
            set { this["id"] = value; }
        }

        [ConfigurationProperty("login")]
        public string Login
        {
            get { return (string)this["login"]; }
            set { this["login"] = value; }
        }

        [ConfigurationProperty("pass")]
        public string Pass
        {
            get { return (string)this["pass"]; }
            set { this["pass"] = value; }
        }

        /// <summary>
        /// vlastni nastaveni pro danou branu - obvykle chovani vyzaduje programovy zasah, takze se nenastavuje
        /// </summary>
        [ConfigurationProperty("customSettings", IsRequired=false, DefaultValue=null)]
        public string CustomSettings
        {
            get
            {
                // Returns null when the attribute is absent from the file, matching
                // DefaultValue=null.
                return (string)this["customSettings"];
            }
            set
            {
                this["customSettings"] = value;
            }
        }
    }

    /// <summary>
    /// Keyed collection of operator entries. GetElementKey supplies the boxed OperatorID as the
    /// key, so two entries with the same ID count as the same element to the base class.
    /// </summary>
    [ConfigurationCollection(typeof(COperatorSettings))]
    public class COperatorSettingsCollection : ConfigurationElementCollection
    {
        public COperatorSettingsCollection()
        { }

        protected override string ElementName
        {
            get
            {
                return "operator";
            }
        }

        /// <summary>
        /// Positional access. The setter replaces the entry at that position by removing the old
        /// one first and inserting the new one at the same index, so the order of the other entries
        /// is kept.
        /// </summary>
        public COperatorSettings this[int index]
        {
            get
            {
                return (COperatorSettings)BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index,value);
            }
        }

        /// <summary>
        /// A null argument is ignored. Anything else goes straight to BaseAdd, which decides how an
        /// OperatorID that is already present is handled.
        /// </summary>
        public void Add(COperatorSettings opSett)
        {
            if (opSett != null)
                BaseAdd(opSett);
        }

        public void Clear()
        { BaseClear(); }

        /// <summary>
        /// Removes by key, so the argument is an operator ID, not a position. The int is boxed and
        /// compared with the keys produced by GetElementKey.
        /// </summary>
        public void Remove(int operatorID)
        { BaseRemove(operatorID); }

        /// <summary>
        /// Called by the configuration system for each operator element it reads, before that
        /// element's attributes are filled in.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new COperatorSettings();
        }

        /// <summary>
        /// The cast expects every element to come from CreateNewElement or Add, and so to be a
        /// COperatorSettings.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((COperatorSettings)element).OperatorID;
        }
    }

    /// <summary>
    /// Follows the same pattern as COperatorSettingsCollection, keyed by GateID instead, except
    /// that Add here absorbs errors.
    /// </summary>
    [ConfigurationCollection(typeof(CWebGateSettings))]
    public sealed class CWebGateSettingsCollection : ConfigurationElementCollection
    {

        public CWebGateSettingsCollection()
        { }

        protected override string ElementName
        {
            get
            {
                return "gate";
            }
        }

        public CWebGateSettings this[int index]
        {
            get
            {
                return (CWebGateSettings)BaseGet(index);
            }
            // Replaces in place like the operator collection: it removes the old entry at the
            // index, then inserts the new one at that same index.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// A null argument is ignored. Any exception BaseAdd throws, for example for a GateID that
        /// is already present, is caught and dropped, so the call returns normally whether or not
        /// the gate was added.
        /// </summary>
        public void Add(CWebGateSettings gateSett)
        {
            if (gateSett != null)
                try
                {
                    BaseAdd(gateSett);
                }
                catch (Exception)
                {
                }
        }

        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// Removes by gate ID key, not by position.
        /// </summary>
        public void Remove(int gateID)
        {
            BaseRemove(gateID);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CWebGateSettings();
        }

        /// <summary>
        /// The gate ID is the key used by Remove and by the base class for duplicate detection.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((CWebGateSettings)element).GateID;
        }
    }

    /// <summary>
    /// Holds one user's stored preferences, keyed by UserName within CUserSettingsCollection, with
    /// the user's operator and gate collections nested inside.
    /// </summary>
    [Serializable()]
    public class CUserSettings : ConfigurationElement
    {
        public CUserSettings()
        {   }

        /// <summary>
        /// Chains to the parameterless constructor and then sets only the name; every other
        /// property reads its DefaultValue until it is set.
        /// </summary>
        public CUserSettings(string userName)
            :this()
        {
            this.UserName = userName;
        }

        /// <summary>
        /// The name is also the collection key, so two users with the same name collide in
        /// CUserSettingsCollection.
        /// </summary>
        [ConfigurationProperty("name", DefaultValue = "defaultuser", IsRequired = true)]
        public string UserName
        {
            get
            {
                return (string)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("pass", DefaultValue = "", IsRequired = false)]
        public string Password
        {
            get
            {
                return (string)this["pass"];
            }
            set
            {
                this["pass"] = value;
            }
        }

        /// <summary>
        /// Required even though a default is declared: a user element read from the file without
        /// this attribute fails to load with a configuration error instead of taking false. The
        /// default applies to elements created in code.
        /// </summary>
        [ConfigurationProperty("syncOutlook", DefaultValue = false, IsRequired = true)]
        public bool SyncOutlook
        {
            get
            {
                return (bool)this["syncOutlook"];
            }
            set
            {
                this["syncOutlook"] = value;
            }
        }

        [ConfigurationProperty("outlookReadMobileOnly", DefaultValue = false, IsRequired = true)]
        public bool OutlookReadMobileOnly
        {
            get
            {
                return (bool)this["outlookReadMobileOnly"];
            }
            set
            {
                this["outlookReadMobileOnly"] = value;
            }
        }

        /// <summary>
        /// Still mapped to its attribute, so a file that carries showNotifyAllways loads without an
        /// unrecognized-attribute error. The Obsolete mark only warns code that uses the property.
        /// </summary>
        [ConfigurationProperty("showNotifyAllways", DefaultValue = true, IsRequired = false)]
        [Obsolete("Použij NotifyPopupXXX a NotifyZvukXXX")]
        public bool ShowNotifyAllways
        {
            get
            {
                return (bool)this["showNotifyAllways"];
            }
            set
            {
                this["showNotifyAllways"] = value;
            }
        }

        /// <summary>
        /// Mapped for the same reason as ShowNotifyAllways: older files that carry zvukyPovoleny
        /// still load.
        /// </summary>
        [ConfigurationProperty("zvukyPovoleny", DefaultValue = true, IsRequired = false)]
        [Obsolete("Použij NotifyPopupXXX a NotifyZvukXXX")]
        public bool ZvukyPovoleny
        {
            get
            {
                return (bool)this["zvukyPovoleny"];
            }
            set
            {
                this["zvukyPovoleny"] = value;
            }
        }

        /// <summary>
        /// The four popup options default to 3 and the four sound options below default to 2. Each
        /// byte is stored as given, with no range check here.
        /// </summary>
        [ConfigurationProperty("notifyPopupZpravaOdeslana", DefaultValue = (byte)3, IsRequired = false)]
        public byte NotifyPopupZpravaOdeslana
        {
            get
            {
                return (byte)this["notifyPopupZpravaOdeslana"];
            }
            set
            {
                this["notifyPopupZpravaOdeslana"] = value;
            }
        }

        [ConfigurationProperty("notifyPopupZpravaDorucena", DefaultValue = (byte)3, IsRequired = false)]
        public byte NotifyPopupZpravaDorucena
        {
            get
            {
                return (byte)this["notifyPopupZpravaDorucena"];
            }
            set
            {
                this["notifyPopupZpravaDorucena"] = value;
            }
        }

        [ConfigurationProperty("notifyPopupZpravaPozastavena", DefaultValue = (byte)3, IsRequired = false)]
        public byte NotifyPopupZpravaPozastavena
        {
            get
            {
                return (byte)this["notifyPopupZpravaPozastavena"];
            }
            set
            {
                this["notifyPopupZpravaPozastavena"] = value;
            }
        }

        [ConfigurationProperty("notifyPopupPrijataOdpoved", DefaultValue = (byte)3, IsRequired = false)]
        public byte NotifyPopupPrijataOdpoved
        {
            get
            {
                return (byte)this["notifyPopupPrijataOdpoved"];
            }
            set
            {
                this["notifyPopupPrijataOdpoved"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukZpravaOdeslana", DefaultValue = (byte)2, IsRequired = false)]
        public byte NotifyZvukZpravaOdeslana
        {
            get
            {
                return (byte)this["notifyZvukZpravaOdeslana"];
            }
            set
            {
                this["notifyZvukZpravaOdeslana"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukZpravaDorucena", DefaultValue = (byte)2, IsRequired = false)]
        public byte NotifyZvukZpravaDorucena
        {
            get
            {
                return (byte)this["notifyZvukZpravaDorucena"];
            }
            set
            {
                this["notifyZvukZpravaDorucena"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukZpravaPozastavena", DefaultValue = (byte)2, IsRequired = false)]
        public byte NotifyZvukZpravaPozastavena
        {
            get
            {
                return (byte)this["notifyZvukZpravaPozastavena"];
            }
            set
            {
                this["notifyZvukZpravaPozastavena"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukPrijataOdpoved", DefaultValue = (byte)2, IsRequired = false)]
        public byte NotifyZvukPrijataOdpoved
        {
            get
            {
                return (byte)this["notifyZvukPrijataOdpoved"];
            }
            set
            {
                this["notifyZvukPrijataOdpoved"] = value;
            }
        }

        /// <summary>
        /// The four sound defaults are bare file names with no directory part.
        /// </summary>
        [ConfigurationProperty("notifyZvukCestaZpravaOdeslana", DefaultValue = "sms-odeslana.wav", IsRequired = false)]
        public string NotifyZvukCestaZpravaOdeslana
        {
            get
            {
                return (string)this["notifyZvukCestaZpravaOdeslana"];
            }
            set
            {
                this["notifyZvukCestaZpravaOdeslana"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukCestaZpravaDorucena", DefaultValue = "sms-dorucena.wav", IsRequired = false)]
        public string NotifyZvukCestaZpravaDorucena
        {
            get
            {
                return (string)this["notifyZvukCestaZpravaDorucena"];
            }
            set
            {
                this["notifyZvukCestaZpravaDorucena"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukCestaZpravaPozastavena", DefaultValue = "sms-pozastavena.wav", IsRequired = false)]
        public string NotifyZvukCestaZpravaPozastavena
        {
            get
            {
                return (string)this["notifyZvukCestaZpravaPozastavena"];
            }
            set
            {
                this["notifyZvukCestaZpravaPozastavena"] = value;
            }
        }

        [ConfigurationProperty("notifyZvukCestaPrijataOdpoved", DefaultValue = "odpoved-prijata.wav", IsRequired = false)]
        public string NotifyZvukCestaPrijataOdpoved
        {
            get
            {
                return (string)this["notifyZvukCestaPrijataOdpoved"];
            }
            set
            {
                this["notifyZvukCestaPrijataOdpoved"] = value;
            }
        }

        /// <summary>
        /// Required, so a stored user element must carry clistsortby; "Nick" is the value for users
        /// created in code.
        /// </summary>
        [ConfigurationProperty("clistsortby", DefaultValue = "Nick", IsRequired = true)]
        public string CListSortBy
        {
            get
            {
                return (string)this["clistsortby"];
            }
            set
            {
                this["clistsortby"] = value;
            }
        }

        [ConfigurationProperty("clistShowGroup", DefaultValue = "", IsRequired = false)]
        public string CListShowGroup
        {
            get
            {
                return (string)this["clistShowGroup"];
            }
            set
            {
                this["clistShowGroup"] = value;
            }
        }

        [ConfigurationProperty("showContactGroupIcon", DefaultValue = false, IsRequired = false)]
        public bool ShowContactGroupIcon
        {
            get
            {
                return (bool)this["showContactGroupIcon"];
            }
            set
            {
                this["showContactGroupIcon"] = value;
            }
        }

        [ConfigurationProperty("showContactOperatorIcon", DefaultValue = false, IsRequired = false)]
        public bool ShowContactOperatorIcon
        {
            get
            {
                return (bool)this["showContactOperatorIcon"];
            }
            set
            {
                this["showContactOperatorIcon"] = value;
            }
        }

        [ConfigurationProperty("showContactTypeIcon", DefaultValue = false, IsRequired = false)]
        public bool ShowContactTypeIcon
        {
            get
            {
                return (bool)this["showContactTypeIcon"];
            }
            set
            {
                this["showContactTypeIcon"] = value;
            }
        }

        [ConfigurationProperty("loadICQStatus", DefaultValue = true, IsRequired = false)]
        public bool LoadICQStatus
        {
            get
            {
                return (bool)this["loadICQStatus"];
            }
            set
            {
                this["loadICQStatus"] = value;
            }
        }

        [ConfigurationProperty("loadSkypeStatus", DefaultValue = true, IsRequired = false)]
        public bool LoadSkypeStatus
        {
            get
            {
                return (bool)this["loadSkypeStatus"];
            }
            set
            {
                this["loadSkypeStatus"] = value;
            }
        }

        [ConfigurationProperty("loadXChatStatus", DefaultValue = true, IsRequired = false)]
        public bool LoadXChatStatus
        {
            get
            {
                return (bool)this["loadXChatStatus"];
            }
            set
            {
                this["loadXChatStatus"] = value;
            }
        }

        [ConfigurationProperty("icqAction", DefaultValue = "Message", IsRequired = false)]
        public string ICQAction
        {
            get
            {
                return (string)this["icqAction"];
            }
            set
            {
                this["icqAction"] = value;
            }
        }

        [ConfigurationProperty("skypeAction", DefaultValue = "call", IsRequired = false)]
        public string SkypeAction
        {
            get
            {
                return (string)this["skypeAction"];
            }
            set
            {
                this["skypeAction"] = value;
            }
        }

        /// <summary>
        /// The property name is spelled differently from its attribute "mirandaCompatibility". Only
        /// the attribute string decides what is read from and written to the file.
        /// </summary>
        [ConfigurationProperty("mirandaCompatibility", DefaultValue = false, IsRequired = false)]
        public bool MirandaCompability
        {
            get { return (bool)this["mirandaCompatibility"]; }
            set { this["mirandaCompatibility"] = value; }
        }

        /// <summary>
        /// An int setting defaulting to 10; nothing in this class bounds it.
        /// </summary>
        [ConfigurationProperty("badSendAttemps", DefaultValue = 10, IsRequired = false)]
        public int BadSendAttemps
        {
            get { return (int)this["badSendAttemps"]; }
            set { this["badSendAttemps"] = value; }
        }

        [ConfigurationProperty("clearTargetsOnSend", DefaultValue=false, IsRequired = false)]
        public bool ClearTargetsOnSend
        {
            get { return (bool)this["clearTargetsOnSend"]; }
            set { this["clearTargetsOnSend"] = value; }
        }

        [ConfigurationProperty("saveMessagesOnLogout", DefaultValue = true, IsRequired = false)]
        public bool SaveMessagesOnLogout
        {
            get { return (bool)this["saveMessagesOnLogout"]; }
            set { this["saveMessagesOnLogout"] = value; }
        }

        [ConfigurationProperty("showSmilies", DefaultValue = true, IsRequired = false)]
        public bool ShowSmilies
        {
            get { return (bool)this["showSmilies"]; }
            set { this["showSmilies"] = value; }
        }

        [ConfigurationProperty("signature", DefaultValue = "", IsRequired = false)]
        public string Signature
        {
            get { return (string)this["signature"]; }
            set { this["signature"] = value; }
        }

        /// <summary>
        /// The getter never returns null: when no font is stored it substitutes
        /// SystemFonts.DefaultFont. That substitute is not written back, so the stored value stays
        /// null until the setter is used.
        /// </summary>
        [ConfigurationProperty("font", DefaultValue = null, IsRequired = false)]
        public Font Font
        {
            get
            {
                Font result = (Font)this["font"];
                if (result == null)
                    result = SystemFonts.DefaultFont;
                return result;
            }
            set { this["font"] = value; }
        }

        /// <summary>
        /// Exposes the templates as an array by splitting one stored string on the 'ˇ' character
        /// and joining with it on write. For example, a stored "Aˇb c" reads as ["A", "b c"]. The
        /// empty default reads as [""] (one empty string), not as an empty array, and writing an
        /// empty array stores "" and so also reads back as [""]. A template that itself contains
        /// 'ˇ' comes back as two entries, and assigning null throws because String.Join rejects a
        /// null array.
        /// </summary>
        public string[] Sablony
        {
            get { return this.SablonyInner.Split(new char[] { 'ˇ' }) ; }
            set { this.SablonyInner = String.Join("ˇ", value); }
        }

        /// <summary>
        /// Backing storage for Sablony under the attribute "sablony". It is private and is reached
        /// from outside only through the array property.
        /// </summary>
        [ConfigurationProperty("sablony", IsRequired = false, DefaultValue = "")]
        private string SablonyInner
        {
            get{ return (string)this["sablony"]; }
            set { this["sablony"] = value; }
        }

        /// <summary>
        /// Defaults to true.
        /// </summary>
        [ConfigurationProperty("clearBeforeInsertingTemplate", DefaultValue = true, IsRequired = false)]
        public bool ClearBeforeInsertingTemplate
        {
            get { return (bool)this["clearBeforeInsertingTemplate"]; }
            set { this["clearBeforeInsertingTemplate"] = value; }
        }

        [ConfigurationProperty("zabarvovatZpravy", DefaultValue = true, IsRequired = false)]
        public bool ZabarvovatZpravy
        {
            get { return (bool)this["zabarvovatZpravy"]; }
            set { this["zabarvovatZpravy"] = value; }
        }

        /// <summary>
        /// DefaultValue null means no colour is stored. The getter turns that null into Color.Empty
        /// before unboxing, because casting null to the Color struct would throw.
        /// </summary>
        [ConfigurationProperty("barvaZpravy1", DefaultValue = null, IsRequired = false)]
        public Color BarvaZpravy1
        {
            get { return (Color)(this["barvaZpravy1"] ?? Color.Empty); }
            set { this["barvaZpravy1"] = value; }
        }

        /// <summary>
        /// Same null-to-Color.Empty handling as BarvaZpravy1.
        /// </summary>
        [ConfigurationProperty("barvaZpravy2", DefaultValue = null, IsRequired = false)]
        public Color BarvaZpravy2
        {
            get { return (Color)(this["barvaZpravy2"] ?? Color.Empty); }
            set { this["barvaZpravy2"] = value; }
        }

        [ConfigurationProperty("diakritikuOdebiratPrubezne", DefaultValue = true, IsRequired = false)]
        public bool DiakritikuOdebiratPrubezne
        {
            get { return (bool)this["diakritikuOdebiratPrubezne"]; }
            set { this["diakritikuOdebiratPrubezne"] = value; }
        }

        /// <summary>
        /// Nested child collections keyed by operator ID here and by gate ID below. Both are marked
        /// required within each user element.
        /// </summary>
        [ConfigurationProperty("operators", IsRequired = true)]
        public COperatorSettingsCollection Operators
        {
            get { return (COperatorSettingsCollection)this["operators"]; }
            set { this["operators"] = value; }
        }

        [ConfigurationProperty("gates", IsRequired = true)]
        public CWebGateSettingsCollection Gates
        {
            get { return (CWebGateSettingsCollection)this["gates"]; }
            set { this["gates"] = value; }
        }
    }

    /// <summary>
    /// Collection of users keyed by UserName, with both a positional indexer and a by-name indexer.
    /// </summary>
    [ConfigurationCollection(typeof(CUserSettings))]
    public class CUserSettingsCollection : ConfigurationElementCollection
    {
        public CUserSettingsCollection()
        { }

        protected override string ElementName
        {
            get
            {
                return "user";
            }
        }

        public CUserSettings this[int index]
        {
            get
            {
                return (CUserSettings)BaseGet(index);
            }
            // Replaces the entry at the given position and keeps the order of the other entries.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// The 'new' modifier hides the protected ConfigurationElement indexer that takes a
        /// property name. Inside this class, a string index therefore means a user name, not an
        /// attribute.
        /// </summary>
        public new CUserSettings this[string name]
        {
            get
            {
                return (CUserSettings)BaseGet(name);
            }
            set
            {
                // The default insertion point is the end, so a name not yet present appends the
                // user.
                int index = Count;
                // For an existing name, the replacement goes where the old entry stood. Example:
                // with users a, b, c, setting this["b"] = x finds index 1, removes b and inserts x
                // at 1, giving a, x, c; setting this["d"] = y uses index 3 and appends.
                if (BaseGet(name) != null)
                {
                    index = BaseIndexOf(BaseGet(name));
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// A null argument is ignored; otherwise BaseAdd handles a user name that is already
        /// present.
        /// </summary>
        public void Add(CUserSettings userSett)
        {
            if (userSett != null)
                BaseAdd(userSett);
        }

        public void Clear()
        { BaseClear(); }

        /// <summary>
        /// Removes by user-name key; position plays no part.
        /// </summary>
        public void Remove(string name)
        { BaseRemove(name); }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CUserSettings();
        }

        /// <summary>
        /// The user name is the key that the string indexer and Remove look up.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((CUserSettings)element).UserName;
        }
    }

    /// <summary>
    /// The root section: window geometry, remembered login, startup options, and the Users
    /// collection.
    /// </summary>
    public class CPersonalSection : ConfigurationSection
    {
        public CPersonalSection()
        {  }

        /// <summary>
        /// Window position and size default to 10, 10 and 694 by 507, and the contacts splitter
        /// position to 504. None of these are range-checked.
        /// </summary>
        [ConfigurationProperty("windowTop", DefaultValue = 10, IsRequired = false)]
        public int WindowTop
        {
            get
            {
                return (int)this["windowTop"];
            }
            set
            {
                this["windowTop"] = value;
            }
        }

        [ConfigurationProperty("windowLeft", DefaultValue = 10, IsRequired = false)]
        public int WindowLeft
        {
            get
            {
                return (int)this["windowLeft"];
            }
            set
            {
                this["windowLeft"] = value;
            }
        }

        [ConfigurationProperty("windowWidth", DefaultValue = 694, IsRequired = false)]
        public int WindowWidth
        {
            get
            {
                return (int)this["windowWidth"];
            }
            set
            {
                this["windowWidth"] = value;
            }
        }

        [ConfigurationProperty("windowHeight", DefaultValue = 507, IsRequired = false)]
        public int WindowHeight
        {
            get
            {
                return (int)this["windowHeight"];
            }
            set
            {
                this["windowHeight"] = value;
            }
        }

        [ConfigurationProperty("splitterContactsPosition", DefaultValue = 504, IsRequired = false)]
        public int SplitterContactsPosition
        {
            get
            {
                return (int)this["splitterContactsPosition"];
            }
            set
            {
                this["splitterContactsPosition"] = value;
            }
        }

        /// <summary>
        /// LastUserName and AutoLoginUser both default to an empty string when absent.
        /// </summary>
        [ConfigurationProperty("lastusername", DefaultValue = "")]
        public string LastUserName
        {
            get
            {
                return (string)this["lastusername"];
            }
            set
            {
                this["lastusername"] = value;
            }
        }

        [ConfigurationProperty("autoLoginUser", DefaultValue = "", IsRequired = false)]
        public string AutoLoginUser
        {
            get
            {
                return (string)this["autoLoginUser"];
            }
            set
            {
                this["autoLoginUser"] = value;
            }
        }

        /// <summary>
        /// Still mapped to its attribute, so a file carrying lastuserpass loads without an
        /// unrecognized-attribute error.
        /// </summary>
        [Obsolete("Tuto property smazat, pokud to nezpusobi nekompatibilitu se starym app.config")]
        [ConfigurationProperty("lastuserpass", DefaultValue = "")]
        public string LastUserPass
        {
            get
            {
                return (string)this["lastuserpass"];
            }
            set
            {
                this["lastuserpass"] = value;
            }
        }

        [ConfigurationProperty("checkUpdatesOnStartup", DefaultValue = true, IsRequired = false)]
        public bool CheckUpdatesOnStartup
        {
            get
            {
                return (bool)this["checkUpdatesOnStartup"];
            }
            set
            {
                this["checkUpdatesOnStartup"] = value;
            }
        }

        [ConfigurationProperty("startMinimized", DefaultValue = false, IsRequired = false)]
        public bool StartMinimized
        {
            get
            {
                return (bool)this["startMinimized"];
            }
            set
            {
                this["startMinimized"] = value;
            }
        }

        /// <summary>
        /// Mapped for the same reason as LastUserPass: files that carry downloadUpdatesOnStartup
        /// still load.
        /// </summary>
        [Obsolete("Tuto property smazat, pokud to nezpusobi nekompatibilitu se starym app.config")]
        [ConfigurationProperty("downloadUpdatesOnStartup", DefaultValue = true, IsRequired = false)]
        public bool DownloadUpdatesOnStartup
        {
            get
            {
                return (bool)this["downloadUpdatesOnStartup"];
            }
            set
            {
                this["downloadUpdatesOnStartup"] = value;
            }
        }

        /// <summary>
        /// Unlike the operators and gates inside each user, the users collection is not marked
        /// required.
        /// </summary>
        [ConfigurationProperty("users")]
        public CUserSettingsCollection Users
        {
            get
            {
                return (CUserSettingsCollection)this["users"];
            }
            set
            {
                this["users"] = value;
            }
        }

    }
}
