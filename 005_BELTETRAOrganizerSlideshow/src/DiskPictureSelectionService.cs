/*
 * Lets the user pick picture files from disk through a modal open-file dialog owned by the given
 * window, and turns each chosen path into a DiskPicture. MultiSelect is copied into a new dialog
 * on every Select call, so changing it affects the next call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow
{
    public class DiskPictureSelectionService : IPictureSelectionService
    {
        private IWin32Window parentWindow;
        /// <summary>
        /// Each filter entry is a display name followed by its patterns, separated by '|'; the
        /// second entry lets any file be chosen.
        /// </summary>
        private String supportedImageFilesFilter = "Image Files (*.BMP;*.JPG;*.GIF;*.PNG;*.TIFF)|*.BMP;*.JPG;*.GIF;*.PNG;*.TIFF|All Files (*.*)|*.*";


        public DiskPictureSelectionService(IWin32Window parentWindow)
        {
            this.parentWindow = parentWindow;
            BaseLocation = String.Empty;
            MultiSelect = true;
        }

        public bool MultiSelect { get; set; }
        public string BaseLocation { get; set; }
        

        public IList<IPicture> Select()
        {
            var result = new List<IPicture>();
            var dialog = CreateDialog();

            // On cancel or any other dialog result, an empty list is returned rather than null.
            if(DialogResult.OK == dialog.ShowDialog(parentWindow))
            {
                foreach(string fileName in dialog.FileNames)
                {
                    result.Add(new DiskPicture(fileName, ""));
                }
            }

            return result;
        }

        private OpenFileDialog CreateDialog()
        {
            return new OpenFileDialog()
            {
                Multiselect = MultiSelect,
                Filter = supportedImageFilesFilter
            };
        }
    }
}
