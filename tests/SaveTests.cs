using System;
using System.IO;
using app;
using Xunit;

public class SaveTests : IDisposable {
    class Data : SaveData {
        public byte[] bytes = new byte[16];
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
        Assert.True(save.save(true, data(32, 1), 0));
        Assert.False(File.Exists(path));
        save.swap();
        var loaded = new Data { bytes = new byte[32] };
        Assert.True(new Save(path, 32).load(loaded));
        Assert.Equal(data(32, 1).bytes, loaded.bytes);
    }
}
