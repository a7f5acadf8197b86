/*
 * Sets the type attribute of the first configSections/section element in SMSposilac.exe.config,
 * both beside the running executable and in the user's VirtualStore copy, saving each in place and
 * skipping missing files with a console message.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace UpdateConfig15 {
    class Program {
        static void Main(string[] args) {
            string sPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
            UpravConfig(System.IO.Path.Combine(sPath, "SMSposilac.exe.config"));
            //VirtualStore
            sPath = sPath.Substring(sPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
            UpravConfig(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\VirtualStore\\Program Files\\", sPath), "SMSposilac.exe.config"));

        }
        static void UpravConfig(string filename) {
            if (!File.Exists(filename)) {
                Console.WriteLine("nenalezen: " + filename);
                return;
            }



            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // No resolver, so loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(filename);
            System.Xml.XmlNode node = doc.DocumentElement.SelectSingleNode("configSections/section");
            node.Attributes["type"].Value = "config.CPersonalSection, config, Culture=neutral, PublicKeyToken=65e3bf027e234d4c";
            doc.Save(filename);

        }

    }
}
