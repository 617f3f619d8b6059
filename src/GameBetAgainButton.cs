/*
 * When clicked, asks the socket handler to send the last bet again with argument 1, but only while
 * other code has set enablePress.
 */
using  UnityEngine;

public  class  GameBetAgainButton : MonoBehaviour{
    private GameChipManager gameChipManager  ;
    public  bool enablePress = false;
    // Use this for initialization
    void Start () {
        gameChipManager =   InstancesInGame.objOnlyInGame.GetComponent<GameChipManager>();
    }
    void   OnClick(){
        if (enablePress) {
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendLastBet(1);
        }
    }
}
