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

        if( this != SingletonMonoBehaviour<GTextDataScript>.Instance ) {
            Destroy( this.gameObject );
			return;
		}
		DontDestroyOnLoad( this );
	}
	
}
