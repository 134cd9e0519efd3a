// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): builds a mail item and, on Save, stores
// it as a draft file in the folder that the environment variable OUTLOOK_DRAFTS names, with its
// attachments copied beside it. Only the members that the add-in calls. Not Outlook itself: it
// sends nothing and has no signature menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2 }

    public interface _Application
    {
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
    }

    public class Application : _Application
    {
        public NameSpace GetNamespace(string Type) { return new NameSpace(); }
        public object CreateItem(OlItemType ItemType) { return new MailItem(); }
    }

    public interface _NameSpace
    {
        void Logon(object Profile, object Password, object ShowDialog, object NewSession);
    }

    public class NameSpace : _NameSpace
    {
        public void Logon(object Profile, object Password, object ShowDialog, object NewSession) { }
    }

    public class MailItem
    {
        private readonly Recipients recipients = new Recipients();
        private readonly Attachments attachments = new Attachments();
        private readonly Inspector inspector = new Inspector();

        public Recipients Recipients { get { return recipients; } }
        public Attachments Attachments { get { return attachments; } }
        public Inspector GetInspector { get { return inspector; } }
        public string Subject { get; set; }
        public OlBodyFormat BodyFormat { get; set; }
        public string HTMLBody { get; set; } = "";

        /// <summary>Shows the mail; its body becomes an empty HTML page, as a new Outlook mail's.</summary>
        public void Display(object Modal)
        {
            if (string.IsNullOrEmpty(HTMLBody))
                HTMLBody = "<html><head></head><body></body></html>";
        }

        /// <summary>Stores the draft: To, Subject, the attachments and the HTML body.</summary>
        public void Save()
        {
            string folder = Environment.GetEnvironmentVariable("OUTLOOK_DRAFTS");
            if (string.IsNullOrEmpty(folder))
                throw new InvalidOperationException("OUTLOOK_DRAFTS names no folder for Outlook's drafts.");
            Directory.CreateDirectory(folder);
            string name = "draft-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            StringBuilder draft = new StringBuilder();
            draft.AppendLine("To: " + string.Join("; ", recipients.Names.ToArray()));
            draft.AppendLine("Subject: " + Subject);
            foreach (string file in attachments.Paths)
            {
                string copy = Path.Combine(folder, name + "-" + Path.GetFileName(file));
                File.Copy(file, copy, true);
                draft.AppendLine("Attachment: " + copy);
            }
            draft.AppendLine();
            draft.Append(HTMLBody);
            File.WriteAllText(Path.Combine(folder, name + ".txt"), draft.ToString());
        }
    }

    public class Recipients
    {
        internal readonly List<string> Names = new List<string>();
        public Recipient Add(string Name) { Names.Add(Name); return new Recipient(); }
    }

    public class Recipient
    {
        public bool Resolve() { return true; }
    }

    public class Attachments
    {
        internal readonly List<string> Paths = new List<string>();
        public object Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            Paths.Add((string)Source);
            return Source;
        }
    }

    public class Inspector
    {
        private readonly CommandBars commandBars = new CommandBars();
        public CommandBars CommandBars { get { return commandBars; } }
    }
}
