/// <summary>A decoded chat pack (NDataPack).</summary>
public interface IDataPack
{
}

public delegate void DataReceiver(NDataPack pack);
