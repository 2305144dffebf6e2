/*
 * State of a progress bar command: a maximum, a current position and an optional cancel command,
 * each setter raising a change notification. Nothing checks ranges, so Current is not clamped to
 * Max and either value may be negative.
 */
using CalbeTroPlatformUIInterfaces;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.DotNet
{
    public partial class CommandProgressBar : Command, ISBDCommandProgressBar
    {
        private ISBDCommand _oCancelCommand;
        private int _iMax;
        private int _iCurrent;

        public ISBDCommand CancelCommand
        {
            set
            {
                // Only a reference is stored; this class never invokes the cancel command.
                _oCancelCommand = value;
                this.OnPropertyChanged("CancelCommand", value);
            }
            get
            {
                return _oCancelCommand;
            }
        }

        public int Max
        {
            set
            {
                _iMax = value;
                this.OnPropertyChanged("Max", value);
            }
            get
            {
                return _iMax;
            }
        }

        public int Current
        {
            set
            {
                // Stored as given, even when it is above Max or below zero.
                _iCurrent = value;
                this.OnPropertyChanged("Current", value);
            }
            get
            {
                return _iCurrent;
            }
        }
    }
}
