/*
 * Adds to the base presenter what time-scrolling viewers share: rebuilding the time axis from the
 * controller's start time and span, and sending controller property changes on to the base
 * scroll-bar setters.
 */
using System;
using System.ComponentModel;
using FileViewer.Models;
using FileViewer.ViewerTools;
using FileViewer.Views;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Presenters {
    internal abstract class ScrollableParentPresenter : ParentPresenter  {

        public ScrollableParentPresenter (IControllerModel controllerModel, ViewerClass viewerClass, IMainModel mainModel)
            : base(controllerModel, viewerClass, mainModel) {
            
        }

        internal void UpdateXAxis () {
            float startTime = ControllerModel.StartTime;
            float timeSpan = ControllerModel.TimeSpan;
            int graphWidth = ViewerClass.XAxisView.Width;
            // A new axis object replaces the old one on each call, so ticks and labels match the
            // current start time, span and axis width.
            ViewerClass.XAxis = new XAxisScrollable (startTime, timeSpan);
            ( (XAxisScrollable)ViewerClass.XAxis ).SetTicksAndLabels (timeSpan, startTime, graphWidth);
        }

        #region IControllerModel events
        protected override void ControllerModel_PropertyChanged (object sender, PropertyChangedEventArgs e) {
            // Other property names are ignored here.
            switch (e.PropertyName) {
                case "StartTime":
                    SetStartTime ();
                    break;
                case "TimeSpan":
                    SetTimeSpan ();
                    break;
                case "FinalTime":
                    SetFinalTime ();
                    break;
            }
        }
        #endregion
    }
}
