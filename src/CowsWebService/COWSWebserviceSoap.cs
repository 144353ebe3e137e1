#pragma warning disable 1591

namespace LanveTec.ENMarket.InventoryIntegration.CowsWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="COWSWebserviceSoap", Namespace="http://lanvetec.com/COWSWebservice/")]
    public class COWSWebserviceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback TranslateNames2IDsOperationCompleted;
        
        public COWSWebserviceSoap() {
            this.Url = "http://203.0.113.10/cowswebservice/cowswebservice.asmx";
        }
        
        public event TranslateNames2IDsCompletedEventHandler TranslateNames2IDsCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lanvetec.com/COWSWebservice/TranslateNames2IDs", RequestNamespace="http://lanvetec.com/COWSWebservice/", ResponseNamespace="http://lanvetec.com/COWSWebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TranslateNames2IDs(string UserName, string Password, string fieldValues, string Structure) {
            object[] results = this.Invoke("TranslateNames2IDs", new object[] {
                        UserName,
                        Password,
                        fieldValues,
                        Structure});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginTranslateNames2IDs(string UserName, string Password, string fieldValues, string Structure, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TranslateNames2IDs", new object[] {
                        UserName,
                        Password,
                        fieldValues,
                        Structure}, callback, asyncState);
        }
        
        public int EndTranslateNames2IDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        public void TranslateNames2IDsAsync(string UserName, string Password, string fieldValues, string Structure) {
            this.TranslateNames2IDsAsync(UserName, Password, fieldValues, Structure, null);
        }
        
        public void TranslateNames2IDsAsync(string UserName, string Password, string fieldValues, string Structure, object userState) {
            if ((this.TranslateNames2IDsOperationCompleted == null)) {
                this.TranslateNames2IDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTranslateNames2IDsOperationCompleted);
            }
            this.InvokeAsync("TranslateNames2IDs", new object[] {
                        UserName,
                        Password,
                        fieldValues,
                        Structure}, this.TranslateNames2IDsOperationCompleted, userState);
        }
        
        private void OnTranslateNames2IDsOperationCompleted(object arg) {
            if ((this.TranslateNames2IDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TranslateNames2IDsCompleted(this, new TranslateNames2IDsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lanvetec.com/COWSWebservice/Search", RequestNamespace="http://lanvetec.com/COWSWebservice/", ResponseNamespace="http://lanvetec.com/COWSWebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Search(string queryString, string fieldNameValues, string userName, string password, string appServer, string tableName, string searchType, int maxHits) {
            object[] results = this.Invoke("Search", new object[] {
                        queryString,
                        fieldNameValues,
                        userName,
                        password,
                        appServer,
                        tableName,
                        searchType,
                        maxHits});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lanvetec.com/COWSWebservice/SearchSSO", RequestNamespace="http://lanvetec.com/COWSWebservice/", ResponseNamespace="http://lanvetec.com/COWSWebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SearchSSO(string queryString, string fieldNameValues, string clientGUID, string appServer, string tableName, string searchType, int maxHits) {
            object[] results = this.Invoke("SearchSSO", new object[] {
                        queryString,
                        fieldNameValues,
                        clientGUID,
                        appServer,
                        tableName,
                        searchType,
                        maxHits});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lanvetec.com/COWSWebservice/GetPrivileges", RequestNamespace="http://lanvetec.com/COWSWebservice/", ResponseNamespace="http://lanvetec.com/COWSWebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPrivileges(string userName, string password, string appServer) {
            object[] results = this.Invoke("GetPrivileges", new object[] {
                        userName,
                        password,
                        appServer});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lanvetec.com/COWSWebservice/GetPrivilegesSSO", RequestNamespace="http://lanvetec.com/COWSWebservice/", ResponseNamespace="http://lanvetec.com/COWSWebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPrivilegesSSO(string clientGUID, string appServer) {
            object[] results = this.Invoke("GetPrivilegesSSO", new object[] {
                        clientGUID,
                        appServer});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lanvetec.com/COWSWebservice/FetchContainerRemainingQuantity", RequestNamespace="http://lanvetec.com/COWSWebservice/", ResponseNamespace="http://lanvetec.com/COWSWebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FetchContainerRemainingQuantity(string barcodeList) {
            object[] results = this.Invoke("FetchContainerRemainingQuantity", new object[] {
                        barcodeList});
            return ((string)(results[0]));
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591
