/*
 * Holds the game's compile-time constants and enums: block pixel size with its half, squared and
 * 1.5x-squared forms, room layout in cells and pixels, enemy counts, a debug switch, and the
 * difficulty, stage and stage-type enums. Every value is const, so it is folded into callers when
 * they are built, and changing one means rebuilding the code that uses it.
 */
namespace app
{
    // ゲームに関する定義
    public static class GameDef
    {
        //基準となる60FPS固定
        public const float BaseFPS = 60;

        //定数　ブロックの大きさ
        public const int BlockSize = 32;
        /// <summary>
        /// Integer division gives 32/2 = 16 here, but it would truncate if BlockSize were odd,
        /// unlike BlockSizeHF.
        /// </summary>
        public const int BlockSizeH = BlockSize / 2;
        public const float BlockSizeF = BlockSize;
        /// <summary>
        /// Square of 1.5 block lengths: 32 * 32 * 2.25 = 48^2 = 2304.
        /// </summary>
        public const float BlockSizeFSQ1_5 = BlockSize * BlockSize * 2.25f;
        public const float BlockSizeFSQ = BlockSize * BlockSize;
        public const float BlockSizeHF = BlockSize / 2.0f;
        public const float BlockSizeHFSQ = BlockSizeHF * BlockSizeHF;
        //定数　ブロックの大きさ


        //定数　部屋関係
        public const int RoomNum = 13;          //部屋数
        public const int RoomSize = 6;          //部屋の縦横マス数
        public const float RoomSizeF = RoomSize;
        public const int RoomMargin = 2;        //部屋同士の間に空けるマス
        public const float RoomMarginF = RoomMargin;
        /// <summary>
        /// This is a literal 10 rather than a sum, so changing RoomSize or RoomMargin leaves it
        /// unchanged.
        /// </summary>
        public const int RoomSizeMargin = 10;                  //部屋の縦横マス数＋部屋間のマス
        public const float RoomSizeMarginF = RoomSizeMargin;
        /// <summary>
        /// 10 cells * 32 = 320 pixels.
        /// </summary>
        public const int RoomBlockSizeMargin = RoomSizeMargin * BlockSize;      //部屋間のピクセル数
        public const float RoomBlockSizeMarginF = RoomBlockSizeMargin;
        //定数　部屋関係


        //定数　敵　敵の数
        public const int EnemyCountS = 4;
        public const int EnemyCountM = 6;
        public const int EnemyCountL = 8;
        //定数　敵　敵の数

        //ゲームアプリ側デバッグ
        public const bool GamePlayDebug = false;


        /// <summary>
        /// 難易度区分
        /// </summary>
        public enum Difficulty
        {
            Easy,
            Normal,
            Hard,
            VeryHard,
            /// <summary>
            /// Max is 4, the number of difficulty levels above it.
            /// </summary>
            Max,
        }

        /// <summary>
        /// ステージ名
        /// </summary>
        public enum StageName
        {
            Cave,
            CaveBoss,
            Forest,
            ForestBoss,
            Swamp,
            SwampBoss,
            Ruin,
            RuinBoss,
            Sea,
            SeaBoss,
            Volcano,
            VolcanoBoss,
            Castle,
            CastleBoss,
            Arena,
            IceCave,
            IceCaveBoss,
            Sanctuary,
            SanctuaryBoss,
            /// <summary>
            /// 1000 sits well outside the 0 to 18 range used by the real stages.
            /// </summary>
            None = 1000
        }


        /// <summary>
        /// ステージの種別
        /// </summary>
        public enum StageType
        {
            Cave,
            Forest,
            Swamp,
            Ruin,
            Sea,
            Volcano,
            Castle,
            Arena,
            IceCave,
            Sanctuary,
            /// <summary>
            /// Max is 10, which equals the count of stage types listed above it, since Sanctuary is
            /// 9.
            /// </summary>
            Max = 10,
            MaxDef = 20,
        }

    }//public static class GameDef

}//namespace app
