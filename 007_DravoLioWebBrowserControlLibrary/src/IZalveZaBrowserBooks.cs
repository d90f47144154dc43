namespace DravoLio.WebBrowserControlLibrary.ZalveZaBrowserServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ZalveZaBrowserServiceReference.IZalveZaBrowserBooks")]
    public interface IZalveZaBrowserBooks {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IZalveZaBrowserBooks/GetBookDetail", ReplyAction="http://tempuri.org/IZalveZaBrowserBooks/GetBookDetailResponse")]
        System.Collections.ObjectModel.ObservableCollection<BookDetailDataContract> GetBookDetail();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IZalveZaBrowserBooks/GetBookDetail", ReplyAction="http://tempuri.org/IZalveZaBrowserBooks/GetBookDetailResponse")]
        System.IAsyncResult BeginGetBookDetail(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BookDetailDataContract> EndGetBookDetail(System.IAsyncResult result);
    }
}
