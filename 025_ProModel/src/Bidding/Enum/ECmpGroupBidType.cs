namespace Pro.Model.Bidding.Enum
{
    /// <summary>
    /// How the keywords of a company url group are bid.
    /// </summary>
    public enum ECmpGroupBidType
    {
        OnlyBidGroup,
        FilterGroup,
        CostBeyondLimit,
        PowerBeyondLimit,
        SmartClick
    }
}
