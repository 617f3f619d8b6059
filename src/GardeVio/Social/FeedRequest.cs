/*
 * Static social-feed entry points with a fixed signature: seedFeed branches on UserData.loginType,
 * and feedFinish logs the string it receives.
 */
using System.Collections;

namespace GardeVio.Social
{
    public class  FeedRequest
    {

        //==cocos2dx统一，不要改==
        public static void sendRequest(string type, Hashtable obj=null)
        {
        }

        //==cocos2dx统一，不要改==
        public static void seedFeed(FeedNO feedno,string[] toidsArr=null,string fnickname="")
        {
            // Only these three login types have a case; any other value passes through the switch
            // with no effect.
            switch (UserData.loginType)
            {
                case UserData.LoginType.WEIBO:
                    break;
                case UserData.LoginType.TQQ:
                    break;
                case UserData.LoginType.FACEBOOK:
                    break;
            }
        }
        public static void feedFinish(string data)
        {
            Debuger.log(data);
        }
    }
}
