namespace Sage.Accounts.Broker.Sage50Broker {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.36373")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.vendor.example")]
    public partial class AuthHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string userNameField;
        
        private string passwordField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("Password");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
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
}

namespace Sage.Accounts.Broker.Sage50Broker {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivationKey", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetActivationKeyRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string source;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=1)]
        public string serialNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=2)]
        public decimal versionNumber;
        
        public GetActivationKeyRequest() {
        }
        
        public GetActivationKeyRequest(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber, decimal versionNumber) {
            this.AuthHeader = AuthHeader;
            this.source = source;
            this.serialNumber = serialNumber;
            this.versionNumber = versionNumber;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivationKeyResponse", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetActivationKeyResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string GetActivationKeyResult;
        
        public GetActivationKeyResponse() {
        }
        
        public GetActivationKeyResponse(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string GetActivationKeyResult) {
            this.AuthHeader = AuthHeader;
            this.GetActivationKeyResult = GetActivationKeyResult;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsSerialNumberRegistered", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class IsSerialNumberRegisteredRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string source;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=1)]
        public string serialNumber;
        
        public IsSerialNumberRegisteredRequest() {
        }
        
        public IsSerialNumberRegisteredRequest(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber) {
            this.AuthHeader = AuthHeader;
            this.source = source;
            this.serialNumber = serialNumber;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsSerialNumberRegisteredResponse", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class IsSerialNumberRegisteredResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public bool IsSerialNumberRegisteredResult;
        
        public IsSerialNumberRegisteredResponse() {
        }
        
        public IsSerialNumberRegisteredResponse(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, bool IsSerialNumberRegisteredResult) {
            this.AuthHeader = AuthHeader;
            this.IsSerialNumberRegisteredResult = IsSerialNumberRegisteredResult;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivationKeyAndRegister", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetActivationKeyAndRegisterRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string source;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=1)]
        public string serialNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=2)]
        public decimal versionNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=3)]
        public string company;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=4)]
        public string address1;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=5)]
        public string address2;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=6)]
        public string town;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=7)]
        public string county;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=8)]
        public string country;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=9)]
        public string postcode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=10)]
        public string title;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=11)]
        public string forename;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=12)]
        public string surname;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=13)]
        public string telephone;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=14)]
        public string fax;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=15)]
        public string email;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=16)]
        public string vatRegistrationNumber;
        
        public GetActivationKeyAndRegisterRequest() {
        }
        
        public GetActivationKeyAndRegisterRequest(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber, decimal versionNumber, string company, string address1, string address2, string town, string county, string country, string postcode, string title, string forename, string surname, string telephone, string fax, string email, string vatRegistrationNumber) {
            this.AuthHeader = AuthHeader;
            this.source = source;
            this.serialNumber = serialNumber;
            this.versionNumber = versionNumber;
            this.company = company;
            this.address1 = address1;
            this.address2 = address2;
            this.town = town;
            this.county = county;
            this.country = country;
            this.postcode = postcode;
            this.title = title;
            this.forename = forename;
            this.surname = surname;
            this.telephone = telephone;
            this.fax = fax;
            this.email = email;
            this.vatRegistrationNumber = vatRegistrationNumber;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivationKeyAndRegisterResponse", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetActivationKeyAndRegisterResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string GetActivationKeyAndRegisterResult;
        
        public GetActivationKeyAndRegisterResponse() {
        }
        
        public GetActivationKeyAndRegisterResponse(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string GetActivationKeyAndRegisterResult) {
            this.AuthHeader = AuthHeader;
            this.GetActivationKeyAndRegisterResult = GetActivationKeyAndRegisterResult;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivationKeyAndRegisterWithVersionUpdate", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetActivationKeyAndRegisterWithVersionUpdateRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string source;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=1)]
        public string serialNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=2)]
        public decimal versionNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=3)]
        public string company;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=4)]
        public string address1;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=5)]
        public string address2;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=6)]
        public string town;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=7)]
        public string county;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=8)]
        public string country;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=9)]
        public string postcode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=10)]
        public string title;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=11)]
        public string forename;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=12)]
        public string surname;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=13)]
        public string telephone;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=14)]
        public string fax;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=15)]
        public string email;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=16)]
        public string vatRegistrationNumber;
        
        public GetActivationKeyAndRegisterWithVersionUpdateRequest() {
        }
        
        public GetActivationKeyAndRegisterWithVersionUpdateRequest(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber, decimal versionNumber, string company, string address1, string address2, string town, string county, string country, string postcode, string title, string forename, string surname, string telephone, string fax, string email, string vatRegistrationNumber) {
            this.AuthHeader = AuthHeader;
            this.source = source;
            this.serialNumber = serialNumber;
            this.versionNumber = versionNumber;
            this.company = company;
            this.address1 = address1;
            this.address2 = address2;
            this.town = town;
            this.county = county;
            this.country = country;
            this.postcode = postcode;
            this.title = title;
            this.forename = forename;
            this.surname = surname;
            this.telephone = telephone;
            this.fax = fax;
            this.email = email;
            this.vatRegistrationNumber = vatRegistrationNumber;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivationKeyAndRegisterWithVersionUpdateResponse", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetActivationKeyAndRegisterWithVersionUpdateResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string GetActivationKeyAndRegisterWithVersionUpdateResult;
        
        public GetActivationKeyAndRegisterWithVersionUpdateResponse() {
        }
        
        public GetActivationKeyAndRegisterWithVersionUpdateResponse(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string GetActivationKeyAndRegisterWithVersionUpdateResult) {
            this.AuthHeader = AuthHeader;
            this.GetActivationKeyAndRegisterWithVersionUpdateResult = GetActivationKeyAndRegisterWithVersionUpdateResult;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAccountNumberBySerialNumberActivationKey", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetAccountNumberBySerialNumberActivationKeyRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public string serialNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=1)]
        public string activationKey;
        
        public GetAccountNumberBySerialNumberActivationKeyRequest() {
        }
        
        public GetAccountNumberBySerialNumberActivationKeyRequest(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string serialNumber, string activationKey) {
            this.AuthHeader = AuthHeader;
            this.serialNumber = serialNumber;
            this.activationKey = activationKey;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAccountNumberBySerialNumberActivationKeyResponse", WrapperNamespace="http://ws.vendor.example", IsWrapped=true)]
    public partial class GetAccountNumberBySerialNumberActivationKeyResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ws.vendor.example")]
        public Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.vendor.example", Order=0)]
        public System.Xml.XmlNode GetAccountNumberBySerialNumberActivationKeyResult;
        
        public GetAccountNumberBySerialNumberActivationKeyResponse() {
        }
        
        public GetAccountNumberBySerialNumberActivationKeyResponse(Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, System.Xml.XmlNode GetAccountNumberBySerialNumberActivationKeyResult) {
            this.AuthHeader = AuthHeader;
            this.GetAccountNumberBySerialNumberActivationKeyResult = GetAccountNumberBySerialNumberActivationKeyResult;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Sage50BrokerSoapClient : System.ServiceModel.ClientBase<Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap>, Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap {
        
        public Sage50BrokerSoapClient() {
        }
        
        public Sage50BrokerSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Sage50BrokerSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Sage50BrokerSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Sage50BrokerSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sage.Accounts.Broker.Sage50Broker.GetActivationKeyResponse Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap.GetActivationKey(Sage.Accounts.Broker.Sage50Broker.GetActivationKeyRequest request) {
            return base.Channel.GetActivationKey(request);
        }
        
        public string GetActivationKey(ref Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber, decimal versionNumber) {
            Sage.Accounts.Broker.Sage50Broker.GetActivationKeyRequest inValue = new Sage.Accounts.Broker.Sage50Broker.GetActivationKeyRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.source = source;
            inValue.serialNumber = serialNumber;
            inValue.versionNumber = versionNumber;
            Sage.Accounts.Broker.Sage50Broker.GetActivationKeyResponse retVal = ((Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap)(this)).GetActivationKey(inValue);
            AuthHeader = retVal.AuthHeader;
            return retVal.GetActivationKeyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredResponse Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap.IsSerialNumberRegistered(Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredRequest request) {
            return base.Channel.IsSerialNumberRegistered(request);
        }
        
        public bool IsSerialNumberRegistered(ref Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber) {
            Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredRequest inValue = new Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.source = source;
            inValue.serialNumber = serialNumber;
            Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredResponse retVal = ((Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap)(this)).IsSerialNumberRegistered(inValue);
            AuthHeader = retVal.AuthHeader;
            return retVal.IsSerialNumberRegisteredResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterResponse Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap.GetActivationKeyAndRegister(Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterRequest request) {
            return base.Channel.GetActivationKeyAndRegister(request);
        }
        
        public string GetActivationKeyAndRegister(ref Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber, decimal versionNumber, string company, string address1, string address2, string town, string county, string country, string postcode, string title, string forename, string surname, string telephone, string fax, string email, string vatRegistrationNumber) {
            Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterRequest inValue = new Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.source = source;
            inValue.serialNumber = serialNumber;
            inValue.versionNumber = versionNumber;
            inValue.company = company;
            inValue.address1 = address1;
            inValue.address2 = address2;
            inValue.town = town;
            inValue.county = county;
            inValue.country = country;
            inValue.postcode = postcode;
            inValue.title = title;
            inValue.forename = forename;
            inValue.surname = surname;
            inValue.telephone = telephone;
            inValue.fax = fax;
            inValue.email = email;
            inValue.vatRegistrationNumber = vatRegistrationNumber;
            Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterResponse retVal = ((Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap)(this)).GetActivationKeyAndRegister(inValue);
            AuthHeader = retVal.AuthHeader;
            return retVal.GetActivationKeyAndRegisterResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateResponse Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap.GetActivationKeyAndRegisterWithVersionUpdate(Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateRequest request) {
            return base.Channel.GetActivationKeyAndRegisterWithVersionUpdate(request);
        }
        
        public string GetActivationKeyAndRegisterWithVersionUpdate(ref Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string source, string serialNumber, decimal versionNumber, string company, string address1, string address2, string town, string county, string country, string postcode, string title, string forename, string surname, string telephone, string fax, string email, string vatRegistrationNumber) {
            Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateRequest inValue = new Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.source = source;
            inValue.serialNumber = serialNumber;
            inValue.versionNumber = versionNumber;
            inValue.company = company;
            inValue.address1 = address1;
            inValue.address2 = address2;
            inValue.town = town;
            inValue.county = county;
            inValue.country = country;
            inValue.postcode = postcode;
            inValue.title = title;
            inValue.forename = forename;
            inValue.surname = surname;
            inValue.telephone = telephone;
            inValue.fax = fax;
            inValue.email = email;
            inValue.vatRegistrationNumber = vatRegistrationNumber;
            Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateResponse retVal = ((Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap)(this)).GetActivationKeyAndRegisterWithVersionUpdate(inValue);
            AuthHeader = retVal.AuthHeader;
            return retVal.GetActivationKeyAndRegisterWithVersionUpdateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyResponse Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap.GetAccountNumberBySerialNumberActivationKey(Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyRequest request) {
            return base.Channel.GetAccountNumberBySerialNumberActivationKey(request);
        }
        
        public System.Xml.XmlNode GetAccountNumberBySerialNumberActivationKey(ref Sage.Accounts.Broker.Sage50Broker.AuthHeader AuthHeader, string serialNumber, string activationKey) {
            Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyRequest inValue = new Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.serialNumber = serialNumber;
            inValue.activationKey = activationKey;
            Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyResponse retVal = ((Sage.Accounts.Broker.Sage50Broker.Sage50BrokerSoap)(this)).GetAccountNumberBySerialNumberActivationKey(inValue);
            AuthHeader = retVal.AuthHeader;
            return retVal.GetAccountNumberBySerialNumberActivationKeyResult;
        }
    }
}
