// Stand-in for Redemption, the MAPI library 028 (Sage.Interop) uses to read and send Outlook
// items without Outlook's security prompts; the product installs it under the ProgIDs
// SGHMMAIL.SafeMailItem and SGHMMAIL.MAPIUtils. Its type-library interfaces as 028 calls them,
// and the two classes working on the Outlook stand-in's items and session.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Redemption
{
    public interface SafeMailItem
    {
        object Item { get; set; }
        IAddressEntry Sender { get; }
        string SenderName { get; }
        string Body { get; }
        string To { get; }
        Attachments Attachments { get; }
        void Send();
    }

    public interface IAddressEntry
    {
        object get_Fields(int PropTag);
    }

    public interface Attachments
    {
        Attachment this[int index] { get; }
    }

    public interface Attachment
    {
        string AsText { get; }
    }

    /// <summary>A safe view of the Outlook item set in Item.</summary>
    [ProgId("SGHMMAIL.SafeMailItem")]
    public class SafeMailItemClass : SafeMailItem, Attachments
    {
        private Outlook.MailItem _item;

        public object Item
        {
            get { return _item; }
            set { _item = (Outlook.MailItem)value; }
        }

        public IAddressEntry Sender { get { return new AddressEntry(_item.SenderName, _item.SenderEmailAddress); } }
        public string SenderName { get { return _item.SenderName; } }
        public string Body { get { return _item.Body; } }
        public string To { get { return _item.To; } }
        public Attachments Attachments { get { return this; } }

        /// <summary>1-based, as the item's own attachments.</summary>
        Attachment Attachments.this[int index] { get { return new TextAttachment(_item.Attachments.Item(index)); } }

        public void Send()
        {
            _item.Send();
        }

        private sealed class AddressEntry : IAddressEntry
        {
            private const int PR_DISPLAY_NAME = 0x3001001E;
            private const int PR_SMTP_ADDRESS = 0x39FE001E;
            private readonly string _name, _address;

            public AddressEntry(string name, string address) { _name = name; _address = address; }

            public object get_Fields(int PropTag)
            {
                return PropTag == PR_SMTP_ADDRESS ? _address : PropTag == PR_DISPLAY_NAME ? _name : null;
            }
        }

        private sealed class TextAttachment : Attachment
        {
            private readonly Outlook.Attachment _attachment;
            public TextAttachment(Outlook.Attachment attachment) { _attachment = attachment; }
            public string AsText { get { return Encoding.UTF8.GetString(_attachment.Contents); } }
        }
    }

    /// <summary>MAPI helpers over the Outlook stand-in's session.</summary>
    [ProgId("SGHMMAIL.MAPIUtils")]
    public class MAPIUtils
    {
        public string CurrentProfileName { get { return new Outlook.OutlookApplication().Session.CurrentProfileName; } }

        public void Cleanup() { }
    }
}
