using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RalriLio.Office.WordAddin.PDF;
using RalriLio.Office.WordAddin.PDF.mapping;
using Xunit;

namespace RalriLio.Office.WordAddin.Tests
{
    public class ProfileTests
    {
        private static Profile WithLogoAndMapping(string path, bool mappingActive)
        {
            Profile profile = new Profile { SavePath = path, MappingActive = mappingActive, FaxBetreffPrefix = "FAX:" };
            profile.Logos.Add(new Logo { Bezeichnung = "Kopf", Path = "kopf.png", Auftreten = SeitenPosition.ErsteSeite, Left = 12.5f, Top = 8, Width = 40, Height = 0 });
            profile.ProfileMappings.Add(new ProfileMapping { Keyword = "Kunde A", FilePath = "kunde.ppw", Type = ProfileMapping.MappingType.PPAuftragsgruppe });
            return profile;
        }

        [Fact]
        public void XmlKeepsLogosAndKeepsMappingsOnlyWhenMappingIsActive()
        {
            using (new DefaultSettings())
            {
                MainController.Instance.Settings.Sprache = "de";
                string folder = TestDocuments.TempFolder();
                foreach (bool active in new[] { true, false })
                {
                    string path = Path.Combine(folder, active + ".ppw");
                    WithLogoAndMapping(path, active).SaveBinary();
                    Profile loaded = Profile.LoadBinaryProfile(path);

                    Logo logo = (Logo)Assert.Single(loaded.Logos);
                    Assert.Equal(new object[] { "Kopf", "kopf.png", SeitenPosition.ErsteSeite, 12.5f, 8f, 40f, 0f },
                        new object[] { logo.Bezeichnung, logo.Path, logo.Auftreten, logo.Left, logo.Top, logo.Width, logo.Height });
                    if (!active)
                    {
                        Assert.Empty(loaded.ProfileMappings);
                        continue;
                    }
                    ProfileMapping mapping = Assert.Single(loaded.ProfileMappings);
                    Assert.Equal(new object[] { "Kunde A", "kunde.ppw", ProfileMapping.MappingType.PPAuftragsgruppe, "PPAuftragsgruppe" },
                        new object[] { mapping.Keyword, mapping.FilePath, mapping.Type, mapping.Text });
                }
            }
        }

        [Fact]
        public void LegacyBinaryProfileLoadsWithThePathItWasReadFrom()
        {
            string path = Path.Combine(TestDocuments.TempFolder(), "alt.ppw");
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, WithLogoAndMapping("anderswo.ppw", true));

            Profile loaded = Profile.LoadBinaryProfile(path);

            Assert.Equal(path, loaded.SavePath);
            Assert.Equal("FAX:", loaded.FaxBetreffPrefix);
            Assert.Equal("Kopf", ((Logo)Assert.Single(loaded.Logos)).Bezeichnung);
            Assert.Equal("Kunde A", Assert.Single(loaded.ProfileMappings).Keyword);
        }

        [Fact]
        public void RefusedTypeEmptyOrBrokenFileGivesTheAddinsMessageAndOrCreateNewFallsBack()
        {
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                string refused = Path.Combine(folder, "fremd.ppw");
                Profile withForeignType = new Profile();
                withForeignType.Logos.Add(new Hashtable());
                using (FileStream stream = File.Create(refused))
                    new BinaryFormatter().Serialize(stream, withForeignType);
                string broken = Path.Combine(folder, "kaputt.ppw");
                File.WriteAllText(broken, "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\n<PPWordAddIn>");
                string empty = Path.Combine(folder, "leer.ppw");
                File.WriteAllText(empty, "");
                MainController.Instance.Settings.UsedProfile = empty;

                Assert.StartsWith("Das gewählte Profil hat ein falsches Format", Assert.Throws<Exception>(() => Profile.LoadBinaryProfile(refused)).Message);
                Assert.StartsWith("Das gewählte Profil hat ein falsches Format", Assert.Throws<Exception>(() => Profile.LoadBinaryProfile(broken)).Message);
                Assert.StartsWith("Das Profil: " + empty + " konnte nicht geladen werden", Assert.Throws<Exception>(() => Profile.LoadBinaryProfile(empty)).Message);

                IProfile fallback = Profile.LoadBinaryProfileOrCreateNew(broken);
                Assert.Null(fallback.SavePath);
                Assert.Empty(fallback.Logos);
                Assert.True(fallback.DeleteLogosAfterPrint);
            }
        }
    }
}
