/*
 * Checks the core classes by building operators, gateways and settings panels directly. The
 * message tests cover splitting into numbered parts and the part and character counts of each
 * gateway. Other tests cover choosing an operator and a gateway by number prefix and lookups in
 * collections that throw ArgumentException when nothing matches. The last test saves a gateway's
 * custom settings to a string and loads them back through the shared CustomSettings.Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using core;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        /// <summary>The paid gateway with its own limits, recording the parts it would send.</summary>
        class Zaznam : core.Zenrerel.CBranaPlacena
        {
            /// <summary>
            /// Collects each OdesilanaCast in order; the tests reuse one gateway, so they clear it
            /// before the next message.
            /// </summary>
            public List<string> Casti = new List<string>();
            public Zaznam() : base(new core.Zenrerel.COperatorZenrerel()) { }
            /// <summary>
            /// The BackgroundWorker is never touched, so the tests pass null. The loop stops only
            /// when the base class reports the whole message sent, so it relies on OnCastOdeslana
            /// to move on to the next part.
            /// </summary>
            public override bool Odesli(BackgroundWorker bgw)
            {
                while (!JeOdeslanoCele)
                {
                    Casti.Add(OdesilanaCast);
                    OnCastOdeslana();
                }
                return true;
            }
        }

        [Fact]
        public void ZpravaSeDeliNaCislovaneCasti()
        {
            Zaznam brana = new Zaznam();
            brana.Zprava = "Ahoj";
            brana.Odesli(null);
            // Even a message that fits in one part gets the "1/1 " prefix.
            Assert.Equal(new[] { "1/1 Ahoj" }, brana.Casti);

            // 170 characters: "1/2 " plus 156 characters makes a 160-character first part, and the
            // remaining 170 - 156 = 14 characters go to the second part.
            string text = new string('A', 150) + new string('B', 20);
            brana.Casti.Clear();
            brana.Zprava = text;
            brana.Odesli(null);
            Assert.Equal(new[] { "1/2 " + text.Substring(0, 156), "2/2 " + text.Substring(156) }, brana.Casti);
            // After the loop both displayed counters agree with the number of recorded parts.
            Assert.Equal(2, brana.PocetCastiZpravyZobraz);
            Assert.Equal(2, brana.OdeslanoCastiZobraz);

            // A last part that fits the upload only without its "1/3 " is cut once more.
            brana.Casti.Clear();
            // The first part takes 156 characters and 158 remain; "2/2 " plus 158 would be 162,
            // over 160, so three parts are expected.
            brana.Zprava = new string('C', 156 + 158);
            brana.Odesli(null);
            Assert.Equal(3, brana.Casti.Count);
            Assert.All(brana.Casti, c => Assert.True(c.Length <= 160, c));
        }

        [Fact]
        public void PocetZpravAZbyvajiciZnakyPodleBrany()
        {
            COperator zenrerel = new core.Zenrerel.COperatorZenrerel();
            CWebovaBrana placena = zenrerel.WeboveBrany.ItemByID(6);
            // From these numbers, gateway 6 holds 160 characters in one message (100 + 60) and 312
            // in two (200 + 112).
            Assert.Equal(1, placena.PocetZprav(100));
            Assert.Equal(60, placena.ZbyvaZnakuDoSMS(100));
            Assert.Equal(2, placena.PocetZprav(200));
            Assert.Equal(112, placena.ZbyvaZnakuDoSMS(200));
            Assert.Equal(0, placena.ZbyvaZnakuDoSMS(312));
            Assert.Equal(5, placena.MaxPocetZprav);
            // Five messages at most: 781 characters don't fit, and an empty text both give a count
            // of 0.
            Assert.Equal(0, placena.PocetZprav(781));
            Assert.Equal(0, placena.PocetZprav(0));

            CWebovaBrana bezDorucenky = zenrerel.WeboveBrany.ItemByID(13);
            // One message of this gateway holds 156 characters; 157 needs two.
            Assert.Equal(1, bezDorucenky.PocetZprav(156));
            Assert.Equal(2, bezDorucenky.PocetZprav(157));
            Assert.Equal(153 - 8, bezDorucenky.ZbyvaZnakuDoSMS(157));

            CWebovaBrana vodafone = new CZVodafone.CZVodafone().DefaultniBrana;
            // 161 characters need two messages, with 143 characters left.
            Assert.Equal(2, vodafone.PocetZprav(161));
            Assert.Equal(152 - 9, vodafone.ZbyvaZnakuDoSMS(161));
        }

        [Fact]
        public void OperatorABranaPodleCislaAPredvolby()
        {
            COperator vodafone = new CZVodafone.CZVodafone();
            // Numbers are matched by prefix: 608 and 777 belong to Vodafone, 602 doesn't.
            Assert.True(vodafone.JeMeCislo("608123456"));
            Assert.True(vodafone.JeMeCislo("777123456"));
            Assert.False(vodafone.JeMeCislo("602123456"));
            Assert.Equal(1, vodafone.DejBranu("777123456").ID);

            COperator tmobile = new SKTMobile.SKTMobile();
            Assert.True(tmobile.JeMeCislo("904123456"));
            Assert.False(tmobile.JeMeCislo("905123456"));
            Assert.Equal(8, tmobile.DejBranu("904123456").ID);

            // Prefixes may be separated by ';' or ',' with spaces around them. Empty entries match
            // nothing, and null leaves no prefix at all.
            tmobile.Prefixy = "601; 602,603";
            Assert.True(tmobile.JeMeCislo("602000000"));
            Assert.False(tmobile.JeMeCislo("604000000"));
            tmobile.Prefixy = "601;;602,";
            Assert.False(tmobile.JeMeCislo("604000000"));
            tmobile.Prefixy = null;
            Assert.False(tmobile.JeMeCislo("602000000"));

            // The Slovak paid operator lists its gateways 14 and 15 in that order.
            Assert.Equal(new[] { 14, 15 }, new SKPlaceneBrany.COperatorZenrerel().WeboveBrany.Select(b => b.ID));
            Assert.Equal("+421", new SKPlaceneBrany.COperatorZenrerel().Zeme.Kod);
        }

        [Fact]
        public void HledaniVKolekcichBezVysledkuVyhodiVyjimku()
        {
            COperatorCollection operatori = new COperatorCollection();
            operatori.Add(new CZVodafone.CZVodafone());
            operatori.Add(new SKTMobile.SKTMobile());
            Assert.True(operatori.Contains(5));
            Assert.Equal("T-Mobile", operatori.ItemByID(5).Nazev);
            Assert.False(operatori.Contains(4));
            Assert.Throws<ArgumentException>(() => operatori.ItemByID(4));

            // Index 0 is Vodafone, and gateway 8 belongs to T-Mobile, so the lookup throws.
            Assert.Throws<ArgumentException>(() => operatori[0].WeboveBrany.ItemByID(8));

            CZemeCollection zeme = new CZemeCollection();
            zeme.Add(new CZeme("+420", "CZ"));
            Assert.Equal("CZ", zeme.ZemePodleKodu("+420").ZkratkaNazvu);
            Assert.Throws<ArgumentException>(() => zeme.ZemePodleKodu("+421"));
        }

        [Fact]
        public void VlastniNastaveniBranyPrejdeRetezcemZpet()
        {
            // The constructors are called only for their side effect: the lookups below expect the
            // gateways' settings panels to be in CustomSettings.Instance after them.
            new CZVodafone.CZVodafone();
            new CZSMSSluzba.CBranaSMSSluzba(null);
            CGateCustomSettings panel = CustomSettings.Instance[typeof(CZVodafone.CBranaVodafoneFree)];
            Assert.True(CustomSettings.Instance.Contains(typeof(CZSMSSluzba.CBranaSMSSluzba)));

            // Single requires the panel's GUI to have exactly one TextBox, the sender field.
            TextBox odesilatel = panel.GUI.Controls.OfType<TextBox>().Single();
            // The value mixes spaces, '&', '=' and Czech letters, all of which must come back
            // unchanged from the saved string.
            odesilatel.Text = "777 & 1=2 čž";
            CustomSettings.Instance.Save();
            string ulozeno = panel.CustomSettings;

            // After Reset, Load() fills the GUI with empty settings.
            CustomSettings.Instance.Reset();
            panel.Load();
            Assert.Equal("", odesilatel.Text);

            panel.Load(ulozeno);
            panel.Load();
            Assert.Equal("777 & 1=2 čž", odesilatel.Text);

            // Load(null) keeps the settings loaded before.
            panel.Load(null);
            panel.Load();
            Assert.Equal("777 & 1=2 čž", odesilatel.Text);
        }
    }
}
