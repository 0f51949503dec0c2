using System.Runtime.InteropServices;

namespace TORNEVAN
{
    #region 低水準データ構造体

    /// <summary>
    /// 結果送信ヘッダー情報
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 4)]
    public struct JCCPResultHeader
    {
        public uint ulRequestID;       // リクエストID
        public uint ulServiceID;       // サービスID
        public uint ulCommandID;       // コマンドID
    }

    /// <summary>
    /// 結果送信情報
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 4)]
    public unsafe struct JCCPResult
    {
        /// <summary>
        /// Sequential layout with 4-byte packing puts this 12-byte header first, so field order
        /// here must match the peer's record.
        /// </summary>
        public JCCPResultHeader resultHeader;   // 結果送信ヘッダー情報
        public uint ulResult;       // 結果
        public uint ulBufferSize;   // データバッファサイズ
        /// <summary>
        /// Pointer size follows the process bitness, so this struct's total size differs between
        /// 32-bit and 64-bit builds.
        /// </summary>
        public void* lpBuffer;      // データバッファ
    }

    /// <summary>
    /// システム情報
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    public struct JCCPSystemInfo
    {
        /// <summary>
        /// Pack 1 leaves no padding, so these five bytes map one-to-one onto the received record
        /// and their order must not change.
        /// </summary>
        public byte byModel;    // 機種
        public byte byPLNo0;    // PLNo. 上位
        public byte byPLNo1;    // PLNo.  下位
        public byte byVerNo0;   // VerNo. 上位
        public byte byVerNo1;   // VerNo.  下位
    }

    /// <summary>
    /// Log件数
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    public struct JCCPLogCount
    {
        /// <summary>
        /// Both bytes are read at fixed offsets; their order must match the wire record.
        /// </summary>
        public byte byLogCount0;    // 最新Log件数 LSB
        public byte byLogCount1;    // 通算Log件数 MSB
    }

    /// <summary>
    /// Log情報
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    public struct JCCPLogInfo
    {
        /// <summary>
        /// Sixteen separate one-byte fields give a fixed 16-byte record; renaming is safe but
        /// reordering or removing shifts every later ID.
        /// </summary>
        public byte byLogCount0;    // 0番目LogID
        public byte byLogCount1;    // 1番目LogID
        public byte byLogCount2;    // 2番目LogID
        public byte byLogCount3;    // 3番目LogID
        public byte byLogCount4;    // 4番目LogID
        public byte byLogCount5;    // 5番目LogID
        public byte byLogCount6;    // 6番目LogID
        public byte byLogCount7;    // 7番目LogID
        public byte byLogCount8;    // 8番目LogID
        public byte byLogCount9;    // 9番目LogID
        public byte byLogCount10;   // 10番目LogID
        public byte byLogCount11;   // 11番目LogID
        public byte byLogCount12;   // 12番目LogID
        public byte byLogCount13;   // 13番目LogID
        public byte byLogCount14;   // 14番目LogID
        public byte byLogCount15;   // 15番目LogID
    }

    /// <summary>
    /// 状態情報
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    public struct JCCPStatusInfo
    {
        public byte byOPStatus;     // 動作状態
        public byte byCtrlStatus;   // 運用状態
        public byte byChimeCMBusy;  // ビジー状態 チャイムCM
        public byte bybgmBusy;      // ビジー状態 BGM
    }

    /// <summary>
    /// 時刻情報
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    public struct JCCPTimeInfo
    {
        /// <summary>
        /// Each byte holds two BCD digits, so 0x20 here and 0x25 in the next byte read as year
        /// 2025.
        /// </summary>
        public byte byYear0;       // 年 上位 (2000 ～ 2155) BCD
        public byte byYear1;       // 年 下位 (2000 ～ 2155) BCD
        public byte byMonth;    // 月       (1 ～ 12)      BCD
        /// <summary>
        /// BCD applies here too: day 31 arrives as 0x31, not 31 decimal.
        /// </summary>
        public byte byDay;      // 日       (1 ～ 28 ～ 31) BCD
        public byte byHour;     // 時       (0 ～ 23)      BCD
        public byte byMinute;   // 分       (0 ～ 59)      BCD
        public byte bySec;      // 秒       (0 ～ 59)      BCD
    }

    /// <summary>
    /// 他端末からの接続要求データ
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    public struct JCCPConnectData
    {
        public byte byPermission;   // 要求許可
    }
    #endregion 

}
