/*
 * Drives MainWindow from start to finish. Each test makes fresh addresses and writes an .olm zip
 * whose entry names begin with an address and a folder path. It then fills the window's fields,
 * clicks migrate, and checks the result list against folders read back through a separate EWS
 * client. Two tests call the non-public ReconnectAndResolveFolder by reflection and read the
 * folder it resolves from the third slot of the argument array. Parallel runs are turned off for
 * the assembly, so tests never use the stub's shared static server dictionaries at the same time.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Identity.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OLMConverterWizard.Tests
{
    // Needs the sign-in stand-in running (stubs/signin/start.sh) and a display.
    public class MigrateTests
    {
        /// <summary>
        /// A random 12-hex-digit local part keeps each test's mailbox apart on the in-memory
        /// server, which lasts for the whole process. All these addresses share contoso.com, so the
        /// stub's same-domain impersonation rule lets one reach another.
        /// </summary>
        private static string NewAddress()
        {
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@contoso.com";
        }

        /// <summary>
        /// Entries have no content; only their names count. A name ending in "/", such as
        /// alice/Clients/, is a directory entry. The file stays in the temp folder after the test.
        /// </summary>
        private static string MakeArchive(params string[] entryNames)
        {
            string path = Path.Combine(Path.GetTempPath(), "archive" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".olm");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(path)))
            {
                foreach (string name in entryNames)
                    zip.PutNextEntry(new ZipEntry(name));
            }
            return path;
        }

        /// <summary>
        /// Button.PerformClick raises Click only when the button can be selected, which needs the
        /// form to be shown. Callers read resultlist right after the click, so they rely on the
        /// migration finishing inside it. The caller owns the window and must dispose it.
        /// </summary>
        private static MainWindow Migrate(string address, string password, string archive, bool allUsers)
        {
            MainWindow window = new MainWindow();
            window.Show();
            window.emailIdtxt.Text = address;
            window.passwordtxt.Text = password;
            window.archivetxt.Text = archive;
            window.migrateAllUsercheck.Checked = allUsers;
            window.migrateOneUsercheck.Checked = !allUsers;
            window.rewriteFolderCodescheck.Checked = true;
            window.migratebtn.PerformClick();
            return window;
        }

        private static void ResolveFolder(MainWindow window, object[] args)
        {
            // Exceptions from the method arrive wrapped in TargetInvocationException. Values it
            // assigns to ref or out parameters are written back into args.
            typeof(MainWindow).GetMethod("ReconnectAndResolveFolder", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, args);
        }

        private static T ReadMailbox<T>(string address, Func<IEWSClient, ExchangeMailboxInfo, T> read)
        {
            // This client signs in as the address itself, so GetMailboxInfo passes the stub's
            // own-mailbox check. The stub keeps one server per URL, so this client sees the
            // window's folders only if both use the same URL.
            using (IEWSClient client = EWSClient.GetEWSClient(ConfigurationManager.AppSettings["EwsUrl"], address, "password"))
                return read(client, client.GetMailboxInfo(address));
        }

        private static ExchangeFolderInfo FindFolder(string address, string name)
        {
            // The bool is ignored, and folder stays null when nothing matches.
            // UseSlashAsFolderSeparator is left false, so the whole name is one segment, and a
            // name containing a backslash is looked up as a single folder under the root.
            return ReadMailbox(address, (client, mailbox) =>
            {
                ExchangeFolderInfo folder;
                client.FolderExists(mailbox.RootUri, name, out folder);
                return folder;
            });
        }

        [Fact]
        public void OneUserGetsEachSourceFolderOnceInOwnMailbox()
        {
            string alice = NewAddress();
            // Projects holds two mails and Clients is an empty directory entry, so two folders are
            // expected, with one result line for each.
            string archive = MakeArchive(alice + "/Projects/1.eml", alice + "/Projects/2.eml", alice + "/Clients/");

            string[] first, second;
            using (MainWindow window = Migrate(alice, "secret", archive, false))
                first = window.resultlist.Items.Cast<string>().ToArray();
            using (MainWindow window = Migrate(alice, "secret", archive, false))
                second = window.resultlist.Items.Cast<string>().ToArray();

            Assert.Equal(2, first.Length);
            // The stub's folder Uri is a random GUID, so finding it in a line ties that line to
            // that folder.
            Assert.Contains(FindFolder(alice, "Projects").Uri, first[0]);
            Assert.Contains(FindFolder(alice, "Clients").Uri, first[1]);
            // The stub's CreateFolder throws when the last segment already exists, so a second run
            // with identical lines means Projects and Clients were found and not created again.
            Assert.Equal(first, second);
        }

        [Fact]
        public void AllUsersPutsEachAccountsFoldersInItsOwnMailbox()
        {
            // Carol's domain becomes fabrikam.com while the admin stays on contoso.com, so
            // impersonating her breaks the stub's same-domain rule, and her line reports a
            // failure.
            string admin = NewAddress(), bob = NewAddress(), carol = NewAddress().Replace("contoso", "fabrikam");
            // Bob's path has a segment starting with a short code, which is expected to come out
            // as IPM_-Inbox, as in FolderCodeTests.
            string archive = MakeArchive(bob + "/Projects/1DC26A87-Inbox/1.eml", carol + "/Projects/1.eml");

            using (MainWindow window = Migrate(admin, "secret", archive, true))
                Assert.StartsWith(carol + "/Projects -> failed: ", window.resultlist.Items[1].ToString());

            // With the StringTable shown, this gives a name such as archive1a2b3c4d<16631>. The
            // expected folder under Bob's root is that name followed by Projects\IPM_-Inbox, read
            // as one folder name.
            string targetRoot = Path.GetFileNameWithoutExtension(archive) + StringTable.Get(16631);
            Assert.NotNull(FindFolder(bob, targetRoot + @"Projects\IPM_-Inbox"));
            // Nothing lands in the admin's own mailbox, neither the rewritten folder nor the
            // top-level Projects.
            Assert.Null(FindFolder(admin, targetRoot + @"Projects\IPM_-Inbox"));
            Assert.Null(FindFolder(admin, targetRoot + "Projects"));
        }

        [Fact]
        public void EmptyPasswordIsRefusedAndNothingIsMoved()
        {
            string alice = NewAddress();

            // A single "Sign-in failed" line is expected.
            using (MainWindow window = Migrate(alice, "", MakeArchive(alice + "/Projects/1.eml"), false))
                Assert.StartsWith("Sign-in failed", Assert.Single(window.resultlist.Items.Cast<string>()));
            // No Projects folder may have been created before the refusal.
            Assert.Null(FindFolder(alice, "Projects"));
        }

        [Fact]
        public void ArchiveThatIsNotThereIsReported()
        {
            // This relies on no file named missing.olm being in the temp folder.
            using (MainWindow window = Migrate(NewAddress(), "secret", Path.Combine(Path.GetTempPath(), "missing.olm"), false))
                Assert.StartsWith("Archive could not be opened", Assert.Single(window.resultlist.Items.Cast<string>()));
        }

        [Fact]
        public void ContactItemsResolveToTheMailboxContactsFolder()
        {
            string alice = NewAddress();
            string archive = MakeArchive(alice + "/Projects/1.eml");

            using (MainWindow window = Migrate(alice, "secret", archive, false))
            {
                // Only the third slot is read back after the call; it starts as null and receives
                // the resolved folder.
                object[] args = { 11, alice, null, archive + @"\" + alice + @"\Friends", "Friends", "Friends", false, true, false, false, false, false, 6 };
                ResolveFolder(window, args);

                // The resolved folder must be the mailbox's well-known Contacts folder, and no
                // Friends folder may be created under the root.
                Assert.Equal(ReadMailbox(alice, (client, mailbox) => mailbox.ContactsUri), ((ExchangeFolderInfo)args[2]).Uri);
                Assert.Null(FindFolder(alice, "Friends"));
            }
        }

        [Fact]
        public void FailuresInResolvingAFolderReachTheCaller()
        {
            string alice = NewAddress();
            string archive = MakeArchive(alice + "/Projects/1.eml");

            using (MainWindow window = Migrate(alice, "secret", archive, false))
            {
                // The folder name here is empty. The expected message is the one the stub's Walk
                // throws when, while creating, it meets a missing segment with no name. That shows
                // the error is not caught inside the method.
                object[] args = { 11, alice, null, archive + @"\" + alice, "", "", true, false, false, false, false, false, 0 };
                Exception error = Assert.Throws<TargetInvocationException>(() => ResolveFolder(window, args));
                Assert.Equal("The folder name is invalid.", error.InnerException.Message);

                // Removing the only cached account, which Single requires to be the test's own
                // sign-in, leaves MSAL no account for a silent token on the next reconnect.
                IPublicClientApplication app = (IPublicClientApplication)typeof(MainWindow).GetField("_msalApp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                app.RemoveAsync(app.GetAccountsAsync().Result.Single()).Wait();
                args = new object[] { 11, alice, null, archive + @"\" + alice + @"\Clients", "Clients", "Clients", true, false, false, false, false, false, 0 };
                error = Assert.Throws<TargetInvocationException>(() => ResolveFolder(window, args));
                // GetBaseException reaches the innermost exception, whatever wrapping lies between
                // it and the reflection wrapper.
                Assert.IsType<MsalUiRequiredException>(error.InnerException.GetBaseException());
            }
        }
    }
}
