#pragma warning disable 1591
#pragma warning disable 168

namespace OLMConverterWizard
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Aspose.Email.Clients;
    using Aspose.Email.Clients.Exchange;
    using Aspose.Email.Clients.Exchange.WebService;

    using Microsoft.Identity.Client;

    public partial class MainWindow
    {
        private void InitializeComponent()
        {
            this.emailIdlbl = new System.Windows.Forms.Label();
            this.emailIdtxt = new System.Windows.Forms.TextBox();
            this.passwordlbl = new System.Windows.Forms.Label();
            this.passwordtxt = new System.Windows.Forms.TextBox();
            this.archivelbl = new System.Windows.Forms.Label();
            this.archivetxt = new System.Windows.Forms.TextBox();
            this.migrateOneUsercheck = new System.Windows.Forms.RadioButton();
            this.migrateAllUsercheck = new System.Windows.Forms.RadioButton();
            this.rewriteFolderCodescheck = new System.Windows.Forms.CheckBox();
            this.migratebtn = new System.Windows.Forms.Button();
            this.resultlist = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            //
            // emailIdlbl
            //
            this.emailIdlbl.Location = new System.Drawing.Point(12, 15);
            this.emailIdlbl.Size = new System.Drawing.Size(90, 20);
            this.emailIdlbl.Text = "E-mail";
            //
            // emailIdtxt
            //
            this.emailIdtxt.Location = new System.Drawing.Point(108, 12);
            this.emailIdtxt.Size = new System.Drawing.Size(300, 20);
            //
            // passwordlbl
            //
            this.passwordlbl.Location = new System.Drawing.Point(12, 41);
            this.passwordlbl.Size = new System.Drawing.Size(90, 20);
            this.passwordlbl.Text = "Password";
            //
            // passwordtxt
            //
            this.passwordtxt.Location = new System.Drawing.Point(108, 38);
            this.passwordtxt.Size = new System.Drawing.Size(300, 20);
            this.passwordtxt.UseSystemPasswordChar = true;
            //
            // archivelbl
            //
            this.archivelbl.Location = new System.Drawing.Point(12, 67);
            this.archivelbl.Size = new System.Drawing.Size(90, 20);
            this.archivelbl.Text = "Archive";
            //
            // archivetxt
            //
            this.archivetxt.Location = new System.Drawing.Point(108, 64);
            this.archivetxt.Size = new System.Drawing.Size(300, 20);
            //
            // migrateOneUsercheck
            //
            this.migrateOneUsercheck.Checked = true;
            this.migrateOneUsercheck.Location = new System.Drawing.Point(108, 90);
            this.migrateOneUsercheck.Size = new System.Drawing.Size(100, 20);
            this.migrateOneUsercheck.Text = "One user";
            //
            // migrateAllUsercheck
            //
            this.migrateAllUsercheck.Location = new System.Drawing.Point(214, 90);
            this.migrateAllUsercheck.Size = new System.Drawing.Size(100, 20);
            this.migrateAllUsercheck.Text = "All users";
            //
            // rewriteFolderCodescheck
            //
            this.rewriteFolderCodescheck.Location = new System.Drawing.Point(108, 116);
            this.rewriteFolderCodescheck.Size = new System.Drawing.Size(300, 20);
            this.rewriteFolderCodescheck.Text = "Rewrite folder codes";
            //
            // migratebtn
            //
            this.migratebtn.Location = new System.Drawing.Point(333, 142);
            this.migratebtn.Size = new System.Drawing.Size(75, 23);
            this.migratebtn.Text = "Migrate";
            this.migratebtn.Click += new System.EventHandler(this.migratebtn_Click);
            //
            // resultlist
            //
            this.resultlist.HorizontalScrollbar = true;
            this.resultlist.Location = new System.Drawing.Point(12, 171);
            this.resultlist.Size = new System.Drawing.Size(396, 160);
            //
            // MainWindow
            //
            this.ClientSize = new System.Drawing.Size(420, 343);
            this.Controls.Add(this.emailIdlbl);
            this.Controls.Add(this.emailIdtxt);
            this.Controls.Add(this.passwordlbl);
            this.Controls.Add(this.passwordtxt);
            this.Controls.Add(this.archivelbl);
            this.Controls.Add(this.archivetxt);
            this.Controls.Add(this.migrateOneUsercheck);
            this.Controls.Add(this.migrateAllUsercheck);
            this.Controls.Add(this.rewriteFolderCodescheck);
            this.Controls.Add(this.migratebtn);
            this.Controls.Add(this.resultlist);
            this.Text = "OLMConverterWizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label emailIdlbl;
        internal System.Windows.Forms.TextBox emailIdtxt;
        private System.Windows.Forms.Label passwordlbl;
        internal System.Windows.Forms.TextBox passwordtxt;
        private System.Windows.Forms.Label archivelbl;
        internal System.Windows.Forms.TextBox archivetxt;
        internal System.Windows.Forms.RadioButton migrateOneUsercheck;
        internal System.Windows.Forms.RadioButton migrateAllUsercheck;
        internal System.Windows.Forms.CheckBox rewriteFolderCodescheck;
        internal System.Windows.Forms.Button migratebtn;
        internal System.Windows.Forms.ListBox resultlist;

        private void ReconnectAndResolveFolder(int migrationType, string userEmail, ref ExchangeFolderInfo folderInfo, string sourcePath, string folderPath, string parentFolder, bool isMail, bool isContacts, bool isCalendar, bool isNotes, bool isTasks, bool isJournal, int itemType)
        {
            try
            {
                try
                {
                    Client.Dispose();
                }
                catch
                {
                }

                string[] appScopes = new string[] { StringTable.Get(28408) };
                var accounts = _msalApp.GetAccountsAsync().Result;
                var result = _msalApp.AcquireTokenSilent(appScopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;
                msalCreds = new OAuthNetworkCredential(result.AccessToken);

                if (msalCreds != null)
                    Client = EWSClient.GetEWSClient(ewsUrl, msalCreds);
                else
                    Client = EWSClient.GetEWSClient(ewsUrl, emailIdtxt.Text, passwordtxt.Text);

                Client.UseSlashAsFolderSeparator = true;

                mailboxInfo = Client.GetMailboxInfo(emailIdtxt.Text);
                if (migrateAllUsercheck.Checked && (migrationType == 11 || migrationType == 23))
                {
                    if (userEmail != StringTable.Get(4111))
                    {
                        try
                        {
                            try
                            {
                                Client.ImpersonateUser(ItemChoice.SmtpAddress, userEmail);
                            }
                            catch
                            {
                            }

                            mailboxInfo = Client.GetMailboxInfo(userEmail);
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }

                try
                {
                    string folderName = string.Empty;

                    int rootIndex = sourcePath.LastIndexOf(StringTable.Get(28503));
                    if (rootIndex != -1)
                    {
                        folderName = sourcePath.Substring(rootIndex + 12);
                    }
                    else
                    {
                        folderName = folderPath;
                    }

                    if (migrateOneUsercheck.Checked && (migrationType == 11 || migrationType == 24))
                    {
                        int islastslash = parentFolder.IndexOf(StringTable.Get(28526), 0);
                        if (islastslash != -1)
                        {
                            parentFolder = parentFolder.Substring(0, islastslash - 1);
                        }

                        string deletedItems = StringTable.Get(23144);
                        string inbox = StringTable.Get(18178);
                        string outbox = StringTable.Get(23171);
                        string drafts = StringTable.Get(23184);
                        string sentItems = StringTable.Get(23197);
                        string calendar = StringTable.Get(23235);
                        string contacts = StringTable.Get(23218);

                        if (rewriteFolderCodescheck.Checked)
                        {
                            LocalizeDefaultFolderNames(ref deletedItems, ref inbox, ref outbox, ref drafts, ref sentItems, ref calendar, ref contacts);
                        }

                        try
                        {
                            string rewrittenParentFolder = string.Empty;
                            if (rewriteFolderCodescheck.Checked)
                            {
                                rewrittenParentFolder = RewriteFolderCodes(ref parentFolder);
                            }
                            if (rewrittenParentFolder.Length > 0)
                                parentFolder = rewrittenParentFolder;

                            if (parentFolder.ToLower().EndsWith(StringTable.Get(23291)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.NotesUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(23263)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.TasksUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(18178)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.InboxUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(23144)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.DeletedItemsUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(23184)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.DraftsUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(23197)) || parentFolder.ToLower().EndsWith(StringTable.Get(23302)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.SentItemsUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(23171)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.OutboxUri);
                            else if (parentFolder.ToLower().EndsWith(StringTable.Get(28581)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.JournalUri);
                            else if (folderPath.ToLower().EndsWith(StringTable.Get(23235)) || folderPath.ToLower().EndsWith(StringTable.Get(28596)))
                                folderInfo = Client.GetFolderInfo(mailboxInfo.CalendarUri);
                            else if (folderPath.ToLower().EndsWith(StringTable.Get(23218)) || folderPath.ToLower().EndsWith(StringTable.Get(28615)) || itemType == 6)
                                folderInfo = Client.GetFolderInfo(mailboxInfo.ContactsUri);
                            else if (folderName.IndexOf(StringTable.Get(28640), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                folderName = folderName.Replace(StringTable.Get(28653), "");
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.NotesUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.NotesUri, targetFolderName);
                            }
                            else if (folderName.IndexOf(StringTable.Get(28666), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                folderName = folderName.Replace(StringTable.Get(28679), "");
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.TasksUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.TasksUri, targetFolderName);
                            }
                            else if (folderName.IndexOf(StringTable.Get(28692), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(inbox + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (folderName.IndexOf(inbox + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    int index = folderName.IndexOf(inbox + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase);
                                    folderName = folderName.Remove(index, inbox.Length + 1);
                                }

                                int index1 = folderName.IndexOf(StringTable.Get(28705), StringComparison.OrdinalIgnoreCase);

                                if (index1 != -1)
                                {
                                    folderName = folderName.Remove(index1, 6);
                                }

                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.InboxUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.InboxUri, targetFolderName);
                            }
                            else if (folderName.IndexOf(StringTable.Get(28718), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(deletedItems + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (folderName.IndexOf(deletedItems + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    int index = folderName.IndexOf(deletedItems + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase);
                                    folderName = folderName.Remove(index, deletedItems.Length + 1);
                                }

                                int index1 = folderName.IndexOf(StringTable.Get(28747), StringComparison.OrdinalIgnoreCase);
                                if (index1 != -1)
                                {
                                    folderName = folderName.Remove(index1, 14);
                                }
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.DeletedItemsUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.DeletedItemsUri, targetFolderName);

                            }
                            else if (folderName.IndexOf(StringTable.Get(28776), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(drafts + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (folderName.IndexOf(drafts + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    int index = folderName.IndexOf(drafts + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase);
                                    folderName = folderName.Remove(index, drafts.Length + 1);
                                }

                                int index1 = folderName.IndexOf(StringTable.Get(28791), StringComparison.OrdinalIgnoreCase);

                                if (index1 != -1)
                                {
                                    folderName = folderName.Remove(index1, 7);
                                }

                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.DraftsUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.DraftsUri, targetFolderName);

                            }
                            else if (folderName.IndexOf(StringTable.Get(28806), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(StringTable.Get(28829), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(sentItems + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                            {

                                int index6 = folderName.IndexOf(sentItems + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase);

                                if (index6 != -1)
                                    folderName = folderName.Remove(index6, sentItems.Length + 1);
                                int index = folderName.IndexOf(StringTable.Get(28840), StringComparison.OrdinalIgnoreCase);
                                if (index != -1)
                                {
                                    folderName = folderName.Remove(index, 11);
                                }

                                int index7 = folderName.IndexOf(StringTable.Get(28863), StringComparison.OrdinalIgnoreCase);
                                if (index7 != -1)
                                {
                                    folderName = folderName.Remove(index7, 5);
                                }

                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.SentItemsUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.SentItemsUri, targetFolderName);
                            }
                            else if (folderName.IndexOf(StringTable.Get(28874), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                folderName = folderName.Replace(StringTable.Get(28889), "");
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.OutboxUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                {
                                    folderInfo = Client.CreateFolder(mailboxInfo.OutboxUri, targetFolderName);
                                }
                            }
                            else if (folderName.IndexOf(StringTable.Get(28904), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                folderName = folderName.Replace(StringTable.Get(28921), "");
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.JournalUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                    folderInfo = Client.CreateFolder(mailboxInfo.JournalUri, targetFolderName);
                            }
                            else if (folderName.IndexOf(StringTable.Get(28938), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(calendar + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                            {

                                int index3 = folderName.IndexOf(calendar + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase);
                                if (index3 != -1)
                                {
                                    folderName = folderName.Remove(index3, calendar.Length + 1);
                                }

                                int index4 = folderName.IndexOf(StringTable.Get(28938), StringComparison.OrdinalIgnoreCase);

                                if (index4 != -1)
                                {
                                    folderName = folderName.Remove(index4, 9);
                                }

                                folderName = folderName.Replace(StringTable.Get(28957), "");
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.CalendarUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                {
                                    Client.UseSlashAsFolderSeparator = false;

                                    folderInfo = Client.CreateFolder(mailboxInfo.CalendarUri, targetFolderName, ExchangeFolderType.Appointment);
                                    Client.UseSlashAsFolderSeparator = true;
                                }

                            }
                            else if (folderName.IndexOf(StringTable.Get(28976), StringComparison.OrdinalIgnoreCase) != -1 || folderName.IndexOf(contacts + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                int index4 = folderName.IndexOf(contacts + StringTable.Get(3025), StringComparison.OrdinalIgnoreCase);
                                if (index4 != -1)
                                {
                                    folderName = folderName.Remove(index4, contacts.Length + 1);
                                }

                                int index = folderName.IndexOf(StringTable.Get(28976), StringComparison.OrdinalIgnoreCase);
                                if (index != -1)
                                {
                                    folderName = folderName.Remove(index, 9);
                                }

                                folderName = folderName.Replace(StringTable.Get(28995), "");
                                var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                Client.FolderExists(mailboxInfo.ContactsUri, targetFolderName, out folderInfo);
                                if (folderInfo == null)
                                {
                                    Client.UseSlashAsFolderSeparator = false;

                                    folderInfo = Client.CreateFolder(mailboxInfo.ContactsUri, targetFolderName, ExchangeFolderType.Contact);
                                    Client.UseSlashAsFolderSeparator = true;
                                }
                            }
                            else
                            {

                                if (isContacts)
                                {
                                    try
                                    {
                                        var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                        Client.FolderExists(mailboxInfo.RootUri, targetFolderName, out folderInfo);
                                        if (folderInfo == null)
                                        {
                                            Client.UseSlashAsFolderSeparator = false;

                                            folderInfo = Client.CreateFolder(mailboxInfo.RootUri, targetFolderName, ExchangeFolderType.Contact);
                                            Client.UseSlashAsFolderSeparator = true;
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }

                                }
                                else if (isCalendar)
                                {
                                    try
                                    {
                                        var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                        Client.FolderExists(mailboxInfo.RootUri, targetFolderName, out folderInfo);
                                        if (folderInfo == null)
                                        {
                                            Client.UseSlashAsFolderSeparator = false;

                                            folderInfo = Client.CreateFolder(mailboxInfo.RootUri, targetFolderName, ExchangeFolderType.Appointment);
                                            Client.UseSlashAsFolderSeparator = true;
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }

                                }
                                else if (isNotes)
                                {
                                    try
                                    {
                                        var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                        Client.FolderExists(mailboxInfo.RootUri, targetFolderName, out folderInfo);
                                        if (folderInfo == null)
                                        {
                                            Client.UseSlashAsFolderSeparator = false;

                                            folderInfo = Client.CreateFolder(mailboxInfo.RootUri, targetFolderName, ExchangeFolderType.Note);
                                            Client.UseSlashAsFolderSeparator = true;
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                }
                                else
                                {
                                    var targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                    try
                                    {
                                        Client.FolderExists(mailboxInfo.RootUri, targetFolderName, out folderInfo);
                                        if (folderInfo == null)
                                            folderInfo = Client.CreateFolder(mailboxInfo.RootUri, targetFolderName);
                                    }
                                    catch
                                    {
                                        Client.FolderExists(mailboxInfo.RootUri, parentFolder, out folderInfo);
                                        if (folderInfo == null)
                                            folderInfo = Client.CreateFolder(mailboxInfo.RootUri, parentFolder);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            throw;
                        }

                    }
                    else
                    {
                        if (rewriteFolderCodescheck.Checked)
                        {
                            int slash = 0;
                            int sub = 0;
                            string newfolder = string.Empty;

                            do
                            {
                                slash = folderPath.IndexOf('\\');
                                if (slash != -1)
                                {
                                    string segment = folderPath.Substring(0, slash);

                                    if (segment.Length > 5)
                                    {
                                        var pathend = segment.Substring(segment.Length - 5, 5);
                                        if (pathend == StringTable.Get(29014))
                                            segment = segment.Replace(StringTable.Get(29014), "");
                                    }

                                    string rewrittenSegment = string.Empty;
                                    if (rewriteFolderCodescheck.Checked)
                                    {
                                        rewrittenSegment = RewriteFolderCodes(ref segment);
                                    }

                                    if (rewrittenSegment.Length > 0)
                                        segment = rewrittenSegment;

                                    if (sub == 0 && migrateOneUsercheck.Checked)
                                    {
                                        segment = string.Empty;

                                    }

                                    if (newfolder.Length == 0)
                                    {
                                        newfolder += segment;
                                    }

                                    else
                                        newfolder += '\\' + segment;

                                    folderPath = folderPath.Remove(0, slash + 1);
                                    sub++;
                                }
                                else
                                {
                                    string rewrittenFolderPath = string.Empty;
                                    if (rewriteFolderCodescheck.Checked)
                                    {
                                        rewrittenFolderPath = RewriteFolderCodes(ref folderPath);
                                    }
                                    if (rewrittenFolderPath.Length > 0)
                                        folderPath = rewrittenFolderPath;

                                    if (newfolder.Length == 0)
                                    {
                                        newfolder += folderPath;
                                    }
                                    else
                                        newfolder += '\\' + folderPath;
                                }
                            }
                            while (slash != -1);

                            folderName = newfolder;
                        }

                        if (folderPath.ToLower().EndsWith(StringTable.Get(23218)) || folderPath.ToLower().EndsWith(StringTable.Get(28615)) || itemType == 6 || isContacts)
                        {
                            try
                            {
                                string targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                string targetPath = rootFolderName + StringTable.Get(16631) + targetFolderName;

                                Client.FolderExists(mailboxInfo.ContactsUri, targetPath, out folderInfo);
                                if (folderInfo == null)
                                {
                                    Client.UseSlashAsFolderSeparator = false;

                                    folderInfo = Client.CreateFolder(mailboxInfo.ContactsUri, targetPath, ExchangeFolderType.Contact);
                                    Client.UseSlashAsFolderSeparator = true;
                                }
                            }
                            catch
                            {
                                throw;
                            }
                        }
                        else if (folderPath.ToLower().EndsWith(StringTable.Get(23235)) || folderPath.ToLower().EndsWith(StringTable.Get(28596)) || isCalendar)
                        {
                            try
                            {
                                string targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                string targetPath = rootFolderName + StringTable.Get(16631) + targetFolderName;
                                Client.FolderExists(mailboxInfo.CalendarUri, targetPath, out folderInfo);
                                if (folderInfo == null)
                                {
                                    Client.UseSlashAsFolderSeparator = false;
                                    folderInfo = Client.CreateFolder(mailboxInfo.CalendarUri, targetPath, ExchangeFolderType.Appointment);
                                    Client.UseSlashAsFolderSeparator = true;
                                }
                            }
                            catch
                            {
                                throw;
                            }
                        }
                        else if (folderPath.ToLower().EndsWith(StringTable.Get(23291)) || isNotes)
                        {
                            try
                            {
                                string targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                                string targetPath = rootFolderName + StringTable.Get(16631) + targetFolderName;
                                Client.FolderExists(mailboxInfo.NotesUri, targetPath, out folderInfo);
                                if (folderInfo == null)
                                {
                                    Client.UseSlashAsFolderSeparator = false;
                                    folderInfo = Client.CreateFolder(mailboxInfo.NotesUri, targetPath, ExchangeFolderType.Note);
                                    Client.UseSlashAsFolderSeparator = true;
                                }
                            }
                            catch
                            {
                                throw;
                            }
                        }
                        else
                        {
                            string targetFolderName = folderName.Replace(StringTable.Get(3025), StringTable.Get(16631));
                            string targetPath = rootFolderName + StringTable.Get(16631) + targetFolderName;
                            Client.FolderExists(mailboxInfo.RootUri, targetPath, out folderInfo);
                            if (folderInfo == null)
                            {
                                folderInfo = Client.CreateFolder(mailboxInfo.RootUri, targetPath);
                            }
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
