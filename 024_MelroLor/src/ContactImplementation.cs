/*
 * Creates, updates and deletes customer or supplier contact addresses in the accounts SDO from
 * verb payloads. The payload's linkType picks customer or supplier. Every address helper checks
 * the object's runtime interface, casts to the matching customer or supplier SDO type, and throws
 * on anything else. CreateAddress first asks LinkIdCache whether linkId is the id of a record
 * created earlier in this process; if so it reuses that record's registered address, otherwise it
 * prepares a new trading address after the existing ones. Update and delete load the address at
 * the payload's 1-based id, stop if VerbIsNewerThanLocalData returns false, then write or delete
 * it.
 */
using Newtonsoft.Json.Linq;
using MelroLor.Sdo;
using MelroLor.VerbImplementations.Calculators;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Model;
using System;

namespace MelroLor
{
    public abstract class ContactImplementation : SdoBusObjVerbImplementation
    {
        /// <summary>
        /// Payload property names looked up in VerbSchema, and the two accepted linkType values;
        /// any other linkType makes the Create...Object helpers throw.
        /// </summary>
        private const string _linkIdPropertyName = "linkId";
        private const string _linkTypePropertyName = "linkType";
        private const string _idPropertyName = "id";
        private const string _customerContactType = "customer";
        private const string _supplierContactType = "supplier";

        /// <summary>
        /// Reads linkType through its VerbSchema entry and GetValue; the result is expected to be
        /// customer or supplier.
        /// </summary>
        private string GetContactType(VerbDataContext context, JObject json)
        {
            var contactTypeProperty = VerbSchema.Find(property => property.PropertyName == _linkTypePropertyName);
            return GetValue(context, json, contactTypeProperty).ToString();            
        }

        /// <summary>
        /// Guard called by every single-address helper, so the else branches below can cast to
        /// ISupplierAddress without checking again.
        /// </summary>
        protected void ThrowIfAddressObjectIsUnknown(object address)
        {
            if (!(address is ICustomerAddress || address is ISupplierAddress))
            {
                throw new SdoVerbException("Unknown address object");
            }
        }

        /// <summary>
        /// Same guard for the address collection objects used by GetAddressesCount.
        /// </summary>
        protected void ThrownIfAddressesObjectIsUnknown(object addresses)
        {
            if (!(addresses is ICustomerAddresses || addresses is ISupplierAddresses))
            {
                throw new SdoVerbException("Unknown addresses object");
            }
        }

        /// <summary>
        /// Maps linkType to a fresh, unloaded SDO address object; the match is exact and
        /// case-sensitive, so Customer or an empty string reaches the throw below.
        /// </summary>
        protected object CreateAddressObject(string contactType)
        {
            switch(contactType)
            {
                case _customerContactType:
                    return SdoWorkspace.CreateCustomerAddress();
                case _supplierContactType:
                    return SdoWorkspace.CreateSupplierAddress();                    
            }
            throw new VerbExecutionException(new NotificationMessage("Unknown contact type", ""), false, null);
        }

