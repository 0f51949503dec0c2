using System.Runtime.InteropServices;

namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	///ＳＣＲＢＩＮ　サポートクラス
	///</remarks>
	public class ScrBin
	{

    	//-------------------------------------------------------
    	///<remarks>
    	///ＳＣＲファイルから、ＢＩＮファイルを生成する
    	///CM，BGMの２つのＢＩＮファイルを生成する
    	///</remarks>
    	///<param name="input_plist_fileName">プレイリストファイル名</param>
    	///<param name="output_cm_bin_fileName">SCRからコンバートされた、CMのBINファイル名</param>
    	///<param name="output_bgm_bin_fileName">SCRからコンバートされた、BGMのBINファイル名</param>
    	///<return>インテジャー：通信終了時のステータス。</return>
        [DllImport("scrbin.dll", EntryPoint = "Exp_scr2bin_plist_convert")]
    	public static extern short scr2bin_plist_convert(
			string input_plist_fileName,
			string output_cm_bin_fileName, 
			string output_bgm_bin_fileName);

    	//-------------------------------------------------------
    	///<remarks>
    	///ＳＣＲファイルから、ＢＩＮファイルを生成する
    	///</remarks>
    	///<param name="input_sch_fileName">重要操作ファイル名</param>
    	///<param name="output_bin_fileName">SCRからコンバートされたBINファイル名</param>
    	///<return>インテジャー：通信終了時のステータス</return>
        [DllImport("scrbin.dll", EntryPoint = "Exp_scr2bin_keyconf_convert")]
    	public static extern short scr2bin_keyconf_convert(string input_sch_fileName, string output_bin_fileName);

    	//-------------------------------------------------------
    	///<remarks>
    	///ＢＩＮファイルから、ＳＣＲファイルを生成する
    	///</remarks>
    	///<param name="input_bin_fileName">BINファイル名</param>
    	///<param name="output_sch_fileName">BINからコンバートされた重要操作ファイル名</param>
    	///<return>インテジャー：通信終了時のステータス</return>
        [DllImport("scrbin.dll", EntryPoint = "Exp_bin2scr_keyconf_convert")]
    	public static extern short bin2scr_keyconf_convert( string input_bin_fileName, string output_sch_fileName);

    	//-------------------------------------------------------
    	///<remarks>
    	///ＢＩＮファイルから、ＳＣＲファイルを生成する
    	///</remarks>
    	///<param name="output_plist_fileName">BINからコンバートされたプレイリストファイル名</param>
    	///<param name="input_cm_bin_fileName">CMのBINファイル名</param>
    	///<param name="input_bgm_bin_fileName">BGMのBINファイル名</param>
    	///<return>インテジャー：通信終了時のステータス。</return>
    	[DllImport("scrbin.dll", EntryPoint = "Exp_bin2scr_plist_convert")]
    	public static extern short bin2scr_plist_convert(string output_plist_fileName, string input_cm_bin_fileName, string input_bgm_bin_fileName);

	}//ScrBinクラス
}//ＦｉｌｅＭａｎａｇｅｒ
