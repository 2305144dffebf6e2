/*
 * Implements create, update and delete for one SDO record on top of abstract record operations
 * that each subclass supplies. Each verb first calls OnGetRecord, then moves the record into add,
 * edit or remove mode, and writes fields through WriteRecordData. It finishes with Update or
 * Remove. Any false result becomes an SdoVerbException. A failure while fields are being written
 * cancels the pending change before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Model;

namespace MelroLor.Sdo
{
	public abstract class SdoRecordVerbImplementation : SdoVerbImplementation
	{
        /// <summary>
        /// Asks the shared workspace to build a new SDO object of the given type name. SdoWorkspace
        /// must be set first.
        /// </summary>
        protected object CreateRecord(string recordType)
		{
		   return SdoWorkspace.CreateObject(recordType);
		}

        /// <summary>
        /// Always returns true, so the checks in UpdateRecord and RemoveRecord only refuse a change
        /// when a subclass overrides this.
        /// </summary>
        protected override bool VerbIsNewerThanLocalData(JObject json, object record)
        {
            return true;
        }

        /// <summary>
        /// The order is fixed: select the record, AddNew, write the data, read the new id, then
        /// Update. If writing or reading the id throws, CancelUpdate discards the half-built
        /// record.
        /// </summary>
        public void CreateRecord(VerbDataContext context, JObject json)
        {
            OnGetRecord();
            if (!AddNew())
            {
                throw new SdoVerbException("Failed to add a new record, an unknown error occurred");
            }
            try
            {
                WriteRecordData(context, json);
                // The id is read from the JSON, through GetValue, before Update commits the
                // record.
                context.LastCreatedId = GetLastCreatedId(context, json);
            }
            catch (Exception)
            {
                CancelUpdate();
                throw;
            }
            if (!Update())
            {
                throw new SdoVerbException("Failed to update record, an unknown error occurred");
            }
        }

        /// <summary>
        /// Finds the schema entry whose property name matches the unique-id property. It returns
        /// null when no entry matches, and otherwise returns the JSON or calculated value as a
        /// string.
        /// </summary>
        private object GetLastCreatedId(VerbDataContext context, JObject json)
        {
            var idProperty = GetIdProperty().PropertyName;
            var idProperty2 = VerbSchema.Find(p => p.PropertyName == idProperty);

            if (idProperty2 == null)
            {
                return null;
            }
            return GetValue(context, json, idProperty2).ToString();
        }
        /// <summary>
        /// Puts the JSON id into the id field so that Find can position on the existing record. The
        /// record is then edited, rewritten and committed.
        /// </summary>
        public void UpdateRecord(VerbDataContext context, JObject json)
        {
            var sdoObject = OnGetRecord();

            var id = GetValue(context, json, GetIdProperty()).ToString();
            WriteFieldData(GetIdField(), id);

            // Passing false selects a search that is not partial, so it must match the written id.
            if (!Find(false))
            {
                throw new SdoVerbException("Failed to find record, an unknown error occurred");
            }

            if (!VerbIsNewerThanLocalData(json, sdoObject))
            {
                throw new VerbExecutionException(new NotificationMessage(
                    $"Record {id} has been updated via Accounts, can't overwrite", ""), false, null);
            }

            if (!Edit())
            {
                throw new SdoVerbException("Failed to edit record, an unknown error occurred");
            }
            try
            {
                WriteRecordData(context, json);
            }
            catch (Exception)
            {
                CancelUpdate();
                throw;
            }
            if (!Update())
            {
                throw new SdoVerbException("Failed to update record, an unknown error occurred");
            }
        }

        public void RemoveRecord(VerbDataContext context, JObject json)
        {
            var sdoObject = OnGetRecord();

            // Reads the id straight from the JSON, so calculators, required checks and truncation
            // in GetValue do not apply when deleting.
            var id = json.Value<string>(GetIdProperty().PropertyName);

            WriteFieldData(GetIdField(), id);
            if (!Find(false))
            {
                throw new SdoVerbException("Failed to find record, an unknown error occurred");
            }

            if (!VerbIsNewerThanLocalData(json, sdoObject))
            {
                throw new VerbExecutionException(new NotificationMessage(
                    $"Record {id} has been updated via Accounts, can't delete", ""), false, null);
            }


            if (!Remove())
            {
                throw new SdoVerbException("Failed to remove record, an unknown error occurred");
            }
        }

        /// <summary>
        /// Subclasses bind these hooks to a concrete SDO record object. A false return from any of
        /// the bool hooks means the operation failed.
        /// </summary>
        protected abstract object OnGetRecord();
        protected abstract void WriteRecordData(VerbDataContext context, JObject json);
        protected abstract void WriteFieldData(object fieldName, object fieldValue);

        protected abstract bool AddNew();
        protected abstract bool CancelUpdate();
        protected abstract bool Find(bool partial);
        protected abstract bool Edit();
        protected abstract bool Remove();
        protected abstract bool Update();

        /// <summary>
        /// Validates the given properties and gathers every message before throwing once. Only
        /// VerbExecutionException is collected.
        /// </summary>
        private void CheckValuesExist(VerbDataContext context, JObject json, IEnumerable<JSonSdoVerbType.JSonVerbPropertyDetails> properties)
        {
            var notifications = new List<NotificationMessage>();
            foreach (var property in properties)
            {
                try
                {
                    GetValue(context, json, property);
                }
                catch (VerbExecutionException exception)
                {
                    if (exception.NotificationMessages != null)
                    {
                        notifications.AddRange(exception.NotificationMessages);
                    }
                }
            }

            if (notifications.Count != 0)
            {
                throw new VerbExecutionException(notifications, false, null);
            }
        }
    }
}
