/*
 * Base class for verbs applied to SDO records from a JSON payload. OnApplyVerb parses the payload
 * and validates every property in VerbSchema through GetValue. It then hands the JSON to the
 * subclass and maps any failure to a verb exception. GetValue applies required checks and optional
 * calculators, and then truncates strings and money values. SdoWorkspace and VerbSchema must be
 * assigned before a verb runs.
 */
using System;
using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Data;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using MelroLor.VerbImplementations.Calculators;

namespace MelroLor.Sdo
{
	public abstract class SdoVerbImplementation : VerbImplementation
    {
        /// <summary>
        /// These use the first schema entry flagged as unique id or last-modified. The schema needs
        /// such an entry, because Find returns null when none matches.
        /// </summary>
        protected string GetIdField() => VerbSchema.Find(property => property.IsUniqueId).FieldName;
        protected JSonSdoVerbType.JSonVerbPropertyDetails GetIdProperty() => VerbSchema.Find(property => property.IsUniqueId);

        protected string GetLastModifiedField() => VerbSchema.Find(property => property.IsLastModifiedField).FieldName;
        protected string GetLastModifiedProperty() => VerbSchema.Find(property => property.IsLastModifiedField).PropertyName;

		/// <summary>
		/// JObject.Parse runs outside the try, so malformed JSON is not remapped. Validation runs
		/// before the subclass touches any record.
		/// </summary>
		protected override void OnApplyVerb(VerbDataContext context, string jsonObject)
		{
			var json = JObject.Parse(jsonObject);
		    CheckValuesExist(context, json);

		    try
		    {
		        OnApplyVerb(context, json);
		    }
		    catch (SdoVerbException)
		    {
                throw;
		    }
		    catch (VerbExecutionException)
		    {
		        throw;
		    }
		    catch (COMException exception)
		    {
		        throw new SdoVerbException(exception.Message);
		    }
		    catch (Exception exception)
		    {
		        // If the engine reports no error, the original exception is rethrown unchanged by
		        // the next line.
		        SdoVerbException.ConvertAndThrowIfSdoError(exception);
                  throw;
                
		    }
           
		}
		protected abstract bool VerbIsNewerThanLocalData(JObject json, object sdoObject);
		protected abstract void OnApplyVerb(VerbDataContext context, JObject payload);
        /// <summary>
        /// Shared with calculators created in GetCalculatedValue and used by CreateRecord.
        /// </summary>
        public ISDOWorkspace SdoWorkspace { get; set; }
        public List<JSonSdoVerbType.JSonVerbPropertyDetails> VerbSchema { get; set; }
        /// <summary>
        /// A missing key returns null, or throws if the property is required. When a value is
        /// present it comes from the JSON or from the property's calculator, and is then checked
        /// and truncated.
        /// </summary>
        protected object GetValue(VerbDataContext context, JObject json, JSonSdoVerbType.JSonVerbPropertyDetails property)
        {
            if (json[property.PropertyName] == null)
            {
                if (property.Required)
                {
                    throw new VerbExecutionException(new NotificationMessage(
                        string.Format("Can't find required property \"{0}\" ", property.PropertyName), ""), false, null);
                }
                return null;
            }

			object value;
            if (property.Calculator == null)
	         {
		        // An explicit JSON null on a required property yields null here, which the check
		        // below turns into an error.
		        value = property.Required && json[property.PropertyName].Type == JTokenType.Null ? null : json.Value<object>(property.PropertyName);
	         }
	         else
	         {
	            value = GetCalculatedValue(context, json, property);
            }

			if (value == null && property.Required)
			{
				throw new VerbExecutionException(new NotificationMessage(
					string.Format("Can't find required property \"{0}\" ", property.PropertyName), ""), false, null);
			}

			// Type names are compared exactly as stored: "String" with a capital and "float" in
			// lower case.
			if (property.Type ==  "String" && property.IsTruncateToMaxFieldLength)
			{
				// A value longer than the limit is cut. For example, "abcdefg" with a limit of 5
				// becomes "abcde".
				value = TruncateStringToLength(value?.ToString(), property.MaxFieldLength);
			}

			if (property.Type == "float" && property.IsMoneyValue)
			{
				// Caps the value from above only: 150000000 becomes 100000000, while negative
				// values pass through unchanged.
				value = TruncateMoneyToMaxValue(value.ToString());
			}

            return value;
        }

		private  object TruncateStringToLength(string value, int length)
		{
			if (string.IsNullOrEmpty(value) == false && value.Length > length)
				return value.Substring(0, length);

			return value;
		}

		private object TruncateMoneyToMaxValue(string value)
		{
			var moneyValue = float.Parse(value);
			return  (moneyValue > (float) 100000000.0) ? (float)100000000.0 : moneyValue;
		}
	

        private object GetCalculatedValue(VerbDataContext context, JObject json, JSonSdoVerbType.JSonVerbPropertyDetails property)
        {
            // The calculator's type name is resolved in the adapter's assembly, and a new instance
            // is built on each call. It needs a public parameterless constructor, and the
            // workspace and context are assigned before use.
            VerbPropertyCalculator calculator = (VerbPropertyCalculator)Activator.CreateInstance(context.VerbType.Adapter.GetType().Assembly.GetType(property.Calculator));
            calculator.SdoWorkspace = SdoWorkspace;
            calculator.Context = context;
            return calculator.GetCalculatedValue(json, property);
        }
            
		/// <summary>
		/// Collects messages from all properties instead of stopping at the first, so one response
		/// lists every missing required value.
		/// </summary>
		private void CheckValuesExist(VerbDataContext context, JObject json)
        {
			var notifications = new List<NotificationMessage>();
			foreach (var property in VerbSchema)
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

        /// <summary>
        /// Sets a public property by reflection. Reflection wraps a failure in an outer exception,
        /// so a COMException is found as the inner exception and reported with its message. Other
        /// failures keep the original as the inner exception.
        /// </summary>
        protected  void InvokeSetProperty(object obj, string memberName, object[] values)
        {
            try
            {
                obj.GetType().InvokeMember(memberName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, obj, values);
            }
            catch (Exception exception)
            {
                if (exception.InnerException is COMException)
                {
                    throw new SdoVerbException(string.Format("Failed to write property ({0}). {1}", memberName,
                        exception.InnerException.Message));
                }
                throw new VerbExecutionException(
                    new NotificationMessage(string.Format("Failed to write property ({0})", memberName), ""), false, exception);
            }
               
        }

    }
}
