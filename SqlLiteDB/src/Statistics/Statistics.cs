namespace SqlLiteDB.Statistics
{
    /// <summary>
    /// The numbers are stored in the statistics tables, so existing values must not change. The
    /// 2x group lines up with ClickTypes.
    /// </summary>
    public enum TimeTypes
    {
        BuyDialog = 10,
        Product = 20,
        Tutorial = 21,
        Category = 22,
        Article = 23
    }

    /// <summary>
    /// Shares 20 to 23 with TimeTypes; 10 to 12 are buy clicks.
    /// </summary>
    public enum ClickTypes
    {
        BuyNow = 10,
        FastBuyNow = 11,
        TutorialBuyNow = 12,
        Product = 20,
        Tutorial = 21,
        Category = 22,
        Article = 23
    }
}
