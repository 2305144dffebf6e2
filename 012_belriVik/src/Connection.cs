using System.Windows.Forms;
using teldaLix;

namespace belriVik
{
    /// <summary>
    /// The data-service connection the menu actions work on. The admin library acts on its current
    /// connection, so the clients the actions create without connecting reach the node selected here.
    /// </summary>
    class Connection
    {
        private AdminClient _client;
        private string _ip;

        /// <summary>
        /// Connects to the service on ip unless that connection is already open; a test always
        /// connects afresh. On failure the user is told and false is returned.
        /// </summary>
        public bool SelectConnection(string ip, string appText, bool test)
        {
            if (!test && _client != null && _ip == ip && _client.IsConnected())
                return true;
            if (_client != null)
                _client.Disconnect();
            _client = new AdminClient();
            _ip = ip;
            ServiceCallResult result = _client.Connect(ip, "belriVik", ClientType.NetDiagTool);
            if (result == ServiceCallResult.Success)
                return true;
            _client = null;
            MessageBox.Show("Unable to connect to " + appText + " on " + ip + " (" + result + ")", "Connect",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
