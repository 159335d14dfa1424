/*
 * Holds three view toggles (gridlines, zoom and custom zoom) and raises PropertyChanged with the
 * property's name whenever one of them actually changes value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FileViewer.Models
{
    internal class MainModel : IMainModel
    {
        bool gridlines;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public bool Gridlines
        {
            get { return this.gridlines; }
            set { SetField(ref this.gridlines, value, "Gridlines"); }
        }

        private bool zoomSelected;
        public bool ZoomSelected
        {
            get { return this.zoomSelected; }
            set { SetField(ref this.zoomSelected, value, "ZoomSelected"); }
        }

        private bool customZoomSelected;
        public bool CustomZoomSelected
        {
            get { return this.customZoomSelected; }
            set { SetField(ref this.customZoomSelected, value, "CustomZoomSelected"); }
        }

        /// <summary>
        /// The explicit names passed by SetField take the place of CallerMemberName, which would
        /// otherwise supply "SetField".
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            var handle = PropertyChanged;
            if (handle != null)
            {
                handle(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Compares with the default equality comparer and returns false without raising anything
        /// when the value is unchanged, so setting Gridlines to true twice raises one event.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }
    }
}
