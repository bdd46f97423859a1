// Stand-in for Aspose.Email (a paid library, not to be had here) and for the Exchange server that its
// EWS client talks to. It holds only the members that OLMConverterWizard calls, written from those
// callers. The server is kept in memory for the life of the process: one per EWS URL, shared by every
// client of that URL, with a mailbox per e-mail address whose root folder holds the well-known folders.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Clients
{
    /// <summary>Credentials that carry an OAuth access token in place of a password.</summary>
    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string accessToken)
            : base(string.Empty, accessToken)
        {
        }
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType
    {
        Appointment,
        Contact,
        Note
    }

    public class ExchangeFolderInfo
    {
        internal readonly List<ExchangeFolderInfo> Children = new List<ExchangeFolderInfo>();

        internal ExchangeFolderInfo(string uri, string displayName)
        {
            Uri = uri;
            DisplayName = displayName;
        }

        public string Uri { get; private set; }

        public string DisplayName { get; private set; }
    }

    public class ExchangeMailboxInfo
    {
        public string RootUri { get; internal set; }
        public string InboxUri { get; internal set; }
        public string DeletedItemsUri { get; internal set; }
        public string DraftsUri { get; internal set; }
        public string SentItemsUri { get; internal set; }
        public string OutboxUri { get; internal set; }
        public string CalendarUri { get; internal set; }
        public string ContactsUri { get; internal set; }
        public string NotesUri { get; internal set; }
        public string TasksUri { get; internal set; }
        public string JournalUri { get; internal set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    using Aspose.Email.Clients;
    using Aspose.Email.Clients.Exchange;

    public enum ItemChoice
    {
        SmtpAddress
    }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        void ImpersonateUser(ItemChoice itemChoice, string value);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType);
    }

    public static class EWSClient
    {
        private static readonly Dictionary<string, Server> Servers = new Dictionary<string, Server>();

        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            return GetEWSClient(mailboxUri, new NetworkCredential(username, password));
        }

        /// <summary>Connects as the user that the credentials name, or that an access token was issued to.</summary>
        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            NetworkCredential credential = (NetworkCredential)credentials;
            if (string.IsNullOrEmpty(credential.Password))
                throw new UnauthorizedAccessException("The server refused the credentials.");

            Server server;
            if (!Servers.TryGetValue(mailboxUri, out server))
                Servers[mailboxUri] = server = new Server();
            string user = credential is OAuthNetworkCredential ? TokenUser(credential.Password) : credential.UserName;
            return new Client(server, user);
        }

        // The upn claim of a JWT access token: the user that the sign-in service issued it to.
        private static string TokenUser(string accessToken)
        {
            // The token's signature and expiry are never checked here, and the user is read
            // straight from the payload; a real Exchange Online server validates the token before
            // accepting it.
            string[] parts = accessToken.Split('.');
            if (parts.Length < 2)
                return null;
            string payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            Match upn = Regex.Match(Encoding.UTF8.GetString(Convert.FromBase64String(payload)), "\"upn\"\\s*:\\s*\"([^\"]*)\"");
            return upn.Success ? upn.Groups[1].Value : null;
        }

        private class Server
        {
            internal readonly Dictionary<string, ExchangeMailboxInfo> Mailboxes = new Dictionary<string, ExchangeMailboxInfo>(StringComparer.OrdinalIgnoreCase);
            internal readonly Dictionary<string, ExchangeFolderInfo> Folders = new Dictionary<string, ExchangeFolderInfo>();

            internal ExchangeFolderInfo AddFolder(ExchangeFolderInfo parent, string name)
            {
                ExchangeFolderInfo folder = new ExchangeFolderInfo(Guid.NewGuid().ToString("N"), name);
                Folders.Add(folder.Uri, folder);
                if (parent != null)
                    parent.Children.Add(folder);
                return folder;
            }

            internal ExchangeMailboxInfo Mailbox(string address)
            {
                ExchangeMailboxInfo mailbox;
                if (!Mailboxes.TryGetValue(address, out mailbox))
                {
                    ExchangeFolderInfo root = AddFolder(null, address);
                    Mailboxes[address] = mailbox = new ExchangeMailboxInfo
                    {
                        RootUri = root.Uri,
                        InboxUri = AddFolder(root, "Inbox").Uri,
                        DeletedItemsUri = AddFolder(root, "Deleted Items").Uri,
                        DraftsUri = AddFolder(root, "Drafts").Uri,
                        SentItemsUri = AddFolder(root, "Sent Items").Uri,
                        OutboxUri = AddFolder(root, "Outbox").Uri,
                        CalendarUri = AddFolder(root, "Calendar").Uri,
                        ContactsUri = AddFolder(root, "Contacts").Uri,
                        NotesUri = AddFolder(root, "Notes").Uri,
                        TasksUri = AddFolder(root, "Tasks").Uri,
                        JournalUri = AddFolder(root, "Journal").Uri
                    };
                }
                return mailbox;
            }
        }

        private class Client : IEWSClient
        {
            private Server server;
            private readonly string user;
            private string impersonatedUser;

            internal Client(Server server, string user)
            {
                this.server = server;
                this.user = user;
            }

            public bool UseSlashAsFolderSeparator { get; set; }

            public void Dispose()
            {
                server = null;
            }

            /// <summary>
            /// The mailbox of the signed-in user, or of the user that this client impersonates, who must be
            /// in the signed-in user's own organization (e-mail domain).
            /// </summary>
            public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
            {
                if (string.Equals(mailboxAddress, impersonatedUser, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(Domain(impersonatedUser), Domain(user), StringComparison.OrdinalIgnoreCase))
                    throw new UnauthorizedAccessException("The account does not have permission to impersonate the requested user.");
                if (!string.Equals(mailboxAddress, user, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(mailboxAddress, impersonatedUser, StringComparison.OrdinalIgnoreCase))
                    throw new UnauthorizedAccessException("No access to the mailbox " + mailboxAddress + ".");
                return server.Mailbox(mailboxAddress);
            }

            private static string Domain(string address)
            {
                return address.Substring(address.IndexOf('@') + 1);
            }

            public void ImpersonateUser(ItemChoice itemChoice, string value)
            {
                impersonatedUser = value;
            }

            public ExchangeFolderInfo GetFolderInfo(string folderUri)
            {
                return server.Folders[folderUri];
            }

            public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo)
            {
                folderInfo = Walk(parentFolderUri, folderName, false);
                return folderInfo != null;
            }

            public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
            {
                return Walk(parentFolderUri, folderName, true);
            }

            public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType)
            {
                // The folder type is ignored in this stub, so this makes the same plain folder as
                // the two-argument overload, while Aspose.Email creates a folder of the given
                // type.
                return Walk(parentFolderUri, folderName, true);
            }

            // Follows the folder path down from the parent, a segment a step where '/' separates them.
            // To create, it makes each missing segment, refusing one without a name, and refuses a last one
            // that is already there.
            private ExchangeFolderInfo Walk(string parentFolderUri, string folderName, bool create)
            {
                ExchangeFolderInfo folder = server.Folders[parentFolderUri];
                string[] names = UseSlashAsFolderSeparator ? folderName.Split('/') : new[] { folderName };
                for (int i = 0; i < names.Length; i++)
                {
                    ExchangeFolderInfo child = folder.Children.Find(c => string.Equals(c.DisplayName, names[i], StringComparison.OrdinalIgnoreCase));
                    if (child == null && !create)
                        return null;
                    if (child == null && names[i].Length == 0)
                        throw new ArgumentException("The folder name is invalid.");
                    if (child != null && create && i == names.Length - 1)
                        throw new InvalidOperationException("The folder " + folderName + " already exists.");
                    folder = child ?? server.AddFolder(folder, names[i]);
                }
                return folder;
            }
        }
    }
}
