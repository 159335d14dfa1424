/*
 * Holds three filter buffer sizes, each capped at MaximumValue, and two flags telling whether
 * continuous and audio data are present. Only the two flags go through SetField, so only they
 * raise PropertyChanged, and only when their value actually changes. The buffer setters store
 * their value without notifying anyone. The constructor starts every buffer at 100 and both flags
 * at false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace FileViewer.Models
{
    internal class AdvancedSettingsModel : IAdvancedSettingsModel, INotifyPropertyChanged
    {
        private int continuousFilterBuffer;
        private int spikeFilterBuffer;
        private int audioFilterBuffer;
        private bool isContinuousDataPresent;
        private bool isAudioDataPresent;

        public event PropertyChangedEventHandler PropertyChanged;
        public const int MaximumValue = 32000;

        public int ContinuousFilterBuffer
        {
            get
            {
                return continuousFilterBuffer;
            }
            set
            {                
                // Only the upper bound is enforced: 40000 is stored as 32000, while a negative
                // value is kept as given. The spike and audio buffer setters apply the same rule.
                continuousFilterBuffer = Math.Min(value, MaximumValue);
            }
        }


        public int SpikeFilterBuffer
        {
            get
            {
                return spikeFilterBuffer;
            }
            set
            {                
                spikeFilterBuffer = Math.Min(value, MaximumValue);
            }
        }


        public int AudioFilterBuffer
        {
            get
            {
                return audioFilterBuffer;
            }
            set
            {                
                audioFilterBuffer = Math.Min(value, MaximumValue);
            }
        }

        public bool IsContinuousDataPresent
        {
            get
            {
                return isContinuousDataPresent;
            }

            set
            {
                SetField(ref isContinuousDataPresent, value, nameof(IsContinuousDataPresent));
            }
        }

        public bool IsAudioDataPresent
        {
            get
            {
                return isAudioDataPresent;
            }

            set
            {
                SetField(ref isAudioDataPresent, value, nameof(IsAudioDataPresent));
            }
        }

        public AdvancedSettingsModel()
        {
            ContinuousFilterBuffer = 100;
            SpikeFilterBuffer = 100;
            AudioFilterBuffer = 100;

            // The backing fields already default to false, so these two calls find no change and
            // raise no PropertyChanged event.
            IsContinuousDataPresent = false;
            IsAudioDataPresent = false;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Compares with the default equality comparer for T, so setting false over false returns
        /// false without touching the field. Otherwise it stores the value, notifies under the
        /// given name and returns true.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
