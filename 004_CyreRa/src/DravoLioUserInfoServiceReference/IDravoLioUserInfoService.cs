namespace CyreRa.DravoLioUserInfoServiceReference {
    using System;
    
    
    /// <summary>
    /// IDravoLioUserInfoService
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DravoLioUserInfoServiceReference.IDravoLioUserInfoService")]
    public interface IDravoLioUserInfoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDravoLioUserInfoService/VerifyUserInfo", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/VerifyUserInfoResponse")]
        bool VerifyUserInfo(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDravoLioUserInfoService/VerifyUserInfo", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/VerifyUserInfoResponse")]
        System.IAsyncResult BeginVerifyUserInfo(string username, string password, System.AsyncCallback callback, object asyncState);
        
        bool EndVerifyUserInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDravoLioUserInfoService/VerifyUserName", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/VerifyUserNameResponse")]
        bool VerifyUserName(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDravoLioUserInfoService/VerifyUserName", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/VerifyUserNameResponse")]
        System.IAsyncResult BeginVerifyUserName(string username, System.AsyncCallback callback, object asyncState);
        
        bool EndVerifyUserName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDravoLioUserInfoService/CreateUserInfo", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/CreateUserInfoResponse")]
        bool CreateUserInfo(string username, string password, string useremail);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDravoLioUserInfoService/CreateUserInfo", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/CreateUserInfoResponse")]
        System.IAsyncResult BeginCreateUserInfo(string username, string password, string useremail, System.AsyncCallback callback, object asyncState);
        
        bool EndCreateUserInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDravoLioUserInfoService/GetUsersName", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/GetUsersNameResponse")]
        System.Collections.ObjectModel.ObservableCollection<string> GetUsersName();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDravoLioUserInfoService/GetUsersName", ReplyAction="http://tempuri.org/IDravoLioUserInfoService/GetUsersNameResponse")]
        System.IAsyncResult BeginGetUsersName(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetUsersName(System.IAsyncResult result);
    }
}
