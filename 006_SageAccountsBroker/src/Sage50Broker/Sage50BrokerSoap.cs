namespace Sage.Accounts.Broker.Sage50Broker {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.vendor.example", ConfigurationName="Sage50Broker.Sage50BrokerSoap")]
    public interface Sage50BrokerSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.vendor.example/GetActivationKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sage.Accounts.Broker.Sage50Broker.GetActivationKeyResponse GetActivationKey(Sage.Accounts.Broker.Sage50Broker.GetActivationKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.vendor.example/IsSerialNumberRegistered", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredResponse IsSerialNumberRegistered(Sage.Accounts.Broker.Sage50Broker.IsSerialNumberRegisteredRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.vendor.example/GetActivationKeyAndRegister", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterResponse GetActivationKeyAndRegister(Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.vendor.example/GetActivationKeyAndRegisterWithVersionUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateResponse GetActivationKeyAndRegisterWithVersionUpdate(Sage.Accounts.Broker.Sage50Broker.GetActivationKeyAndRegisterWithVersionUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.vendor.example/GetAccountNumberBySerialNumberActivationKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyResponse GetAccountNumberBySerialNumberActivationKey(Sage.Accounts.Broker.Sage50Broker.GetAccountNumberBySerialNumberActivationKeyRequest request);
    }
}
