/*
 * Holds one shop offer as string values under fixed keys in a DependencyObject, and each property
 * is a thin wrapper over GET and SET. FPMyToolItemDr reads name, purpose and icon from it. An
 * unset icon reads as "0", which getTypeName maps to the FPanel_chip0 sprite.
 */
using System;
using obtarix.framework.data;

/// <summary>
/// Offer data stored by key in a DependencyObject. The second GET argument is the default:
/// String.Empty for symbol, paykey, productid, payway and name, and "0" for the rest.
/// </summary>
public class FPPayItem : DependencyObject
{
    public FPPayItem ()
    {
    }

    public String payway
    {
        // Each getter casts whatever is stored under its key to String.
        get { return (String)GET ("payway", String.Empty); }
        set { SET ("payway", value); }
    }

    public String omoney
    {
        get { return (String)GET ("omoney", "0"); }
        set { SET ("omoney", value); }
    }

    public String money
    {
        get { return (String)GET ("money", "0"); }
        set { SET ("money", value); }
    }

    public String golds
    {
        get { return (String)GET ("golds", "0"); }
        set { SET ("golds", value); }
    }

    public String stones
    {
        get { return (String)GET ("stones", "0"); }
        set { SET ("stones", value); }
    }

    public String bank
    {
        get { return (String)GET ("bank", "0"); }
        set { SET ("bank", value); }
    }

    public String currency
    {
        get { return (String)GET ("currency", "0"); }
        set { SET ("currency", value); }
    }

    public String symbol
    {
        get { return (String)GET ("symbol", String.Empty); }
        set { SET ("symbol", value); }
    }

    public String name
    {
        get { return (String)GET ("name", String.Empty); }
        set { SET ("name", value); }
    }

    public String paykey
    {
        get { return (String)GET ("paykey", String.Empty); }
        set { SET ("paykey", value); }
    }

    public String productid
    {
        get { return (String)GET ("productid", String.Empty); }
        set { SET ("productid", value); }
    }

    public String icon
    {
        // Must parse as an int, because getTypeName reads it for a chip row.
        get { return (String)GET ("icon", "0"); }
        set { SET ("icon", value); }
    }
    // 显示提示信息
    public String purpose
    {
        // An unset purpose reads as "0" rather than empty text, so an item row would show "0" as
        // its info text.
        get { return (String)GET ("purpose", "0"); }
        set { SET ("purpose", value); }
    }
}
