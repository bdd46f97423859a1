/*
 * Checks MainWindow.RewriteFolderCodes, which takes a path by reference and returns a rewritten
 * path. Each case runs on a fresh window and compares the returned string with the expected
 * result. Where the test checks it, the case also compares the updated path.
 */
using Xunit;

namespace OLMConverterWizard.Tests
{
    public class FolderCodeTests
    {
        /// <summary>
        /// The window is disposed after the single call, so no case shares a window or its state
        /// with another.
        /// </summary>
        private static string Rewrite(ref string path)
        {
            using (MainWindow window = new MainWindow())
                return window.RewriteFolderCodes(ref path);
        }

        [Fact]
        public void FullCodesLoseTheTriggerCodeAndAreMappedOrRemovedAsListed()
        {
            string path = @"1DC260DE-538C-48E7-8B9C-7A934F618646\1DC260DB-617A-11E1-8ED2-8F766188709BInbox\1DC260DC-3636-48CE-9B59-DB1FAB7B311BNote\1DC260E6-8CA2-434B-8461-C295469080ACDraft";

            // The first segment, which is a code alone, ends up empty, so the result starts with a
            // backslash. The codes before Inbox and Note become IPM_ and IPM, and the code before
            // Draft is removed.
            Assert.Equal(@"\IPM_Inbox\IPMNote\Draft", Rewrite(ref path));
            Assert.Equal(@"\IPM_Inbox\IPMNote\Draft", path);
        }

        [Fact]
        public void SegmentThatStartsWithAShortCodeIsRewritten()
        {
            string segment = "1DC26A87-Inbox";

            Assert.Equal("IPM_-Inbox", Rewrite(ref segment));
        }

        [Fact]
        public void PathWithNoCodeIsLeftAndGivesAnEmptyResult()
        {
            string path = @"Inbox\Projects";

            // With nothing to rewrite, the return value is empty rather than the input, and the
            // path keeps its text.
            Assert.Equal("", Rewrite(ref path));
            Assert.Equal(@"Inbox\Projects", path);
        }
    }
}
