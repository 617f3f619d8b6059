/*
 * When clicked, asks the socket handler to send the last bet again with argument 2, but only while
 * other code has set enablePress.
 */
using  UnityEngine;

public class GameBetAgainDoubleButton : MonoBehaviour {
    public bool enablePress = false;
    private GameChipManager gameChipManager  ;
    // Use this for initialization
    void Start ()
    {
        gameChipManager =   InstancesInGame.objOnlyInGame.GetComponent<GameChipManager>();
    }
    void   OnClick(){
        if (enablePress) {            
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendLastBet(2);
        }
    }
}
