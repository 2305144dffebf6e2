// Stands in for the desktop platform's type library (CalbeTroPlatformInterfaces): the service, site,
// application, attribute and notification interfaces, with the members the parts call or implement.
using System;
using System.Collections;

namespace CalbeTroPlatformInterfaces
{
    public interface ISBDComponent
    {
        Guid Identifier { get; }
        ISBDAttributes Attributes { get; }
        string Name { get; }
        void Startup();
        void Shutdown();
    }

    public interface ISBDServiceProvider
    {
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDService : ISBDComponent, ISBDServiceProvider
    {
        ISBDServiceSite Site { get; set; }
    }

    public interface ISBDServiceSite
    {
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDApplicationSite
    {
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDApplication : ISBDComponent, ISBDServiceProvider
    {
        ISBDApplicationSite Site { get; set; }
    }

    public interface ISBDApplicationUpdateDetailsService : ISBDService
    {
        void GetUpdateDetails(ISBDAttributes Attributes);
        new ISBDServiceSite Site { get; set; }
    }

    public interface ISBDApplicationUserContext
    {
        string UserName { get; }
    }

    public interface ISBDAttributes
    {
        object this[string Name] { get; }
        void Add(string Name, ref object Value);
        int Count { get; }
        void Remove(string Name);
        void Clear();
        IEnumerator GetEnumerator();
    }

    public interface ISBDAttributes2 : ISBDAttributes
    {
        string[] Keys { get; }
    }

    public interface ISBDServices
    {
        ISBDService get_Item(ref object Value);
        void Add(ISBDService Service);
        void Remove(ISBDService Service);
        void Clear();
        int Count { get; }
    }

    /// <summary>Operations the desktop tells its listeners about; every spelling the parts use is a member.</summary>
    public enum DALRONOOperationType
    {
        DALRONOOperationType_InvokeCommand = 0,
        _dalrono_op_InvokeCommand = 0,
        _sbd_op_InvokeCommand = 0,
        DALRONO_OPERATION_INVOKED = 0,
        DALRONOOperationType_ActivatedApplication = 1,
        _dalrono_op_ActivatedApplication = 1,
        _sbd_op_ActivatedApplication = 1,
        DALRONOOperationTypeActivate = 1,
        DALRONOOperationType_DeactivatedApplication = 2,
        _dalrono_op_DeactivatedApplication = 2,
        DALRONOOperationType_Exited = 3,
        DALRONO_OPERATION_EXITED = 3,
        DALRONOOperationTypeExit = 3,
        DALRONOOperationType_Rejected = 4,
        DALRONO_OPERATION_REJECTED = 4,
        DALRONOOperationType_HideWindow = 5,
        DALRONOOperationTypeHideWindow = 5,
    }

    public enum DALRONOApplicationOperation
    {
        DALRONO_OPERATION_NONE = 0,
    }

    public interface ISBDOperationNotify
    {
        void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments);
    }

    public interface ISBDOperationNotify2 : ISBDOperationNotify
    {
        /// <summary>False cancels the operation.</summary>
        bool OnOperationInvokedEx(DALRONOOperationType Type, object Source, ISBDAttributes Arguments);
    }

    public interface ISBDSupportsOperationNotify
    {
        void Add(ISBDOperationNotify Notify);
        void Remove(ISBDOperationNotify Notify);
    }

    public interface ISBDPropertyNotifyDetails
    {
        object get_Item(string Name);
        int Identifier { get; }
        void Parent(out object Source, out ISBDPropertyNotifyDetails Details);
    }

    public interface ISBDPropertyNotify
    {
        void OnPropertyChanged(object Source, ISBDPropertyNotifyDetails Details);
    }

    public interface ISBDSupportsPropertyNotify
    {
        void Add(ISBDPropertyNotify Notify);
        void Remove(ISBDPropertyNotify Notify);
    }

    public interface ISBDConfigAddIn
    {
        int Handle { get; }
        string Help { get; }
        string Name { get; }
        bool Enabled { get; set; }
        void Load();
        void Save();
    }

    public interface ISBDSharedDataService : ISBDService
    {
        object GetValue(string Key);
        void SetValue(string Key, ref object Value);
        string[] GetKeys();
    }

    public interface ISBDSharedDataService2 : ISBDSharedDataService
    {
    }
}
