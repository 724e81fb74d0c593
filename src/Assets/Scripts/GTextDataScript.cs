/*
 * Loads the story text asset once into string tables exposed through the singleton: synopsis,
 * stage start text with image name and stage number, and stage clear text.
 */
using UnityEngine;

public class GTextDataScript : SingletonMonoBehaviour<GTextDataScript> {

    [HideInInspector]
    public string[,] Arasuji_Text;


    //스테이지 시작텍스트.
    [HideInInspector]
    public int[] StageStartTextStageNo;
    [HideInInspector]
    public string[,] StageStartEndImageName;
    [HideInInspector]
    public string[,] StageStartText;

    [HideInInspector]
    public string[,] StageClearText;


	void Awake () {	//Awake

        // A duplicate destroys its object and returns before loading, so the tables load once.
        if( this != SingletonMonoBehaviour<GTextDataScript>.Instance ) {
            Destroy( this.gameObject );
			return;
		}
		DontDestroyOnLoad( this );

		// 物語テキスト(Resources/GTextData.txt): あらすじ2行、ステージ開始9行(ステージ番号<TAB>終了画像<TAB>本文)、ステージクリア57行。'|'で文を区切る
		string[] rows = (Resources.Load( "GTextData" ) as TextAsset).text.Replace( "\r", "" ).Split( '\n' );
		Arasuji_Text = TextRows( rows, 0, 2, 0 );
		StageStartEndImageName = TextRows( rows, 2, 9, 1 );
		StageStartText = TextRows( rows, 2, 9, 2 );
		StageClearText = TextRows( rows, 11, 57, 0 );
		StageStartTextStageNo = new int[9];
		for( int i = 0; i < 9; i++ ) {
			// Stage numbers come from the first tab column of the nine start rows.
			StageStartTextStageNo[i] = int.Parse( rows[2 + i].Split( '\t' )[0] );
		}
	}

	// start行目からn行分、col列目を'|'で文に分ける。幅30なので各行は読み手の範囲内でnullで終わる
	string[,] TextRows( string[] rows, int start, int n, int col ) {
		// Thirty slots per row: unused slots stay null, and more than 30 '|' pieces throws.
		string[,] ret = new string[n, 30];
		for( int i = 0; i < n; i++ ) {
			string[] lines = rows[start + i].Split( '\t' )[col].Split( '|' );
			for( int j = 0; j < lines.Length; j++ ) {
				ret[i, j] = lines[j];
			}
		}
		return ret;
	}
	
}
