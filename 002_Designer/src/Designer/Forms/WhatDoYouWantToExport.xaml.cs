/*
 * Shows a window that asks the user what to export and keeps the answer as a DocumentDescriptor
 * for the caller. OK picks the current-or-all choice from the first radio button, Cancel picks no
 * export, and both then close the window. The caller reads the choice through GetSelectedExport
 * once the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Designer.Forms
{
    //==========================================================================================
    /// <summary>
    /// Пред показом конструктора запросв что хочет пользователь
    /// </summary>
    //==========================================================================================
    public sealed partial class WhatDoYouWantToExport : Window
    {
        /// <summary>
        /// This default is also the answer when the window is closed without pressing OK or Cancel.
        /// </summary>
        DocumentDescriptor _Result = DocumentDescriptor.bDontExport;

        //-----------------------------------------------------------------------------
        public WhatDoYouWantToExport()
        //-----------------------------------------------------------------------------
        {
            InitializeComponent();
        }

        //----------------------------------------------------------------------
        public String Text
        //----------------------------------------------------------------------
        {
            // The text lives only in MessageBlock, so it is usable only after the constructor's
            // InitializeComponent.
            get { return MessageBlock.Text; }
            set { MessageBlock.Text = value; }
        }
        //----------------------------------------------------------------------
        internal DocumentDescriptor GetSelectedExport()
        //----------------------------------------------------------------------
        {
            return _Result;
        }

        //----------------------------------------------------------------------
        private void OkButton_Click(object sender, RoutedEventArgs e)
        //----------------------------------------------------------------------
        {
            // IsChecked is nullable, so both false and null fall through to bExportAll.
            _Result = OptionOneRadio.IsChecked == true ? DocumentDescriptor.bExportCurrent : DocumentDescriptor.bExportAll;
            Close();
        }

        //----------------------------------------------------------------------
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        //----------------------------------------------------------------------
        {
            _Result = DocumentDescriptor.bDontExport;
            Close();
        }
    }
}
