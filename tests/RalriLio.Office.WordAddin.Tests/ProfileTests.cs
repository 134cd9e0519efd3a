/*
 * Checks how Profile is written to and read back from .ppw files. A shared builder makes a profile
 * with one logo and one mapping. One test round-trips it through SaveBinary and LoadBinaryProfile.
 * Another writes files with a plain BinaryFormatter, including older layouts produced through the
 * Without surrogate. The last feeds in unusable files to check the error messages and the fallback
 * of LoadBinaryProfileOrCreateNew.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using RalriLio.Office.WordAddin.PDF;
using RalriLio.Office.WordAddin.PDF.mapping;
using Xunit;

namespace RalriLio.Office.WordAddin.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// The zero Height and the fractional Left show that such values survive the round trip;
        /// the fax prefix is checked after the legacy load.
        /// </summary>
        private static Profile WithLogoAndMapping(string path, bool mappingActive)
        {
            Profile profile = new Profile { SavePath = path, MappingActive = mappingActive, FaxBetreffPrefix = "FAX:" };
            profile.Logos.Add(new Logo { Bezeichnung = "Kopf", Path = "kopf.png", Auftreten = SeitenPosition.ErsteSeite, Left = 12.5f, Top = 8, Width = 40, Height = 0 });
            profile.ProfileMappings.Add(new ProfileMapping { Keyword = "Kunde A", FilePath = "kunde.ppw", Type = ProfileMapping.MappingType.PPAuftragsgruppe });
            return profile;
        }

        [Fact]
        public void XmlKeepsLogosAndMappingsWhetherMappingIsActiveOrNot()
        {
            using (new DefaultSettings())
            {
                MainController.Instance.Settings.Sprache = "de";
                string folder = TestDocuments.TempFolder();
                // Each flag value writes to its own file, True.ppw and False.ppw, so the second
                // pass never reads what the first one wrote.
                foreach (bool active in new[] { true, false })
                {
                    string path = Path.Combine(folder, active + ".ppw");
                    WithLogoAndMapping(path, active).SaveBinary();
                    Profile loaded = Profile.LoadBinaryProfile(path);

                    // Logos yields plain objects, so the single entry is cast. The expected Top is
                    // 8f, not 8, because Top holds a float and a boxed int would not equal it
                    // inside the object arrays.
                    Logo logo = (Logo)Assert.Single(loaded.Logos);
                    Assert.Equal(new object[] { "Kopf", "kopf.png", SeitenPosition.ErsteSeite, 12.5f, 8f, 40f, 0f },
                        new object[] { logo.Bezeichnung, logo.Path, logo.Auftreten, logo.Left, logo.Top, logo.Width, logo.Height });
                    Assert.Equal(active, loaded.MappingActive);
                    ProfileMapping mapping = Assert.Single(loaded.ProfileMappings);
                    // Text is expected to equal the name of the enum member for this type.
                    Assert.Equal(new object[] { "Kunde A", "kunde.ppw", ProfileMapping.MappingType.PPAuftragsgruppe, "PPAuftragsgruppe" },
                        new object[] { mapping.Keyword, mapping.FilePath, mapping.Type, mapping.Text });
                }
            }
        }

        [Fact]
        public void LegacyBinaryProfileLoadsWithThePathItWasReadFrom()
        {
            // The file stores SavePath "anderswo.ppw", but the load must replace it with the path
            // the file was actually read from.
            string path = Path.Combine(TestDocuments.TempFolder(), "alt.ppw");
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, WithLogoAndMapping("anderswo.ppw", true));

            Profile loaded = Profile.LoadBinaryProfile(path);

            Assert.Equal(path, loaded.SavePath);
            Assert.Equal("FAX:", loaded.FaxBetreffPrefix);
            Assert.Equal("Kopf", ((Logo)Assert.Single(loaded.Logos)).Bezeichnung);
            Assert.Equal("Kunde A", Assert.Single(loaded.ProfileMappings).Keyword);

            // A file from before the mappings, their type and the PDF background keeps their defaults.
            SurrogateSelector older = new SurrogateSelector();
            // Profile is written without its four newer keys and each ProfileMapping without Type,
            // giving an older layout. HasPdfBackground is set true on the object, so a false after
            // loading can only come from the missing key.
            older.AddSurrogate(typeof(Profile), new StreamingContext(StreamingContextStates.All), new Without("MappingActive", "ProfileMappings", "HasPdfBackground", "PdfBackgroundPath"));
            older.AddSurrogate(typeof(ProfileMapping), new StreamingContext(StreamingContextStates.All), new Without("Type"));
            Profile oldProfile = WithLogoAndMapping("anderswo.ppw", true);
            oldProfile.HasPdfBackground = true;
            using (FileStream stream = File.Create(path))
                new BinaryFormatter { SurrogateSelector = older }.Serialize(stream, oldProfile);
            loaded = Profile.LoadBinaryProfile(path);
            Assert.Equal("FAX:", loaded.FaxBetreffPrefix);
            Assert.False(loaded.MappingActive);
            Assert.Empty(loaded.ProfileMappings);
            Assert.False(loaded.HasPdfBackground);

            // With the Profile surrogate removed, the mapping list is written again, but each
            // mapping still lacks Type. Loading must then give PPAuftragskategorie as the default.
            oldProfile.MappingActive = true;
            older.RemoveSurrogate(typeof(Profile), new StreamingContext(StreamingContextStates.All));
            using (FileStream stream = File.Create(path))
                new BinaryFormatter { SurrogateSelector = older }.Serialize(stream, oldProfile);
            Assert.Equal(ProfileMapping.MappingType.PPAuftragskategorie, Assert.Single(Profile.LoadBinaryProfile(path).ProfileMappings).Type);
        }

        /// <summary>Writes an object as an older version did: without the given keys.</summary>
        private sealed class Without : ISerializationSurrogate
        {
            private readonly string[] keys;
            public Without(params string[] keys) { this.keys = keys; }

            /// <summary>
            /// Asks the object for its full set of entries through its own
            /// ISerializable.GetObjectData, so Profile and ProfileMapping must implement that
            /// interface. Every entry whose name is not in keys is then copied with its declared
            /// type.
            /// </summary>
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                SerializationInfo all = new SerializationInfo(obj.GetType(), new FormatterConverter());
                ((ISerializable)obj).GetObjectData(all, context);
                foreach (SerializationEntry entry in all)
                    if (Array.IndexOf(keys, entry.Name) < 0)
                        info.AddValue(entry.Name, entry.Value, entry.ObjectType);
            }

            /// <summary>
            /// Only writing goes through this surrogate; reading with a selector that holds it
            /// would throw.
            /// </summary>
            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                throw new NotSupportedException();
            }
        }

        [Fact]
        public void RefusedTypeEmptyOrBrokenFileGivesTheAddinsMessageAndOrCreateNewFallsBack()
        {
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                string refused = Path.Combine(folder, "fremd.ppw");
                // A Hashtable in Logos puts a type in the file that the loader refuses. The broken
                // file has an XML declaration and an unclosed root element, and the empty file has
                // no bytes at all.
                Profile withForeignType = new Profile();
                withForeignType.Logos.Add(new Hashtable());
                using (FileStream stream = File.Create(refused))
                    new BinaryFormatter().Serialize(stream, withForeignType);
                string broken = Path.Combine(folder, "kaputt.ppw");
                File.WriteAllText(broken, "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\n<PPWordAddIn>");
                string empty = Path.Combine(folder, "leer.ppw");
                File.WriteAllText(empty, "");
                MainController.Instance.Settings.UsedProfile = empty;

                // Assert.Throws needs the exact type Exception. The refused and broken files share
                // the wrong-format message, while the empty file gets the could-not-load message
                // naming its path.
                Assert.StartsWith("Das gewählte Profil hat ein falsches Format", Assert.Throws<Exception>(() => Profile.LoadBinaryProfile(refused)).Message);
                Assert.StartsWith("Das gewählte Profil hat ein falsches Format", Assert.Throws<Exception>(() => Profile.LoadBinaryProfile(broken)).Message);
                Assert.StartsWith("Das Profil: " + empty + " konnte nicht geladen werden", Assert.Throws<Exception>(() => Profile.LoadBinaryProfile(empty)).Message);

                // Instead of throwing, the fallback returns a new profile with no save path, no
                // logos and DeleteLogosAfterPrint on.
                IProfile fallback = Profile.LoadBinaryProfileOrCreateNew(broken);
                Assert.Null(fallback.SavePath);
                Assert.Empty(fallback.Logos);
                Assert.True(fallback.DeleteLogosAfterPrint);
            }
        }
    }
}
