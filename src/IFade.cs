using System;

/// <summary>
/// IFade
/// ネームスペース無しです。ロードの関係で必要
/// </summary>

public interface IFade
{
    float Range { get; set; }
}
