/*
 * Runs the migrate step of a Windows Forms wizard. A button click signs in through MSAL with the
 * name and password typed into the form, then opens the chosen ZIP archive with SharpZipLib. It
 * derives each distinct account/folder path from the entry names, hands each one to
 * ReconnectAndResolveFolder and lists one result line per folder in resultlist. The fields hold
 * state shared between methods: the click sets the MSAL application, the EWS URL and the root
 * folder name, and LocalizeDefaultFolderNames reads Client and mailboxInfo, so those two must be
 * assigned before it runs. The last two methods rewrite code strings inside a folder path by
 * replacing them in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;

using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

using Microsoft.Identity.Client;


using ICSharpCode.SharpZipLib.Zip;




namespace OLMConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// EWS client that LocalizeDefaultFolderNames queries. It must be connected before that
        /// method is called, because nothing in this class assigns it.
        /// </summary>
        private IEWSClient Client;
        /// <summary>
        /// Rebuilt on every click of the migrate button, so the previous instance is replaced each
        /// time.
        /// </summary>
        private IPublicClientApplication _msalApp;
        private OAuthNetworkCredential msalCreds;
        /// <summary>
        /// Read from the EwsUrl application setting at the start of each migration, once sign-in
        /// has succeeded.
        /// </summary>
        private string ewsUrl;
        /// <summary>
        /// Supplies the well-known folder URIs that LocalizeDefaultFolderNames looks up. It must be
        /// non-null before that method runs.
        /// </summary>
        private ExchangeMailboxInfo mailboxInfo;
        /// <summary>
        /// Archive file name without directory or extension. For example, "C:\data\export.olm"
        /// gives "export".
        /// </summary>
        private string rootFolderName;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Signs the administrator in, then finds or creates in Exchange the target folder of each
        /// source folder in the archive and lists it, or why that failed. The archive's entries are named
        /// account/folder/.../item, the account being the e-mail address whose folders they are.
        /// </summary>
        private void migratebtn_Click(object sender, EventArgs e)
        {
            // Cleared first so the list shows only the lines from this click, including an early
            // sign-in or archive failure.
            resultlist.Items.Clear();
            try
            {
                // Skips authority validation (the false argument) and instance discovery, so the
                // Authority setting is used exactly as configured. Both ClientId and Authority
                // come from the application's config file.
                _msalApp = PublicClientApplicationBuilder.Create(ConfigurationManager.AppSettings["ClientId"])
                    .WithAuthority(ConfigurationManager.AppSettings["Authority"], false)
                    .WithInstanceDiscovery(false)
                    .Build();
                // Blocks the UI thread until the token call finishes. Only success or failure
                // matters here: any failure lands in the catch below and returns before the
                // archive is opened.
                _msalApp.AcquireTokenByUsernamePassword(new string[] { StringTable.Get(28408) }, emailIdtxt.Text, passwordtxt.Text).ExecuteAsync().Wait();
            }
            catch (Exception ex)
            {
                // Wait() wraps failures in an AggregateException, so GetBaseException is used to
                // show the innermost error's message rather than the wrapper's.
                resultlist.Items.Add("Sign-in failed: " + ex.GetBaseException().Message);
                return;
            }

            ewsUrl = ConfigurationManager.AppSettings["EwsUrl"];
            // For example, "C:\data\export.olm" gives "export". The full path in archivetxt.Text
            // is used again below, both to open the file and to build each folder's source path.
            rootFolderName = Path.GetFileNameWithoutExtension(archivetxt.Text);
            // The ZipFile is opened in its own try so that an unreadable or missing file yields
            // one result line and an early return. Only after a successful open does the using
            // block take ownership and close it.
            ZipFile archive;
            try
            {
                archive = new ZipFile(archivetxt.Text);
            }
            catch (Exception ex)
            {
                resultlist.Items.Add("Archive could not be opened: " + ex.Message);
                return;
            }
            // Disposes the archive when the loop ends, even if an exception escapes the per-folder
            // handler.
            using (archive)
            {
                // Folder paths already handled in this run, so each distinct folder is resolved
                // once however many entries it holds. Contains is a linear scan, so the cost grows
                // with the square of the folder count.
                List<string> folders = new List<string>();
                foreach (ZipEntry entry in archive)
                {
                    string folder = entry.Name.Substring(0, Math.Max(entry.Name.LastIndexOf('/'), 0));
                    if (folder.IndexOf('/') == -1 || folders.Contains(folder))
                        continue;
                    folders.Add(folder);

                    string account = folder.Substring(0, folder.IndexOf('/'));
                    string folderPath = folder.Substring(account.Length + 1).Replace('/', '\\');
                    // When the checkbox is set, each folder goes to the mailbox named by its own
                    // archive account. Otherwise every folder goes to the signed-in user's
                    // mailbox.
                    string userEmail = migrateAllUsercheck.Checked ? account : emailIdtxt.Text;
                    // Starts as null and is passed by ref. If it is still null after the call, the
                    // line below reports "no target folder" instead of a name and URI.
                    ExchangeFolderInfo folderInfo = null;
                    try
                    {
                        ReconnectAndResolveFolder(11, userEmail, ref folderInfo, archivetxt.Text + '\\' + folder.Replace('/', '\\'), folderPath, folderPath, true, false, false, false, false, false, 0);
                        resultlist.Items.Add(folder + " -> " + (folderInfo != null ? folderInfo.DisplayName + " (" + folderInfo.Uri + ")" : "no target folder"));
                    }
                    catch (Exception ex)
                    {
                        // Each folder has its own try, so one failing folder adds a "failed" line
                        // and the loop goes on with the next. GetBaseException shows the innermost
                        // cause.
                        resultlist.Items.Add(folder + " -> failed: " + ex.GetBaseException().Message);
                    }
                }
            }
        }

        /// <summary>
        /// Sets each default folder name to the display name that the connected mailbox gives its own
        /// well-known folder of that kind.
        /// </summary>
        private void LocalizeDefaultFolderNames(ref string deletedItems, ref string inbox, ref string outbox, ref string drafts, ref string sentItems, ref string calendar, ref string contacts)
        {
            // Makes seven GetFolderInfo calls in sequence, one round trip per folder. If one
            // throws, the ref arguments assigned before it keep their new names and the later ones
            // keep the caller's values.
            deletedItems = Client.GetFolderInfo(mailboxInfo.DeletedItemsUri).DisplayName;
            inbox = Client.GetFolderInfo(mailboxInfo.InboxUri).DisplayName;
            outbox = Client.GetFolderInfo(mailboxInfo.OutboxUri).DisplayName;
            drafts = Client.GetFolderInfo(mailboxInfo.DraftsUri).DisplayName;
            sentItems = Client.GetFolderInfo(mailboxInfo.SentItemsUri).DisplayName;
            calendar = Client.GetFolderInfo(mailboxInfo.CalendarUri).DisplayName;
            contacts = Client.GetFolderInfo(mailboxInfo.ContactsUri).DisplayName;
        }

        /// <summary>
        /// Rewrites the identifier codes in the folder path in place. Returns the rewritten path when
        /// that changed it, else an empty string.
        /// </summary>
        internal string RewriteFolderCodes(ref string folder)
        {
            // Kept so the rewrite can be detected by comparison afterwards. For example, "Inbox"
            // matches no code and returns "", while "x1DC26A87y" becomes "xIPM_y" and that string
            // is returned. A null folder reaches the helper, stays null and also returns "".
            string original = folder;
            Delete_GroupFilesWindows(ref folder);
            return folder != original ? folder : string.Empty;
        }

        /// <summary>
        /// Rewrites path in place using one of two replacement tables, chosen by which markers the
        /// path contains. Each Replace works on the result of the one before, so order counts. Any
        /// exception, such as the NullReferenceException from a null path, is swallowed, and path
        /// keeps whatever value it had reached.
        /// </summary>
        private void Delete_GroupFilesWindows(ref string path)
        {
            try
            {
                // The outer test ignores case and looks for either "GroupWise" or the long code. A
                // path that fails both tests goes to the short-code table in the else branch
                // instead, so the two tables never both apply.
                if (path.IndexOf("GroupWise", 0, StringComparison.OrdinalIgnoreCase) >= 0 ||
                    path.IndexOf("1DC260DE-538C-48E7-8B9C-7A934F618646", 0, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // This inner test is case-sensitive. A path such as "groupwise\Inbox" passes
                    // the outer test but not this one, so it leaves the method unchanged.
                    if (path.IndexOf("1DC260DE-538C-48E7-8B9C-7A934F618646", 0) >= 0)
                    {
                        // string.Replace(string, string) compares ordinally and is case-sensitive.
                        // Each line therefore rewrites only the exact spelling written here, and
                        // text that differs from it in case is left as it was.
                        path = path.Replace(@"1DC260DE-538C-48E7-8B9C-7A934F618646", "");
                        path = path.Replace(@"1DC260DD-D53E-436c-973A-4B81AC61B2C3", @"IPM_");
                        path = path.Replace(@"1DC260DB-617A-11E1-8ED2-8F766188709B", @"IPM_");
                        // Unlike most entries, this code becomes "IPM" with no underscore. For
                        // example, "X1DC260DC-3636-48CE-9B59-DB1FAB7B311BY" becomes "XIPMY".
                        path = path.Replace(@"1DC260DC-3636-48CE-9B59-DB1FAB7B311B", @"IPM");
                        path = path.Replace(@"1DC260DD-D53E-436C-973A-4B81AC61B2C3", @"IPM_");
                        path = path.Replace(@"1DC260DE-538C-48E7-8B9C-7A934F618646", @"IPM_");
                        path = path.Replace(@"1DC260DF-25EB-4340-A03D-89C455211673", @"IPM_");
                        path = path.Replace(@"1DC260E0-75D6-45F5-8276-F48510CC8605", @"IPM_");
                        path = path.Replace(@"1DC260E1-F28F-44DF-9CAC-CDC8A22958E1", @"IPM_");
                        path = path.Replace(@"1DC260E2-608A-4A9A-BE94-F3FE71A7500A", @"IPM_");
                        path = path.Replace(@"1DC260E3-61CC-11E1-97FE-099A6188709B", @"IPM_");
                        path = path.Replace(@"1DC260E4-61B9-11E1-8005-229D6188709B", @"IPM_");
                        path = path.Replace(@"1DC260E5-61CC-11E1-802C-E59C6188709B", @"IPM_");
                        // Codes mapped to "" are removed outright, with nothing inserted in their
                        // place.
                        path = path.Replace(@"1DC260E6-8CA2-434B-8461-C295469080AC", "");
                        path = path.Replace(@"1DC260E7-A90C-4DDB-A930-32E2C48F3F27", @"IPM_");
                        path = path.Replace(@"1DC260E8-EAC3-4F31-ACF9-CE66BD3A3CED", @"IPM_");
                        path = path.Replace(@"1DC260E9-7F20-457F-B3C6-7A19743EFBC3", @"IPM_");
                        path = path.Replace(@"1DC260EA-807F-472B-A51C-68B4E0E76CCB", @"IPM_");
                        path = path.Replace(@"1DC260EB-B4EC-46C0-9129-2CB4FFC17ABE", @"IPM_");
                        path = path.Replace(@"1DC260EC-A167-427E-B67E-FF9F2D76E7E4", @"IPM_");
                        path = path.Replace(@"1DC260ED-BAC3-4678-9ADB-E971D306C63A", @"IPM_");
                        path = path.Replace(@"1DC260EE-F98E-4447-A2C6-3F8B521718A7", @"IPM_");
                        path = path.Replace(@"1DC260EF-F733-49FA-808F-B8384FF1E10B", @"IPM_");
                        path = path.Replace(@"1DC260F0-E41E-473C-ACAE-F93CA37A6A93", @"IPM_");
                        path = path.Replace(@"1DC260F1-5FA8-4129-86D9-9EA771DE99DB", @"IPM_");
                        path = path.Replace(@"1DC260F2-ADCC-4E66-9B54-1691B4B4A19F", @"IPM_");
                        path = path.Replace(@"1DC260F3-F207-47CA-8544-F8ABA6B7E6BB", @"IPM_");
                        path = path.Replace(@"1DC260F4-68F3-418A-99BF-ABA15E8B57B3", @"IPM_");
                        path = path.Replace(@"1DC260F5-8C8B-465E-905B-7AA21C698657", @"IPM_");
                        path = path.Replace(@"1DC260F6-61CC-11E1-B3FA-79E66188709B", @"IPM_");
                        path = path.Replace(@"1DC260F7-E3C2-4719-8838-A9E54C557437", @"IPM_");
                        path = path.Replace(@"1DC260F8-10CE-427E-9393-C3AD3F05F24A", @"IPM_");
                        path = path.Replace(@"1DC260F9-FF35-4165-B797-A988DC49F65F", @"IPM_");
                        path = path.Replace(@"1DC260FA-91C7-42D5-B5B4-ED2B8E73175E", @"IPM_");
                        path = path.Replace(@"1DC260FB-9613-4E27-95E7-042E62A8AA2D", @"IPM_");
                        path = path.Replace(@"1DC260FC-61C9-11E1-BC9F-D9E76188709B", @"IPM_");
                        path = path.Replace(@"1DC260FD-6A62-4A5F-8E3B-80F143F6CCA7", @"IPM_");
                        path = path.Replace(@"1DC260FE-B4AA-11D3-B0CE-00A024A2E497", @"IPM_");
                        path = path.Replace(@"1DC260FF-292D-41A1-A5CC-E963D7A44C80", @"IPM_");
                        path = path.Replace(@"1DC26100-D3F1-4409-BBA9-6DB9AED26C7B", @"IPM_");
                        path = path.Replace(@"1DC26101-C1D6-41DD-9030-E70E9BD473E6", @"IPM_");
                        path = path.Replace(@"1DC26102-B73C-4A90-997E-0ED316628E50", @"IPM_");
                        path = path.Replace(@"1DC26103-814E-42C9-A892-2AB17AA1E380", @"IPM_");
                        path = path.Replace(@"1DC26104-DDD5-4AC7-8913-DC83267CFBC6", @"IPM_");
                        path = path.Replace(@"1DC26105-DE3B-40A6-8115-8B22AC317AD2", @"IPM_");
                        path = path.Replace(@"1DC26106-C856-497E-8319-323C25A18AC3", @"IPM_");
                        path = path.Replace(@"1DC26107-0A23-4C80-9EAF-D05A28F09934", @"IPM_");
                        path = path.Replace(@"1DC26119-77F8-4512-AA66-4BF57CDF79A7", @"IPM_");
                        path = path.Replace(@"1DC26120-6ECE-4197-A110-25016855E8F2", @"IPM_");
                        path = path.Replace(@"1DC26121-D39F-4FC8-AA60-4D9431B48E59", @"IPM_");
                        path = path.Replace(@"1DC26122-04D9-4106-96F5-B04F2834AAD3", @"IPM_");
                        path = path.Replace(@"1DC26123-1D2E-50A6-BCDE-12382617F13E", @"IPM_");
                        path = path.Replace(@"1DC26124-6BBE-4291-822E-A90010E2BF1E", @"IPM_");
                        path = path.Replace(@"1DC26126-0F5E-458B-AC28-C44F99350F27", @"IPM_");
                        path = path.Replace(@"1DC2612A-0947-4EFA-9D8D-48CA8E3829B3", @"IPM_");
                        // Another code that is deleted rather than replaced with "IPM_".
                        path = path.Replace(@"1DC2612B-8730-454C-9817-065E73B95DBB", "");
                        path = path.Replace(@"1DC2612C-AF7A-4C8B-9767-1C57FC902F2C", @"IPM_");
                        path = path.Replace(@"1DC2612D-631A-4249-A611-11A268C17E62", @"IPM_");
                        path = path.Replace(@"1DC2612E-A02F-447C-BE17-FCB4D3B88A9F", @"IPM_");
                        path = path.Replace(@"1DC2612F-1EE6-4242-A146-1A2ABD7F319E", @"IPM_");
                        path = path.Replace(@"1DC26130-A313-418C-95B4-B4399ED07252", @"IPM_");
                        path = path.Replace(@"1DC26131-B24E-4299-BC63-D031E0AB650E", @"IPM_");
                        path = path.Replace(@"1DC26132-CA1F-4465-BBE5-DCCB3EFBA284", @"IPM_");
                        path = path.Replace(@"1DC26133-B42C-4434-9094-379FC37404CC", @"IPM_");
                        path = path.Replace(@"1DC26134-A158-4F5F-95C6-36AABC771EE8", @"IPM_");
                        path = path.Replace(@"1DC26135-8DEA-461D-9FDA-CFB02851DFF7", @"IPM_");
                        path = path.Replace(@"1DC26136-B270-4525-8BEE-3DF151917809", @"IPM_");
                        path = path.Replace(@"1DC26137-D2E6-468B-9A56-6B52C5843D56", @"IPM_");
                        path = path.Replace(@"1DC26138-66B9-403B-A764-8C83D8134EE5", @"IPM_");
                        path = path.Replace(@"1DC26139-A21F-4038-A62E-34F8CD3C2250", @"IPM_");
                        path = path.Replace(@"1DC26148-6E56-434D-8040-D69B9B7BE95G", @"IPM_");
                        path = path.Replace(@"1DC2613A-0570-44E8-9010-68678D1F1BD5", @"IPM_");
                        path = path.Replace(@"1DC2613B-F1AB-4902-836B-7FD77421CFBB", @"IPM_");
                        path = path.Replace(@"1DC2613C-B37A-4E93-8DBB-A5743501E8A2", @"IPM_");
                        path = path.Replace(@"1DC2613D-B66A-4A9D-98CA-18D9EA9AC792", @"IPM_");
                        path = path.Replace(@"1DC2613E-F64F-42C8-8788-51D9BFA2F16C", @"IPM_");
                        path = path.Replace(@"1DC2613F-C1C9-4AE7-B18A-1CB084217331", @"IPM_");
                        path = path.Replace(@"1DC26140-713E-4E03-96F9-892E72E32479", @"IPM_");
                        path = path.Replace(@"1DC26153-1309-4856-97F9-E30111DE0200", @"IPM_");
                        path = path.Replace(@"1DC26154-33DE-41F7-A885-52A0C1A00BA3", @"IPM_");
                        path = path.Replace(@"1DC26155-9A96-43B7-86C1-D918C3CAF026", @"IPM_");
                        path = path.Replace(@"1DC26156-B424-4941-B8B3-791BC1A0FE4C", @"IPM_");
                        path = path.Replace(@"1DC26157-B717-4CB4-8256-76EF26C4A100", @"IPM_");
                        path = path.Replace(@"1DC26158-899A-4ED2-9405-DE1C89BDC8F4", @"IPM_");
                        path = path.Replace(@"1DC2613F-0E0E-457C-8B03-17DEE994F4A5", @"IPM_");
                        path = path.Replace(@"1DC26162-AA4A-4F14-A3B5-906242F679F3", @"IPM_");
                        path = path.Replace(@"1DC26163-8749-4EA9-9C7E-D6980DC829C7", @"IPM_");
                        path = path.Replace(@"1DC26164-95C9-4B97-BF8E-51C24E457888", @"IPM_");
                        path = path.Replace(@"1DC26165-8E9E-40B6-9538-C208FF4A8BA8", @"IPM_");
                        path = path.Replace(@"1DC26166-CD1B-4325-9855-B859F66AD4AA", @"IPM_");
                        path = path.Replace(@"1DC26167-BAF2-4B18-B3F3-A97C48FABC72", @"IPM_");
                        path = path.Replace(@"1DC26168-FBFE-4E27-BADF-246B8BBCD6A0", @"IPM_");
                        path = path.Replace(@"1DC26169-AE59-45F3-8C03-E1B6783D1ADC", @"IPM_");
                        path = path.Replace(@"1DC2616A-F97F-4D2F-9C37-E457FA0F5367", @"IPM_");
                        path = path.Replace(@"1DC2616B-CAB6-4BEA-9937-8E8957B83C95", @"IPM_");
                        path = path.Replace(@"1DC2616D-C241-4A76-9B19-6A376571098D", @"IPM_");
                        path = path.Replace(@"1DC2616E-1FB3-471E-8812-C88A55F8DDD1", @"IPM_");
                        // The two codes here are deleted rather than replaced.
                        path = path.Replace(@"1DC2616F-6ADC-424E-86D9-1B00F54F2BF4", "");
                        path = path.Replace(@"1DC26170-8ACD-4CDA-970D-CC5DD8899D3B", "");
                        path = path.Replace(@"1DC26171-C356-45C3-B66C-F9FA6F7F1D08", @"IPM_");
                    }
                }
                else
                {
                    // This check is case-sensitive.
                    if (path.IndexOf("1DC26A87", 0) >= 0)
                    {

                        // Once the marker code is present, every entry in this table is applied,
                        // not just the marker. For example, "1DC26A87\1DC261D1Notes" becomes
                        // "IPM_\Notes". Each code here is eight characters long, and Replace
                        // matches it anywhere in the path.
                        path = path.Replace("1DC26A87", "IPM_");
                        path = path.Replace("1DC26A88", "IPM_");
                        path = path.Replace("1DC26A8D", "IPM_");
                        path = path.Replace("1DC26A92", "IPM_");
                        path = path.Replace("1DC26A93", "IPM_");
                        path = path.Replace("1DC26A94", "IPM_");
                        path = path.Replace("1DC26A95", "IPM_");
                        path = path.Replace("1DC26A96", "IPM_");
                        path = path.Replace("1DC26A97", "IPM_");
                        path = path.Replace("1DC26A98", "IPM_");
                        path = path.Replace("1DC26A9C", "IPM_");
                        path = path.Replace("1DC26A9F", "IPM_");
                        // Deleted outright; the neighbouring codes become "IPM_".
                        path = path.Replace("1DC26AAC", "");
                        path = path.Replace("1DC26AAF", "IPM_");
                        path = path.Replace("1DC26AB1", "IPM_");
                        path = path.Replace("1DC26AB2", "IPM_");
                        path = path.Replace("1DC26AB3", "IPM_");
                        path = path.Replace("1DC26AB4", "IPM_");
                        path = path.Replace("1DC26AB5", "IPM_");
                        path = path.Replace("1DC26AB8", "");
                        path = path.Replace("1DC26ABA", "IPM_");
                        path = path.Replace("1DC26ABB", "IPM_");
                        path = path.Replace("1DC26ABF", "IPM_");
                        path = path.Replace("1DC260E9", "IPM_");
                        path = path.Replace("1DC260EA", "IPM_");
                        path = path.Replace("1DC260EB", "IPM_");
                        path = path.Replace("1DC260EC", "IPM_");
                        path = path.Replace("1DC260ED", "IPM_");
                        path = path.Replace("1DC260EE", "IPM_");
                        path = path.Replace("1DC260EF", "IPM_");
                        path = path.Replace("1DC260F0", "IPM_");
                        path = path.Replace("1DC260F1", "IPM_");
                        path = path.Replace("1DC260F2", "IPM_");
                        path = path.Replace("1DC260F3", "IPM_");
                        path = path.Replace("1DC260F4", "IPM_");
                        path = path.Replace("1DC260F5", "IPM_");
                        path = path.Replace("1DC2618D", "IPM_");
                        // Deleted; the codes either side become "IPM_".
                        path = path.Replace("1DC261D1", "");
                        path = path.Replace("1DC261D4", "IPM_");
                        path = path.Replace("1DC26200", "IPM_");
                        path = path.Replace("1DC26214", "IPM_");
                        path = path.Replace("1DC26216", "IPM_");
                        path = path.Replace("1DC2621A", "IPM_");
                        path = path.Replace("1DC2621D", "IPM_");
                        path = path.Replace("1DC26228", "");
                        path = path.Replace("1DC26229", "");
                        path = path.Replace("1DC2622A", "");
                        path = path.Replace("1DC2622B", "");
                        path = path.Replace("1DC26236", "");
                        path = path.Replace("1DC26237", "");
                        path = path.Replace("1DC26240", "");
                        path = path.Replace("1DC26241", "IPM_");
                        path = path.Replace("1DC26242", "");
                        path = path.Replace("1DC26243", "");
                        path = path.Replace("1DC26244", "IPM_");
                        path = path.Replace("1DC26245", "");
                        path = path.Replace("1DC26246", "");
                        path = path.Replace("1DC26247", "");
                        path = path.Replace("1DC26248", "");
                        path = path.Replace("1DC26249", "");
                        path = path.Replace("1DC2624A", "");
                        path = path.Replace("1DC2624B", "");
                        path = path.Replace("1DC2624C", "");
                        path = path.Replace("1DC2624D", "");
                        // Codes in this run mostly become "IPM_", except the three removed just
                        // after this line.
                        path = path.Replace("1DC26286", "IPM_");
                        path = path.Replace("1DC2629B", "");
                        path = path.Replace("1DC2629C", "");
                        path = path.Replace("1DC2629D", "");
                        path = path.Replace("1DC2629E", "IPM_");
                        path = path.Replace("1DC2629F", "IPM_");
                        path = path.Replace("1DC262A0", "IPM_");
                        path = path.Replace("1DC262A1", "IPM_");
                        path = path.Replace("1DC262A2", "IPM_");
                        path = path.Replace("1DC262A3", "IPM_");
                        path = path.Replace("1DC262A4", "IPM_");
                        path = path.Replace("1DC262A5", "IPM_");
                        path = path.Replace("1DC262A6", "IPM_");
                        path = path.Replace("1DC262A7", "IPM_");
                        path = path.Replace("1DC262A8", "IPM_");
                        // These seven consecutive codes all map to "IPM_".
                        path = path.Replace("1DC26311", "IPM_");
                        path = path.Replace("1DC26312", "IPM_");
                        path = path.Replace("1DC26313", "IPM_");
                        path = path.Replace("1DC26314", "IPM_");
                        path = path.Replace("1DC26315", "IPM_");
                        path = path.Replace("1DC26316", "IPM_");
                        path = path.Replace("1DC26317", "IPM_");
                        path = path.Replace("1DC2638D", "IPM_");
                        // The only code in this final run that is deleted rather than mapped.
                        path = path.Replace("1DC2639C", "");
                        path = path.Replace("1DC263AB", "IPM_");
                        path = path.Replace("1DC263C3", "IPM_");
                        path = path.Replace("1DC263D1", "IPM_");
                        path = path.Replace("1DC263D5", "IPM_");
                        path = path.Replace("1DC263D6", "IPM_");
                        path = path.Replace("1DC263DB", "IPM_");
                        path = path.Replace("1DC263DF", "IPM_");
                        path = path.Replace("1DC263E0", "IPM_");
                        path = path.Replace("1DC263E3", "IPM_");
                        path = path.Replace("1DC263E4", "IPM_");
                        path = path.Replace("1DC260ED", "IPM_");
                        path = path.Replace("1DC263E5", "IPM_");
                        path = path.Replace("1DC263E6", "IPM_");
                        path = path.Replace("1DC263E7", "IPM_");
                        path = path.Replace("1DC263E8", "IPM_");
                        path = path.Replace("1DC263E9", "IPM_");
                        path = path.Replace("1DC263EA", "IPM_");
                        path = path.Replace("1DC263EC", "IPM_");
                        path = path.Replace("1DC263EE", "IPM_");
                        path = path.Replace("1DC263F0", "IPM_");
                        path = path.Replace("1DC263F1", "IPM_");
                        path = path.Replace("1DC263F2", "IPM_");
                        path = path.Replace("1DC263F3", "IPM_");
                        path = path.Replace("1DC263C3", "IPM_");
                    }
                }
            }
            catch
            {
            }
        }
    }
}
