/*
 * Holds one friend record as eleven string properties, each reading and writing the base class's
 * GET and SET under a key equal to its property name.
 */
using System.Xml.Serialization;
using obtarix.framework.data;

public class FPMyFriend : DependencyObject
{
    public FPMyFriend()
        : base()
    {

    }


    public string uid
    {
        // GET's result is cast to string, so a null value comes back as null, while a non-string
        // value stored under this key throws InvalidCastException.
        get { return (string)GET("uid") ; }
        set { SET("uid", value); }
    }

    public string fbid
    {
        get { return (string)GET("fbid") ; }
        set { SET("fbid", value); }
    }

    public string dateline
    {
        get { return (string)GET("dateline") ; }
        set { SET("dateline", value); }
    }

    public string state
    {
        get { return (string)GET("state") ; }
        set { SET("state", value); }
    }

    public string sex
    {
        get { return (string)GET("sex") ; }
        set { SET("sex", value); }
    }

    public string username
    {
        get { return (string)GET("username") ; }
        set { SET("username", value); }
    }

    public string nickname
    {
        get { return (string)GET("nickname") ; }
        set { SET("nickname", value); }
    }

    public string golds
    {
        // Golds is kept as text like every other field, so any arithmetic must parse the string
        // first.
        get { return (string)GET("golds") ; }
        set { SET("golds", value); }
    }

    public string level
    {
        get { return (string)GET("level") ; }
        set { SET("level", value); }
    }

    public string pid
    {
        get { return (string)GET("pid") ; }
        set { SET("pid", value); }
    }

    public string logindate
    {
        // SET passes the value through unchecked, so no date format is enforced here.
        get { return (string)GET("logindate") ; }
        set { SET("logindate", value); }
    }
}
