/*
 * Adapts a control client to the admin control service interface by forwarding every call to one
 * ControlClient instance. Where a method has a typed result, the client's result and status values
 * are converted to this program's enums by cast. Host, connection flag and service status setters
 * and getters all go through that same client. GetServerStatus and GetConnectedUsers also set out
 * values, giving them defaults before the client is called.
 */
using AccountsAdminService.Interfaces;
using teldaLix;
using System.Collections.Generic;
using System;
using AccountsAdminDataService.Model;

namespace AccountsServiceManagerService
{
    public class AccountsAdminControlService : IAccountsAdminControlService
    {
        /// <summary>
        /// Created once per service instance, so a host or connection flag set here applies to
        /// later calls on the same object.
        /// </summary>
        private ControlClient _client;

        public AccountsAdminControlService() : base()
        {
            _client = new ControlClient();
        }

        public ServiceResultMessageEnum Start(string server)
        {
            // The cast converts by underlying numeric value and does no name mapping.
            return (ServiceResultMessageEnum)_client.StartDataService(server);
        }

        public ServiceResultMessageEnum Shutdown(string server)
        {
            return (ServiceResultMessageEnum)_client.ShutdownDataService(server);
        }

        public ServiceResultMessageEnum GetServerStatus(string server, out ServiceStatusEnum status)
        {
            // If the client call throws, the exception is swallowed and the caller gets Error with
            // status Stopped.
            ServiceResultMessageEnum result = ServiceResultMessageEnum.Error;
            status = ServiceStatusEnum.Stopped;
            try
            {
                ServiceStatus dataServiceStatus = ServiceStatus.Unknown;
                ServiceCallResult dataServiceStatusResult = _client.GetDataServiceStatus(server, ref dataServiceStatus);
                // Both casts carry the client's values over by number, so an Unknown status passes
                // through as whatever ServiceStatusEnum holds at that value.
                status = (ServiceStatusEnum)dataServiceStatus;
                result = (ServiceResultMessageEnum)dataServiceStatusResult;
            }
            catch (Exception)
            {
            }
            return result;
        }

        public int GetServiceVersion()
        {
            return _client.GetMajorVersion();
        }

        public bool IsControlServiceConnected()
        {
            return _client.IsControlConnected();
        }

        public void SetControlServiceConnected(bool connected)
        {
            _client.SetControlConnected(connected);
        }

        public int GetServiceStatus()
        {
            return _client.GetServiceStatus();
        }

        public void SetServiceStatus(int status)
        {
            _client.SetServiceStatus(status);
        }

        public string GetSelectedServer()
        {
            return _client.GetHost();
        }

        public void SetSelectedServer(string server)
        {
            _client.SetHost(server);
        }

        public ServiceResultMessageEnum GetConnectedUsers(string server, out IEnumerable<UserItem> users)
        {
            List<User> userList = new List<User>();
            List<UserItem> localUsers = new List<UserItem>();
            // Assigned before the call, so on any non-Success result the caller gets an empty
            // list.
            users = localUsers;
            var result = _client.GetConnectedUsers(server, ref userList);
            if (result == ServiceCallResult.Success)
            {
                foreach (var user in userList)
                {
                    // If DateTime.Parse cannot read a LoginTime, it throws out of this method,
                    // because nothing here catches it.
                    localUsers.Add(new UserItem() { Client = user.Client, LoginTime = DateTime.Parse(user.LoginTime), UserName = user.UserName, CompanyName = user.CompanyName });
                }
            }
            return (ServiceResultMessageEnum)result;
        }

        public ServiceResultMessageEnum Connect(string server, int majorVersion, string appName)
        {
            return (ServiceResultMessageEnum)_client.Connect(server, majorVersion, appName);
        }

    }
}
