/*
 * Builds and shows a modal message window with a heading, a message, optional expandable details,
 * one of three icons and a chosen set of buttons, returning Ok only when the dialog result is
 * true. The static ShowDialog overloads configure a fresh instance, and the first one picks the
 * main window as owner when it is visible. Instance handlers copy the text to the clipboard, drag
 * the window and toggle maximized on double-click.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zalvodor.Views
{
    public partial class MessageDialog : Window
    {
        /// <summary>
        /// Kept for CopyExecuted, which writes the image kind's name as the first copied line.
        /// </summary>
        private MessageDialogImage _imageShown;

        // Title to use on each dialog as an ID string
        public static string DefaultTitle = "Zalvodor";

        public MessageDialog()
        {
            this.InitializeComponent();
        }

        public static MessageDialogResult ShowDialog (string heading, string message, string details = null, MessageDialogImage image = MessageDialogImage.None, MessageDialogButtons buttons = MessageDialogButtons.Ok, string button1Text = null, string button2Text = null)
        {
            // A hidden or missing main window gives a null owner, so the dialog opens unowned
            // instead of attaching to an invisible window.
            Window owner = (Application.Current.MainWindow != null && Application.Current.MainWindow.Visibility == Visibility.Visible) ? Application.Current.MainWindow : null;
            return ShowDialog(owner, heading, message, details, image, buttons, button1Text, button2Text);
        }

        public static MessageDialogResult ShowDialog(Window owner, string heading, string message, string details = null, MessageDialogImage image = MessageDialogImage.None, MessageDialogButtons buttons = MessageDialogButtons.Ok, string button1Text = null, string button2Text = null)
        {
            MessageDialog dialog = new MessageDialog();
            dialog.Title = DefaultTitle;
            dialog.Owner = owner;
            dialog._imageShown = image;

            // Assign message strings
            dialog.HeadingTextBlock.Text = heading;
            dialog.MessageTextBlock.Text = message;
            dialog.DetailsTextBlock.Text = details ?? string.Empty;
            // Only null hides the details section; an empty string still shows the expander, while
            // the width measurement below is skipped.
            dialog.DetailsExpander.Visibility = (details != null) ? Visibility.Visible : Visibility.Collapsed;

            // Show only the requested image
            dialog.ErrorImage.Visibility = (image == MessageDialogImage.Error) ? Visibility.Visible : Visibility.Collapsed;
            dialog.WarningImage.Visibility = (image == MessageDialogImage.Warning) ? Visibility.Visible : Visibility.Collapsed;
            dialog.InfoImage.Visibility = (image == MessageDialogImage.Information) ? Visibility.Visible : Visibility.Collapsed;

            // Ok leaves only Button1, OkCancel leaves Button1 and Button2, and OkCopyToClipboard
            // leaves Button0 and Button1; any other value shows all three.
            switch (buttons)
            {
                case MessageDialogButtons.Ok:
                    dialog.Button0.Visibility = Visibility.Collapsed;
                    dialog.Button2.Visibility = Visibility.Collapsed;
                    break;
                case MessageDialogButtons.OkCancel:
                    dialog.Button0.Visibility = Visibility.Collapsed;
                    break;
                case MessageDialogButtons.OkCopyToClipboard:
                    dialog.Button2.Visibility = Visibility.Collapsed;
                    break;
            }

            // Determine sufficient width for the message to be displayed fully without wrapping
            if (!string.IsNullOrEmpty(details))
            {
                TextBlock textToMeasure = new TextBlock() { TextWrapping = TextWrapping.Wrap, Text = details };
                if (dialog.DetailsTextBlock.Style != null)
                {
                    textToMeasure.Style = dialog.DetailsTextBlock.Style;
                }
                textToMeasure.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                Size desiredSize = textToMeasure.DesiredSize;
                // Widens but never narrows, capped at 1000: with a Width of 400, details measuring
                // 650 give 650, and details measuring 1500 give 1000.
                dialog.Width = Math.Min(Math.Max(dialog.Width, desiredSize.Width), 1000);
            }

            // Set button labels
            if (!string.IsNullOrEmpty(button1Text))
            {
                dialog.Button1.Content = button1Text;
            }
            if (!string.IsNullOrEmpty(button2Text))
            {
                dialog.Button2.Content = button2Text;
            }

            // Show modal message box
            try
            {
                // Among the shown handlers only Button1 sets DialogResult to true; closing any
                // other way yields false and maps to Cancel, as does an exception while showing.
                return dialog.ShowDialog() == true ? MessageDialogResult.Ok : MessageDialogResult.Cancel;
            }
            catch(Exception)
            {
                return MessageDialogResult.Cancel;
            }
        }

        private void DragOnMouseDown (object sender, MouseButtonEventArgs e)
        {
            // Dragging follows the primary button. The system has already swapped the buttons, so
            // LeftButton is the primary one, which DragMove needs down.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void CopyExecuted (object sender, ExecutedRoutedEventArgs e)
        {
            StringBuilder buffer = new StringBuilder(1024);
            // The copied text is the image name when one is shown, then the heading, the message
            // and any non-empty details, one per line.
            if (_imageShown != MessageDialogImage.None)
            {
                buffer.AppendLine(_imageShown.ToString());
            }
            buffer.AppendLine(this.HeadingTextBlock.Text)
                .AppendLine(this.MessageTextBlock.Text);
            if (!string.IsNullOrEmpty(this.DetailsTextBlock.Text))
            {
                buffer.AppendLine(this.DetailsTextBlock.Text);
            }
            try
            {
                // Clipboard errors are ignored here, leaving the dialog open and unchanged.
                Clipboard.SetText(buffer.ToString());
            }
            catch (Exception)
            {
            }
        }

        private void Button0_Click (object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(this.DetailsTextBlock.Text);
        }

        /// <summary>
        /// Setting DialogResult ends the modal ShowDialog call with true, which the static method
        /// maps to Ok.
        /// </summary>
        private void Button1_Click (object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void Button2_Click (object sender, RoutedEventArgs e)
        {
        }

        private void MouseLeftButtonDownClick (object sender, MouseButtonEventArgs e)
        {
            // A second click within the system double-click interval gives ClickCount 2, which
            // toggles between maximized and normal.
            if (e.ClickCount >= 2)
            {
                this.WindowState = (this.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized);
            }
        }
    }
}
