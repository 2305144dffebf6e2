/*
 * Acts as the browser's scripting object, so page script calls Process to reach a registered
 * controller. The controller dictionary is held by reference, so registrations made later through
 * the service are seen. The document captured at construction goes to every controller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using mshtml;

namespace CalbeTro.Platform.InProductDiscovery
{
    [ComVisible(true)]
    [Guid("E8CFFB25-BFB6-44B8-8C37-47AD9FA08484")]
    [ProgId("SBD.14.Platform.InProductDiscovery.ScriptHandler")]
    public class ScriptHandler
    {
        private const string CONTROLLER = "Controller";
        private Dictionary<string, IWebContentController> _controllers = new Dictionary<string, IWebContentController>();
        private IHTMLDocument2 _comDocument;

        public ScriptHandler(Dictionary<string, IWebContentController> controllers, IHTMLDocument2 comDocument)
        {
            _controllers = controllers;
            _comDocument = comDocument;
        }

        public void Process(string control, string action)
        {
            IWebContentController controller = null;
            // A control of "Offer" looks up "OfferController"; unmatched names are silently
            // ignored.
            if (_controllers.TryGetValue(control + CONTROLLER, out controller))
            {
                controller.Execute(action, _comDocument);
            }
        }
    }
}
