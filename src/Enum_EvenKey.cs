/*
 * Names the message channels that MsgEvent keeps its listener lists under; a send reaches only the
 * listeners of its own channel.
 */
namespace WELRINOR
{
    /// <summary>
    /// 消息通道
    /// </summary>
    public enum Enum_EvenKey
    {
        UI,
        GameEnd,
        Player,
        Bullet,
        Unit,
        Camera,
        Effect,
        BattleEven,
        DrawCardTime,
        UICard,
        TreaShow,
        MazeEvenCall,
        CardUpShow,
        CardUpDesk,
        TouchNotile
    }
}
