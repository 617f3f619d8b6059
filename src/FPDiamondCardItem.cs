/*
 * Plain data holder for a diamond card offer. Every field is a string with a get/set property and
 * no validation. ToString formats twelve of the fields for logging, leaving out Pid, Icon, Symbol
 * and ProductId.
 */
using System;

public class FPDiamondCardItem
{
    private string pid; //拉取的钻石卡道具ID
    private string payWay; //商品可用充值方式
    private string omoney;
    private string money; //商品价格
    private string golds; //商品可变成筹码数
    private string stones;
    private string plan;
    private string bonusBank;
    private string bonusProps;
    private string currency;
    private string payKey;
    private string name; //商品名称
    private string purpose; //商品使用说明
    private string icon;
    private string symbol;
    private string productId;

    /// <summary>
    /// Leaves every field null until it is set; string.Format prints null arguments as empty text.
    /// </summary>
    public FPDiamondCardItem ()
    {
    }

    public string Pid
    {
        get { return pid; }
        set { pid = value; }
    }

    public string PayWay
    {
        get { return payWay; }
        set { payWay = value; }
    }

    public string Omoney
    {
        get { return omoney; }
        set { omoney = value; }
    }

    public string Money
    {
        get { return money; }
        set { money = value; }
    }

    public string Golds
    {
        get { return golds; }
        set { golds = value; }
    }

    public string Stones
    {
        get { return stones; }
        set { stones = value; }
    }

    public string Plan
    {
        get { return plan; }
        set { plan = value; }
    }

    public string BonusBank
    {
        get { return bonusBank; }
        set { bonusBank = value; }
    }

    public string BonusProps
    {
        get { return bonusProps; }
        set { bonusProps = value; }
    }

    public string Currency
    {
        get { return currency; }
        set { currency = value; }
    }

    public string PayKey
    {
        get { return payKey; }
        set { payKey = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string Purpose
    {
        get { return purpose; }
        set { purpose = value; }
    }

    public string Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    public string Symbol
    {
        get { return symbol; }
        set { symbol = value; }
    }

    public string ProductId
    {
        get { return productId; }
        set { productId = value; }
    }

    public override String ToString ()
    {
        // Placeholders 0 to 11 line up with the twelve arguments in order, so adding a field to
        // the output needs both a placeholder and an argument.
        return string.Format ("[FPDiamondCardItem: PayWay={0}, Omoney={1}, Money={2}, Golds={3}, Stones={4}, Plan={5}, BonusBank={6}, BonusProps={7}, Currency={8}, PayKey={9}, Name={10}, Purpose={11}]", PayWay, Omoney, Money, Golds, Stones, Plan, BonusBank, BonusProps, Currency, PayKey, Name, Purpose);
    }
}
