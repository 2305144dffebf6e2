/*
 * Button command that adds a caption, a tooltip and a checked state to the base command, each
 * setter raising a change notification. The first constructor fixes the type to Button; the second
 * takes an explicit type, so other command kinds can reuse the button properties. Checked is not a
 * constructor parameter and starts false.
 */
using CalbeTroPlatformUIInterfaces;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.DotNet
{
    public class CommandButton : Command, ISBDCommandButton
    {
        // attributes
        private string _strCaption;
        private string _strToolTip;
        /// <summary>
        /// Defaults to false; only the setter changes it.
        /// </summary>
        private bool _bChecked;

        // Internal Construtor
        internal CommandButton(ISBDApplication application, string name, bool visible, bool enabled, string hotkey, string caption, string tooltip)
            :  base(application, name, visible, enabled, hotkey, DALRONOCommandType.DALRONOCommandType_Button)
        {
            // store parameters
            _strCaption = caption;
            _strToolTip = tooltip;
        }

        // Internal Construtor with an explicit command type
        internal CommandButton(ISBDApplication application, string name, bool visible, bool enabled, string hotkey, string caption, string tooltip, DALRONOCommandType Type)
            : base(application, name, visible, enabled, hotkey, Type)
        {
            // store parameters
            _strCaption = caption;
            // Same state as the first constructor; only the command type given to the base
            // differs.
            _strToolTip = tooltip;
        }

        #region ISBDCommandButton Members

        // Property Caption
        public string Caption
        {
            get
            {
                return _strCaption;
            }
            set
            {
                _strCaption = value;
                // These names must equal the ISBDCommandButton property names, or NotifyObject
                // finds no DispId and reports 0.
                this.OnPropertyChanged("Caption", value);
            }
        }

        // Property ToolTip
        public string ToolTip
        {
            get
            {
                return _strToolTip;
            }
            set
            {
                _strToolTip = value;
                this.OnPropertyChanged("ToolTip", value);
            }
        }

        // Property Checked
        public bool Checked
        {
            get
            {
                return _bChecked;
            }
            set
            {
                _bChecked = value;
                this.OnPropertyChanged("Checked", value);
            }
        }

        #endregion
    }
}
