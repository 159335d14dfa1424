using System;
using System.ComponentModel;
using FileViewer.Models;
using FileViewer.ViewerTools;
using FileViewer.Views;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;


namespace FileViewer.Presenters {
    /// <summary>
    /// Base for docked viewer presenters: ties the viewer's horizontal scroll bar to the controller
    /// model's time window, in milliseconds on the bar and seconds in the model.
    /// </summary>
    public abstract class ParentPresenter {

        #region IControllerModel properties
        protected IControllerModel ControllerModel;
        #endregion

        #region View properties
        protected ViewerClass ViewerClass;
        #endregion

        protected IMainModel MainModel;

        public abstract event ScrollMouseEventHandler ZoomEvent;
        //Relates to ZoomEvent when ScrollableParentPresenter overrides this event and acts like a subscriber to ZoomEvent.

        protected abstract void ControllerModel_PropertyChanged (object sender, PropertyChangedEventArgs e);
        internal abstract void UpdateYAxis ();
        protected abstract void Viewer_OnResize (object sender, EventArgs e);

        public event ClickDragMouseEventHandler OnClickDragMouse;

        /// <summary>
        /// Base presenter that connects a viewer to the controller and main models.
        /// </summary>
        /// <param name="controllerModel"></param>
        /// <param name="viewerClass"></param>
        /// <param name="mainModel"></param>
        public ParentPresenter (IControllerModel controllerModel, ViewerClass viewerClass, IMainModel mainModel) {
            MainModel = mainModel;

            ControllerModel = controllerModel;
            ViewerClass = viewerClass;

            SubscribeToModelEvents ();
            SubscribeToControllerModelEvents ();
            SubscribeToViewEvents ();

            SetFinalTime ();
        }


        /// <summary>
        /// Triggers the save image event in the View.
        /// </summary>
        internal void TakeSnapshot () {
            ViewerClass.TakeSnapshot ();
        }


        internal virtual void Dispose () {
            UnsubscribeToViewEvents ();
            UnsubscribeToModelEvents ();
            UnsubscribeToControllerModelEvents();

            ViewerClass.Dispose ();
        }


        /// <summary>
        /// Gets the dock panel that the user wants, and the default dock state (unless it has been changed, as by the user).
        /// Passes this to the view to display it.
        /// </summary>
        /// <param name="dockPanel"></param>
        /// <param name="dockState"></param>
        internal void DockView (DockPanel dockPanel, DockState dockState) {
            ViewerClass.Show (dockPanel, dockState);
        }


        /// <summary>
        /// Restore a viewer to its default dockstate
        /// </summary>
        internal void RestoreView (DockPanel dockPanel) {
            ViewerClass.Show (dockPanel, ViewerClass.DefaultDockState);
        }

        #region Subscriptions
        #region Subscribe

        private void SubscribeToControllerModelEvents () {
            ControllerModel.OnUpdateMultipleProperties += ControllerModel_OnUpdateMultipleProperties;
        }

        #endregion

        #region Unsubscribe
        private void UnsubscribeToControllerModelEvents () {
            ControllerModel.OnUpdateMultipleProperties -= ControllerModel_OnUpdateMultipleProperties;
        }

        /// <summary>
        /// The scroll handler is detached while start time and span are applied, so moving the bar
        /// does not write StartTime back to the model in the middle of a batch update.
        /// </summary>
        private void ControllerModel_OnUpdateMultipleProperties (object sender, EventArgs e) {
            ViewerClass.ScrollBar.OnScrollBarChange -= ScrollBar_OnScrollBarChange;

            SetStartTime ();
            SetTimeSpan ();

            ViewerClass.ScrollBar.OnScrollBarChange += ScrollBar_OnScrollBarChange;
        }

        #endregion

        #region View events
        public void SubscribeToViewEvents () {
            ViewerClass.ScrollBar.OnScrollBarChange += ScrollBar_OnScrollBarChange;
            ViewerClass.OnFormResize += Viewer_OnResize;
            ViewerClass.ClickDragMouse += ViewerClass_ClickDragMouse;
        }

