using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor.Sdo
{
    /// <summary>A verb written onto a sales or purchase ledger record (ISalesRecord / IPurchaseRecord).</summary>
    public abstract class SalPurRecordImplementation : SdoRecordVerbImplementation
    {
        /// <summary>
        /// Must hold an ISalesRecord or IPurchaseRecord before any member below runs; any other
        /// non-null object fails the IPurchaseRecord cast.
        /// </summary>
        protected object _record;

        private IFields Fields => _record is ISalesRecord sales ? sales.Fields : ((IPurchaseRecord)_record).Fields;

        protected override void WriteRecordData(VerbDataContext context, JObject json)
        {
            foreach (var property in VerbSchema)
            {
                var value = GetValue(context, json, property);
                // A null value is skipped, which leaves the field as it is. Properties not marked
                // IsField are never written here.
                if (value != null && property.IsField)
                {
                    WriteFieldData(property.FieldName, value);
                }
            }
        }

        protected override void WriteFieldData(object fieldName, object fieldValue)
        {
            // Fields.Item takes its key by ref, hence the object parameter.
            Fields.Item(ref fieldName).Value = fieldValue;
        }

        protected override bool AddNew() => _record is ISalesRecord s ? s.AddNew() : ((IPurchaseRecord)_record).AddNew();
        protected override bool CancelUpdate() => _record is ISalesRecord s ? s.CancelUpdate() : ((IPurchaseRecord)_record).CancelUpdate();
        protected override bool Find(bool partial) => _record is ISalesRecord s ? s.Find(partial) : ((IPurchaseRecord)_record).Find(partial);
        protected override bool Edit() => _record is ISalesRecord s ? s.Edit() : ((IPurchaseRecord)_record).Edit();
        protected override bool Remove() => _record is ISalesRecord s ? s.Remove() : ((IPurchaseRecord)_record).Remove();
        protected override bool Update() => _record is ISalesRecord s ? s.Update() : ((IPurchaseRecord)_record).Update();
    }
}
