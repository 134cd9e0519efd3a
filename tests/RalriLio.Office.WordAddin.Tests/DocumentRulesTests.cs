using System;
using System.Linq;
using RalriLio.Office.WordAddin.Doctypes;
using RalriLio.Office.WordAddin.PDF;
using Xunit;

namespace RalriLio.Office.WordAddin.Tests
{
    /// <summary>The document type rules: which class a document gets, its subjects, PDF name and addresses.</summary>
    public class DocumentRulesTests
    {
        /// <summary>
        /// Every number and name property at once, so each type code shows which of them it uses;
        /// "Text" is the Dokumentbezeichnung that each e-mail subject starts with.
        /// </summary>
        private const string AllNumbers = "Dokumentbezeichnung=Text,Rechnungsnummer=R1,Auftragsnummer=A1,Auftragsbezeichnung=Auftrag,PAuftragsnummer=P1,PAuftragsbezeichnung=PAuftrag,Bestellnummer=B1,Kalkulationsnummer=K1,Kalkulationsbezeichnung=Kalk";

        public DocumentRulesTests()
        {
            MainController.Instance.Settings.Sprache = "";
            // A fax address is prefix, number and suffix: "fax-" + "0301" + "@gw" gives
            // "fax-0301@gw".
            MainController.Instance.ActProfile = new Profile { FaxEmpfaengerPrefix = "fax-", FaxEmpfaengerFaxnummer = true, FaxEmpfaengerSuffix = "@gw" };
        }

        /// <summary>Opens Brief.docx with the PP_Addin_ properties "Name=Value,..." in a stand-in Word and reads its data.</summary>
        internal static DocumentData Open(string properties)
        {
            // Each pair is split at '=' and only the first two parts are used, so a value
            // containing '=' is cut there; a name given twice makes ToDictionary throw.
            var props = properties.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                .ToDictionary(p => "PP_Addin_" + p[0], p => p[1]);
            return DocumentFactory.CreateByDoc(TestDocuments.StartWord(TestDocuments.WriteDocx(TestDocuments.TempFolder(), "Brief.docx", props, new[] { "Text" })).ActiveDocument);
        }

        /// <summary>
        /// A stored Dokumenttyp decides the class even where a number points elsewhere (code 2 with
        /// a Rechnungsnummer); without it the rows show the inference order Rechnungsnummer,
        /// Auftragsnummer, PAuftragsbezeichnung, Bestellnummer, Kalkulationsnummer, and otherwise
        /// Benutzerdefiniert.
        /// </summary>
        [Theory]
        [InlineData("Dokumenttyp=1", typeof(AuftragDocumentData))]
        [InlineData("Dokumenttyp=2,Rechnungsnummer=R1", typeof(MaterialwirtschaftDocumentData))]
        [InlineData("Dokumenttyp=3", typeof(IVISDocumentData))]
        [InlineData("Dokumenttyp=4", typeof(RechnungDocumentData))]
        [InlineData("Dokumenttyp=5", typeof(FremdarbeitsanfragenDocumentData))]
        [InlineData("Dokumenttyp=6", typeof(FremdarbeitsbestellungDocumentData))]
        [InlineData("Dokumenttyp=7", typeof(FremdarbeitslieferscheinDocumentData))]
        [InlineData("Dokumenttyp=8", typeof(DruckXDocumentData))]
        [InlineData("Dokumenttyp=9", typeof(BenutzerdefiniertDocumentData))]
        [InlineData("Kalkulationsnummer=K,Bestellnummer=B,PAuftragsbezeichnung=P,Auftragsnummer=A,Rechnungsnummer=R", typeof(RechnungDocumentData))]
        [InlineData("Kalkulationsnummer=K,Bestellnummer=B,PAuftragsbezeichnung=P,Auftragsnummer=A", typeof(AuftragDocumentData))]
        [InlineData("Kalkulationsnummer=K,Bestellnummer=B,PAuftragsbezeichnung=P", typeof(FremdarbeitsbestellungDocumentData))]
        [InlineData("Kalkulationsnummer=K,Bestellnummer=B", typeof(MaterialwirtschaftDocumentData))]
        [InlineData("Kalkulationsnummer=K", typeof(FremdarbeitsanfragenDocumentData))]
        [InlineData("Dokumentbezeichnung=Brief", typeof(BenutzerdefiniertDocumentData))]
        public void FactoryTakesTheStoredCodeElseInfersTheTypeInOrder(string properties, Type expected)
        {
            Assert.IsType(expected, Open(properties));
        }

