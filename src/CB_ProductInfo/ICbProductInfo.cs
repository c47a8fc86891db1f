using System.Collections.Generic;

namespace CB_ProductInfo
{
    /// <summary>
    /// Lets an installer ask a connector what it is: each entry is a key with its values.
    /// </summary>
    public interface ICbProductInfo
    {
        IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters);
    }
}
