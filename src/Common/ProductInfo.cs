using System.Collections.Generic;

namespace CB_ProductInfo
{
    /// <summary>
    /// Product information that the maker's tools read from each connector.
    /// </summary>
    public interface ICbProductInfo
    {
        IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters);
    }
}
