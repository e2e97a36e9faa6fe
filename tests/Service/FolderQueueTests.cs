/*
 * Tests Folder's file queue. QueueAddFile accepts only .pdf and .zip paths once each, ignoring
 * letter case. Queued files are held back until ProcessingDelay seconds have passed and then
 * handed out in the order they were added.
 */
using System.Threading;
using Service.Core;
using Xunit;

namespace ImageProcessing_FM.Tests
{
    public class FolderQueueTests
    {
        [Fact]
        public void QueueTakesPdfAndZipOnceAndHandsThemOnAfterTheDelay()
        {
            var folder = new Folder { ProcessingDelay = 1 };
            Assert.False(folder.QueueAddFile("/in/a.tif"));
            Assert.True(folder.QueueAddFile("/in/a.pdf"));
            Assert.False(folder.QueueAddFile("/in/A.PDF"));
            Assert.True(folder.QueueAddFile("/in/b.zip"));

            Assert.False(folder.QueueHasFile());
            Assert.Null(folder.QueueGetFile(false));
            // 1.1 seconds is just past the folder's 1-second ProcessingDelay.
            Thread.Sleep(1100);
            Assert.Equal(2, folder.QueueGetFilesCount());
            Assert.Equal("/in/a.pdf", folder.QueueGetFile(false).FilePath);
            Assert.Equal("/in/b.zip", folder.QueueGetFile(false).FilePath);
            Assert.False(folder.QueueHasFile());
        }
    }
}
