/*
 * Runs UpdateConfig15.exe under mono in a temporary folder and checks what it does. With
 * SMSposilac.exe.config beside it, the personal section's type gets a full assembly name with its
 * public key token. The section itself stays, and configs missing elsewhere, including a
 * VirtualStore path, are reported. Without that config, the missing file beside it is reported.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class UpdateConfig15Tests
    {
        /// <summary>
        /// The tool is copied into the folder it then runs in, and it must exit with 0.
        /// </summary>
        static string Spust(string slozka)
        {
            File.Copy(Path.Combine(Program.Dir, "UpdateConfig15.exe"), Path.Combine(slozka, "UpdateConfig15.exe"));
            ProcessStartInfo psi = new ProcessStartInfo("mono", "UpdateConfig15.exe")
            {
                WorkingDirectory = slozka,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process p = Process.Start(psi))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot stall the
                // child.
                string vystup = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return vystup;
            }
        }

        [Fact]
        public void PrepiseTypSekceVConfiguVedleSebe()
        {
            string slozka = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string config = Path.Combine(slozka, "SMSposilac.exe.config");
            File.WriteAllText(config, "<configuration><configSections><section name=\"personal\" type=\"config.CPersonalSection, config\" /></configSections><personal /></configuration>");

            string vystup = Spust(slozka);

            Assert.Contains("type=\"config.CPersonalSection, config, Culture=neutral, PublicKeyToken=65e3bf027e234d4c\"", File.ReadAllText(config));
            Assert.Contains("<personal />", File.ReadAllText(config));
            // The file beside the tool is found, while the other locations are still reported as
            // missing.
            Assert.DoesNotContain("nenalezen: " + config, vystup);
            Assert.Contains("nenalezen: ", vystup);
            Assert.Contains("VirtualStore", vystup);
        }

        [Fact]
        public void ChybejiciConfigOhlasi()
        {
            string slozka = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string vystup = Spust(slozka);
            Assert.Contains("nenalezen: " + Path.Combine(slozka, "SMSposilac.exe.config"), vystup);
        }
    }
}
