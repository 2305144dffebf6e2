// Stand-in for Microsoft Outlook, the COM server "Outlook.Application" that 028 (Sage.Interop)
// drives late-bound: a MAPI session over one mail store held by this process, with its default
// folders, mail items, attachments and user properties. Sending puts an item in the Outbox and
// Send/Receive (the first sync object) moves the Outbox to Sent Items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Outlook
{
    [ProgId("Outlook.Application")]
    public class OutlookApplication
    {
        public OutlookApplication Application { get { return this; } }
        /// <summary>One MAPI session per process, as Outlook has.</summary>
        public NameSpace Session { get { return session; } }
        private static readonly NameSpace session = new NameSpace();
        /// <summary>No Explorer window is ever open.</summary>
        public object ActiveExplorer { get { return null; } }

        public NameSpace GetNamespace(string type)
        {
            if (type != "MAPI")
                throw new COMException("Unknown namespace " + type);
            return Session;
        }

        public MailItem CreateItem(object itemType)
        {
            // Outlook also creates appointments, contacts and other item types for other numbers;
            // this stub creates only mail items (0).
            if (Convert.ToInt32(itemType) != 0)
                throw new COMException("Only mail items can be created.");
            return new MailItem();
        }
    }

    /// <summary>The mail store: the default folders by their olDefaultFolders number.</summary>
    public static class Store
    {
        /// <summary>
        /// Outlook has more default folders, such as Calendar and Contacts; any other number throws
        /// in GetDefaultFolder here.
        /// </summary>
        public static readonly Dictionary<int, MAPIFolder> Folders = new Dictionary<int, MAPIFolder>
        {
            { 3, new MAPIFolder("Deleted Items") }, { 4, new MAPIFolder("Outbox") }, { 5, new MAPIFolder("Sent Items") },
            { 6, new MAPIFolder("Inbox") }, { 16, new MAPIFolder("Drafts") },
        };

        public static MAPIFolder Find(string entryId)
        {
            return Folders.Values.FirstOrDefault(f => f.EntryID == entryId);
        }
    }

    /// <summary>COM's IDispatch lets a late-bound caller read a method as a property with arguments
    /// (DISPATCH_PROPERTYGET), as 028 reads GetFolderFromID; C# holds that property in a class of its own.</summary>
    public class NameSpaceProperties
    {
        [IndexerName("GetFolderFromID")]
        public MAPIFolder this[object entryId, object storeId = null] { get { return ((NameSpace)this).GetFolderFromID(entryId, storeId); } }
    }

    public class NameSpace : NameSpaceProperties
    {
        public string CurrentProfileName { get; private set; }
        public SyncObjects SyncObjects { get; } = new SyncObjects();

        public void Logon() { }

        public void Logon(object profile, object password)
        {
            CurrentProfileName = Convert.ToString(profile);
        }

        public void Logoff()
        {
            CurrentProfileName = null;
        }

        public MAPIFolder GetDefaultFolder(object folderType)
        {
            MAPIFolder folder;
            if (!Store.Folders.TryGetValue(Convert.ToInt32(folderType), out folder))
                throw new COMException("No such default folder.");
            return folder;
        }

        public MAPIFolder GetFolderFromID(object entryId, object storeId = null)
        {
            MAPIFolder folder = Store.Find(Convert.ToString(entryId));
            if (folder == null)
                throw new COMException("The folder " + entryId + " does not exist.");
            return folder;
        }

        /// <summary>The folder picker needs a user: none is chosen.</summary>
        public MAPIFolder PickFolder() { return null; }
    }

    public class SyncObjects
    {
        [IndexerName("Item")]
        public SyncObject this[int index]
        {
            get
            {
                if (index != 1)
                    throw new COMException("Array index out of bounds.");
                return new SyncObject();
            }
        }
    }

    public class SyncObject
    {
        /// <summary>
        /// Outlook runs Send/Receive asynchronously; this stub moves the Outbox to Sent Items at
        /// once.
        /// </summary>
        public void Start()
        {
            foreach (MailItem item in Store.Folders[4].Contents.ToList())
                item.Move(Store.Folders[5]);
        }
    }

    public class MAPIFolder
    {
        internal readonly List<MailItem> Contents = new List<MailItem>();

        public MAPIFolder(string name) { Name = name; }
        public string Name { get; }
        public string EntryID { get; } = Guid.NewGuid().ToString("N").ToUpperInvariant();
        public int DefaultItemType { get { return 0; } }
        public Items Items { get { return new Items(Contents); } }
    }

    public class Items
    {
        private readonly List<MailItem> _items;
        internal Items(List<MailItem> items) { _items = items; }
        public int Count { get { return _items.Count; } }

        /// <summary>1-based, as Outlook's collections.</summary>
        [IndexerName("Item")]
        public MailItem this[int index] { get { return _items[index - 1]; } }
    }

    public class MailItem
    {
        public MAPIFolder Parent { get; private set; }
        /// <summary>
        /// Outlook assigns an EntryID only once a new item is saved; this stub sets one at
        /// creation.
        /// </summary>
        public string EntryID { get; } = Guid.NewGuid().ToString("N").ToUpperInvariant();
        public Attachments Attachments { get; } = new Attachments();
        public UserProperties UserProperties { get; } = new UserProperties();
        public bool UnRead { get; set; }
        public string Subject { get; set; } = string.Empty;
        public string To { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public string HTMLBody { get; set; } = string.Empty;
        public string SenderName { get; set; } = string.Empty;
        public string SenderEmailAddress { get; set; } = string.Empty;
        public DateTime SentDate { get; set; }
        public DateTime ReceivedTime { get; set; }

        /// <summary>A new item is saved in Drafts.</summary>
        public void Save()
        {
            if (Parent == null)
                Move(Store.Folders[16]);
        }

        public void Send()
        {
            if (To.Trim().Length == 0)
                throw new COMException("There must be at least one name in the To box.");
            SentDate = DateTime.Now;
            Move(Store.Folders[4]);
        }

        /// <summary>
        /// Outlook moves a deleted item to Deleted Items; this stub only takes it out of its
        /// folder.
        /// </summary>
        public void Delete()
        {
            if (Parent != null)
                Parent.Contents.Remove(this);
            Parent = null;
        }

        /// <summary>
        /// Outlook's Move returns the moved item; this one returns nothing.
        /// </summary>
        public void Move(object folder)
        {
            Delete();
            Parent = (MAPIFolder)folder;
            Parent.Contents.Add(this);
        }
    }

    public class UserProperties
    {
        private readonly List<UserProperty> _properties = new List<UserProperty>();

        public UserProperty Add(object name, object type, object addToFolderFields, object displayFormat)
        {
            UserProperty property = this[name];
            if (property == null)
                _properties.Add(property = new UserProperty(Convert.ToString(name)));
            return property;
        }

        [IndexerName("Item")]
        public UserProperty this[object name]
        {
            get { return _properties.FirstOrDefault(p => p.Name == Convert.ToString(name)); }
        }
    }

    public class UserProperty
    {
        public UserProperty(string name) { Name = name; }
        public string Name { get; }
        public object Value { get; set; }
    }

    public class Attachments
    {
        private readonly List<Attachment> _attachments = new List<Attachment>();

        public int Count { get { return _attachments.Count; } }

        /// <summary>1-based.</summary>
        public Attachment Item(object index)
        {
            return _attachments[Convert.ToInt32(index) - 1];
        }

        /// <summary>Attaches a copy of the file at source (olByValue).</summary>
        public Attachment Add(object source, object type, object position, object displayName)
        {
            string path = Convert.ToString(source);
            var attachment = new Attachment(this, File.ReadAllBytes(path), Path.GetFileName(path),
                displayName as string ?? Path.GetFileName(path), type == null ? 1 : Convert.ToInt32(type), Convert.ToInt32(position ?? 0));
            _attachments.Add(attachment);
            return attachment;
        }

        public void Remove(object index)
        {
            _attachments.RemoveAt(Convert.ToInt32(index) - 1);
        }

        internal int IndexOf(Attachment attachment) { return _attachments.IndexOf(attachment) + 1; }
    }

    public class Attachment
    {
        private readonly Attachments _owner;

        internal Attachment(Attachments owner, byte[] contents, string fileName, string displayName, int type, int position)
        {
            _owner = owner;
            Contents = contents;
            FileName = fileName;
            DisplayName = displayName;
            Type = type;
            Position = position;
        }

        public byte[] Contents { get; }
        public string FileName { get; }
        public string DisplayName { get; }
        public int Type { get; }
        public int Position { get; }
        public int Index { get { return _owner.IndexOf(this); } }

        public void SaveAsFile(string path)
        {
            File.WriteAllBytes(path, Contents);
        }
    }
}
