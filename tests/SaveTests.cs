/*
 * Checks a save writer that sends data through a fixed-size buffer into a temp file, which swap or
 * recovery moves into the main file. load reads the main file back into a SaveData. A buffer
 * overflow sets fatalError and refuses later saves. Each test uses its own temp path, and Dispose
 * removes both files.
 */
using System;
using System.IO;
using System.Threading;
using app;
using Xunit;

public class SaveTests : IDisposable {
    class Data : SaveData {
        public byte[] bytes = new byte[16];
        /// <summary>
        /// Reads exactly as many bytes as the array already holds, so the caller must size it
        /// first.
        /// </summary>
        public void load(BinaryReader reader) { bytes = reader.ReadBytes(bytes.Length); }
        public void save(BinaryWriter writer, int saveOption) { writer.Write(bytes); }
    }

    readonly string path = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid());

    public void Dispose() {
        File.Delete(path);
        File.Delete(path + "_tmp");
    }

    static Data data(int length, byte first) {
        var d = new Data { bytes = new byte[length] };
        for (int i = 0; i < length; i++) d.bytes[i] = (byte)(first + i);
        return d;
    }

    [Fact]
    public void dataFillingTheBufferLoadsBackWholeThroughTheMainFile() {
        var save = new Save(path, 32);
        // Exactly 32 bytes fill the 32-byte buffer, and the data stays only in the temp file until
        // swap.
        Assert.True(save.save(true, data(32, 1), 0));
        Assert.False(File.Exists(path));
        save.swap();
        var loaded = new Data { bytes = new byte[32] };
        Assert.True(new Save(path, 32).load(loaded));
        Assert.Equal(data(32, 1).bytes, loaded.bytes);
    }

    [Fact]
    public void anAsynchronousSaveIsSwappedInOnceWritten() {
        var save = new Save(path, 16, true);
        Assert.True(save.save(false, data(16, 7), 1));
        // The write runs in the background, so swap is retried for up to 5 seconds until the main
        // file appears.
        Assert.True(SpinWait.SpinUntil(() => { save.swap(); return File.Exists(path); }, 5000));
        var loaded = new Data();
        Assert.True(new Save(path, 16).load(loaded));
        Assert.Equal(data(16, 7).bytes, loaded.bytes);
    }

    [Fact]
    public void aMissingFileAFailedWriteOrAnOverflowIsRefused() {
        // The directory does not exist, so the write fails.
        Assert.False(new Save(Path.Combine(path, "missing"), 16).save(true, data(16, 0), 0));
        var save = new Save(path, 16);
        Assert.False(save.load(new Data()));
        // 17 bytes overflow the 16-byte buffer and set fatalError. After that even 4 bytes are
        // refused, and no temp file is left.
        Assert.False(save.save(true, data(17, 0), 0));
        Assert.True(save.fatalError);
        Assert.False(save.save(true, data(4, 0), 0));
        Assert.False(File.Exists(path + "_tmp"));
        File.WriteAllBytes(path, new byte[24]);
        // A 16-byte Save refuses a 24-byte main file.
        Assert.False(save.load(new Data()));
    }

    [Fact]
    public void deletingDuringACancellableSaveLeavesLaterSavesWorking() {
        // The cancellation lands only when it comes before the write starts, so it is tried often.
        for (int i = 0; i < 30; i++) {
            var save = new Save(path, 1 << 16, true);
            Assert.True(save.save(false, data(1 << 16, 0), 1));
            save.delete();
            // After delete, a synchronous save is retried until it succeeds.
            Assert.True(SpinWait.SpinUntil(() => save.save(true, data(16, 0), 0), 5000));
        }
    }

    [Fact]
    public void recoveryCopiesTheTempFileAndDeleteRemovesBoth() {
        var save = new Save(path, 16);
        // With no temp file there is nothing to recover. After a save, recovery copies the temp
        // file into the main file.
        Assert.False(save.recovery());
        save.save(true, data(16, 3), 0);
        Assert.True(save.recovery());
        var loaded = new Data();
        Assert.True(new Save(path, 16).load(loaded));
        Assert.Equal(data(16, 3).bytes, loaded.bytes);
        save.delete();
        Assert.False(File.Exists(path) || File.Exists(path + "_tmp"));
    }
}
