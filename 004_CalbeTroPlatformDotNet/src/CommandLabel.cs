/*
 * Label command that holds a caption, foreground and background colours, an alignment and a bold
 * flag, each setter raising a change notification. Colours are stored as System.Drawing.Color and
 * exposed as packed uint ARGB values. The defaults are the WindowText system colour, a transparent
 * background and left alignment; Bold starts false.
 */
using CalbeTroPlatformUIInterfaces;
using CalbeTroPlatformInterfaces;
using System.Drawing;

namespace CalbeTro.Platform.DotNet
{
    public class CommandLabel : Command, ISBDCommandLabel
    {
        private string _strCaption;
        private Color _foreColor;
        private Color _backColor;
        private DALRONOLabelAlignment _eAlignment;
        private bool _bold;

        internal CommandLabel(ISBDApplication application, string name, bool visible, bool enabled, string hotkey, string caption)
            : base(application, name, visible, enabled, hotkey, DALRONOCommandType.DALRONOCommandType_Label)
        {
            _strCaption = caption;
            _foreColor = Color.FromKnownColor(KnownColor.WindowText);
            _backColor = Color.Transparent;
            _eAlignment = DALRONOLabelAlignment.DALRONOLabelAlignment_Left;
        }

        #region Interface ISBDCommandLabel

        public string Caption
        {
            get { return _strCaption; }
            set { _strCaption = value; this.OnPropertyChanged("Caption", value); }
        }

        public uint ForeColor
        {
            // ToArgb packs the colour as 0xAARRGGBB; for the default Transparent background that
            // is 0x00FFFFFF, which reads as 16777215.
            get { return (uint)_foreColor.ToArgb(); }
            // The uint is reinterpreted as an int, so the top byte becomes alpha: 0xFF0000FF gives
            // opaque blue. The notification carries the Color, not the uint.
            set { _foreColor = Color.FromArgb((int)value); this.OnPropertyChanged("ForeColor", _foreColor); }
        }

        public uint BackColor
        {
            get { return (uint)_backColor.ToArgb(); }
            set { _backColor = Color.FromArgb((int)value); this.OnPropertyChanged("BackColor", _backColor); }
        }

        public DALRONOLabelAlignment Alignment
        {
            get { return _eAlignment; }
            set { _eAlignment = value; this.OnPropertyChanged("Alignment", value); }
        }


        // Property Bold
        public bool Bold
        {
            set
            {
                _bold = value;
                this.OnPropertyChanged("Bold", value);
            }
            get
            {
                return _bold;
            }
        }
        #endregion
    }
}