        /// <summary>
        /// Loads the address numbered index for the account linkId and returns the SDO's success
        /// flag; the arguments are already typed object so they can be passed by ref to Load.
        /// </summary>
        protected bool LoadAddress(object address, object linkId, object index)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                return ((ICustomerAddress)address).Load(ref linkId, ref index);
            }
            else
            {
                return ((ISupplierAddress)address).Load(ref linkId, ref index);
            }
        }

        /// <summary>
        /// This and the following getters and setters only dispatch to the customer or supplier
        /// interface; none of them saves, so changes reach the ledger only through UpdateAddress.
        /// </summary>
        protected AddressTypes GetAddressType(object address)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                return((ICustomerAddress)address).AddressType;
            }
            else
            {
                return ((ISupplierAddress)address).AddressType;
            }              
        }

        protected void SetAddressType(object address, AddressTypes type)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                ((ICustomerAddress)address).AddressType = type;
            }
            else
            {
                ((ISupplierAddress)address).AddressType = type;
            }
        }

        protected void SetAddressDescription(object address, string description)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                ((ICustomerAddress)address).Description = description;
            }
            else
            {
                ((ISupplierAddress)address).Description = description;
            }
        }

        protected string GetAddressDescription(object address)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                return ((ICustomerAddress)address).Description;
            }
            else
            {
                return ((ISupplierAddress)address).Description;
            }
        }

        protected void SetAddressName(object address, string name)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                ((ICustomerAddress)address).Name = name;
            }
            else
            {
                ((ISupplierAddress)address).Name = name;
            }
        }

        protected string GetAddressName(object address)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                return ((ICustomerAddress)address).Name;
            }
            else
            {
                return ((ISupplierAddress)address).Name;
            }
        }

        /// <summary>
        /// Looks up the trader's company name by searching the sales or purchase record whose
        /// ACCOUNT_REF equals linkId; CreateAddress uses it as the default name for a new contact
        /// address.
        /// </summary>
        protected string GetTraderCompanyName(object address, string linkId)
        {
            ThrowIfAddressObjectIsUnknown(address);

            dynamic record = null;
            // Field names are held in object variables because Fields.Item takes them by ref.
            object accountRefField = "ACCOUNT_REF";
            object companyNameField = "NAME";
            if(address is ICustomerAddress)
            {
                record = SdoWorkspace.CreateObject("SalesRecord") as ISalesRecord;
                ((ISalesRecord)record).Fields.Item(ref accountRefField).Value = linkId;
                // Find searches on the field value set just above; if it succeeds, NAME is read
                // from the located record.
                if(((ISalesRecord)record).Find(false))
                {
                    return ((ISalesRecord)record).Fields.Item(ref companyNameField).Value.ToString();
                }
            }
            else
            {
                record = SdoWorkspace.CreateObject("PurchaseRecord") as IPurchaseRecord;
                ((IPurchaseRecord)record).Fields.Item(ref accountRefField).Value = linkId;
                if (((IPurchaseRecord)record).Find(false))
                {
                    return ((IPurchaseRecord)record).Fields.Item(ref companyNameField).Value.ToString();
                }
            }

            // No matching account yields an empty name rather than an error.
            return "";
        }

        protected bool UpdateAddress(object address)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                return ((ICustomerAddress)address).Update();
            }
            else
            {
                return ((ISupplierAddress)address).Update();
            }
        }

        protected bool DeleteAddress(object address)
        {
            ThrowIfAddressObjectIsUnknown(address);

            if (address is ICustomerAddress)
            {
                return ((ICustomerAddress)address).Delete();
            }
            else
            {
                return ((ISupplierAddress)address).Delete();
            }
        }

        protected object CreateAddressesObject(string contactType)
        {
            switch (contactType)
            {
                case _customerContactType:
                    return SdoWorkspace.CreateCustomerAddresses();
                case _supplierContactType:
                    return SdoWorkspace.CreateSupplierAddresses();
            }
            throw new VerbExecutionException(new NotificationMessage("Unknown contact type", ""), false, null);

        }

        protected int GetAddressesCount(object addresses)
        {
            ThrownIfAddressesObjectIsUnknown(addresses);

            if (addresses is ICustomerAddresses)
            {
                return ((ICustomerAddresses)addresses).Count;  
            }
            else
            {
                return ((ISupplierAddresses)addresses).Count;
            }
        }

        /// <summary>
        /// Finds the first address of type atRegistered for linkId by loading indexes 1, 2, 3 and
        /// so on until one matches or Load fails. For example, if address 1 has another type and
        /// address 2 is registered, it returns the object loaded at 2 with index_out set to 2. If
        /// Load fails before any match, the search stops and a new address slot is prepared
        /// instead.
        /// </summary>
        protected object GetRegisteredAddressObject(string linkType, string linkId, out int index_out)
        {
            object address = CreateAddressObject(linkType);

            int index = 1;
            bool didFind = false;

            //Search for the last registered contact address.
            do
            {
                if (!LoadAddress(address, linkId, index))
                {
                    break;
                }

                // Both enum values are converted to int before comparing, so the test is by
                // numeric value.
                didFind = (Convert.ToInt32(GetAddressType(address)) == Convert.ToInt32(AddressTypes.atRegistered));

                if (!didFind)
                {
                    index++;
                }
            } while (!didFind);

            if(didFind)
            {
                index_out = index;
                return address;
            }
            else
            {
                // No registered address was found, so fall back to a new slot after the existing
                // addresses.
                return GetNewAddressObject(linkType, linkId, out index_out);
            }
        }

        /// <summary>
        /// Prepares the next free address slot: if the collection reports 3 addresses, index
        /// becomes 4, and the address object is loaded at 4, marked as a trading address and
        /// returned unsaved.
        /// </summary>
        protected object GetNewAddressObject(string linkType, string linkId, out int index_out)
        {
            object address = CreateAddressObject(linkType);
            object addresses = CreateAddressesObject(linkType);

            int numberOfAddresses = GetAddressesCount(addresses);

            //indexes are 1-based because of accounts
            int index = numberOfAddresses + 1;

            // The slot is only persisted when the caller later calls UpdateAddress.
            LoadAddress(address, linkId, index);

            //Ensures new contacts are compatible with Accounts diary
            SetAddressType(address, AddressTypes.atTrading);

            index_out = index;
            return address;
        }

        /// <summary>
        /// Handles a contact POST and returns the id built by ContactIndexCalculator from contact
        /// type, account id and address index, which the POST verb stores as the created id.
        /// </summary>
        protected string CreateAddress(VerbDataContext context, JObject json)
        {
            //Work out what we are dealing with
            string contactType = GetContactType(context, json);
            var linkIdProperty = VerbSchema.Find(property => property.PropertyName == _linkIdPropertyName);
            string linkId = GetValue(context, json, linkIdProperty).ToString();


            //Sanitise contact id so we are in newId space before using it for anything else.
            String cachedSanitisedId = LinkIdCache.GetCachedIdFromLinkId(linkId);
            // A hit means linkId is the io id of a customer or supplier created earlier in this
            // process; GetCachedIdFromLinkId also removes the entry, so only the first contact for
            // that id takes this path.
            Boolean didSanitiseId = cachedSanitisedId != null;
            if (cachedSanitisedId == null)
            {
                cachedSanitisedId = linkId;
            }

            //Get or create new address
            object address = null;
            int index = 0;
            string defaultAddressDescription = "";
            string defaultAddressName = "";

            //If there was already an address registered then load it so we can overwrite it with io update.
            if (didSanitiseId)
            {
                // For an account record that already exists, its registered address is
                // overwritten, and its current description and name become the defaults.
                address = GetRegisteredAddressObject(contactType, cachedSanitisedId, out index);
                defaultAddressDescription = GetAddressDescription(address);
                defaultAddressName = GetAddressName(address);
            }
            else
            {
                // Otherwise a new slot is used; at index 4, for example, the default description
                // is Contact Address 4 and the default name is the account's company name, or
                // empty if the account is not found.
                address = GetNewAddressObject(contactType, cachedSanitisedId, out index);
                defaultAddressDescription = $"Contact Address {index}";
                defaultAddressName = GetTraderCompanyName(address, cachedSanitisedId);                
            }
            
            //unpack io contact verb and fill in address details
            WriteAddressData(context, json, address);

            //provide default descriptions if they haven't been set
            SetAddressDescription(address, defaultAddressDescription);
            SetAddressName(address, defaultAddressName);

            //write address to system
            if (!UpdateAddress(address))
            {
                // A failed save aborts the verb before any id is returned, so
                // context.LastCreatedId is not set.
                throw new VerbExecutionException(new NotificationMessage($"Failed to update contact address {index}, an unknown error occurred", cachedSanitisedId), false, null);
            }
            
            return ContactIndexCalculator.CreateContactId(contactType, cachedSanitisedId, index);
        }

        /// <summary>
        /// Handles a contact PATCH; the payload's id is the 1-based address index, so an id that
        /// cannot convert to int throws before anything is loaded.
        /// </summary>
        protected void UpdateAddress(VerbDataContext context, JObject json)
        {
            string contactType = GetContactType(context, json);
            var linkIdProperty = VerbSchema.Find(property => property.PropertyName == _linkIdPropertyName);
            var idProperty = VerbSchema.Find(property => property.PropertyName == _idPropertyName);
            string linkId = GetValue(context, json, linkIdProperty).ToString();
            int index = Convert.ToInt32(GetValue(context, json, idProperty));

            //get address object
            object address = CreateAddressObject(contactType);
            if (address == null)
            {
                throw new VerbExecutionException(new NotificationMessage("Failed to get address object", ""), false, null);
            }

            //load record so we can overwrite when we call .Update
            if (!LoadAddress(address, linkId, index))
            {
                // Loading first means Update overwrites this existing slot rather than adding one,
                // and an index with no address fails here.
                throw new VerbExecutionException(new NotificationMessage($"Failed to load contact address {index}, an unknown error occurred", linkId), false, null);
            }

            //It is possible that we can get out of sync with Accounts so make sure this is the newest change
            if (!VerbIsNewerThanLocalData(json, address))
            {
                // When VerbIsNewerThanLocalData returns false for the loaded address, nothing is
                // written.
                throw new VerbExecutionException(new NotificationMessage($"Address {index} has been updated via Accounts, can't overwrite", ""), false, null);
            }

            //unpack string data into db structures
            WriteAddressData(context, json, address);

            //write address to system
            if (!UpdateAddress(address))
            {
                throw new VerbExecutionException(new NotificationMessage($"Failed to updated contact address {index}, an unknown error occurred", linkId), false, null);
            }
        }

        /// <summary>
        /// Handles a contact DELETE with the same lookup, load and staleness checks as the PATCH
        /// path, then removes the address at that index instead of writing fields.
        /// </summary>
        protected void DeleteAddress(VerbDataContext context, JObject json)
        {
            string contactType = GetContactType(context, json);
            var linkIdProperty = VerbSchema.Find(property => property.PropertyName == _linkIdPropertyName);
            var idProperty = VerbSchema.Find(property => property.PropertyName == _idPropertyName);
            string linkId = GetValue(context, json, linkIdProperty).ToString();
            int index = Convert.ToInt32(GetValue(context, json, idProperty));

            //get address object
            object address = CreateAddressObject(contactType);
            if (address == null)
            {
                throw new VerbExecutionException(new NotificationMessage("Failed to get address object", ""), false, null);
            }

            //load record so we can overwrite when we call .Update
            if (!LoadAddress(address, linkId, index))
            {
                throw new VerbExecutionException(new NotificationMessage($"Failed to load contact address {index}, an unknown error occurred", linkId), false, null);
            }

            //It is possible that we can get out of sync with Accounts so make sure this is the newest change
            if (!VerbIsNewerThanLocalData(json, address))
            {
                throw new VerbExecutionException(new NotificationMessage($"Address {index} has been updated via Accounts, can't overwrite", ""), false, null);
            }

            //write address to system
            if (!DeleteAddress(address))
            {
                throw new VerbExecutionException(new NotificationMessage($"Failed to delete contact address {index}, an unknown error occurred", linkId), false, null);
            }
        }

        /// <summary>
        /// Delegates to WriteBusObjData with the address as the target object.
        /// </summary>
        protected void WriteAddressData(VerbDataContext context, JObject json, object busObj)
        {
            WriteBusObjData(context, json, busObj);
        }
    }
}
