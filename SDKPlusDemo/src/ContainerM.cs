namespace SDKPlusDemo
{
    /// <summary>
    /// The Tag of a coin checkbox: the coin's category and name.
    /// </summary>
    public class ContainerM
    {
        public int CoinCat;
        public string CurrencyName;
    }
}