        /// <summary>One document holding every number, read as each type; the fax subject with the number, then also the e-mail subject.</summary>
        [Theory]
        [InlineData(1, "Text A1 Auftrag", "Text A1 Auftrag.pdf")]
        [InlineData(2, "Text B1", "B1.pdf")]
        [InlineData(3, "Text", "Brief.docx.pdf")]
        [InlineData(4, "Text R1", "Text R1.pdf")]
        [InlineData(5, "Text K1 Kalk", "Text K1 Kalk.pdf")]
        [InlineData(6, "Text P1 PAuftrag", "Text P1 PAuftrag.pdf")]
        [InlineData(7, "Text P1 PAuftrag", "Text P1 PAuftrag.pdf")]
        [InlineData(8, "Text", "A1.pdf")]
        [InlineData(9, "Text", "Brief.pdf")]
        public void EachTypeBuildsItsSubjectsAndPdfName(int code, string subject, string pdf)
        {
            // Kunde_Fax is added for the fax subjects below.
            DocumentData data = Open(AllNumbers + ",Kunde_Fax=0301,Dokumenttyp=" + code);
            Profile profile = MainController.Instance.ActProfile;
            profile.FaxBetreffPrefix = "An ";
            profile.FaxBetreffSuffix = " Ende";

            Assert.Equal(subject, data.GetEmailSubject(Constants.DocReceiver.Kunde, Constants.MailType.Email));
            // The PDF name differs by type: code 2 uses only the Bestellnummer ("B1.pdf"), code 8
            // only the Auftragsnummer ("A1.pdf"), code 3 appends ".pdf" to the whole file name
            // ("Brief.docx.pdf") and code 9 replaces the extension ("Brief.pdf").
            Assert.Equal(pdf, data.PDFFilename);
            // With FaxBetreffFaxnummer the fax subject is prefix, fax address and suffix: "An " +
            // "fax-0301@gw" + " Ende".
            profile.FaxBetreffFaxnummer = true;
            Assert.Equal("An fax-0301@gw Ende", data.GetEmailSubject(Constants.DocReceiver.Kunde, Constants.MailType.Fax));
            // FaxBetreffBetreff then puts the e-mail subject right after the address with no
            // space, e.g. code 4 gives "An fax-0301@gw" + "Text R1" + " Ende".
            profile.FaxBetreffBetreff = true;
            Assert.Equal("An fax-0301@gw" + subject + " Ende", data.GetEmailSubject(Constants.DocReceiver.Kunde, Constants.MailType.Fax));
        }

        [Fact]
        public void MailAddressIsTheStoredMailOrTheFaxNumberWrappedForTheGateway()
        {
            DocumentData data = Open("Dokumenttyp=4,Kunde_Mail=k@example.org,Agentur_Mail=a@example.org,Kunde_Fax=0301,Agentur_Fax=0402");

            Assert.Equal("k@example.org", data.GetMailAdress(Constants.DocReceiver.Kunde, Constants.MailType.Email));
            Assert.Equal("a@example.org", data.GetMailAdress(Constants.DocReceiver.Agentur, Constants.MailType.Email));
            Assert.Equal("fax-0301@gw", data.GetMailAdress(Constants.DocReceiver.Kunde, Constants.MailType.Fax));
            Assert.Equal("fax-0402@gw", data.GetMailAdress(Constants.DocReceiver.Agentur, Constants.MailType.Fax));
            // The general receiver has no fax number among these properties and gets an empty
            // address, not a gateway address.
            Assert.Equal("", data.GetMailAdress(Constants.DocReceiver.Allgemein, Constants.MailType.Fax));
            // Without FaxEmpfaengerFaxnummer the number is left out and only prefix and suffix
            // remain.
            MainController.Instance.ActProfile.FaxEmpfaengerFaxnummer = false;
            Assert.Equal("fax-@gw", data.GetMailAdress(Constants.DocReceiver.Kunde, Constants.MailType.Fax));
            Assert.Equal("fax-@gw", data.GetMailAdress(Constants.DocReceiver.Agentur, Constants.MailType.Fax));
        }
    }
}
