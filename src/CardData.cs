namespace WELRINOR
{
    /// <summary>
    /// 牌桌卡牌 (a struct: UIMaze_CardUp keeps default(CardData) and writes into it)
    /// </summary>
    public struct CardData
    {
        /// <summary>
        /// 卡牌配置ID
        /// </summary>
        public int CardCfgId;
        /// <summary>
        /// 牌桌ID
        /// </summary>
        public int CardId;
        /// <summary>
        /// 附魔类型
        /// </summary>
        public int Frist;
    }
}
