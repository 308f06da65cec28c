using System.IO;

namespace app
{
    //セーブデータインターフェイス
    public interface SaveData
    {
        void load(BinaryReader reader);

        /// <summary>
        /// saveOption is passed through to each implementation unchanged.
        /// </summary>
        void save(BinaryWriter writer, int saveOption);

    }/// public interface SaveData

}/// namespace app