        private void ViewerClass_ClickDragMouse (object sender, ClickDragMouseEventArgs e) {
            if (OnClickDragMouse != null) {
                OnClickDragMouse (sender, e);
            }
        }

        /// <summary>
        /// Unsubscribing events in View
        /// </summary>
        public void UnsubscribeToViewEvents () {
            ViewerClass.ScrollBar.OnScrollBarChange -= ScrollBar_OnScrollBarChange;
            ViewerClass.OnFormResize -= Viewer_OnResize;
            ViewerClass.ClickDragMouse -= ViewerClass_ClickDragMouse;
        }
        #endregion
        #endregion

        #region Refresh
        /// <summary>
        /// Explicitly redraw the data display field.
        /// </summary>
        public void RefreshMain () {
            ViewerClass.SuspendLayout ();
            ViewerClass.MainView.Refresh ();
            ViewerClass.ResumeLayout ();
        }

        public void RefreshYAxis () {
            ViewerClass.YAxisView.Refresh ();
        }

        public void RefreshXAxis () {
            ViewerClass.XAxisView.Refresh ();
        }
        #endregion


        #region Events
        /// <summary>
        /// Changes StartTime based on the scroll bar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScrollBar_OnScrollBarChange (object sender, EventArgs e) {
            //convert from milliseconds to seconds
            float scrollBarValueInSec = ViewerClass.ScrollBar.Value / 1000f;
            // Writes only on a real change, so a bar moved from the model's own value does not
            // raise another property change.
            if (ControllerModel.StartTime != scrollBarValueInSec)
                ControllerModel.StartTime = ViewerClass.ScrollBar.Value / 1000f;
        }


        #region Subscriptions
        private void SubscribeToModelEvents () {
            ControllerModel.PropertyChanged += ControllerModel_PropertyChanged;
            MainModel.PropertyChanged += MainModel_PropertyChanged;
        }
        #endregion


        #region Unsubscriptions

        private void UnsubscribeToModelEvents () {
            ControllerModel.PropertyChanged -= ControllerModel_PropertyChanged;
            MainModel.PropertyChanged -= MainModel_PropertyChanged;
        }
        #endregion


        protected void MainModel_PropertyChanged (object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case "Gridlines":
                    ViewerClass.ChangeGridlinesStatus (MainModel.Gridlines);
                    break;
                case "CustomZoomSelected":
                    ViewerClass.IsCustomZoomSelected = MainModel.CustomZoomSelected;
                    break;
            }
        }
        #endregion

        #region Setters
        /// <summary>
        /// Seconds are rounded to whole milliseconds and capped at the bar maximum; for example
        /// 1.2346 s becomes 1235.
        /// </summary>
        protected void SetStartTime () {
            //Math.Round returns a double so we cast it to int
            int startTimeInMS = (int)( Math.Min(Math.Round(ControllerModel.StartTime * 1000), ViewerClass.ScrollBar.Maximum) );
            if (ViewerClass.ScrollBar.Value != startTimeInMS)
                ViewerClass.ScrollBar.Value = startTimeInMS;
        }

        protected void SetTimeSpan () {
            ViewerClass.ScrollBar.AdjustScrollBarToZoom (ControllerModel.SamplingFrequency, ControllerModel.TimeSpan);
        }

        /// <summary>
        /// Set the value of the last possible start time.
        /// </summary>
        protected void SetFinalTime () {
            // Rounds up so the final fraction of a millisecond stays reachable; 12.3401 s gives
            // 12341.
            int finalTimeInMS = (int)Math.Ceiling(ControllerModel.FinalTimeInS * 1000);
            ViewerClass.ScrollBar.SetScrollBar (finalTimeInMS, ControllerModel.SamplingFrequency, ControllerModel.TimeSpan);
        }


        #endregion


    }
}
