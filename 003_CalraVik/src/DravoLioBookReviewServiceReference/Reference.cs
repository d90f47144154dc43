namespace CalraVik.DravoLioBookReviewServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Name="BookReviewDataContract", Namespace="http://schemas.datacontract.org/2004/07/WcfBookReviewLibrary")]
    [System.SerializableAttribute()]
    public partial class BookReviewDataContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SectionNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SectionReviewField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WriteReviewAuthorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WriteReviewDateField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SectionName {
            get {
                return this.SectionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SectionNameField, value) != true)) {
                    this.SectionNameField = value;
                    this.RaisePropertyChanged("SectionName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SectionReview {
            get {
                return this.SectionReviewField;
            }
            set {
                if ((object.ReferenceEquals(this.SectionReviewField, value) != true)) {
                    this.SectionReviewField = value;
                    this.RaisePropertyChanged("SectionReview");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WriteReviewAuthor {
            get {
                return this.WriteReviewAuthorField;
            }
            set {
                if ((object.ReferenceEquals(this.WriteReviewAuthorField, value) != true)) {
                    this.WriteReviewAuthorField = value;
                    this.RaisePropertyChanged("WriteReviewAuthor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WriteReviewDate {
            get {
                return this.WriteReviewDateField;
            }
            set {
                if ((object.ReferenceEquals(this.WriteReviewDateField, value) != true)) {
                    this.WriteReviewDateField = value;
                    this.RaisePropertyChanged("WriteReviewDate");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DravoLioBookReviewServiceReference.IDravoLioBookReviewService")]
    public interface IDravoLioBookReviewService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDravoLioBookReviewService/GetBookReview", ReplyAction="http://tempuri.org/IDravoLioBookReviewService/GetBookReviewResponse")]
        System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract> GetBookReview(string bookname, string sectionname, string sectionid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDravoLioBookReviewService/GetBookReview", ReplyAction="http://tempuri.org/IDravoLioBookReviewService/GetBookReviewResponse")]
        System.IAsyncResult BeginGetBookReview(string bookname, string sectionname, string sectionid, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract> EndGetBookReview(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDravoLioBookReviewService/WriteBookReview", ReplyAction="http://tempuri.org/IDravoLioBookReviewService/WriteBookReviewResponse")]
        bool WriteBookReview(string bookname, string sectionname, string sectionreview, string author, string date);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDravoLioBookReviewService/WriteBookReview", ReplyAction="http://tempuri.org/IDravoLioBookReviewService/WriteBookReviewResponse")]
        System.IAsyncResult BeginWriteBookReview(string bookname, string sectionname, string sectionreview, string author, string date, System.AsyncCallback callback, object asyncState);
        
        bool EndWriteBookReview(System.IAsyncResult result);
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetBookReviewCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBookReviewCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract>)(this.results[0]));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class WriteBookReviewCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal WriteBookReviewCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDravoLioBookReviewServiceChannel : IDravoLioBookReviewService, System.ServiceModel.IClientChannel {
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DravoLioBookReviewServiceClient : System.ServiceModel.ClientBase<IDravoLioBookReviewService>, IDravoLioBookReviewService {
        
        private BeginOperationDelegate onBeginGetBookReviewDelegate;
        
        private EndOperationDelegate onEndGetBookReviewDelegate;
        
        private System.Threading.SendOrPostCallback onGetBookReviewCompletedDelegate;
        
        private BeginOperationDelegate onBeginWriteBookReviewDelegate;
        
        private EndOperationDelegate onEndWriteBookReviewDelegate;
        
        private System.Threading.SendOrPostCallback onWriteBookReviewCompletedDelegate;
        
        public DravoLioBookReviewServiceClient() {
        }
        
        public DravoLioBookReviewServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DravoLioBookReviewServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DravoLioBookReviewServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DravoLioBookReviewServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetBookReviewCompletedEventArgs> GetBookReviewCompleted;
        
        public event System.EventHandler<WriteBookReviewCompletedEventArgs> WriteBookReviewCompleted;
        
        public System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract> GetBookReview(string bookname, string sectionname, string sectionid) {
            return base.Channel.GetBookReview(bookname, sectionname, sectionid);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBookReview(string bookname, string sectionname, string sectionid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBookReview(bookname, sectionname, sectionid, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract> EndGetBookReview(System.IAsyncResult result) {
            return base.Channel.EndGetBookReview(result);
        }
        
        private System.IAsyncResult OnBeginGetBookReview(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string bookname = ((string)(inValues[0]));
            string sectionname = ((string)(inValues[1]));
            string sectionid = ((string)(inValues[2]));
            return this.BeginGetBookReview(bookname, sectionname, sectionid, callback, asyncState);
        }
        
        private object[] OnEndGetBookReview(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<BookReviewDataContract> retVal = this.EndGetBookReview(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBookReviewCompleted(object state) {
            if ((this.GetBookReviewCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBookReviewCompleted(this, new GetBookReviewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBookReviewAsync(string bookname, string sectionname, string sectionid) {
            this.GetBookReviewAsync(bookname, sectionname, sectionid, null);
        }
        
        public void GetBookReviewAsync(string bookname, string sectionname, string sectionid, object userState) {
            if ((this.onBeginGetBookReviewDelegate == null)) {
                this.onBeginGetBookReviewDelegate = new BeginOperationDelegate(this.OnBeginGetBookReview);
            }
            if ((this.onEndGetBookReviewDelegate == null)) {
                this.onEndGetBookReviewDelegate = new EndOperationDelegate(this.OnEndGetBookReview);
            }
            if ((this.onGetBookReviewCompletedDelegate == null)) {
                this.onGetBookReviewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBookReviewCompleted);
            }
            base.InvokeAsync(this.onBeginGetBookReviewDelegate, new object[] {
                        bookname,
                        sectionname,
                        sectionid}, this.onEndGetBookReviewDelegate, this.onGetBookReviewCompletedDelegate, userState);
        }
        
        public bool WriteBookReview(string bookname, string sectionname, string sectionreview, string author, string date) {
            return base.Channel.WriteBookReview(bookname, sectionname, sectionreview, author, date);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginWriteBookReview(string bookname, string sectionname, string sectionreview, string author, string date, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginWriteBookReview(bookname, sectionname, sectionreview, author, date, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndWriteBookReview(System.IAsyncResult result) {
            return base.Channel.EndWriteBookReview(result);
        }
        
        private System.IAsyncResult OnBeginWriteBookReview(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string bookname = ((string)(inValues[0]));
            string sectionname = ((string)(inValues[1]));
            string sectionreview = ((string)(inValues[2]));
            string author = ((string)(inValues[3]));
            string date = ((string)(inValues[4]));
            return this.BeginWriteBookReview(bookname, sectionname, sectionreview, author, date, callback, asyncState);
        }
        
        private object[] OnEndWriteBookReview(System.IAsyncResult result) {
            bool retVal = this.EndWriteBookReview(result);
            return new object[] {
                    retVal};
        }
        
        private void OnWriteBookReviewCompleted(object state) {
            if ((this.WriteBookReviewCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.WriteBookReviewCompleted(this, new WriteBookReviewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void WriteBookReviewAsync(string bookname, string sectionname, string sectionreview, string author, string date) {
            this.WriteBookReviewAsync(bookname, sectionname, sectionreview, author, date, null);
        }
        
        public void WriteBookReviewAsync(string bookname, string sectionname, string sectionreview, string author, string date, object userState) {
            if ((this.onBeginWriteBookReviewDelegate == null)) {
                this.onBeginWriteBookReviewDelegate = new BeginOperationDelegate(this.OnBeginWriteBookReview);
            }
            if ((this.onEndWriteBookReviewDelegate == null)) {
                this.onEndWriteBookReviewDelegate = new EndOperationDelegate(this.OnEndWriteBookReview);
            }
            if ((this.onWriteBookReviewCompletedDelegate == null)) {
                this.onWriteBookReviewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnWriteBookReviewCompleted);
            }
            base.InvokeAsync(this.onBeginWriteBookReviewDelegate, new object[] {
                        bookname,
                        sectionname,
                        sectionreview,
                        author,
                        date}, this.onEndWriteBookReviewDelegate, this.onWriteBookReviewCompletedDelegate, userState);
        }
    }
}
