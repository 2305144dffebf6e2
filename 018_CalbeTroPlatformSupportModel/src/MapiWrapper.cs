using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace CalbeTro.Platform.Support.Model
{
    /// <summary>
    /// Hands a message with attachments to the user's mail client through Simple MAPI's send dialog,
    /// which returns once the user has sent or dismissed it. Where the system has no Simple MAPI
    /// (mapi32), the message is written instead as an .eml file, attachments embedded, to the outbox
    /// folder "Sage support outbox" of the temporary folder, for a mail client to open.
    /// </summary>
    internal class MapiWrapper
    {
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        /// <summary>
        /// MAPI_USER_ABORT is treated like success: the user closing the send dialog is not an
        /// error.
        /// </summary>
        private const int SUCCESS_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;

        public static readonly string OutboxFolder = "Sage support outbox";

        private readonly List<string> _attachments = new List<string>();

        public void AddAttachment(string path)
        {
            _attachments.Add(path);
        }

        public void SendMailPopup(string subject, string body)
        {
            int result;
            try
            {
                result = SendMail(subject, body);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                WriteMessage(subject, body);
                return;
            }
            if (result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
            {
                throw new InvalidOperationException("MAPISendMail failed with error " + result);
            }
        }

        /// <summary>The message as a MIME file; the path written.</summary>
        internal string WriteMessage(string subject, string body)
        {
            string folder = Path.Combine(Path.GetTempPath(), OutboxFolder);
            Directory.CreateDirectory(folder);
            // The file-time number makes each name unique to the 100 ns tick and sorts names by
            // the time they were written.
            string file = Path.Combine(folder, "Support-" + DateTime.Now.ToFileTime() + ".eml");
            // A random GUID in the boundary makes it unlikely to occur in the body text or in the
            // attachment data.
            string boundary = "----=_support_" + Guid.NewGuid().ToString("N");
            StringBuilder mime = new StringBuilder();
            // Mail clients that honour X-Unsent open the file as a new message ready to send, not
            // as a received one.
            mime.Append("X-Unsent: 1\r\n");
            // The subject is a base64 encoded word, so non-ASCII characters survive in a header
            // that must stay ASCII.
            mime.AppendFormat("Subject: =?utf-8?B?{0}?=\r\n", Convert.ToBase64String(Encoding.UTF8.GetBytes(subject)));
            mime.Append("MIME-Version: 1.0\r\n");
            mime.AppendFormat("Content-Type: multipart/mixed; boundary=\"{0}\"\r\n\r\n", boundary);
            mime.AppendFormat("--{0}\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n{1}\r\n", boundary, body);
            foreach (string attachment in _attachments)
            {
                string name = Path.GetFileName(attachment);
                mime.AppendFormat("--{0}\r\nContent-Type: application/octet-stream; name=\"{1}\"\r\n", boundary, name);
                mime.AppendFormat("Content-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"{0}\"\r\n\r\n", name);
                // InsertLineBreaks wraps the base64 at 76 characters, within the MIME line-length
                // limit.
                mime.Append(Convert.ToBase64String(File.ReadAllBytes(attachment), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            }
            // The boundary with a trailing "--" closes the multipart body.
            mime.AppendFormat("--{0}--\r\n", boundary);
            // This overload writes UTF-8 without a byte-order mark, matching the charset declared
            // for the body.
            File.WriteAllText(file, mime.ToString());
            return file;
        }

        private int SendMail(string subject, string body)
        {
            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            // At least one element is allocated, so AllocHGlobal never gets size zero and files is
            // a valid pointer even when fileCount is 0.
            IntPtr files = Marshal.AllocHGlobal(size * Math.Max(1, _attachments.Count));
            try
            {
                for (int i = 0; i < _attachments.Count; i++)
                {
                    // A position of -1 tells MAPI not to place the attachment inside the note
                    // text.
                    MapiFileDesc file = new MapiFileDesc { position = -1, path = _attachments[i], name = Path.GetFileName(_attachments[i]) };
                    Marshal.StructureToPtr(file, new IntPtr(files.ToInt64() + i * size), false);
                }
                MapiMessage message = new MapiMessage { subject = subject, noteText = body, fileCount = _attachments.Count, files = files };
                // A null session with MAPI_LOGON_UI lets MAPI log on, prompting if needed.
                // MAPI_DIALOG shows the send dialog, and the call returns only once the user
                // closes it.
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                // DestroyStructure frees the ANSI strings marshalled for path and name. It must
                // run before FreeHGlobal, while the memory still holds their pointers.
                for (int i = 0; i < _attachments.Count; i++)
                    Marshal.DestroyStructure(new IntPtr(files.ToInt64() + i * size), typeof(MapiFileDesc));
                Marshal.FreeHGlobal(files);
            }
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Being a class, the message is passed to MAPISendMail as a pointer. Field order and types
        /// must follow the native layout exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
