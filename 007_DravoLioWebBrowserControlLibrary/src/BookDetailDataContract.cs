namespace DravoLio.WebBrowserControlLibrary.ZalveZaBrowserServiceReference {
    
    
    /// <summary>
    /// The data contract IZalveZaBrowserBooks returns, in its plainest form.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BookDetailDataContract")]
    public partial class BookDetailDataContract {
    }
}
